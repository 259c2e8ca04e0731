/*
 * Lets a user choose a source document type, a target type, a cari, a date range and a set of
 * branches, then lists matching source documents from the API. These show in a master grid, with a
 * detail grid of the focused record's lines. The checked records are then posted for conversion
 * into a new document of the target type. All markup is built by hand: BuildRenderTree places a
 * loading panel around the grid template, a save popup and a toast host, and OnInitialized
 * supplies the tab footer buttons that drive loading, creating and closing. The usual order is
 * filter, LoadGridData, check rows, OpenSavePopup (which fills RequestModel and starts
 * BelgeNoGetir), then SubmitSavePopup, which can open the created document in a tab. The filter
 * properties, Data and RequestModel are shared state read by both the render code and these
 * handlers.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.SatisDagitim.Fatura;

/// <summary>
/// Implements ITabLayoutPage so the tab layout can host the page; the interface members near the
/// end carry the title, footer fragment and popup-select callbacks the layout reads.
/// </summary>
public class FaturaCevir : ComponentBase, ITabLayoutPage, IDisposable
{
    #region Serviceler
    [Inject] IStringLocalizer<global::Client.Components.Resources.Resource> Localizer { get; set; }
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
    [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
    #endregion
    /// <summary>
    /// Backing field for FooterFragment; it is only assigned in OnInitialized, so the footer is
    /// null before initialization.
    /// </summary>
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    /// <summary>
    /// These component references are filled by reference captures during rendering, so they stay
    /// null until the first render; the handlers reach them through null-conditional calls for that
    /// reason.
    /// </summary>
    protected GridViewTemplate gridViewTemplate { get; set; }
    protected GridView grid { get; set; }
    protected Popup SavePopup { get; set; }
    protected ToastProvider Toast { get; set; }
    /// <summary>
    /// Bound two ways to the LoadingPanelComponent; LoadGridData turns it on before the list
    /// request and off after it.
    /// </summary>
    protected bool LoadingPanelVisible { get; set; }
    /// <summary>
    /// Each entry maps one source document type id to the target type ids it may be converted into,
    /// and this list feeds both header combo boxes. The first target of an entry becomes the
    /// default target when the source changes. For example, source 71 offers only target 17, while
    /// source 124 offers 11 and 70, with 11 picked first.
    /// </summary>
    protected List<BelgeListModel> BelgeList = new List<BelgeListModel>()
    {
        new BelgeListModel()
        {
            KaynakId = 17,
            KaynakAdi = "Mal Alım Faturası",
            HedefList = new Dictionary<int, string>() {
                {17, "Mal Alım Faturası"},
            }
        },
        new BelgeListModel()
        {
            KaynakId = 18,
            KaynakAdi = "Alınan Hizmet Faturası",
            HedefList = new Dictionary<int, string>() {
                {18, "Alınan Hizmet Faturası"},
            }
        },
        new BelgeListModel()
        {
            KaynakId = 11,
            KaynakAdi = "Toptan Satış Faturası",
            HedefList = new Dictionary<int, string>() {
                {11, "Toptan Satış Faturası"},
            }
        },
        new BelgeListModel()
        {
            KaynakId = 71,
            KaynakAdi = "Alış Fişi",
            HedefList = new Dictionary<int, string>() {
                {17, "Mal Alım Faturası"},
            }
        },
        new BelgeListModel()
        {
            KaynakId = 88,
            KaynakAdi = "Gider Makbuzu",
            HedefList = new Dictionary<int, string>() {
                {88, "Gider Makbuzu"},
            }
        },
        new BelgeListModel()
        {
            KaynakId = 10,
            KaynakAdi = "Perakende Satış Faturası",
            HedefList = new Dictionary<int, string>() {
                {10, "Perakende Satış Faturası"},
            }
        },
        new BelgeListModel()
        {
            KaynakId = 124,
            KaynakAdi = "Pos Satış Fişi",
            HedefList = new Dictionary<int, string>() {
                {11, "Toptan Satış Faturası"},
                {70, "Satış Fişi"},
            }
        },
        new BelgeListModel()
        {
            KaynakId = 70,
            KaynakAdi = "Satış Fişi",
            HedefList = new Dictionary<int, string>() {
                {11, "Toptan Satış Faturası"},
            }
        },
        new BelgeListModel()
        {
            KaynakId = 14,
            KaynakAdi = "Verilen Hizmet Faturası",
            HedefList = new Dictionary<int, string>() {
                {14, "Verilen Hizmet Faturası"},
            }
        },
    };
    /// <summary>
    /// Keeps HedefId inside the target list of the chosen source. It takes the key of the first
    /// HedefList entry, so choosing 124 sets HedefId to 11. A source id not in BelgeList yields a
    /// null entry, and HedefId falls back to 0.
    /// </summary>
    protected void KaynakChanged()
    {
        var kaynak = BelgeList.FirstOrDefault(l => l.KaynakId == KaynakId);
        HedefId = kaynak?.HedefList.FirstOrDefault().Key ?? 0;
        StateHasChanged();
    }
    #region Filtreler
    /// <summary>
    /// The defaults 17 and 17 match the first BelgeList entry, so the two combos start consistent
    /// without calling KaynakChanged.
    /// </summary>
    public int KaynakId { get; set; } = 17;
    public int HedefId { get; set; } = 17;
    /// <summary>
    /// Null or 0 both mean that no cari is chosen; LoadGridData and OpenSavePopup both stop early
    /// in that case.
    /// </summary>
    public int? CariId { get; set; }
    private List<SubeModel> subeler { get; set; }
    /// <summary>
    /// Branch list loaded lazily on first read, which happens when BuildGridHeader renders the
    /// dropdown. A successful load is cached in subeler, and it also becomes the initial selection.
    /// </summary>
    protected virtual List<SubeModel> Subeler
    {
        get
        {
            if (subeler != null)
                return subeler;
            // Api.Send is called synchronously with no body, so the first render waits for this
            // request.
            RequestResultModel<List<SubeModel>> result = Api.Send<List<SubeModel>>(Utilities.EndPoints.SubeGetList, null);
            if (result.Status == HttpStatusCode.OK)
            {
                // Only a BASARILI status string fills the cache; any other status or HTTP code
                // leaves subeler null.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(ISLEM_SONUC.BASARILI))
                {
                    subeler = result.Response?.ICERIK ?? new();
                }
            }
            // Inserts a placeholder branch with id 0 at the front, so "no branch" records can be
            // included in the id list that LoadGridData sends.
            subeler?.Insert(0, new() { id = 0, adi = "Şubesiz" });
            // On success all branches, the placeholder included, start selected. This is what the
            // SelectAll dropdown shows checked.
            if (subeler != null)
                seciliSubeler = subeler;
            secsube = string.Join(", ", seciliSubeler.Select(f => f.adi).ToList());
            // After a failed load the cache stays null and a fresh empty list is returned, so the
            // next render reads the property again and repeats the request.
            return subeler ?? new();
        }
    }
    /// <summary>
    /// The ids of these branches become sube_list in the list request; the dropdown replaces this
    /// list whenever the user changes the selection.
    /// </summary>
    public List<SubeModel> seciliSubeler { get; set; } = new List<SubeModel>();
    private string secsube = "";
    /// <summary>
    /// Both dates start at today's date as returned by GetDate and are sent to the list endpoint
    /// exactly as chosen.
    /// </summary>
    public DateTime baslangicTarih { get; set; } = DateTime.Now.GetDate();
    public DateTime bitisTarih { get; set; } = DateTime.Now.GetDate();
    #endregion
    /// <summary>
    /// A single instance is reused across popup openings. OpenSavePopup overwrites the type, cari,
    /// id, date and branch fields, but aciklama and belge_no keep their last values until replaced.
    /// </summary>
    protected FaturaCevirRequestModel RequestModel = new FaturaCevirRequestModel();
    /// <summary>
    /// Rows of the master grid; they are replaced only by a successful LoadGridData, so a failed
    /// search leaves the previous rows in place.
    /// </summary>
    protected List<FaturaCevirMasterModel> Data = new List<FaturaCevirMasterModel>();
    /// <summary>
    /// The record whose lines fill the detail grid; it starts as an empty model so the detail grid
    /// binding has an object to read.
    /// </summary>
    protected FaturaCevirMasterModel selectedData = new FaturaCevirMasterModel();
    /// <summary>
    /// Fetches the source documents for the current filters and puts them in Data. It runs from the
    /// search button and from the footer refresh button.
    /// </summary>
    protected void LoadGridData()
    {
        // Without a cari nothing is requested and only an error toast appears.
        if (CariId == null || CariId == 0)
        {
            Toast?.ShowError(Localizer["cariseciniz"]);
            return;
        }
        // Shows the loading panel before the synchronous request and hides it after both the
        // success and the error branches.
        LoadingPanelVisible = true;
        StateHasChanged();
        FaturaCevirListRequestModel pSendModel = new FaturaCevirListRequestModel()
        {
            baslangic_tarih = baslangicTarih,
            bitis_tarih = bitisTarih,
            cari_id = CariId ?? 0,
            kaynak_tur = KaynakId,
            sube_list = seciliSubeler.Select(f => f.id).ToList(),
        };
        // The request carries the date range, cari, source type and branch ids; the target type
        // plays no part in the list.
        var results = Api.Send<List<FaturaCevirMasterModel>>(EndPoints.FaturaCevirGetList, pSendModel);
        if (results.Status == HttpStatusCode.OK)
        {
            if (results.Response?.DURUM == EnumsHelper.GetMessage(ISLEM_SONUC.BASARILI))
            {
                // A successful reply with null ICERIK clears the grid to an empty list.
                Data = results.Response.ICERIK ?? new();
            }
            else
            {
                // The server message is shown when present, otherwise a localized generic error.
                Toast?.ShowError(results.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }
        }
        else
        {
            Toast?.ShowError( results.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
        }
        LoadingPanelVisible = false;
        StateHasChanged();
    }
    /// <summary>
    /// Prepares RequestModel from the checked master rows and opens the save popup. It returns
    /// silently when no cari is set or no row is checked.
    /// </summary>
    protected void OpenSavePopup()
    {
        if (CariId == null || CariId == 0)
        {
            return;
        }
        // Uses the grid's multi-row selection (the checkbox column), not selectedData, so the
        // detail grid's focused record plays no part in which documents are converted.
        List<FaturaCevirMasterModel>? secililer = grid?.GetSelectedDatas<FaturaCevirMasterModel>();
        if (secililer == null || secililer.Count == 0)
            return;

        // The auth provider is cast to CustomAuthStateProvider to read the signed-in user's form
        // data; a missing UserFrm becomes an empty model, giving its default SubeId.
        UserFrmModel user = ((CustomAuthStateProvider)authProvider).UserFrm ?? new UserFrmModel();

        // The branch of the new document starts as the user's own branch, and the popup lets the
        // user change it.
        RequestModel.sube = user.SubeId;
        // The document date always resets to today on each opening, even if an earlier opening
        // changed it.
        RequestModel.belge_tarih = DateTime.Now.GetDate();
        RequestModel.id = secililer.Select(l=>l.id).ToList();
        RequestModel.hedef_tur = HedefId;
        RequestModel.kaynak_tur = KaynakId;
        RequestModel.cari_id = CariId.Value;

        // The number request starts before the popup shows, and its result lands in belge_no
        // later, so the field can be empty for a moment.
        BelgeNoGetir();
        SavePopup?.Show();
    }
    /// <summary>
    /// Posts RequestModel to create the target document. On success it asks whether to open the new
    /// document and, if yes, routes to the editing page for the target type.
    /// </summary>
    protected async Task SubmitSavePopup()
    {
        // The popup closes before the request, so the loading overlay is the only feedback while
        // the post runs.
        SavePopup?.Close();
        await LoadingManager.Show();

        var result = Api.Send<FaturaCevirResponseModel>(EndPoints.FaturaCevirPost, RequestModel);
        if (result.Status == HttpStatusCode.OK)
        {
            // Success needs both a BASARILI status and a non-null ICERIK, since belge_id is read
            // from ICERIK when opening the page.
            if (result.Response?.DURUM == EnumsHelper.GetMessage(ISLEM_SONUC.BASARILI) && result.Response?.ICERIK != null)
            {
                // The question is awaited while the loading overlay is still shown; the overlay is
                // only hidden at the end of the method.
                var question = await messageBoxManager.ShowQuestion(Localizer["belgeolusturuldubelgeyegitmekistermisiniz"], "Soru");
                if (question == DialogResult.Yes)
                {
                    // With no tab layout available the question is asked but nothing opens.
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        /*
                          10, "Perakende Satış Faturası"
                          11, "Toptan Satış Faturası"
                          14, "Verilen Hizmet Faturası",
                          70, "Satış Fişi"
                         */
                        /*
                          17, "Mal Alım Faturası"
                          18, "Alınan Hizmet Faturası"
                          71, "Alış Fişi"
                          88, "Gider Makbuzu"
                         */
                        switch (HedefId)
                        {
                            // Sales-side targets open in SatisFaturasiYeni, passing the new
                            // belge_id as "id" and the target type as "tur".
                            case 10:
                            case 11:
                            case 12:
                            case 14:
                            case 70:
                                {
                                    await layout.OpenPage<SatisFaturasiYeni>(("id", result.Response.ICERIK.belge_id), ("tur", HedefId));
                                    break;
                                }
                            // Purchase-side targets open in AlisFaturasiKayit with the same two
                            // page parameters.
                            case 17:
                            case 18:
                            case 71:
                            case 88:
                                {
                                    await layout.OpenPage<SatinAlma.Fatura.AlisFaturasiKayit>(("id", result.Response.ICERIK.belge_id), ("tur", HedefId));
                                    break;
                                };
                            // Any other target id is created on the server but no page is opened
                            // for it.
                            default: break;
                        }
                    }
                }
            }
            else
            {
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }
        }
        else
        {
            Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
        }

        // Reached on every path that returns normally, so the overlay shown at the start is
        // removed after errors too.
        await LoadingManager.Hide();
    }
    /// <summary>
    /// Asks the numerator endpoint for the next document number for the target type, cari and
    /// branch, and writes it into RequestModel.belge_no. It is called when the popup opens and
    /// again each time the popup's branch changes.
    /// </summary>
    protected virtual void BelgeNoGetir()
    {
        // The work is started with Task.Run and not awaited, so callers continue at once and the
        // popup can render before the number arrives.
        Task.Run(async () =>
        {
            // Query values go as strings: "tur" is the target type and "fp" is fixed to "p". A
            // null CariId or sube gives an empty string.
            var result = Api.Send<NumaratorGetModel>(EndPoints.NumaratorGetNo
                , ("tur", HedefId.ToString())
                , ("fp", "p")
                , ("cari", CariId.ToString())
                , ("sube", RequestModel.sube.ToString())
                );
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(ISLEM_SONUC.BASARILI))
                {
                    // InvokeAsync moves the field update and StateHasChanged back onto the
                    // component's dispatcher, because this code runs on a pool thread. On failure
                    // belge_no keeps whatever it held before.
                    await InvokeAsync(() =>
                    {
                        RequestModel.belge_no = result.Response?.ICERIK?.numara ?? "";
                        StateHasChanged();
                    });
                }
            }
        });
    }

    /// <summary>
    /// Builds the page by hand with fixed sequence numbers. The grid section sits inside the
    /// loading panel, and the popup and toast host are siblings after it, so they are never covered
    /// by the panel's shading.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
        builder.OpenComponent<LoadingPanelComponent>(2);
        builder.AddComponentParameter(3, "Text", Localizer["yukleniyor"].Value);
        builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
        builder.AddComponentParameter(5, "ZIndex", 10);
        builder.AddComponentParameter(6, "Visible", LoadingPanelVisible);
        builder.AddComponentParameter(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { LoadingPanelVisible = value; }));
        // The panel's child content is the GridViewTemplate, which receives the header and body
        // fragments built below.
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(templateBuilder =>
        {
            templateBuilder.OpenComponent<GridViewTemplate>(0);
            // Passes the GridView captured in BuildGridBody, which is null on the first render and
            // set from then on.
            templateBuilder.AddComponentParameter(1, "grid", grid);
            templateBuilder.AddComponentParameter(2, "pageId", Id);
            templateBuilder.AddComponentParameter(3, "gridId", "SatisFaturasiListModel");
            templateBuilder.AddAttribute(4, "GridHeader", (RenderFragment)BuildGridHeader);
            templateBuilder.AddAttribute(5, "GridBody", (RenderFragment)BuildGridBody);
            // Captures the template instance; it is only stored here.
            templateBuilder.AddComponentReferenceCapture(6, value => gridViewTemplate = (GridViewTemplate)value);
            templateBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<Popup>(9);
        builder.AddComponentParameter(10, "Width", "700px");
        // The lambda ignores the popup context and casts the method group to a RenderFragment, so
        // the body always renders from RequestModel.
        builder.AddAttribute(11, "Body", (RenderFragment<IPopupElementInfo>)(context => BuildSavePopupBody));
        builder.AddAttribute(12, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => BuildSavePopupFooter));
        builder.AddComponentReferenceCapture(13, value => SavePopup = (Popup)value);
        builder.CloseComponent();

        // The toast host is captured into Toast, which the handlers use for error messages.
        builder.OpenComponent<ToastProvider>(14);
        builder.AddComponentReferenceCapture(15, value => Toast = (ToastProvider)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the filter row: source and target combos, cari picker, start and end dates, branch
    /// dropdown and the search button.
    /// </summary>
    private void BuildGridHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "align-items-center d-flex flex-column flex-md-row gap-md-4");

        // The source combo lists BelgeList by KaynakAdi and binds KaynakId; null is not allowed,
        // so a source is always chosen.
        builder.OpenComponent<ComboBoxInput<BelgeListModel, int>>(2);
        builder.AddComponentParameter(3, "Label", Localizer["kaynakbelge"].Value);
        builder.AddComponentParameter(4, "AllowNull", false);
        builder.AddComponentParameter(5, "AllowSearch", false);
        builder.AddComponentParameter(6, "TextFieldName", "KaynakAdi");
        builder.AddComponentParameter(7, "ValueFieldName", "KaynakId");
        builder.AddComponentParameter(8, "Data", BelgeList);
        builder.AddComponentParameter(9, "Value", KaynakId);
        // Sets KaynakId before calling KaynakChanged, which reads it to reset HedefId to that
        // source's first target.
        builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<int>(this, value =>
        {
            KaynakId = value;
            KaynakChanged();
        }));
        builder.AddComponentParameter(11, "ValueExpression", (Expression<Func<int>>)(() => KaynakId));
        builder.CloseComponent();

        // The target combo binds to the dictionary entries themselves, showing Value and storing
        // Key into HedefId.
        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(12);
        builder.AddComponentParameter(13, "Label", Localizer["hedefbelge"].Value);
        builder.AddComponentParameter(14, "AllowNull", false);
        builder.AddComponentParameter(15, "AllowSearch", false);
        builder.AddComponentParameter(16, "TextFieldName", "Value");
        builder.AddComponentParameter(17, "ValueFieldName", "Key");
        // The target data is recomputed on every render from the current source. It is null if
        // KaynakId is not in BelgeList.
        builder.AddComponentParameter(18, "Data", BelgeList.FirstOrDefault(l => l.KaynakId == KaynakId)?.HedefList);
        builder.AddComponentParameter(19, "Value", HedefId);
        builder.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { HedefId = value; }));
        builder.AddComponentParameter(21, "ValueExpression", (Expression<Func<int>>)(() => HedefId));
        builder.CloseComponent();

        // The cari picker hands this page and its callback list to the select box, and those
        // callbacks are run later by OnPopupItemSelected.
        builder.OpenComponent<QuavinexPageSelectBox<CariModel, FinansYonetimi.Cari.CariAra>>(22);
        builder.AddComponentParameter(23, "Label", Localizer["cari"].Value);
        builder.AddComponentParameter(24, "CurrentPage", (ITabLayoutPage)this);
        builder.AddComponentParameter(25, "PageFunctions", PageSelectBox_PopupSelectFunctions);
        builder.AddComponentParameter(26, "Value", CariId);
        builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { CariId = value; }));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXInput<DateTime>>(28);
        builder.AddComponentParameter(29, "Type", InputGroupType.Date);
        builder.AddComponentParameter(30, "Label", Localizer["baslangictarihi"].Value);
        builder.AddComponentParameter(31, "Value", baslangicTarih);
        builder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => { baslangicTarih = value; }));
        builder.AddComponentParameter(33, "ValueExpression", (Expression<Func<DateTime>>)(() => baslangicTarih));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXInput<DateTime>>(34);
        builder.AddComponentParameter(35, "Type", InputGroupType.Date);
        builder.AddComponentParameter(36, "Label", Localizer["bitistarihi"].Value);
        builder.AddComponentParameter(37, "Value", bitisTarih);
        builder.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => { bitisTarih = value; }));
        builder.AddComponentParameter(39, "ValueExpression", (Expression<Func<DateTime>>)(() => bitisTarih));
        builder.CloseComponent();

        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "d-flex flex-column flex-md-row justify-content-center pb-2");
        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", "align-items-center d-flex flex-nowrap form-floating");
        // Reading Subeler here is what triggers the lazy branch load on first render.
        builder.OpenComponent<QuavinexDropdownBox<SubeModel>>(44);
        builder.AddComponentParameter(45, "TextFieldName", "adi");
        builder.AddComponentParameter(46, "ListBoxData", Subeler);
        builder.AddComponentParameter(47, "SelectedValues", seciliSubeler);
        // The dropdown reports its selection as an object, and the cast assumes it is a List of
        // SubeModel.
        builder.AddComponentParameter(48, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, items => { seciliSubeler = (List<SubeModel>)items; }));
        builder.AddComponentParameter(49, "SelectAll", true);
        builder.AddComponentParameter(50, "DropdownBoxCssClass", "me-2 form-select p-2 d-flex w-300px");
        builder.CloseComponent();
        builder.OpenElement(51, "label");
        builder.AddContent(52, Localizer["sube"].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<DxButton>(53);
        builder.AddComponentParameter(54, "RenderStyle", ButtonRenderStyle.Secondary);
        builder.AddComponentParameter(55, "Text", Localizer["bul"].Value);
        // The search button and the footer refresh button both call LoadGridData.
        builder.AddComponentParameter(56, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
        builder.AddComponentParameter(57, "IconCssClass", "dxbl-image fs-2x fas fa-magnifying-glass me-1");
        builder.AddComponentParameter(58, "CssClass", "w-100px btn btn-light-primary hover-elevate-up form-control me-2 p-21 d-flex align-items-center justify-content-center");
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Renders the master grid over Data and, below it, a detail grid over the lines of
    /// selectedData.
    /// </summary>
    private void BuildGridBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridView>(0);
        builder.AddComponentParameter(1, "Data", Data);
        builder.AddComponentParameter(2, "style", "height: 40vh;");
        builder.AddComponentParameter(3, "AllowSelectRowByClick", true);
        builder.AddComponentParameter(4, "ShowFilterRow", true);
        builder.AddComponentParameter(5, "TextWrapEnabled", false);
        builder.AddComponentParameter(6, "Pager", false);
        builder.AddComponentParameter(7, "VirtualScrollingEnabled", true);
        builder.AddComponentParameter(8, "SelectionMode", GridSelectionMode.Multiple);
        // Multi-select lets several documents be converted at once. The item reported here only
        // picks which record's lines show below.
        builder.AddComponentParameter(9, "SelectedDataItemChanged", EventCallback.Factory.Create<object>(this, item =>
        {
            // A null item resets selectedData to an empty model, so the detail grid binds to that
            // model's detay.
            selectedData = (FaturaCevirMasterModel)item ?? new FaturaCevirMasterModel();
        }));
        builder.AddAttribute(10, "Columns", (RenderFragment)(columnsBuilder =>
        {
            columnsBuilder.OpenComponent<DxGridSelectionColumn>(0);
            columnsBuilder.AddComponentParameter(1, "Width", "20px");
            columnsBuilder.CloseComponent();

            // The date column is written out instead of using AddDataColumn, because it also sets
            // the initial sort.
            columnsBuilder.OpenComponent<DxGridDataColumn>(2);
            columnsBuilder.AddComponentParameter(3, "Caption", Localizer["tarih"].Value);
            columnsBuilder.AddComponentParameter(4, "FieldName", "tarih");
            columnsBuilder.AddComponentParameter(5, "Width", "auto");
            columnsBuilder.AddComponentParameter(6, "MinWidth", 100);
            // SortIndex 0 with descending order lists the newest dates first by default.
            columnsBuilder.AddComponentParameter(7, "SortOrder", GridColumnSortOrder.Descending);
            columnsBuilder.AddComponentParameter(8, "SortIndex", 0);
            columnsBuilder.CloseComponent();

            AddDataColumn(columnsBuilder, 9, Localizer["islemno"].Value, "islem_no");
            AddDataColumn(columnsBuilder, 10, Localizer["belgeno"].Value, "belge_no");
            AddDataColumn(columnsBuilder, 11, Localizer["aciklama"].Value, "aciklama");
            AddDataColumn(columnsBuilder, 12, Localizer["tutar"].Value, "tutar_toplam");
        }));
        // Stores the GridView so OpenSavePopup can ask it for the checked rows and so the grid
        // template receives it.
        builder.AddComponentReferenceCapture(11, value => grid = (GridView)value);
        builder.CloseComponent();

        builder.OpenComponent<GridView>(12);
        // Bound to the focused record's detay list; it changes whenever selectedData is replaced
        // and the page re-renders.
        builder.AddComponentParameter(13, "Data", selectedData.detay);
        builder.AddComponentParameter(14, "style", "height: 20vh;");
        builder.AddComponentParameter(15, "AllowSelectRowByClick", true);
        builder.AddComponentParameter(16, "ShowFilterRow", true);
        builder.AddComponentParameter(17, "Pager", false);
        builder.AddComponentParameter(18, "VirtualScrollingEnabled", true);
        builder.AddComponentParameter(19, "TextWrapEnabled", false);
        builder.AddAttribute(20, "Columns", (RenderFragment)(columnsBuilder =>
        {
            AddDataColumn(columnsBuilder, 0, Localizer["stokkodu"].Value, "stok_kod");
            AddDataColumn(columnsBuilder, 1, Localizer["stokadi"].Value, "stok_adi");
            AddDataColumn(columnsBuilder, 2, Localizer["miktar"].Value, "miktar");
            AddDataColumn(columnsBuilder, 3, Localizer["birimfiyat"].Value, "birim_fiyat");
            AddDataColumn(columnsBuilder, 4, Localizer["kdvtutari"].Value, "kdv_tutar");
            AddDataColumn(columnsBuilder, 5, Localizer["iskontotutari"].Value, "iskonto_tutar");
            AddDataColumn(columnsBuilder, 6, Localizer["otvtutari"].Value, "otv_tutar");
            AddDataColumn(columnsBuilder, 7, Localizer["tutar"].Value, "tutar");
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Adds one auto-width data column with a minimum width of 100. Wrapping it in a region gives
    /// each call its own sequence space, so the inner numbers 0 to 4 can repeat across calls while
    /// the caller's sequence tells the columns apart.
    /// </summary>
    private static void AddDataColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGridDataColumn>(0);
        builder.AddComponentParameter(1, "Caption", caption);
        builder.AddComponentParameter(2, "FieldName", fieldName);
        builder.AddComponentParameter(3, "Width", "auto");
        builder.AddComponentParameter(4, "MinWidth", 100);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders the save popup fields, all bound directly to RequestModel, so edits go straight into
    /// the object SubmitSavePopup posts.
    /// </summary>
    private void BuildSavePopupBody(RenderTreeBuilder builder)
    {
        // Description and document number are limited to 50 characters by the input's MaxLength.
        builder.OpenComponent<QUAVINEXInput<string>>(0);
        builder.AddComponentParameter(1, "Type", InputGroupType.Text);
        builder.AddComponentParameter(2, "MaxLength", 50);
        builder.AddComponentParameter(3, "Label", Localizer["aciklama"].Value);
        builder.AddComponentParameter(4, "Value", RequestModel.aciklama);
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { RequestModel.aciklama = value; }));
        builder.AddComponentParameter(6, "ValueExpression", (Expression<Func<string>>)(() => RequestModel.aciklama));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXInput<string>>(7);
        builder.AddComponentParameter(8, "Type", InputGroupType.Text);
        builder.AddComponentParameter(9, "MaxLength", 50);
        builder.AddComponentParameter(10, "Label", Localizer["belgeno"].Value);
        builder.AddComponentParameter(11, "Value", RequestModel.belge_no);
        builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { RequestModel.belge_no = value; }));
        builder.AddComponentParameter(13, "ValueExpression", (Expression<Func<string>>)(() => RequestModel.belge_no));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXInput<DateTime>>(14);
        builder.AddComponentParameter(15, "Type", InputGroupType.Date);
        builder.AddComponentParameter(16, "Mask", DateTimeMask.ShortDate);
        builder.AddComponentParameter(17, "Label", Localizer["tarih"].Value);
        builder.AddComponentParameter(18, "Value", RequestModel.belge_tarih);
        builder.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => { RequestModel.belge_tarih = value; }));
        builder.AddComponentParameter(20, "ValueExpression", (Expression<Func<DateTime>>)(() => RequestModel.belge_tarih));
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXSelectBoxInput<SubeModel>>(21);
        builder.AddComponentParameter(22, "Label", Localizer["islemsubesi"].Value);
        builder.AddComponentParameter(23, "DivCssClass", "align-items-center col-12 d-flex p-2");
        builder.AddComponentParameter(24, "Value", RequestModel.sube);
        // A new branch may use a different number sequence, so the number is requested again after
        // each branch change.
        builder.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<int?>(this, value =>
        {
            RequestModel.sube = value;
            BelgeNoGetir();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the popup's close and save buttons.
    /// </summary>
    private void BuildSavePopupFooter(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxButton>(0);
        builder.AddComponentParameter(1, "RenderStyle", ButtonRenderStyle.Light);
        builder.AddComponentParameter(2, "Text", Localizer["kapat"].Value);
        // Close only hides the popup. RequestModel keeps its values, but the next OpenSavePopup
        // overwrites most of them.
        builder.AddComponentParameter(3, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => SavePopup.Close()));
        builder.CloseComponent();

        builder.OpenComponent<DxButton>(4);
        builder.AddComponentParameter(5, "RenderStyle", ButtonRenderStyle.Primary);
        builder.AddComponentParameter(6, "Text", Localizer["kaydet"].Value);
        // Save runs SubmitSavePopup, which closes the popup itself before posting.
        builder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitSavePopup));
        builder.CloseComponent();
    }

    /// <summary>
    /// Tab title shown by the layout; the remaining members fill out ITabLayoutPage, and only Id,
    /// FooterType and FooterFragment are read in this class.
    /// </summary>
    public string Title { get; set; } = "Fatura Çevir";
    public ITabLayoutPage Parent { get; set; }
    public Guid GUID { get; set; }
    public string Id { get; set; }

    /// <summary>
    /// Manuel footer type goes with the FooterFragment built in OnInitialized, which supplies the
    /// page's own footer buttons.
    /// </summary>
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Manuel;
    public bool SinglePage { get; }
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object> PageParameters { get; set; }
    public bool FromPopup { get; set; }
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get { return _footerFragment; }
        set { _footerFragment = value; }
    }

    /// <summary>
    /// Builds the footer fragment once at initialization; the tab layout reads it through
    /// FooterFragment.
    /// </summary>
    protected override void OnInitialized()
    {
        // The creating context is not used, and every page instance gets the same three buttons:
        // refresh, create and close.
        FooterFragment = (context =>
        {
            return footerBuilder =>
            {
                footerBuilder.OpenElement(0, "div");
                footerBuilder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                footerBuilder.OpenComponent<QuavinexTooltipButton>(2);
                footerBuilder.AddComponentParameter(3, "TooltipText", Localizer["yenile"].Value);
                footerBuilder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footerBuilder.AddComponentParameter(5, "IconCssClass", "fas fa-repeat fs-4");
                // Refresh reloads the list with the current filters, exactly like the search
                // button.
                footerBuilder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                footerBuilder.CloseComponent();

                footerBuilder.OpenComponent<QuavinexTooltipButton>(7);
                footerBuilder.AddComponentParameter(8, "TooltipText", Localizer["olustur"].Value);
                footerBuilder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footerBuilder.AddComponentParameter(10, "IconCssClass", "fas fa-copy fs-4");
                // Create opens the save popup for the checked rows, which does nothing if no cari
                // or no row is chosen.
                footerBuilder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OpenSavePopup));
                footerBuilder.CloseComponent();

                footerBuilder.OpenComponent<QuavinexTooltipButton>(12);
                footerBuilder.AddComponentParameter(13, "TooltipText", Localizer["kapat"].Value);
                footerBuilder.AddComponentParameter(14, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footerBuilder.AddComponentParameter(15, "IconCssClass", "fas fa-times fs-4");
                // Close removes this page from the tab layout and does nothing if no layout is
                // available.
                footerBuilder.AddComponentParameter(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.ClosePage(this, true);
                    }
                }));
                footerBuilder.CloseComponent();

                footerBuilder.CloseElement();
            };
        });

        base.OnInitialized();
    }
    public void Dispose() { }
    /// <summary>
    /// Callbacks registered by the cari picker while its selection popup is open; each is awaited
    /// with the chosen item and then discarded.
    /// </summary>
    public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
    /// <summary>
    /// Drops all pending callbacks without calling them.
    /// </summary>
    public async Task ClearPopupSelectedFunctions()
    {
        PageSelectBox_PopupSelectFunctions.Clear();
    }
    /// <summary>
    /// Runs each pending callback in order, awaiting each with the selected item, and then clears
    /// the list so every registration fires at most once.
    /// </summary>
    public async Task OnPopupItemSelected<TData>(TData data)
    {
        foreach (var func in PageSelectBox_PopupSelectFunctions)
        {
            await func.Invoke(data);
        }
        PageSelectBox_PopupSelectFunctions.Clear();
    }

    /// <summary>
    /// One source document type for the combos: its id, display name and the target ids with names
    /// it may be converted into.
    /// </summary>
    protected class BelgeListModel
    {
        public int KaynakId { get; set; }
        public string KaynakAdi { get; set; }
        /// <summary>
        /// Starts empty, so an entry with no targets gives KaynakChanged a default pair and sets
        /// HedefId to 0.
        /// </summary>
        public Dictionary<int, string> HedefList { get; set; } = new Dictionary<int, string>();
    }
}
