/*
 * Lists Bolum records in a grid inside a tab page and lets the user refresh, add, edit and delete
 * them. Rows come from the BolumGetList endpoint through ApiService into DataSource, which the
 * GridView binds to. LoadGridData is the one reload path: it runs after the first render, from the
 * footer and context-menu refresh actions, from the grid template's filter apply, after the popup
 * saves, and after deletions. Adding and editing both go through BolumPopupComponent.Init, with or
 * without an id. The grid, popup, message box and toast are captured as component references
 * during render, so handlers reach them with null-conditional access.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Personel.PersonelKart;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using Starterkit._keenthemes.libs;
using System.Net;
using System.Net.Http;

namespace Client.Pages.FinansYonetimi.Personel.Bolum
{
    /// <summary>
    /// Personel Bolum Tanimlari sayfasi.
    /// </summary>
    public class BolumTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }

        public string Title { get; set; } = "Personel Bölüm Tanımları";
        public string Id { get; set; } = "personel_bolumtanimlari";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Save;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// A getter that returns a constant, so assigning it is impossible and it always reports
        /// true to the tab layout.
        /// </summary>
        public bool SinglePage { get { return true; } }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Backing field for FooterFragment, filled in OnInitializedAsync with the refresh, add,
        /// delete and close buttons.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get
            {
                return _footerFragment;
            }
            set
            {
                _footerFragment = value;
            }
        }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Set by the reference capture in BuildRenderTree; null until the first render finishes,
        /// which is why every call on it uses the null-conditional operator.
        /// </summary>
        private BolumPopupComponent PopupComponent { get; set; }
        private ToastProvider Toast { get; set; }
        private MessageBox MessageBox { get; set; }
        /// <summary>
        /// Captured from BuildGridBody; context-menu, double-click and delete handlers read rows
        /// and the selection through it.
        /// </summary>
        private GridView grid { get; set; }
        private GridViewTemplate gridViewTemplate { get; set; }
        /// <summary>
        /// Replaced as a whole list by LoadGridData rather than changed in place, and passed to the
        /// GridView as its Data on each render.
        /// </summary>
        protected List<BolumModel> DataSource = new List<BolumModel>();
        /// <summary>
        /// Two-way bound to the loading panel: LoadGridData sets it, and the panel's VisibleChanged
        /// callback writes it back.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = false;

        /// <summary>
        /// Sayfa icerigini olusturur: grid, mesaj kutusu, bildirimler ve bolum popup'i.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers in this builder are fixed per call site so Blazor can match
            // frames between renders; they must stay unique and constant within this method.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "IsContentBlocked", true);
            builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
            builder.AddComponentParameter(6, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(7, "ZIndex", (int?)10);
            builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
            builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.OpenComponent<GridViewTemplate>(11);
                // On the first render grid is still null here, because its reference is captured
                // only inside GridBody; the extra render in OnAfterRenderAsync passes the captured
                // instance.
                templateBuilder.AddComponentParameter(12, "grid", grid);
                // Applying a filter in the template reloads the full list from the API.
                templateBuilder.AddComponentParameter(13, "FilterApply", EventCallback.Factory.Create(this, LoadGridData));
                templateBuilder.AddAttribute(14, "GridBody", (RenderFragment)BuildGridBody);
                templateBuilder.AddComponentReferenceCapture(15, value => gridViewTemplate = (GridViewTemplate)value);
                templateBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<MessageBox>(16);
            builder.AddComponentReferenceCapture(17, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(18);
            builder.AddComponentReferenceCapture(19, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<BolumPopupComponent>(20);
            // The saved item's int is ignored; the parameterless LoadGridData is wrapped, so any
            // save refreshes the whole grid.
            builder.AddComponentParameter(21, "ItemSaved", EventCallback.Factory.Create<int>(this, LoadGridData));
            builder.AddComponentReferenceCapture(22, value => PopupComponent = (BolumPopupComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Bolum listesini gosteren grid'i olusturur.
        /// </summary>
        private void BuildGridBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12");
            builder.OpenComponent<GridView>(2);
            builder.AddComponentParameter(3, "Data", DataSource);
            builder.AddComponentParameter(4, "style", "height: 70vh;");
            builder.AddComponentParameter(5, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(6, "FocusedRowEnabled", true);
            builder.AddComponentParameter(7, "ShowFilterRow", true);
            builder.AddComponentParameter(8, "ShowRowContextMenu", true);
            // Double-click either opens the edit popup or, when FromPopup is set, hands the row
            // back to the layout.
            builder.AddComponentParameter(9, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
            builder.AddComponentParameter(10, "TextWrapEnabled", false);
            builder.AddComponentParameter(11, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, gridRowContextMenu));
            builder.AddComponentParameter(12, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, gridRowContextMenuShown));
            builder.AddAttribute(13, "Columns", (RenderFragment)(columnsBuilder =>
            {
                columnsBuilder.OpenComponent<DxGridSelectionColumn>(14);
                columnsBuilder.AddComponentParameter(15, "Width", "20px");
                columnsBuilder.CloseComponent();

                columnsBuilder.OpenComponent<DxGridDataColumn>(16);
                columnsBuilder.AddComponentParameter(17, "Caption", "Id");
                columnsBuilder.AddComponentParameter(18, "FieldName", "id");
                columnsBuilder.AddComponentParameter(19, "MinWidth", 100);
                columnsBuilder.AddComponentParameter(20, "Visible", false);
                columnsBuilder.CloseComponent();

                columnsBuilder.OpenComponent<DxGridDataColumn>(21);
                columnsBuilder.AddComponentParameter(22, "Caption", (string)Localizer["kod"]);
                columnsBuilder.AddComponentParameter(23, "FieldName", "kod");
                columnsBuilder.AddComponentParameter(24, "MinWidth", 100);
                columnsBuilder.AddComponentParameter(25, "Width", "auto");
                columnsBuilder.CloseComponent();

                columnsBuilder.OpenComponent<DxGridDataColumn>(26);
                columnsBuilder.AddComponentParameter(27, "Caption", (string)Localizer["ad"]);
                columnsBuilder.AddComponentParameter(28, "FieldName", "adi");
                columnsBuilder.AddComponentParameter(29, "MinWidth", 100);
                columnsBuilder.AddComponentParameter(30, "Width", "auto");
                columnsBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(31, value => grid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Grid satiri sag tik menusune yenile, duzenle ve sil seceneklerini ekler.
        /// </summary>
        private void gridRowContextMenu(RowContextMenuArgs e)
        {
            GridHelper.AddCustomItem(e, Localizer["yenile"], async () =>
            {
                await LoadGridData();
            }, "fas fa-arrows-rotate", true, false, "", null);

            GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
            {
                // Uses the row under the cursor by VisibleIndex, not the current selection, so
                // editing works even if other rows are selected.
                var bolum = grid?.GetDataItem(e.VisibleIndex) as BolumModel;
                if (bolum != null)
                {
                    PopupComponent?.Init(bolum.id);
                }
                await Task.CompletedTask;
            }, "fas fa-edit", true, false, "", null);

            GridHelper.AddCustomItem(e, Localizer["sil"], async () =>
            {
                // Delete acts on the grid selection; gridRowContextMenuShown has already made the
                // clicked row the only selected one on the page.
                await ClickDeleteButton();
            }, "fas fa-x", true, false, "", null);
        }

        /// <summary>
        /// Sag tik menusu acildiginda yalnizca tiklanan satiri secili yapar.
        /// </summary>
        private Task gridRowContextMenuShown(RowContextMenuItemTemplateContext context)
        {
            // Clearing the page selection first means the context-menu delete removes only the
            // clicked row, not rows selected earlier.
            grid?.DeselectAllOnPage();
            grid?.SelectRow(context.VisibleIndex, true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sayfanin ilk initialization islemleri.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Overwrites the hard-coded default Title with the localized text once the component
            // initializes.
            Title = Localizer["persoelbolumtanimlari"];
            _footerFragment = (context) => (__builder) =>
            {
                // One CSS string shared by all four footer buttons so they render at the same size
                // and style.
                const string butonCss = "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", (string)Localizer["yenile"]);
                __builder.AddComponentParameter(4, "CssClass", butonCss);
                __builder.AddComponentParameter(5, "IconCssClass", "fas fa-repeat fs-4");
                __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(7);
                __builder.AddComponentParameter(8, "TooltipText", (string)Localizer["ekle"]);
                __builder.AddComponentParameter(9, "CssClass", butonCss);
                __builder.AddComponentParameter(10, "IconCssClass", "fas fa-plus fs-4");
                __builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickInsertButton));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(12);
                __builder.AddComponentParameter(13, "TooltipText", (string)Localizer["sil"]);
                __builder.AddComponentParameter(14, "CssClass", butonCss);
                __builder.AddComponentParameter(15, "IconCssClass", "fas fa-trash-alt fs-4");
                __builder.AddComponentParameter(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickDeleteButton));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(17);
                __builder.AddComponentParameter(18, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(19, "CssClass", butonCss);
                __builder.AddComponentParameter(20, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Closes this page through the current tab layout; if GetTabLayout returns
                    // null, the button does nothing.
                    TabPageLayout layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.ClosePage(this, true);
                    }
                }));
                __builder.CloseComponent();

                __builder.CloseElement();
            };
        }

        /// <summary>
        /// Ilk ekran render islemi tamamlandiktan sonra grid verisi yuklenir.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Forces a second render so the component references captured during the first
                // one, such as grid, reach the components that take them as parameters.
                await InvokeAsync(StateHasChanged);
                // The data request runs only after that render, so the first paint shows an empty
                // grid with the loading panel.
                await LoadGridData();
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Grid verisini API'den getirir.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            // The panel is cleared after the request completes, whatever its outcome.
            LoadingPanelVisible = true;
            // Api.Send is called without await here and returns the result model directly.
            RequestResultModel<List<BolumModel>> result = Api.Send<List<BolumModel>>(EndPoints.BolumGetList);

            // Both the HTTP status and the response's DURUM text must match success; on any other
            // outcome DataSource keeps its previous rows.
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    await Task.Delay(100);
                    // A null ICERIK becomes an empty list so the grid is never given null.
                    DataSource = result.Response.ICERIK ?? new List<BolumModel>();
                }
            }

            LoadingPanelVisible = false;
            // Called explicitly because this method also runs from lambdas and OnAfterRenderAsync,
            // where Blazor does not re-render on its own.
            StateHasChanged();
        }

        /// <summary>
        /// Yeni kayit ekleme popup'ini acar.
        /// </summary>
        protected virtual void ClickInsertButton()
        {
            // Init without an id opens the popup for a new record; the edit paths pass the row's
            // id instead.
            PopupComponent?.Init();
        }

        /// <summary>
        /// Grid satirina cift tiklandiginda secili kaydi popup'te acar.
        /// </summary>
        /// <param name="e">DevExpress grid satir tiklama parametreleri.</param>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);

            //Tiklanan kaydin datasini alma
            var item = grid?.GetDataItem(e.VisibleIndex);
            var model = item as BolumModel;
            if (model != null)
            {
                // When the page was opened from a popup as a picker, the chosen row is returned
                // through SendPopupData after the popups close, and the edit popup is not opened.
                if (FromPopup)
                {
                    TabPageLayout layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.ClosePopups();
                        await layout.SendPopupData(model);
                    }

                    return;
                }

                PopupComponent?.Init(model.id);
            }
        }

        /// <summary>
        /// Secili satirlari kullanici onayi sonrasi API üzerinden siler.
        /// </summary>
        protected virtual async Task ClickDeleteButton()
        {
            // Any answer other than Yes leaves the data and the selection unchanged.
            DialogResult result = await (MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru"));

            if (result == DialogResult.Yes)
            {
                //seçilen datalari silinecekler listesine doldurma
                var deleteGorevYeriTanimlari = grid is null ? null : GridHelper.GetSelectedDatas<BolumModel>(grid);
                // A null selection, or no grid yet, shows the select-a-row message and sends no
                // request.
                if (deleteGorevYeriTanimlari is null)
                {
                    Toast?.ShowError(Localizer["satirseciniz"]);
                    return;
                }

                int basariliSilinenSayisi = 0;
                string hataMesajlari = "";

                foreach (var bolum in deleteGorevYeriTanimlari)
                {
                    // One request per selected row, in order; a failed row does not stop the loop,
                    // and each outcome is counted separately.
                    RequestResultModel<bool> deleteResult = Api.Send<bool>(EndPoints.BolumDelete, ("id", bolum.id.ToString()));

                    if (deleteResult.Status == System.Net.HttpStatusCode.OK && deleteResult.Response != null && deleteResult.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        basariliSilinenSayisi++;
                    }
                    else
                    {
                        // Adds one line per failed row with its adi and the server's MESAJ,
                        // separated by an HTML line break for the toast.
                        hataMesajlari += $"{bolum.adi} {Localizer["silinemedi"]} {deleteResult.Response?.MESAJ}.<br />";
                    }
                }

                // For example, with 3 rows selected and 2 deleted, 2 is not equal to 3, so the
                // error toast shows 2/3 followed by the one failure line.
                if (basariliSilinenSayisi == deleteGorevYeriTanimlari.Count)
                {
                    Toast?.ShowSuccess(Localizer["bolumlerbasarilasilindi"]);
                }
                else
                {
                    Toast?.ShowError($"{basariliSilinenSayisi}/{deleteGorevYeriTanimlari.Count} {Localizer["adetbolumsilindi"]}.<br>" + hataMesajlari);
                }

                // Reloads whether or not every delete succeeded, so the grid drops the rows that
                // were removed and keeps the ones that failed.
                await LoadGridData();
            }
        }

        /// <summary>
        /// Component disposed edilirken temizleme yapmak icin kullanilir.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
