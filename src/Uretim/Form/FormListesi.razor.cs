/*
 * Shows a tab page that lists process and quality-control form records in a grid and drives add,
 * delete, edit, print, refresh and close actions from a footer of tooltip buttons. The render tree
 * and the footer fragment capture component references and wire their events back to this class's
 * handlers. LoadGridData fetches the list through ApiService and swaps DataSource, which the grid
 * reads on the next render. Printing fetches one full form, builds a runtime type whose properties
 * mirror the form's scalar fields, fills one instance and opens the report page with it.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.Stok;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Collections;
using System.Net;

namespace Client.Pages.Uretim.Form
{
    /// <summary>
    /// Built by hand in BuildRenderTree rather than from markup, so every child component and
    /// reference is wired in that method; Dispose holds no cleanup.
    /// </summary>
    public class ProsesFormListesi : ComponentBase, ITabLayoutPage, IDisposable
    {
        //variables
        RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree, so it stays null until the first
        /// render has run.
        /// </summary>
        private ProsesFormSelectFormPopup FormSelectComponent;
        /// <summary>
        /// Replaced as a whole by LoadGridData and handed to the grid as its Data parameter; a
        /// failed fetch leaves the previous list in place.
        /// </summary>
        private List<UretimProsesFormListModel> DataSource { set; get; } = new();

        /// <summary>
        /// Each tuple becomes one grid column in array order: Caption is a localizer key, FieldName
        /// names the property of UretimProsesFormListModel, and Visible false renders the column
        /// hidden.
        /// </summary>
        private static readonly (string Caption, string FieldName, bool Visible)[] GridColumns =
        {
            ("formadi", "form_adi", true),
            ("uretimadi", "uretim_adi", true),
            ("sonuc", "sonuc", true),
            ("tarih", "tarih", true),
            ("duzenleyenkullanici", "degistiren_kullanici", true),
            ("duzenlenmetarihi", "degistirilme_tarihi", true),
            ("duzenleyenkullaniciid", "degistiren_kullanici_id", false),
            ("duzenlenmesaati", "degistirilme_saati", false),
            ("id", "id", false),
            ("formid", "form_id", false),
            ("uretimid", "uretim_id", false),
            ("olusturulmatarihi", "kayit_tarihi", false),
            ("olusturulmasaati", "kayit_saati", false),
            ("olusturankullanici", "kayit_kullanici", false),
            ("olusturankullaniciid", "kayit_kullanici_id", false),
        };

        #region LayoutProps
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public string Title { get; set; } = "Proses/Kalite Kontrol Formu Listesi";
        public string Id { get; set; } = "uretim_proses_formlistesi";
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.EkleSilDuzenleIptal;
        public Dictionary<string, object?> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Runs when the page is opened again while already open: clears any selection, reloads the
        /// grid and fetches the list again so stale rows aren't shown.
        /// </summary>
        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {
            await Task.Delay(100);
            grid?.ClearSelection();
            grid?.DeselectAllAsync();
            grid?.Reload();
            LoadGridData();
        }
        #endregion LayoutProps

        public void Dispose()
        {
        }

        /// <summary>
        /// The sequence numbers are fixed literals, and the diffing relies on them staying the same
        /// between renders for each position. The loading panel wraps the grid, and the four
        /// trailing components exist only to be captured into fields.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "tab-pane fade show active");
            builder.AddAttribute(4, "id", "uretim_statu");
            builder.AddAttribute(5, "role", "tabpanel");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(8, "style", "border-start-start-radius: 0px;");

            builder.OpenComponent<LoadingPanelComponent>(9);
            builder.AddComponentParameter(10, "IsContentBlocked", true);
            builder.AddComponentParameter(11, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(12, "IndicatorAreaVisible", false);
            builder.AddComponentParameter(13, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(14, "ZIndex", (int?)10);
            builder.AddComponentParameter(15, "Visible", LoadingPanel);
            // Two-way binding: when the panel changes its own visibility, LoadingPanel is updated
            // to match.
            builder.AddComponentParameter(16, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanel = value));
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenComponent<GridView>(18);
                contentBuilder.AddComponentParameter(19, "Data", DataSource);
                contentBuilder.AddComponentParameter(20, "style", "height: 70vh; width: 100%;");
                contentBuilder.AddComponentParameter(21, "AllowSelectRowByClick", true);
                contentBuilder.AddComponentParameter(22, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                contentBuilder.AddComponentParameter(23, "FocusedRowEnabled", true);
                contentBuilder.AddComponentParameter(24, "ShowFilterRow", true);
                contentBuilder.AddComponentParameter(25, "ShowRowContextMenu", true);
                contentBuilder.AddComponentParameter(26, "TextWrapEnabled", false);
                contentBuilder.AddAttribute(27, "Columns", (RenderFragment)(columnBuilder =>
                {
                    // The loop body reuses sequence numbers 28 to 33 on every pass, as Blazor
                    // expects for repeated content inside a loop.
                    foreach (var column in GridColumns)
                    {
                        columnBuilder.OpenComponent<DxGridDataColumn>(28);
                        columnBuilder.AddComponentParameter(29, "Caption", (string)Localizer[column.Caption]);
                        columnBuilder.AddComponentParameter(30, "FieldName", column.FieldName);
                        // Visible is only emitted for hidden columns, so visible columns keep the
                        // component's default.
                        if (!column.Visible)
                            columnBuilder.AddComponentParameter(31, "Visible", false);
                        columnBuilder.AddComponentParameter(32, "Width", "auto");
                        columnBuilder.AddComponentParameter(33, "MinWidth", 100);
                        columnBuilder.CloseComponent();
                    }
                }));
                // This capture is what makes grid non-null; handlers use null-conditional access
                // because they can run before it is set.
                contentBuilder.AddComponentReferenceCapture(34, value => grid = (GridView)value);
                contentBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<MessageBox>(35);
            builder.AddComponentReferenceCapture(36, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(37);
            builder.AddComponentReferenceCapture(38, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<ProsesFormSelectFormPopup>(39);
            builder.AddComponentReferenceCapture(40, value => FormSelectComponent = (ProsesFormSelectFormPopup)value);
            builder.CloseComponent();

            builder.OpenComponent<Client.Comps.RaporSelectComponent>(41);
            builder.AddComponentReferenceCapture(42, value => raporSelectComponent = (Client.Comps.RaporSelectComponent)value);
            builder.CloseComponent();
        }
        
        /// <summary>
        /// Sets the localized title and builds the footer fragment once; the fragment ignores its
        /// context argument. Add, delete and edit carry permission keys, while print, refresh and
        /// close have none.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["proseskalitekontrollistesi"];

            _footerFragment = context => builder =>
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                //Ekle
                builder.OpenComponent<QuavinexTooltipButton>(3);
                builder.AddComponentParameter(4, "TooltipText", (string)Localizer["ekle"]);
                builder.AddComponentParameter(5, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(6, "IconCssClass", "fas fa-plus fs-4");
                builder.AddComponentParameter(7, "Permission", "Uretim.ProsesKaliteFormlari.Ekle");
                builder.AddComponentParameter(8, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickNewButton));
                builder.CloseComponent();

                //Sil
                builder.OpenComponent<QuavinexTooltipButton>(10);
                builder.AddComponentParameter(11, "TooltipText", (string)Localizer["sil"]);
                builder.AddComponentParameter(12, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(13, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddComponentParameter(14, "Permission", "Uretim.ProsesKaliteFormlari.Sil");
                builder.AddComponentParameter(15, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
                builder.CloseComponent();

                //Duzenle
                builder.OpenComponent<QuavinexTooltipButton>(17);
                builder.AddComponentParameter(18, "TooltipText", (string)Localizer["duzenle"]);
                builder.AddComponentParameter(19, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(20, "IconCssClass", "fas fa-edit fs-4");
                builder.AddComponentParameter(21, "Permission", "Uretim.ProsesKaliteFormlari.Duzenle");
                builder.AddComponentParameter(22, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Edit needs a selected row; if the selected item isn't a
                    // UretimProsesFormListModel, the page is opened with id 0.
                    if (grid?.SelectedDataItem != null && 
                    TabPageManager.GetTabLayout() is { } tabPageLayout)
                        await tabPageLayout.OpenPage<ProsesForm>(("id", ((grid?.SelectedDataItem as UretimProsesFormListModel)?.id ?? 0)));
                }));
                builder.CloseComponent();

                //Yazdir
                builder.OpenComponent<QuavinexTooltipButton>(24);
                builder.AddComponentParameter(25, "TooltipText", (string)Localizer["yazdir"]);
                builder.AddComponentParameter(26, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(27, "IconCssClass", "fas fa-edit fs-4");
                builder.AddComponentParameter(28, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedPrintButton));
                builder.CloseComponent();

                //Yenile
                builder.OpenComponent<QuavinexTooltipButton>(30);
                builder.AddComponentParameter(31, "TooltipText", (string)Localizer["yenile"]);
                builder.AddComponentParameter(32, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(33, "IconCssClass", "fas fa-repeat fs-4");
                builder.AddComponentParameter(34, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                //Kapat
                builder.OpenComponent<QuavinexTooltipButton>(36);
                builder.AddComponentParameter(37, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(38, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(39, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(40, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Closes this page through the current tab layout; the second argument is
                    // passed as true.
                    var TabPage = TabPageManager.GetTabLayout();
                    if (TabPage != null)
                        await TabPage.ClosePage(this, true);
                }));
                builder.CloseComponent();

                builder.CloseElement(); // div.d-flex
            };

        }

        //components
        private MessageBox MessageBox { set; get; }
        private ToastProvider Toast { set; get; }
        private GridView grid { set; get; }
        private Client.Comps.RaporSelectComponent raporSelectComponent { set; get; }

        //properties
        private bool LoadingPanel { get; set; }

        //services
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private System.Net.Http.HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        ///Metotlar
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            // The first load waits for the first render because Toast and grid are only captured
            // then, and LoadGridData calls StateHasChanged itself.
            if (firstRender)
                LoadGridData();
        }

        /// <summary>
        /// Shows the panel, fetches the list, and only replaces DataSource when both the HTTP
        /// status is OK and DURUM equals the success message. A null ICERIK becomes an empty list.
        /// Any other outcome shows one error toast, and the panel is hidden in all cases.
        /// </summary>
        protected virtual void LoadGridData()
        {
            LoadingPanel = true;
            StateHasChanged();

            // Send is called without await, so its result, carrying Status and Response, is
            // available right away on the next line.
            var result = Api.Send<List<UretimProsesFormListModel>>(EndPoints.UretimProsesFormGetList);
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    DataSource = result.Response.ICERIK ?? new List<UretimProsesFormListModel>();
                }
                else
                {
                    Toast?.ShowError(Localizer["verilergetirilemedilutfendahasonratekrardeneyiniz"]);
                }
            }
            else
            {
                Toast?.ShowError(Localizer["verilergetirilemedilutfendahasonratekrardeneyiniz"]);
            }

            LoadingPanel = false;
            StateHasChanged();
        }

        /// <summary>
        /// Yeni Buton tiklandiginda
        /// </summary>
        protected virtual async Task ClickNewButton()
        {
            // Init returns the chosen form definition or null; an id of 0 is treated the same as
            // no choice.
            ProsesFormTanimlariModel? result = await FormSelectComponent?.Init();

            if (result != null && result.id != 0)
            {
                //Sonrasında Tabı açacağız
                if (TabPageManager.GetTabLayout() is { } tabPageLayout)
                    await tabPageLayout.OpenPage<ProsesForm>(this, ("formid", result.id));
            }
        }

        /// <summary>
        /// Yazdir butonu tiklandiginda
        /// </summary>
        protected virtual async Task ClickedPrintButton()
        {
            // Print only acts on a selected row; without one nothing happens and the loader isn't
            // shown.
            var selectedItem = grid?.SelectedDataItem as UretimProsesFormListModel;
            if (selectedItem != null)
            {
                await LoadingManager.Show();
                // Starts as an empty model so the field filtering below still runs when the fetch
                // fails or returns no content.
                UretimProsesFormModel? dosyastok = new();

                var sonuc = Api.Send<UretimProsesFormModel>(EndPoints.UretimProsesFormGet,
                  ("id", selectedItem.id.ToString()));


                if (sonuc.Status == HttpStatusCode.OK)
                {
                    if (sonuc.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                        if (sonuc.Response != null)
                        {
                            dosyastok = sonuc.Response.ICERIK ?? new UretimProsesFormModel();
                        }
                }



                // Keeps only fields whose definition type is one of the five scalar kinds; a null
                // type becomes 0 through ?? 0 and is dropped unless 0 is one of them.
                var formalanlar = dosyastok.alan_list.Where(l =>
                new List<int> { GenelTur.Metin, GenelTur.Sayi, GenelTur.Ondalik, GenelTur.CheckBox, GenelTur.Tarih }.Contains(l.tanim.tur ?? 0))
                        .ToList();


                // Dynamic tip oluştur
                Dictionary<string, int> propnamelist = new ();
                // Seeded with fixed report names so that form-field keys computed below can't take
                // those names; they are removed again after the loop.
                var columns = new Dictionary<string, Type> {
                      { "siparis_no", typeof(string) },
                      { "firma", typeof(string) },
                      { "satis_temsilcisi", typeof(string) },
                      { "grafiker", typeof(string) },
                      { "malzeme", typeof(string) },
                      { "malzeme_kod", typeof(string) },
                      { "malzeme_adet", typeof(double) },
                      { "bolum", typeof(string) },
                      { "proses_baslangic_tarih", typeof(DateTime) },
                      { "proses_bitis_tarih", typeof(DateTime) },
                      { "operator_", typeof(string) },
                };

                foreach (var alan in formalanlar)
                {
                    // The counter restarts for every field, so suffixes count collisions per
                    // field.
                    var sayac = 0;
                    if (alan.tanim.aciklama != null)
                    {
                        // Lowercases, turns spaces into underscores and maps Turkish letters to
                        // ASCII, for example "Ölçü Değeri" becomes "ölçü_değeri" and then
                        // "olcu_degeri". Fields with a null description get no column.
                        string key = alan.tanim.aciklama.ToLower().Replace(" ", "_");
                        key = key.Replace('ç', 'c').Replace('ğ', 'g').Replace('ı', 'i').Replace('ş', 's').Replace('ü', 'u').Replace('ö', 'o')
                                             .Replace('Ç', 'c').Replace('Ğ', 'g').Replace('İ', 'i').Replace('Ş', 's').Replace('Ü', 'u').Replace('Ö', 'o');

                        // Appends the counter until the key is free. For a field named "Malzeme":
                        // "malzeme" is taken, so it becomes "malzeme_1". If that is also taken it
                        // becomes "malzeme_1_2", because the suffix is added to the
                        // already-suffixed key.
                        while (true)
                        {
                            sayac++;
                            if (columns.ContainsKey(key))
                            {
                                key = key + "_" + sayac;
                            }
                            else
                            {
                                break;
                            }
                        }

                        // Exactly one of these matches, since the list was filtered to these five
                        // types. Non-text fields get nullable types so an unset value stays null.
                        if (alan.tanim.tur == GenelTur.Metin) columns.Add(key, typeof(string));
                        if (alan.tanim.tur == GenelTur.Sayi) columns.Add(key, typeof(int?));
                        if (alan.tanim.tur == GenelTur.Ondalik) columns.Add(key, typeof(double?));
                        if (alan.tanim.tur == GenelTur.CheckBox) columns.Add(key, typeof(bool?));
                        if (alan.tanim.tur == GenelTur.Tarih) columns.Add(key, typeof(DateTime?));


                        // Maps the property name to the field definition id. Keys are unique here
                        // because every earlier key is already in columns and was avoided above.
                        propnamelist.Add(key, alan.tanim.id);
                    }
                }


                // Drops the seeded names, so the dynamic type gets only form-field columns. A form
                // field that clashed with one of them keeps its suffixed key, such as "malzeme_1".
                columns.Remove("siparis_no");
                columns.Remove("firma");
                columns.Remove("satis_temsilcisi");
                columns.Remove("grafiker");
                columns.Remove("malzeme");
                columns.Remove("malzeme_kod");
                columns.Remove("malzeme_adet");
                columns.Remove("bolum"); 
                columns.Remove("proses_baslangic_tarih"); 
                columns.Remove("proses_bitis_tarih"); 
                columns.Remove("operator_");

                // The third argument is KaliteKontrolRaporu. The generated type's assembly is then
                // registered with DevExpress deserialization settings so DevExpress accepts types
                // from that assembly.
                var dynamicType = DynamicTypeBuilder.CreateDynamicType("KaliteKontrol", columns, typeof(KaliteKontrolRaporu));
                DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly(dynamicType!.Assembly);

                // selectResult is passed unchanged to the report page below.
                var selectResult = await raporSelectComponent?.Init(7); //rapor formlari

                // Builds a List of the runtime type through reflection, because the element type
                // isn't known at compile time; it will hold a single instance.
                var listType = typeof(List<>).MakeGenericType(dynamicType);
                var listInstance = Activator.CreateInstance(listType);

                var item = Activator.CreateInstance(dynamicType);
                // The loader is hidden before the values are filled and the report page is opened.
                await LoadingManager.Hide();

                // Matches each property back to its field by comparing alan_id with the stored
                // definition id. Empty values are skipped and leave the property null.
                foreach (var item1 in propnamelist)
                {
                    var x = formalanlar.FirstOrDefault(l => l.alan_id == item1.Value);
                    if (x != null && x.deger != null && !string.IsNullOrEmpty(x.deger))
                    {
                        if (x.tanim.tur == GenelTur.Metin) 
                            dynamicType.GetProperty(item1.Key)?.SetValue(item, x.deger.ToString());
                        
                        // Each branch converts the stored string to the property's type;
                        // double.Parse and DateTime.Parse follow the current culture.
                        if (x.tanim.tur == GenelTur.Sayi) 
                            dynamicType.GetProperty(item1.Key)?.SetValue(item, Convert.ToInt32(x.deger));
                        
                        if (x.tanim.tur == GenelTur.Ondalik) 
                            dynamicType.GetProperty(item1.Key)?.SetValue(item, double.Parse(x.deger));
                        
                        // A checkbox is true only when the stored value is exactly "1"; any other
                        // non-empty value becomes false.
                        if (x.tanim.tur == GenelTur.CheckBox) 
                            dynamicType.GetProperty(item1.Key)?.SetValue(item, bool.Parse(x.deger == "1" ? "true" : "false"));
                        
                        if (x.tanim.tur == GenelTur.Tarih) 
                            dynamicType.GetProperty(item1.Key)?.SetValue(item, DateTime.Parse(x.deger));
                    }
                }

                // Add is invoked through reflection on the generic list; the IList cast lets the
                // report page take it without knowing the element type.
                listType.GetMethod("Add").Invoke(listInstance, new object[] { item });
                var DataSource = listInstance as IList;
                if (TabPageManager.GetTabLayout() is { } tabPageLayout)
                {
                    await tabPageLayout.OpenPage<global::Client.Pages.Rapor.RaporAc>(("DataSource", DataSource),
                                                                                   ("SelectResult", selectResult),
                                                                                   ("Type", dynamicType)
                                                                                   );
                }
            }
        }

        /// <summary>
        /// Asks for confirmation before checking the selection, so with no row selected the user
        /// confirms first and then sees the error toast.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            //MessageBox
            var dialog = MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            var result = await dialog;


            if (result == DialogResult.Yes)
            {
                var selectedItem = grid?.SelectedDataItem as UretimProsesFormListModel;
                if (selectedItem == null)
                {
                    Toast?.ShowError(Localizer["silmekicinformseciniz"]);
                    return;
                }

                var result1 = Api.Send<bool>(EndPoints.UretimProsesFormDelete,
                    ("id", selectedItem.id.ToString()));


                // Success needs all three: HTTP OK, the success DURUM and an ICERIK of true.
                // Otherwise the server's MESAJ is appended to the error text.
                if (result1.Status == HttpStatusCode.OK &&
                    result1.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) &&
                    (result1.Response?.ICERIK) == true)
                {
                    Toast?.ShowSuccess(Localizer["silmeislemibasariylatamamlandi"]);
                }
                else
                {
                    Toast?.ShowError($"{Localizer["silmeislemisirasindabirhataolustu"]} {result1.Response?.MESAJ}");
                }


                // The grid and data are refreshed whether the delete succeeded or not.
                grid?.Reload();
                LoadGridData();
            }
        }

        /// <summary>
        /// Resolves the row from the clicked visible index rather than the selection, and ignores
        /// rows that aren't list models; the record opens with its "id" like the edit button.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);
            if (grid?.GetDataItem(e.VisibleIndex) is not UretimProsesFormListModel SelectedItem) return;

            if (TabPageManager.GetTabLayout() is { } tabPageLayout)
                await tabPageLayout.OpenPage<ProsesForm>(("id", SelectedItem.id));
        }
    }
}
