/*
 * Blazor component that edits the extra units of the stock given in Masraf, and the barcodes of
 * each unit, writing its markup in code. The parent may pass the unit list through the two-way
 * BirimData binding. If it does not, the list is fetched after the first render, and the parent
 * page's loader is then closed. The full unit catalogue is loaded at startup into _BirimList, and
 * the add popup offers only catalogue units not yet used, turning the chosen operator and
 * multiplier into a new StokBirimListModel row. A row's barcode button sets ActiveData, and the
 * barcode popup grid then edits that row's barkod_list in place through the grid edit events.
 */
using Enums = QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.Stok.MasrafKart
{
    public class Masraf_Birim : ComponentBase
    {
        #region Servisler

        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject] private System.Net.Http.HttpClient HttpClient { get; set; }
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private Client.Services.EnumService EnumService { get; set; }
        [Inject] private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Client.Services.ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject] private Client.Services.ApiService Api { get; set; }
        [Inject] private Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        #endregion

        #region Parametreler

        /// <summary>
        /// Owning page; after the first render its CloseLoader is called once, whatever happened to
        /// the unit load.
        /// </summary>
        [Parameter] public Masraf? MasrafPage { get; set; }
        /// <summary>
        /// Stock whose units are edited; its id, a_birim (main unit) and a_sfiyat feed the load
        /// request, the add popup filter and the price of each new unit.
        /// </summary>
        [Parameter] public StokModel Masraf { get; set; } = new StokModel();
        [Parameter] public StokInsertModel MasrafInsertModel { get; set; } = new StokInsertModel();

        /// <summary>
        /// Backing field for BirimData; null means the parent supplied no list and
        /// OnAfterRenderAsync must load it.
        /// </summary>
        private List<StokBirimListModel> _birimData;
        [Parameter] public List<StokBirimListModel> BirimData
        {
            get => _birimData;
            // The setter notifies the parent only when a different list reference is assigned;
            // adding to or removing from the same list never passes through here.
            set
            {
                if (_birimData != value)
                {
                    _birimData = value;
                    // The callback is started on a thread-pool task and not awaited, so the setter
                    // returns before the parent has handled the new list.
                    Task.Run(async () => await BirimDataChanged.InvokeAsync(value));
                }
            }
        }
        [Parameter] public EventCallback<List<StokBirimListModel>> BirimDataChanged { get; set; }

        #endregion

        #region Degiskenler

        /// <summary>
        /// The component references below are filled by the reference captures in BuildRenderTree,
        /// so they stay null until the first render has run.
        /// </summary>
        protected GridViewTemplate GridViewTemplate { get; set; }
        protected GridView grid { get; set; }
        protected ToastProvider Toast { get; set; }
        protected Popup BarkodPopup { get; set; }
        protected Popup BarkodEklePopup { get; set; }
        protected GridView? BarkodGrid { get; set; }
        /// <summary>
        /// Unit row whose barcodes the barcode popup shows; set by ShowBarkodPopup and read by
        /// every barcode grid handler.
        /// </summary>
        protected StokBirimListModel ActiveData { get; set; } = new StokBirimListModel();

        /// <summary>
        /// Barcode types for the barcode type column's combo box; key and value are the same text,
        /// so the stored barkod_tip equals the shown name.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> BarkodList { get; set; } = new List<KeyValuePair<string, string>>()
        {
            new KeyValuePair<string,string>("EAN8","EAN8"),
            new KeyValuePair<string,string>("EAN13","EAN13"),
            new KeyValuePair<string,string>("TERAZİ","TERAZİ"),
            new KeyValuePair<string,string>("CODE39","CODE39"),
            new KeyValuePair<string,string>("CODE128","CODE128"),
            new KeyValuePair<string,string>("UPC E","UPC E"),
            new KeyValuePair<string,string>("UPC A","UPC A"),
            new KeyValuePair<string,string>("INTof5","INTof5"),
            new KeyValuePair<string,string>("PLU","PLU")
        }.AsEnumerable();

        /// <summary>
        /// Whole unit catalogue from StokBirimGetList; it stays empty until the background load in
        /// OnInitializedAsync has finished.
        /// </summary>
        protected List<StokBirimModel> _BirimList { get; set; } = new List<StokBirimModel>();

        /// <summary>
        /// Filtered copy of the catalogue bound to the add popup's combo box, rebuilt each time
        /// ShowBarkodEklePopup runs.
        /// </summary>
        protected List<StokBirimModel> BirimList { get; set; } = new List<StokBirimModel>();
        protected string SelectedBirim { get; set; }
        /// <summary>
        /// Either "*" or "/"; decides in YeniBirimEkle whether SelectedCarpan is used as is or
        /// inverted, and is reset to "*" after each add.
        /// </summary>
        protected string SelectedCarpanTur { get; set; } = "*";
        /// <summary>
        /// Multiplier typed in the add popup; zero is rejected by YeniBirimEkle, and zero is also
        /// the value it resets to after an add.
        /// </summary>
        protected double SelectedCarpan { get; set; }
        #endregion

        protected override async Task OnInitializedAsync()
        {
            // The catalogue load runs on a separate task that is not awaited, so initialization
            // and the first render go on without it; if the add popup is opened before the task
            // ends, its list is built from an empty catalogue.
            Task.Run(() =>
            {
                // Api.Send returns its result directly, so the request completes inside this task
                // rather than being awaited.
                RequestResultModel<List<StokBirimModel>>? result = Api.Send<List<StokBirimModel>>(EndPoints.StokBirimGetList);
                // _BirimList is replaced only when the HTTP status is OK and DURUM matches the
                // success message; any other answer leaves it as it was, and a null ICERIK becomes
                // an empty list.
                if(result.Status == HttpStatusCode.OK)
                {
                    if(result.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.BASARILI))
                    {
                        _BirimList = result.Response.ICERIK ?? new List<StokBirimModel>();
                    }
                }
            });
            await base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Loading waits for the first render so that the Toast reference captured during
            // rendering exists when an error has to be shown.
            if (firstRender)
            {
                if (Masraf != null && BirimData == null) // BirimData == null ise api servisten geliyor demektir.
                {
                    try
                    {
                        // Units are requested from StokLotGet with the stock id as the id
                        // parameter; they come back as StokBirimListModel rows, the same type the
                        // add popup creates.
                        RequestResultModel<List<StokBirimListModel>>? result = Api.Send<List<StokBirimListModel>>(EndPoints.StokLotGet, ("id", Masraf.id.ToString()));
                        if (result.Status == HttpStatusCode.OK)
                        {
                            if (result.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.BASARILI))
                            {
                                // Assigning through the property runs the setter's own
                                // notification; the awaited call below then waits for the parent
                                // before StateHasChanged redraws the grid with the loaded rows.
                                BirimData = result.Response.ICERIK ?? new List<StokBirimListModel>();
                                await BirimDataChanged.InvokeAsync(BirimData);
                                StateHasChanged();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the request are caught and shown as a localized toast
                        // with the exception message appended, so the method still reaches
                        // CloseLoader.
                        Toast?.ShowError(Localizer["birimleryuklenirkenhataolustu"] + ex.Message);
                    }
                }
                // Runs on the first render whether the units were loaded here, handed in by the
                // parent, or failed to load.
                MasrafPage.CloseLoader();
            }
        }

        /// <summary>
        /// Popup sayfasını gösterir
        /// </summary>
        protected void ShowBarkodEklePopup()
        {
            // Offers only catalogue units that are neither the stock's main unit nor already
            // present in BirimData. Example: catalogue ADET, KOLI, KG, main unit ADET, and
            // BirimData holding ADET and KOLI leave only KG.
            BirimList = _BirimList.Where(l => l.adi != Masraf.a_birim && !BirimData.GroupBy(f => f.birim).Select(f => f.Key).Contains(l.adi)).ToList();
            BarkodEklePopup?.Show();
        }

        protected void ShowBarkodPopup(object DataItem)
        {
            // An item that is not a StokBirimListModel falls back to a fresh empty row, so the
            // popup never binds to null.
            ActiveData = DataItem as StokBirimListModel ?? new StokBirimListModel();
            BarkodPopup?.Show();
        }

        /// <summary>
        /// BarkodGrid grid üzerindeki satırlara alan eklediğimiz event
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            // The edit model is cast directly, so the grid must hold StokBirimBarkodListModel
            // items, which BarkodPopupBody provides through ActiveData.barkod_list.
            StokBirimBarkodListModel Kayit = (StokBirimBarkodListModel)e.EditModel;
            if (e.IsNew)
            {
                // New rows are appended to the active unit's list itself, which is the grid's data
                // source, so the row shows up without any copying.
                ActiveData.barkod_list.Add(Kayit);
            }
            else
            {
                // For edits, the original item is found in the list and replaced by the edited
                // copy; if it is no longer there, IndexOf returns -1 and the edit is dropped.
                int Siralama = ActiveData.barkod_list.IndexOf(e.DataItem as StokBirimBarkodListModel);
                if (Siralama >= 0)
                {
                    ActiveData.barkod_list[Siralama] = Kayit;
                }
            }
        }

        /// <summary>
        /// Yeni eklenen barkod satırına varsayılan değerleri atar
        /// </summary>
        /// <param name="e"></param>
        protected virtual void Grid_CustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {
            // Only new rows get defaults; existing rows keep their stored values.
            if (e.IsNew)
            {
                StokBirimBarkodListModel Kayit = (StokBirimBarkodListModel)e.EditModel;
                // The unit comes from the open row because the barcode grid hides the unit
                // column's editor, so it cannot be typed in.
                Kayit.birim = ActiveData.birim;
                Kayit.barkod_tip = "EAN13";
                Kayit.fiyat = 0;
            }
        }

        /// <summary>
        /// Grid elemanına yeni sıra ekler
        /// </summary>
        /// <returns></returns>
        protected virtual async Task Grid_NewLine()
        {
            if (grid == null) return;
            // BeginUpdate and EndUpdate batch the save and the new-row start into one grid
            // refresh; the finally block closes the batch even if saving throws.
            BarkodGrid.BeginUpdate();
            try
            {
                // A row still being edited is saved first, so its values go through
                // Grid_EditModelSaving before the new row starts.
                if (BarkodGrid.IsEditingNewRow() || BarkodGrid.IsEditing())
                {
                    await BarkodGrid.SaveChangesAsync();
                }
                await BarkodGrid.StartEditNewRowAsync();
            }
            finally
            {
                BarkodGrid.EndUpdate();
            }
        }

        /// <summary>
        /// Grid elemanından sıra Siler
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected virtual async Task Grid_DeleteLine(int index)
        {
            // Pending edits are saved before the index is resolved, so a row in edit is committed
            // to barkod_list first.
            if (BarkodGrid.IsEditingNewRow() || BarkodGrid.IsEditing())
            {
                await BarkodGrid?.SaveChangesAsync();
            }
            // The row is found by its visible index on the grid and removed from barkod_list as an
            // object; selection is then cleared on that item, on the page and on the whole grid.
            var model = (StokBirimBarkodListModel)BarkodGrid.GetDataItem(index);
            ActiveData.barkod_list.Remove(model);
            BarkodGrid.DeselectDataItem(model);
            BarkodGrid.DeselectAllOnPage();
            await BarkodGrid.DeselectAllAsync();
        }

        protected void GetBarkod(StokBirimBarkodListModel model)
        {
            // A missing type defaults to EAN13, the same default new rows get, and a barcode for
            // that type is then generated into the row.
            model.barkod_tip ??= "EAN13";
            model.barkod = Utilities.Extensions.BARKOD_URET(model.barkod_tip);
        }

        /// <summary>
        /// Combobox üzerinden yeni birim eklemek için çalışan method
        /// </summary>
        protected void YeniBirimEkle()
        {
            // Validation order: a unit must be chosen, then the multiplier must be nonzero; each
            // failure shows a toast and adds nothing.
            if (string.IsNullOrEmpty(SelectedBirim))
            {
                Toast?.ShowError("Geçerli bir birim seçiniz.");
                return;
            }
            if (SelectedCarpan == 0)
            {
                Toast?.ShowError("Birim çarpanı 0 olamaz.");
                return;
            }
            // "*" keeps the multiplier and "/" inverts it. Example: "/" with 12 gives 1/12 ≈
            // 0.0833, so with a_sfiyat 120 the new unit's price is 10; "*" with 12 gives a price
            // of 1440.
            double carpan = SelectedCarpanTur == "*" ? SelectedCarpan : 1 / SelectedCarpan;
            // The row is added to the bound list in place, so the BirimData setter does not run; a
            // new GUID string gives each added row its own lot_adi, and silinebilir_mi true lets
            // DeleteBirim remove it later.
            BirimData.Add(new StokBirimListModel
            {
                stok_id = this.Masraf.id,
                lot_adi = Guid.NewGuid().ToString(),
                giren = 0,
                cikan = 0,
                kalan = 0,
                barkod_list = new List<StokBirimBarkodListModel>(),
                barkod_tip = "EAN13",
                birim = SelectedBirim,
                birim_carpan = carpan,
                ekbirim = 1,
                fiyat = Masraf.a_sfiyat * carpan,
                stok_ana_birim = Masraf.a_birim,
                silinebilir_mi = true
            });
            // The inputs go back to their starting values so the popup opens blank next time; the
            // grid is then reloaded and the popup closed.
            SelectedCarpanTur = "*";
            SelectedCarpan = 0;
            SelectedBirim = null;
            grid?.Reload();
            BarkodEklePopup?.Close();
            StateHasChanged();
        }

        protected void DeleteBirim(int index)
        {
            // The row is read from the grid by visible index, so the index must belong to the
            // grid's current view.
            StokBirimListModel Value = (StokBirimListModel)grid.GetDataItem(index);
            // The main unit row is never removed, and neither is any row marked as not deletable;
            // only the remaining rows are taken out of BirimData.
            if (Value.birim == Value.stok_ana_birim)
            {
                Toast?.ShowError("Stoğun ana birimi silinemez.");
                return;
            }
            if (!Value.silinebilir_mi)
            {
                Toast?.ShowError("Seçilen birim kullanılmaktadır, silinemez.");
                return;
            }
            // Removal is done in place on the bound list, followed by a grid reload so the row
            // disappears.
            BirimData.Remove(Value);
            grid?.Reload();
            StateHasChanged();
        }

        #region Gorunum

        /// <summary>
        /// Markup is written by hand. Sequence numbers are fixed per call site so the renderer can
        /// match frames between renders, and each fragment method below keeps its own numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-md-12 col-sm-12 align-items-start");

            // GridViewTemplate receives the grid reference and two fragments: the header with the
            // add button, and the body with the units grid.
            builder.OpenComponent<GridViewTemplate>(7);
            builder.AddComponentParameter(8, "grid", grid);
            builder.AddComponentParameter(9, "HeaderCssClas", "col-12 d-flex mb-2 bg-gray-300i bg-opacity-25");
            builder.AddComponentParameter(10, "GridHeader", (RenderFragment)BirimGridHeader);
            builder.AddComponentParameter(14, "GridBody", (RenderFragment)BirimGridBody);
            builder.AddComponentReferenceCapture(62, value => GridViewTemplate = (GridViewTemplate)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<Popup>(64);
            // Popup bodies ignore the popup context and render the same fragment each time; this
            // first popup is the add-unit dialog opened by ShowBarkodEklePopup.
            builder.AddComponentParameter(65, "Body", (RenderFragment<IPopupElementInfo>)(context => BirimEklePopupBody));
            builder.AddComponentParameter(96, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => BirimEklePopupFooter));
            builder.AddComponentReferenceCapture(102, value => BarkodEklePopup = (Popup)value);
            builder.CloseComponent();

            // The second popup shows the barcode grid for ActiveData and is opened by
            // ShowBarkodPopup.
            builder.OpenComponent<Popup>(104);
            builder.AddComponentParameter(105, "MinHeight", "50hw");
            builder.AddComponentParameter(106, "MinWidth", "40vw");
            builder.AddComponentParameter(107, "Body", (RenderFragment<IPopupElementInfo>)(context => BarkodPopupBody));
            builder.AddComponentParameter(171, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => BarkodPopupFooter));
            builder.AddComponentReferenceCapture(177, value => BarkodPopup = (Popup)value);
            builder.CloseComponent();

            // ToastProvider is rendered last and captured into Toast, which carries every
            // validation and error message here; calls use Toast?. because it is null before the
            // first render.
            builder.OpenComponent<ToastProvider>(179);
            builder.AddComponentReferenceCapture(180, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Birim listesinin üst kısmındaki ekle butonu
        /// </summary>
        private void BirimGridHeader(RenderTreeBuilder builder)
        {
            builder.OpenComponent<QuavinexTooltipButton>(11);
            builder.AddComponentParameter(12, "Text", (string)Localizer["birimekle"]);
            // The header button opens the add-unit popup after refreshing its unit list.
            builder.AddComponentParameter(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ShowBarkodEklePopup));
            builder.CloseComponent();
        }

        /// <summary>
        /// Stoğa ait birimlerin listelendiği grid
        /// </summary>
        private void BirimGridBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridView>(15);
            // The grid binds to BirimData itself, so in-place adds and removes show up after the
            // grid is reloaded.
            builder.AddComponentParameter(16, "Data", BirimData);
            builder.AddComponentParameter(17, "style", "height: 45vh;");
            builder.AddComponentParameter(18, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(19, "FocusedRowEnabled", false);
            builder.AddComponentParameter(20, "ShowFilterRow", true);
            builder.AddComponentParameter(21, "ShowRowContextMenu", true);
            builder.AddComponentParameter(22, "TextWrapEnabled", false);
            builder.AddComponentParameter(23, "Pager", false);
            builder.AddComponentParameter(24, "Columns", (RenderFragment)BirimGridColumns);
            builder.AddComponentReferenceCapture(61, value => grid = (GridView)value);
            builder.CloseComponent();
        }

        private void BirimGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridCommandColumn>(25);
            builder.AddComponentParameter(26, "Width", "65px");
            builder.AddComponentParameter(27, "ShowInColumnChooser", false);
            // An empty header template leaves the command column header blank.
            builder.AddComponentParameter(28, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => header => { }));
            builder.AddComponentParameter(29, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
            {
                // The row is looked up by visible index to colour the icon: deletable rows get
                // text-primary and others text-muted, while a click on either still goes to
                // DeleteBirim, which applies the rule.
                StokBirimListModel birim = (StokBirimListModel)grid.GetDataItem(context.VisibleIndex);
                cell.OpenElement(30, "a");
                cell.AddAttribute(31, "style", "text-decoration: none;");
                cell.AddAttribute(32, "class", "cursor-pointer");
                cell.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteBirim(context.VisibleIndex)));
                cell.OpenElement(34, "i");
                cell.AddAttribute(35, "class", "fas fa-trash-alt user-select-none fs-2 " + (birim.silinebilir_mi ? "text-primary" : "text-muted"));
                cell.CloseElement();
                cell.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(37);
            builder.AddComponentParameter(38, "Caption", (string)Localizer["birim"]);
            builder.AddComponentParameter(39, "FieldName", "birim");
            builder.AddComponentParameter(40, "MinWidth", 120);
            builder.AddComponentParameter(41, "Width", "auto");
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(43);
            builder.AddComponentParameter(44, "Caption", (string)Localizer["carpan"]);
            // carpan_str is shown as the model gives it; it is not computed in this component.
            builder.AddComponentParameter(45, "FieldName", "carpan_str");
            builder.AddComponentParameter(46, "MinWidth", 120);
            builder.AddComponentParameter(47, "Width", "auto");
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(49);
            builder.AddComponentParameter(50, "Caption", (string)Localizer["barkodlistesi"]);
            builder.AddComponentParameter(51, "Name", "barkod_list");
            builder.AddComponentParameter(52, "MinWidth", 120);
            builder.AddComponentParameter(53, "Width", "30");
            // Instead of a value, this column shows a button that opens the barcode popup for its
            // row's data item.
            builder.AddComponentParameter(54, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
            {
                cell.OpenElement(55, "span");
                cell.AddAttribute(56, "tabindex", "-1");
                cell.AddAttribute(57, "class", "fs-6 ps-1");
                cell.OpenComponent<QuavinexTooltipButton>(58);
                cell.AddComponentParameter(59, "Text", (string)Localizer["barkodlistesi"]);
                cell.AddComponentParameter(60, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowBarkodPopup(context.DataItem)));
                cell.CloseComponent();
                cell.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Yeni birim seçimi ve çarpan girişi
        /// </summary>
        private void BirimEklePopupBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "d-flex align-items-center fs-2");

            // Units are chosen by name, since adi is both text and value, so SelectedBirim holds
            // the name later stored in the new row's birim.
            builder.OpenComponent<ComboBoxInput<StokBirimModel, string>>(68);
            builder.AddComponentParameter(69, "InfoTooltip", (string)Localizer["tooltip_masraf_fiyatbilgisi_seciniz"]);
            builder.AddComponentParameter(70, "NullText", (string)Localizer["seciniz"]);
            builder.AddComponentParameter(71, "TextFieldName", "adi");
            builder.AddComponentParameter(72, "ValueFieldName", "adi");
            builder.AddComponentParameter(73, "Data", (IEnumerable<StokBirimModel>)BirimList);
            builder.AddComponentParameter(74, "Value", SelectedBirim);
            builder.AddComponentParameter(75, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => SelectedBirim = value));
            builder.AddComponentParameter(76, "ValueExpression", (Expression<Func<string>>)(() => SelectedBirim));
            builder.CloseComponent();

            // The layout reads as "chosen unit = main unit, operator, multiplier", matching how
            // YeniBirimEkle turns the inputs into birim_carpan.
            builder.AddMarkupContent(78, "<span class=\"p-2\">=</span>");

            builder.OpenElement(79, "span");
            builder.AddAttribute(80, "class", "p-2");
            builder.AddContent(81, Masraf.a_birim);
            builder.CloseElement();

            builder.OpenComponent<ComboBoxInput<KeyValuePair<string, string>, string>>(83);
            builder.AddComponentParameter(84, "TextFieldName", "Value");
            builder.AddComponentParameter(85, "ValueFieldName", "Key");
            // The operator choices map "*" and "/" to themselves and feed SelectedCarpanTur.
            builder.AddComponentParameter(86, "Data", (IEnumerable<KeyValuePair<string, string>>)new Dictionary<string, string> { { "*", "*" }, { "/", "/" } });
            builder.AddComponentParameter(87, "Value", SelectedCarpanTur);
            builder.AddComponentParameter(88, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => SelectedCarpanTur = value));
            builder.AddComponentParameter(89, "ValueExpression", (Expression<Func<string>>)(() => SelectedCarpanTur));
            builder.CloseComponent();

            // The multiplier input writes straight into SelectedCarpan; a zero is caught only when
            // the add button is pressed.
            builder.OpenComponent<QUAVINEXInput<double>>(91);
            builder.AddComponentParameter(92, "Label", "");
            builder.AddComponentParameter(93, "Value", SelectedCarpan);
            builder.AddComponentParameter(94, "ValueChanged", EventCallback.Factory.Create<double>(this, (double value) => SelectedCarpan = value));
            builder.AddComponentParameter(95, "ValueExpression", (Expression<Func<double>>)(() => SelectedCarpan));
            builder.CloseComponent();

            builder.CloseElement();
        }

        private void BirimEklePopupFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxButton>(97);
            builder.AddComponentParameter(98, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(99, "CssClass", "btn btn-light-success btn-sm");
            builder.AddComponentParameter(100, "Text", (string)Localizer["ekle"]);
            // The button runs YeniBirimEkle, which validates the inputs, adds the row and closes
            // this popup.
            builder.AddComponentParameter(101, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, YeniBirimEkle));
            builder.CloseComponent();
        }

        /// <summary>
        /// Seçilen birime ait barkodların düzenlendiği grid
        /// </summary>
        private void BarkodPopupBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridView>(108);
            // Bound to the active unit's barcode list, so the edit events below change that unit's
            // data directly.
            builder.AddComponentParameter(109, "Data", ActiveData.barkod_list);
            builder.AddComponentParameter(110, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(111, "style", "height: 70vh;");
            // Cell editing is used, with EditModelSaving writing rows back and CustomizeEditModel
            // filling defaults on new rows.
            builder.AddComponentParameter(112, "EditMode", GridEditMode.EditCell);
            builder.AddComponentParameter(113, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
            builder.AddComponentParameter(114, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, Grid_CustomizeEditModel));
            builder.AddComponentParameter(115, "Columns", (RenderFragment)BarkodGridColumns);
            builder.AddComponentReferenceCapture(170, value => BarkodGrid = (GridView)value);
            builder.CloseComponent();
        }

        private void BarkodGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridCommandColumn>(116);
            builder.AddComponentParameter(117, "Width", "65px");
            builder.AddComponentParameter(118, "ShowInColumnChooser", false);
            builder.AddComponentParameter(119, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => header =>
            {
                header.OpenElement(120, "a");
                header.AddAttribute(121, "style", "text-decoration: none;");
                header.AddAttribute(122, "class", "cursor-pointer");
                // The plus icon in the header starts a new barcode row through Grid_NewLine.
                header.AddAttribute(123, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Grid_NewLine));
                header.AddMarkupContent(124, "<i class=\"fas fa-plus user-select-none fs-2 text-primary\"></i>");
                header.CloseElement();
            }));
            // Display cells get a delete link for the row at their visible index.
            builder.AddComponentParameter(125, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
            {
                cell.OpenElement(126, "a");
                cell.AddAttribute(127, "style", "text-decoration: none;");
                cell.AddAttribute(128, "class", "cursor-pointer");
                cell.AddAttribute(129, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => Grid_DeleteLine(context.VisibleIndex))));
                cell.AddMarkupContent(130, "<i class=\"fas fa-trash-alt user-select-none fs-2 text-primary\"></i>");
                cell.CloseElement();
            }));
            builder.AddComponentParameter(131, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => cell =>
            {
                cell.OpenElement(132, "a");
                cell.AddAttribute(133, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () =>
                {
                    // In edit mode, a row with no data item is a new row not yet saved, so the
                    // link cancels the edit instead of deleting; saved rows are deleted without
                    // awaiting the task.
                    if (context.DataItem == null)
                    {
                        await BarkodGrid?.CancelEditAsync();
                    }
                    else
                    {
                        _ = Grid_DeleteLine(context.VisibleIndex);
                    }
                })));
                cell.AddAttribute(134, "style", "text-decoration: none;");
                cell.AddAttribute(135, "class", "cursor-pointer");
                cell.AddMarkupContent(136, "<i class=\"fas fa-trash-alt user-select-none fs-2 text-primary\"></i>");
                cell.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(138);
            builder.AddComponentParameter(139, "Caption", (string)Localizer["barkod"]);
            builder.AddComponentParameter(140, "FieldName", "barkod");
            builder.AddComponentParameter(141, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => cell =>
            {
                // The editor binds to the edit model, not the list item, so typed text reaches
                // barkod_list only when the row is saved.
                StokBirimBarkodListModel model = context.EditModel as StokBirimBarkodListModel;
                cell.OpenComponent<QUAVINEXInput<string>>(142);
                cell.AddComponentParameter(143, "AutoFocus", true);
                cell.AddComponentParameter(144, "KeyList", new List<string> { "F5" });
                cell.AddComponentParameter(145, "OnKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, (KeyboardEventArgs e) =>
                {
                    // F5 fills the barcode through GetBarkod, using the row's current barcode
                    // type.
                    if (e.Key == "F5")
                    {
                        GetBarkod(model);
                    }
                }));
                cell.AddComponentParameter(146, "Value", model.barkod);
                cell.AddComponentParameter(147, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => model.barkod = value));
                cell.AddComponentParameter(148, "ValueExpression", (Expression<Func<string>>)(() => model.barkod));
                cell.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(150);
            builder.AddComponentParameter(151, "Caption", (string)Localizer["birim"]);
            builder.AddComponentParameter(152, "FieldName", "birim");
            // The unit column is shown but has no editor; CustomizeEditModel supplies its value.
            builder.AddComponentParameter(153, "DataRowEditorVisible", false);
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(155);
            builder.AddComponentParameter(156, "Caption", (string)Localizer["fiyat"]);
            builder.AddComponentParameter(157, "FieldName", "fiyat");
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(159);
            builder.AddComponentParameter(160, "Caption", (string)Localizer["barkodtip"]);
            builder.AddComponentParameter(161, "FieldName", "barkod_tip");
            // The barcode type is edited with a combo over BarkodList; Key is stored, and Contains
            // filtering matches typed text anywhere in the name.
            builder.AddComponentParameter(162, "EditSettings", (RenderFragment)(settings =>
            {
                settings.OpenComponent<DxComboBoxSettings>(163);
                settings.AddComponentParameter(164, "Data", BarkodList);
                settings.AddComponentParameter(165, "ValueFieldName", "Key");
                settings.AddComponentParameter(166, "TextFieldName", "Value");
                settings.AddComponentParameter(167, "FilteringMode", DataGridFilteringMode.Contains);
                settings.AddComponentParameter(168, "ClearButtonDisplayMode", DataEditorClearButtonDisplayMode.Auto);
                settings.AddComponentParameter(169, "ShowValidationIcon", (bool?)false);
                settings.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BarkodPopupFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxButton>(172);
            builder.AddComponentParameter(173, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(174, "CssClass", "btn btn-light-danger btn-sm");
            builder.AddComponentParameter(175, "Text", (string)Localizer["kapat"]);
            // Closing only hides the popup; the edits already live in ActiveData.barkod_list, on
            // the row object taken from the units grid's data item.
            builder.AddComponentParameter(176, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => BarkodPopup?.Close())));
            builder.CloseComponent();
        }

        #endregion
    }
}
