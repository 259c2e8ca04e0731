/*
 * Supplies the production order management tab with its grid cell templates, row event handlers
 * and lookups. The order grid shows an editable status combo box and a formatted duration in each
 * row. The operation grid shows a duration, a station picker and a multi-select machine picker.
 * The move handlers swap the operasyon_sira values of two neighbouring operation rows, post the
 * reordered list through Api.Send, and on success replace OprsDetDataSource and refresh grid2.
 * selectedIndex, set by the focused-row handler, ties keyboard or toolbar moves to the row the
 * user last focused. SiparistenUretimOlustur asks for confirmation, posts each selected sales
 * order separately and reports how many production orders were created.
 */
using Client.Components.Interface;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Comps;
using Client.Models.Objects;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using PagingInfo = Client.Components.General.Y_Grid.PagingInfo;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriYonetim : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region DI

        [Inject]
        PermissionManager permissionManager { get; set; }
        [Inject]
        ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        HttpClient HttpClient { get; set; }
        [Inject]
        EnumService EnumService { get; set; }
        [Inject]
        DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject]
        AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }

        [Inject] NavigationManager Navigation { get; set; }
        [Inject]
        ShortcutManager ShortcutManager { get; set; }

        [Inject]
        Services.LoadingManager LoadingManager { get; set; }
        [Inject]
        Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        #endregion DI

        #region Tab Properties

        /// <summary>
        /// Tab header text shown for this page in the tab layout.
        /// </summary>
        public string Title { get; set; } = "Üretim Yönetimi";
        /// <summary>
        /// Identifier the tab layout uses for this page.
        /// </summary>
        public string? Id { get; set; } = "uretim_isemri_isemriyonetimi";
        /// <summary>
        /// Selects which footer buttons the tab layout renders for this page.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.New_Select_Save_Delete_List_Close;
        public Dictionary<string, object> PageParameters { get; set; } = new();

        #endregion Tab Properties

        #region Variables

        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        /// <summary>
        /// Rows of the production order grid; the status template writes combo box changes straight
        /// into these objects.
        /// </summary>
        public List<UretimEmriListModel> UretimEmriDataSource { get; set; } = new();
        /// <summary>
        /// Operation rows of the detail grid. The move handlers change operasyon_sira on these
        /// objects and, after a successful save, replace the list with a copy sorted by
        /// operasyon_sira.
        /// </summary>
        public List<UretimEmriRotaListResultModel> OprsDetDataSource { get; set; } = new();
        protected List<GridColumnConfig> DetGridColumns { get; set; } = new List<GridColumnConfig>();

        /// <summary>
        /// SelectBox'ların popup fonksiyonlarını burada tanımlayacağız
        /// Böylece PageSelectBox'tan çağırabileceğiz
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

        private List<UretimEmriStatuModel> UretimStatuList { get; set; } = new();

        #endregion Variables

        /// <summary>
        /// Cell template for the status column: renders a status combo box bound to the row's durum
        /// and writes a new selection back into the row object. Renders nothing when the context is
        /// not a grid cell display context.
        /// </summary>
        private Microsoft.AspNetCore.Components.RenderFragment UretimDurumItemTemplate(object context) => __builder =>
        {
            DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext e = context as DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext;
            if (e != null)
            {
                var model = e.DataItem as QUAVINEXModels.Models.Api.UretimEmriListModel;

                __builder.OpenComponent<Client.Components.General.QuavinexIstasyonDurumComboBox<int>>(0);
                __builder.AddAttribute(1, "NullableValue", model.durum);
                __builder.AddAttribute(2, "CssClass", "w-100");
                // Two-way binding: a changed value updates model.durum directly, so the grid row
                // object holds the new status without a separate save step.
                __builder.AddAttribute(3, "NullableValueChange", EventCallback.Factory.Create<int?>(this, value => model.durum = value));
                __builder.AddAttribute(4, "ForUretimMaster", true);
                __builder.CloseComponent();
            }
        };

        /// <summary>
        /// Cell template for the production duration column. It builds a TimeSpan from uretim_sure
        /// and formats it with GetTimeFormat.
        /// </summary>
        private Microsoft.AspNetCore.Components.RenderFragment UretimSureItemTemplate(object context) => __builder =>
        {
            DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext e = context as DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext;

            if (e != null)
            {
                var model = e.DataItem as QUAVINEXModels.Models.Api.UretimEmriListModel;

                __builder.OpenElement(0, "span");
                __builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");

                __builder.OpenElement(2, "span");
                __builder.AddAttribute(3, "class", "align-items-center d-flex h-100 w-100");
                // The single-argument TimeSpan constructor takes ticks, so uretim_sure is read as
                // ticks; 600000000 ticks is 60 seconds. A null value becomes 0 ticks, which is a
                // zero duration.
                __builder.AddContent(4, GetTimeFormat(new TimeSpan(model.uretim_sure.GetValueOrDefault())));
                __builder.CloseElement();

                __builder.CloseElement();
            }
        };
        /// <summary>
        /// Same layout as the production duration template, but reads the operation row's sure
        /// value, also as ticks.
        /// </summary>
        private Microsoft.AspNetCore.Components.RenderFragment OperasyonSureItemTemplate(object context) => __builder =>
        {
            DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext e = context as DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext;

            if (e != null)
            {
                var model = e.DataItem as QUAVINEXModels.Models.Api.UretimEmriRotaListResultModel;

                __builder.OpenElement(0, "span");
                __builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");

                __builder.OpenElement(2, "span");
                __builder.AddAttribute(3, "class", "align-items-center d-flex h-100 w-100");
                __builder.AddContent(4, GetTimeFormat(new TimeSpan(model.sure.GetValueOrDefault())));
                __builder.CloseElement();

                __builder.CloseElement();
            }
        };
        /// <summary>
        /// Creates production orders from the selected sales orders after the user answers Yes. It
        /// sends one request per order and sums the created counts the server returns.
        /// </summary>
        protected virtual async Task SiparistenUretimOlustur(List<AlinanSiparisListResultModel> siparisList)
        {
            var ret = await MessageBox?.ShowQuestion(Localizer["secilenuretimolusturmakistediginizeeminmisinizrecetesiolmayanurunlerolusturumayacaktir"], "Soru");
            if (ret != DialogResult.Yes)
                return;
            int sayac = 0;
            foreach (AlinanSiparisListResultModel item in siparisList)
            {
                // One request per sales order carries only its id, so a failed order does not stop
                // the others.
                var responseModel = Api.Send<int>(EndPoints.SiparistenUretimPost, ("sipid", item.Id.ToString()));
                // Only responses with HTTP 200, a non-null body and the expected DURUM marker add
                // to the count; any other response adds nothing. For example, replies of 3 and 2
                // give a toast showing 5.
                if (responseModel.Status == System.Net.HttpStatusCode.OK && responseModel.Response is not null && responseModel.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.SIPARISTEN_URETIM))
                    sayac += responseModel.Response.ICERIK;
            }

            Toast?.ShowSuccess($"{sayac} {Localizer["adetindeuretimolusturuldu"]}.");
            // The list is refreshed after the toast even when the count is 0.
            RefreshList();
        }
        /// <summary>
        /// Visible index of the focused operation row; -1 means no row has been focused yet, and
        /// RowUpClick/RowDownClick return early on it.
        /// </summary>
        int selectedIndex = -1;
        /// <summary>
        /// Context menu action that moves the clicked operation row one place up. The row comes
        /// from the menu's VisibleIndex, not from selectedIndex.
        /// </summary>
        protected virtual async Task ContextMenu_RowUpClick(RowContextMenuItemTemplateContext context)
        {
            if (grid2?.GetDataItem(context.VisibleIndex) is not UretimEmriRotaListResultModel selectedData)
            {
                return; // Satır bulunamazsa çık
            }
            int? oldSira = selectedData.operasyon_sira;
            // Finds the neighbour directly above, the row whose sira is one lower. With rows 1, 2
            // and 3, moving row 3 looks for row 2.
            UretimEmriRotaListResultModel nextData = OprsDetDataSource.FirstOrDefault(m => m.operasyon_sira == (oldSira - 1));

            // The first row (sira 1) cannot move up, and a gap in the numbering leaves no
            // neighbour, so either case does nothing.
            if (oldSira > 1 && nextData is not null)
            {
                nextData.operasyon_sira = oldSira;
                selectedData.operasyon_sira = oldSira - 1;
                // The two values are swapped before sorting: row 2 becomes 3 and row 3 becomes 2.
                // Sorting then yields the new display order that is sent.
                List<UretimEmriRotaListResultModel> operasyonListesi = OprsDetDataSource.OrderBy(m => m.operasyon_sira).ToList();
                // The whole reordered list is posted, not just the two changed rows.
                var responseModel = Api.Send<bool>(EndPoints.OperasyonSatirUpdate, operasyonListesi);
                // The move counts as saved only with HTTP 200, the expected DURUM marker and a
                // true ICERIK; anything else shows the error toast.
                if (responseModel.Status == System.Net.HttpStatusCode.OK && responseModel.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SIPARISTEN_URETIM) && (responseModel.Response?.ICERIK ?? false) == true)
                {
                    // The detail source is replaced only after a successful save, and the grid is
                    // then refreshed to show the new order.
                    OprsDetDataSource = operasyonListesi;
                    if (grid2 is not null) await grid2.RefreshGrid();
                }
                else
                    Toast?.ShowError(Localizer["siralamaguncellemesirasindahataolustu"]);
            }
        }
        /// <summary>
        /// Context menu action that moves the clicked operation row one place down by swapping sira
        /// with the row numbered one higher.
        /// </summary>
        protected virtual async Task ContextMenu_RowDownClick(RowContextMenuItemTemplateContext context)
        {
            if (grid2?.GetDataItem(context.VisibleIndex) is not UretimEmriRotaListResultModel selectedData)
            {
                return; // Satır bulunamazsa çık
            }
            int? oldSira = selectedData.operasyon_sira;
            UretimEmriRotaListResultModel nextData = OprsDetDataSource.FirstOrDefault(m => m.operasyon_sira == (oldSira + 1));

            // There is no upper bound check; the last row has no row numbered one higher, so the
            // lookup returns null and nothing changes.
            if (nextData is not null)
            {
                nextData.operasyon_sira = oldSira;
                selectedData.operasyon_sira = oldSira + 1;
                List<UretimEmriRotaListResultModel> operasyonListesi = OprsDetDataSource.OrderBy(m => m.operasyon_sira).ToList();
                var responseModel = Api.Send<bool>(EndPoints.OperasyonSatirUpdate, operasyonListesi);
                if (responseModel.Status == System.Net.HttpStatusCode.OK && responseModel.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SIPARISTEN_URETIM) && (responseModel.Response?.ICERIK ?? false) == true)
                {
                    OprsDetDataSource = operasyonListesi;
                    if (grid2 is not null) await grid2.RefreshGrid();
                }
                else
                    Toast?.ShowError(Localizer["siralamaguncellemesirasindahataolustu"]);
            }
        }
        /// <summary>
        /// Moves the focused operation row up. It uses the same swap, save and refresh steps as the
        /// context menu version but takes the row from selectedIndex.
        /// </summary>
        protected virtual async Task RowUpClick()
        {
            if (selectedIndex == -1)
            {
                return; // Satır bulunamazsa çık
            }

            // Satırı bul
            if (grid2?.GetDataItem(selectedIndex) is not UretimEmriRotaListResultModel selectedData)
            {
                return; // Satır bulunamazsa çık
            }

            int? oldSira = selectedData.operasyon_sira;
            UretimEmriRotaListResultModel nextData = OprsDetDataSource.FirstOrDefault(m => m.operasyon_sira == (oldSira - 1));

            // Yukarı taşınıyorsa
            if (oldSira > 1 && nextData is not null)
            {
                nextData.operasyon_sira = oldSira; // Bir önceki satırı aşağı çek
                selectedData.operasyon_sira = oldSira - 1; // Hedef satırı bir üst konuma çek
                List<UretimEmriRotaListResultModel> operasyonListesi = OprsDetDataSource.OrderBy(m => m.operasyon_sira).ToList();
                var responseModel = Api.Send<bool>(EndPoints.OperasyonSatirUpdate, operasyonListesi);
                if (responseModel.Status == System.Net.HttpStatusCode.OK && responseModel.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SIPARISTEN_URETIM) && (responseModel.Response?.ICERIK ?? false) == true)
                {
                    OprsDetDataSource = operasyonListesi;
                    if (grid2 is not null) await grid2.RefreshGrid();
                }
                else
                    Toast?.ShowError(Localizer["siralamaguncellemesirasindahataolustu"]);
            }
        }
        /// <summary>
        /// Moves the focused operation row down, with the same rules as ContextMenu_RowDownClick
        /// but using selectedIndex.
        /// </summary>
        protected virtual async Task RowDownClick()
        {
            if (selectedIndex == -1)
            {
                return; // Satır bulunamazsa çık
            }

            // Satırı bul
            if (grid2?.GetDataItem(selectedIndex) is not UretimEmriRotaListResultModel selectedData)
            {
                return; // Satır bulunamazsa çık
            }

            int? oldSira = selectedData.operasyon_sira;
            UretimEmriRotaListResultModel nextData = OprsDetDataSource.FirstOrDefault(m => m.operasyon_sira == (oldSira + 1));

            // Aşağı taşınıyorsa
            if (nextData is not null)
            {
                nextData.operasyon_sira = oldSira; // Bir sonraki satırı yukarı çek
                selectedData.operasyon_sira = oldSira + 1; // Hedef satırı bir alt konuma çek
                List<UretimEmriRotaListResultModel> operasyonListesi = OprsDetDataSource.OrderBy(m => m.operasyon_sira).ToList();
                var responseModel = Api.Send<bool>(EndPoints.OperasyonSatirUpdate, operasyonListesi);
                if (responseModel.Status == System.Net.HttpStatusCode.OK && responseModel.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SIPARISTEN_URETIM) && (responseModel.Response?.ICERIK ?? false) == true)
                {
                    OprsDetDataSource = operasyonListesi;
                    if (grid2 is not null) await grid2.RefreshGrid();
                }
                else
                    Toast?.ShowError(Localizer["siralamaguncellemesirasindahataolustu"]);
            }
        }
        private List<UretimOpersayonButonlariModel> filter_durum { get; set; } = new();
        public List<SubeModel> Filter_SubeList { get; set; } = new();
        public List<AmbarModel> Filter_AmbarModel { get; set; } = new();

        /// <summary>
        /// Records the focused row's visible index so the toolbar move actions know which row to
        /// act on.
        /// </summary>
        private void OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
        {
            selectedIndex = e.VisibleIndex;
        }
        /// <summary>
        /// Returns the machines of a station. A null station returns an empty list without calling
        /// the server, and a failed or unmarked response also gives an empty list.
        /// </summary>
        protected virtual List<MakineModel> GetMakineListFromIstasyon(int? istasyon)
        {
            if (istasyon is not null)
            {
                var responseModel = Api.Send<List<MakineModel>>(EndPoints.MakineGetListFromIstasyonId, ("id", istasyon.ToString()));
                if (responseModel.Status == System.Net.HttpStatusCode.OK && responseModel.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SIPARISTEN_URETIM))
                {
                    return responseModel?.Response?.ICERIK ?? [];
                }
            }
            return [];
        }
        /// <summary>
        /// Returns the operators of a station, with the same empty-list rules as
        /// GetMakineListFromIstasyon.
        /// </summary>
        protected virtual List<OperatorModel> GetOperatorListFromIstasyon(int? istasyon)
        {
            if (istasyon is not null)
            {
                var responseModel = Api.Send<List<OperatorModel>>(EndPoints.OperatorGetListFromIstasyonId, ("id", istasyon.ToString()));
                if (responseModel.Status == System.Net.HttpStatusCode.OK && responseModel.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SIPARISTEN_URETIM))
                {
                    return responseModel?.Response?.ICERIK ?? [];
                }
            }
            return [];
        }

        /// <summary>
        /// Operation-row template that shows a single-select station picker bound to istasyon_id.
        /// Here the context is cast straight to the row model rather than a grid cell context.
        /// </summary>
        private Microsoft.AspNetCore.Components.RenderFragment IstasyonItemTemplate(object context) => __builder =>
        {
            var model = context as UretimEmriRotaListResultModel;

            if (model is not null)
            {
                __builder.OpenElement(0, "span");
                __builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");

                __builder.OpenElement(2, "span");
                __builder.AddAttribute(3, "class", "align-items-center d-flex h-100 w-100");
                __builder.OpenComponent<QuavinexPageSelectBox<IstasyonModel, MamulSelectBoxPage<IstasyonModel>>>(4);
                __builder.AddAttribute(5, "InGrid", true);
                __builder.AddAttribute(6, "ReadOnly", false);
                __builder.AddAttribute(7, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                __builder.AddAttribute(8, "Value", model.istasyon_id);
                __builder.AddAttribute(9, "Selecting", EventCallback.Factory.Create<Client.Components.Models.SelectBoxSelectingEventArgs<QUAVINEXModels.Models.Api.IstasyonModel>>(this, async args =>
                {
                    // On selecting a station, OprsChanged runs for the row before StateHasChanged,
                    // so the UI redraws only after that handling finishes.
                    await OprsChanged(model, true);
                    StateHasChanged();
                }));
                __builder.AddAttribute(10, "CurrentPage", this);
                __builder.AddAttribute(11, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                __builder.CloseComponent();
                __builder.CloseElement();

                __builder.CloseElement();
            }
        };
        /// <summary>
        /// Operation-row template that shows a multi-select machine picker, pre-filled with the ids
        /// of the machines already on the row.
        /// </summary>
        private Microsoft.AspNetCore.Components.RenderFragment MakinelerItemTemplate(object context) => __builder =>
        {
            var model = context as UretimEmriRotaListResultModel;

            if (model is not null)
            {
                __builder.OpenElement(0, "span");
                __builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");

                __builder.OpenElement(2, "span");
                __builder.AddAttribute(3, "class", "align-items-center d-flex h-100 w-100");
                __builder.OpenComponent<QuavinexPageSelectBox<MakineModel, MultipleMamulSelectBoxPage<MakineModel>>>(4);
                __builder.AddAttribute(5, "InGrid", true);
                __builder.AddAttribute(6, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                // A machine entry with a null makine_id is passed as its type's default instead of
                // being dropped.
                __builder.AddAttribute(7, "MultipleValues", model.makineler.Select(p1 => p1.makine_id ?? default).ToList());
                // The chosen machines go to MakineSelected for this row, and StateHasChanged then
                // redraws the grid.
                __builder.AddAttribute(8, "MultipleSelected", (Action<List<MakineModel>>)(async (List<MakineModel> args) =>
                {
                    await MakineSelected(model, args);
                    StateHasChanged();
                }));
                __builder.AddAttribute(9, "IsMultipleSelect", true);
                __builder.AddAttribute(10, "CurrentPage", this);
                __builder.AddAttribute(11, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                // The picker's list comes from the row's current station;
                // GetMakineListFromIstasyon runs each time this fragment renders, so a station
                // change is reflected on the next render.
                __builder.AddAttribute(12, "PageParameters", new[] { ("CustomListAction", (object)GetMakineListFromIstasyon(model.istasyon_id)) });
                __builder.CloseComponent();
                __builder.CloseElement();

                __builder.CloseElement();
            }
        };
        private string? message = "";
    }
}
