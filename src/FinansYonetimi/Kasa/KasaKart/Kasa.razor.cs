/*
 * Edits a single cash-box record inside a tab layout. A header holds inputs for code, name, ledger
 * account, branch and transaction currency, and three tabs pass the same model to child components
 * for general info, movements and currency movements. OnCreatingPage loads an existing record in
 * the background when the creation parameters carry an id; otherwise it seeds a new record with a
 * generated code and opening-balance defaults. The footer built in OnInitialized wires the save,
 * delete, record-info and close buttons. Save and delete choose update, insert or delete by
 * whether PageParameters holds an id. OnAfterRender keeps the tab title in step with the code.
 */
using System.Linq.Expressions;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Components;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using static Client.Components.Utilities.PermissionManager;

namespace Client.Pages.FinansYonetimi.Kasa.KasaKart;

/// <summary>
/// Implements ITabLayoutPage, so members such as Title, Id, FooterType, FooterFragment,
/// PageParameters and the popup-select hooks describe this page to a TabPageLayout. The page hands
/// itself to that layout through ClosePage and RefreshPage.
/// </summary>
public class Kasa : ComponentBase, ITabLayoutPage, IDisposable
{
    [Inject]
    private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;

    [Inject]
    private PermissionManager permissionManager { get; set; } = null!;

    [Inject]
    private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;

    [Inject]
    private MessageBoxManager messageBoxManager { get; set; } = null!;

    [Inject]
    private AuthenticationStateProvider authProvider { get; set; } = null!;

    [Inject]
    private HttpClient HttpClient { get; set; } = null!;

    [Inject]
    private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; } = null!;

    [Inject]
    private EnumService EnumService { get; set; } = null!;

    [Inject]
    private DateTimeService DateTimeService { get; set; } = null!;

    [Inject]
    private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; } = null!;

    [Inject]
    private AuthStateMonitorService AuthMonitor { get; set; } = null!;

    [Inject]
    private ParametreService parametreler { get; set; } = null!;

    [Inject]
    private NavigationManager Navigation { get; set; } = null!;

    [Inject]
    private ShortcutManager ShortcutManager { get; set; } = null!;

    [Inject]
    private ApiService Api { get; set; } = null!;

    [Inject]
    private LoadingManager LoadingManager { get; set; } = null!;

    [Inject]
    private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;

    /// <summary>
    /// Assigned by the reference capture at the end of BuildRenderTree, so it holds no component
    /// until the first render.
    /// </summary>
    private MessageBox MessageBox = null!;

    /// <summary>
    /// Assigned by a reference capture like MessageBox; every use goes through ?. so a call before
    /// the first render is skipped.
    /// </summary>
    private ToastProvider Toast = null!;
    /// <summary>
    /// Replaced with the localized text in OnInitialized, then again in OnAfterRender with the
    /// record code appended in brackets.
    /// </summary>
    public string Title { get; set; } = "Kasa ";

    /// <summary>
    /// Fixed identifier for this page within the tab layout.
    /// </summary>
    public string Id { get; set; } = "finansyonetimi_kasa_kasagenelbilgiler";

    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.GeneralSave;

    public ITabLayoutPage? Parent { get; set; }

    public Guid GUID { get; set; }

    public bool SinglePage { get => true; }

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; } = TabLayoutFooterButtonType.None;

    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = null!;
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

    public bool FromPopup { get; set; }

    /// <summary>
    /// Parameters the page was opened with. An "id" entry marks an existing record, and both save
    /// and delete branch on it. A successful delete resets it to an empty dictionary.
    /// </summary>
    public Dictionary<string, object?> PageParameters { get; set; } = null!;

    /// <summary>
    /// The same list instance is passed to the branch select box and to all three tab components,
    /// so callbacks registered by any of them collect here.
    /// </summary>
    public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

    public async Task ClearPopupSelectedFunctions() => PageSelectBox_PopupSelectFunctions.Clear();

    /// <summary>
    /// Runs every registered callback in list order with the selected item, awaiting each one, then
    /// empties the list so a registration serves a single selection. If a callback throws, the list
    /// is left as it was.
    /// </summary>
    public async Task OnPopupItemSelected<TData>(TData data)
    {
        foreach (Func<object, Task> func in PageSelectBox_PopupSelectFunctions)
            await func(data!);

        PageSelectBox_PopupSelectFunctions.Clear();
    }

    /// <summary>
    /// Shared with the three tab components by reference. OnCreatingPage and a successful delete
    /// replace it with a new instance, which reaches the children on the next render.
    /// </summary>
    protected virtual KasaModel KasaModel { get; set; } = new();

    protected KayitBilgisi KayitBilgisi = null!;

    /// <summary>
    /// Cache behind Dovizler; null means the currencies have not been fetched yet.
    /// </summary>
    private List<DovizResultModel>? dovizler;

    /// <summary>
    /// Hand-written render tree. Each sequence number must stay fixed for its source position so
    /// Blazor's diffing can match frames, so any added element needs numbers that do not clash with
    /// the existing ones in this builder.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "card mb-2");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row mt-4 mx-2");
        builder.AddMarkupContent(4, "<div class=\"col-md-3 col-lg-2 d-none d-md-flex align-items-start justify-content-center\"><div class=\"symbol symbol-100px symbol-lg-120px symbol-fixed position-relative img-thumbnail mt-3\"><img src=\"https://media.istockphoto.com/id/518684766/tr/foto%C4%9Fraf/open-metal-bank-safe.jpg?s=612x612&w=0&k=20&c=Ne8hX00b9G8xbvkQKJs8hTPTnFTEpYEI45XSDDbQD2s=\" alt=\"image\"></div></div>");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "col-12 col-md-9 col-lg-10");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "row g-4 align-items-center mb-4 mt-1");

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "col-12 col-md-6");
        builder.OpenComponent<QUAVINEXInput<string>>(11);
        builder.AddComponentParameter(12, "InfoTooltip", Localizer["tooltip_finans_cari_kasa_kodu"].Value);
        builder.AddComponentParameter(13, "InputGroupType", InputGroupType.Code);
        builder.AddComponentParameter(14, "MaxLength", "30");
        builder.AddComponentParameter(15, "MaxCharacters", (int?)30);
        builder.AddComponentParameter(16, "Label", Localizer["kodu"].Value);
        builder.AddComponentParameter(17, "ShortcutKeys", new List<string>() { "F5" });
        // The handler does not look at which key was pressed. Whenever the component raises
        // OnKeyDown, it overwrites kod with the value ApiManager.Numarator returns for these
        // arguments. F5 is declared to the component as its shortcut key just above.
        builder.AddComponentParameter(18, "OnKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, (KeyboardEventArgs e) =>
        {
            KasaModel.kod = ApiManager.Numarator(Api, "5", "F", null, null, null);
        }));
        builder.AddComponentParameter(19, "Value", KasaModel.kod);
        builder.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
        {
            KasaModel.kod = value;
        }));
        // ValueExpression gives the input the field identity of KasaModel.kod, which form
        // validation uses to attach messages.
        builder.AddComponentParameter(21, "ValueExpression", (Expression<Func<string>>)(() => KasaModel.kod));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "col-12 col-md-6");
        builder.OpenComponent<QUAVINEXInput<string>>(24);
        builder.AddComponentParameter(25, "InfoTooltip", Localizer["tooltip_finans_cari_kasa_adi"].Value);
        builder.AddComponentParameter(26, "InputGroupType", InputGroupType.Text);
        builder.AddComponentParameter(27, "MaxLength", "30");
        builder.AddComponentParameter(28, "MaxCharacters", (int?)30);
        builder.AddComponentParameter(29, "Label", Localizer["adi"].Value);
        builder.AddComponentParameter(30, "Value", KasaModel.adi);
        builder.AddComponentParameter(31, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
        {
            KasaModel.adi = value;
        }));
        builder.AddComponentParameter(32, "ValueExpression", (Expression<Func<string>>)(() => KasaModel.adi));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "col-12 col-md-6");
        // Ledger account picker bound to hpid as a nullable int; unlike the text inputs it gets no
        // ValueExpression.
        builder.OpenComponent<QuavinexModernSelectBoxInput<MuhasebeModel>>(35);
        builder.AddComponentParameter(36, "Label", Localizer["muhasebehesapplani"].Value);
        builder.AddComponentParameter(37, "InfoTooltip", Localizer["tooltip_finans_cari_kasa_muhasebehesapplani"].Value);
        builder.AddComponentParameter(38, "Value", KasaModel.hpid);
        builder.AddComponentParameter(39, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) =>
        {
            KasaModel.hpid = value;
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "col-12 col-md-6");
        // Branch picker that can open the SubeTanimlari page as a popup. The shared callback list
        // lets that popup's selection write back into sube_id.
        builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<SubeModel, Client.Pages.SistemAraclari.SubeTanimlari>>(42);
        builder.AddComponentParameter(43, "PageFunctions", PageSelectBox_PopupSelectFunctions);
        builder.AddComponentParameter(44, "Label", Localizer["sube"].Value);
        builder.AddComponentParameter(45, "InfoTooltip", Localizer["tooltip_finans_cari_kasa_baglioldugusube"].Value);
        builder.AddComponentParameter(46, "GridColumns", ModernSelectBoxGridColumns.Sube());
        builder.AddComponentParameter(47, "Value", KasaModel.sube_id);
        builder.AddComponentParameter(48, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) =>
        {
            KasaModel.sube_id = value;
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(49, "div");
        builder.AddAttribute(50, "class", "col-12 col-md-6");
        builder.OpenComponent<ComboBoxInput<DovizResultModel, int?>>(51);
        builder.AddComponentParameter(52, "InfoTooltip", Localizer["tooltip_finans_cari_kasa_islemdovizi"].Value);
        builder.AddComponentParameter(53, "Label", Localizer["islemdovizi"].Value);
        builder.AddComponentParameter(54, "ValueFieldName", "id");
        builder.AddComponentParameter(55, "TextFieldName", "adi");
        // Reading Dovizler here starts the currency fetch during the first render, and the list it
        // returns begins with the id -1 entry.
        builder.AddComponentParameter(56, "Data", (IEnumerable<DovizResultModel>)Dovizler);
        builder.AddComponentParameter(57, "Value", KasaModel.islem_doviz);
        builder.AddComponentParameter(58, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) =>
        {
            KasaModel.islem_doviz = value;
        }));
        builder.AddComponentParameter(59, "ValueExpression", (Expression<Func<int?>>)(() => KasaModel.islem_doviz));
        builder.CloseComponent();
        builder.CloseElement();

        // These four closes end the row, column, outer row and card divs opened for the header.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(60, "div");
        builder.AddAttribute(61, "class", "card mb-0");
        builder.OpenElement(62, "div");
        builder.AddAttribute(63, "class", "mb-0");
        builder.OpenElement(64, "ul");
        builder.AddAttribute(65, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");

        builder.OpenElement(66, "li");
        builder.AddAttribute(67, "class", "nav-item");
        builder.OpenElement(68, "a");
        builder.AddAttribute(69, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 active");
        builder.AddAttribute(70, "data-bs-toggle", "tab");
        // Each tab link's href must match the id of a tab-pane below for Bootstrap's tab toggle to
        // switch panes. Only the first link and the first pane carry the active class.
        builder.AddAttribute(71, "href", "#kasagenel_genelbilgiler");
        builder.AddContent(72, Localizer["genelbilgiler"].Value);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(73, "li");
        builder.AddAttribute(74, "class", "nav-item");
        builder.OpenElement(75, "a");
        builder.AddAttribute(76, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
        builder.AddAttribute(77, "data-bs-toggle", "tab");
        builder.AddAttribute(78, "href", "#kasagenel_kasahareketler");
        builder.AddContent(79, Localizer["kasahareketleri"].Value);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(80, "li");
        builder.AddAttribute(81, "class", "nav-item");
        builder.OpenElement(82, "a");
        builder.AddAttribute(83, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
        builder.AddAttribute(84, "data-bs-toggle", "tab");
        builder.AddAttribute(85, "href", "#kasagenel_kasadovizlihareketler");
        builder.AddContent(86, Localizer["dovizlihareketler"].Value);
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(87, "div");
        builder.AddAttribute(88, "class", "card mb-2 overflow-y-scroll");
        builder.AddAttribute(89, "style", "min-height: 68vh; height: 68vh;");
        builder.OpenElement(90, "div");
        builder.AddAttribute(91, "class", "tab-content");

        builder.OpenElement(92, "div");
        builder.AddAttribute(93, "class", "tab-pane fade show active");
        builder.AddAttribute(94, "id", "kasagenel_genelbilgiler");
        builder.AddAttribute(95, "role", "tabpanel");
        // All three tab components receive the same model, this page and the shared callback list,
        // so edits made in any tab are sent by ClickedSaveButton.
        builder.OpenComponent<Kasa_GenelBilgiler>(96);
        builder.AddComponentParameter(97, "Kasa", KasaModel);
        builder.AddComponentParameter(98, "page", (ITabLayoutPage)this);
        builder.AddComponentParameter(99, "PageSelectBox_PopupSelectFunctions", PageSelectBox_PopupSelectFunctions);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(100, "div");
        builder.AddAttribute(101, "class", "tab-pane fade show");
        builder.AddAttribute(102, "id", "kasagenel_kasahareketler");
        builder.AddAttribute(103, "role", "tabpanel");
        builder.AddAttribute(104, "aria-labelledby", "kasahareketler");
        builder.OpenComponent<Kasa_KasaHareketler>(105);
        builder.AddComponentParameter(106, "Kasa", KasaModel);
        builder.AddComponentParameter(107, "page", (ITabLayoutPage)this);
        builder.AddComponentParameter(108, "PageSelectBox_PopupSelectFunctions", PageSelectBox_PopupSelectFunctions);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(109, "div");
        builder.AddAttribute(110, "class", "tab-pane fade show");
        builder.AddAttribute(111, "id", "kasagenel_kasadovizlihareketler");
        builder.AddAttribute(112, "role", "tabpanel");
        builder.AddAttribute(113, "aria-labelledby", "kasahareketler");
        builder.OpenComponent<Kasa_DovizliHareketler>(114);
        builder.AddComponentParameter(115, "Kasa", KasaModel);
        builder.AddComponentParameter(116, "page", (ITabLayoutPage)this);
        builder.AddComponentParameter(117, "PageSelectBox_PopupSelectFunctions", PageSelectBox_PopupSelectFunctions);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<MessageBox>(118);
        // Reference captures run once the child component exists. Until then MessageBox, Toast,
        // selectCompany and KayitBilgisi hold no component, which is why the other methods call
        // them with ?.
        builder.AddComponentReferenceCapture(119, value => MessageBox = (MessageBox)value);
        builder.CloseComponent();

        builder.OpenComponent<ToastProvider>(120);
        builder.AddComponentReferenceCapture(121, value => Toast = (ToastProvider)value);
        builder.CloseComponent();

        builder.OpenComponent<FinansYonetimi.Components.FirmaListPopup>(122);
        builder.AddComponentReferenceCapture(123, value => selectCompany = (FinansYonetimi.Components.FirmaListPopup)value);
        builder.CloseComponent();

        builder.OpenComponent<KayitBilgisi>(124);
        builder.AddComponentReferenceCapture(125, value => KayitBilgisi = (KayitBilgisi)value);
        builder.CloseComponent();
    }

    protected override void OnInitialized()
    {
        Title = Localizer["kasa"];
        // The footer fragment is built once here. The tab layout can then render the save, delete,
        // record-info and close buttons in its own footer, and they still call back into this
        // instance.
        _footerFragment = (context) => (builder) =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-3 d-flex mt-2 py-2 align-items-center");

            builder.OpenComponent<QuavinexTooltipButton>(2);
            builder.AddComponentParameter(3, "TooltipText", Localizer["kaydet"].Value);
            builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
            builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedSaveButton));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTooltipButton>(7);
            builder.AddComponentParameter(8, "TooltipText", Localizer["sil"].Value);
            builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(10, "IconCssClass", "fas fa-trash-alt fs-4");
            // The delete button is rendered with Enabled set to false in this footer.
            builder.AddComponentParameter(11, "Enabled", false);
            builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTooltipButton>(13);
            builder.AddComponentParameter(14, "TooltipText", Localizer["kayitbilgisi"].Value);
            builder.AddComponentParameter(15, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(16, "IconCssClass", "fas fa-circle-info fs-4");
            builder.AddComponentParameter(17, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                // Passes the record's audit fields (creating and changing user, and the dates and
                // times of each) to the captured KayitBilgisi component. The call is skipped if
                // the capture has not happened yet.
                KayitBilgisi?.Init(KasaModel.kayit_kullanici, KasaModel.degistiren_kullanici, KasaModel.kayit_tarihi, KasaModel.kayit_saati, KasaModel.degistirilme_tarihi, KasaModel.degistirilme_saati);
            }));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTooltipButton>(18);
            builder.AddComponentParameter(19, "TooltipText", Localizer["kapat"].Value);
            builder.AddComponentParameter(20, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(21, "IconCssClass", "fas fa-times fs-4");
            builder.AddComponentParameter(22, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                // Closes this page in the current tab layout; if no layout is found, nothing
                // happens.
                TabPageLayout? page = TabPageManager.GetTabLayout();
                if (page is not null)
                    await page.ClosePage(this);
            }));
            builder.CloseComponent();

            builder.CloseElement();
        };

        base.OnInitialized();
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Fetches currencies lazily. A successful call whose DURUM matches the success message caches
    /// ICERIK, or an empty list if ICERIK is null, and then gets a placeholder with id -1 inserted
    /// at index 0. Later reads return the cache early, so the placeholder is inserted only once. On
    /// an HTTP or DURUM failure the cache is still null, so the Insert is skipped and an empty list
    /// is cached; the fetch is not retried.
    /// </summary>
    protected virtual List<DovizResultModel> Dovizler
    {
        get
        {
            if (dovizler is not null) return dovizler;

            // Api.Send returns its result directly, so this request runs inside whatever called
            // the getter, including a render.
            RequestResultModel<List<DovizResultModel>> check = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);
            if (check.Status == System.Net.HttpStatusCode.OK)
            {
                if (check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Sql_Success))
                {
                    dovizler = check.Response?.ICERIK ?? new();
                }
            }

            dovizler?.Insert(0, new DovizResultModel()
            {
                id = -1,
                adi = "Tümü"
            });

            return dovizler ?? (dovizler = new());
        }
    }

    protected virtual List<DovizResultModel> IslemDovizDropdownSelectedValue { get; set; } = new List<DovizResultModel>();

    /// <summary>
    /// Reads "id" from the creation parameters. FirstOrDefault yields a default pair when the key
    /// is absent, and that pair's null Value gives a null id, which selects the new-record branch.
    /// </summary>
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        string? id = e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
        if (!string.IsNullOrEmpty(id))
        {
            // The load runs in a task that is not awaited, so the page first renders with the
            // empty model. When the record arrives, KasaModel is replaced and InvokeAsync marshals
            // StateHasChanged back to the renderer.
            _ = Task.Run(() =>
            {
                RequestResultModel<KasaModel> check = Api.Send<KasaModel>(EndPoints.KasaGet, ("id", id));
                if (check.Status == System.Net.HttpStatusCode.OK)
                {
                    if (check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Sql_Success))
                    {
                        KasaModel response = check.Response?.ICERIK ?? new();
                        KasaModel = response;

                        // When islem_doviz is null, GetValueOrDefault(1) makes the filter look for
                        // the currency with id 1. For example, islem_doviz 3 keeps only the
                        // entries whose id is 3. If Dovizler is not cached yet, this line fetches
                        // it on the background task.
                        IslemDovizDropdownSelectedValue = Dovizler.Where(l => l.id == KasaModel.islem_doviz.GetValueOrDefault(1)).ToList();
                        InvokeAsync(StateHasChanged);
                    }
                }
            });
        }
        else
        {
            // New record. The code comes from ApiManager.GetFirmaZmxLastKod with 5. Both the
            // credit and debit opening balances are dated 1 January of the current year, with
            // currency 0, rate 1 and amount 0.
            KasaModel.kod = ApiManager.GetFirmaZmxLastKod(Api, 5);
            KasaModel.devir_alacak_tarihi = new DateTime(DateTime.Now.Year, 1, 1);
            KasaModel.devir_alacak_doviz = 0;
            KasaModel.devir_alacak_kur = 1;
            KasaModel.devir_alacak = 0;
            KasaModel.devir_borc_tarihi = new DateTime(DateTime.Now.Year, 1, 1);
            KasaModel.devir_borc_doviz = 0;
            KasaModel.devir_borc_kur = 1;
            KasaModel.devir_borc = 0;
            StateHasChanged();
        }
    }

    private Client.Pages.FinansYonetimi.Components.FirmaListPopup popupx { get; set; }

    protected FinansYonetimi.Components.FirmaListPopup selectCompany = null!;

    /// <summary>
    /// Rebuilds the title after every render. With the code K001 the title becomes the localized
    /// "kasa" text followed by " [K001]". Before a code is set it ends in " []".
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        string title = Localizer["kasa"].Value + " [" + KasaModel.kod + "]";
        if (Title != title)
        {
            Title = title;

            TabPageLayout? page = TabPageManager.GetTabLayout();
            // RefreshPage is called only when the title has changed. Because of that comparison,
            // the render a refresh may cause does not trigger another refresh.
            page?.RefreshPage(this);
        }
        base.OnAfterRender(firstRender);
    }

    protected virtual async Task ClickedDeleteButton()
    {
        // Only a record opened with an id can be deleted; without one the method returns without
        // asking.
        string? id = PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
        if (!string.IsNullOrEmpty(id))
        {
            // Nothing is sent unless the user answers Yes to the confirmation question.
            DialogResult? result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
            if (result == DialogResult.Yes)
            {
                RequestResultModel<bool> check = Api.Send<bool>(EndPoints.KasaDelete, ("id", id));
                if (check.Status == System.Net.HttpStatusCode.OK)
                {
                    if (check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Sql_Success))
                    {
                        // Deletion counts as successful only with HTTP 200, the success DURUM and
                        // ICERIK true. Any other outcome falls through to the error toast below.
                        if (check.Response?.ICERIK ?? false)
                        {
                            // The model and parameters are reset before the tab closes, so the
                            // page no longer carries the deleted record or its id.
                            KasaModel = new();
                            PageParameters = new();
                            await InvokeAsync(StateHasChanged);

                            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);

                            TabPageLayout? lpage = TabPageManager.GetTabLayout();
                            if (lpage is not null)
                                await lpage.ClosePage(this);
                            return;
                        }
                    }
                }

                // Reached on every failed deletion after a Yes answer. The server's MESAJ is
                // appended when the response carries one.
                Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + check.Response?.MESAJ);
            }
        }
    }

    protected virtual async Task ClickedSaveButton()
    {
        // Only null is rejected here; an empty string for name or code passes this check and is
        // sent to the server.
        if (KasaModel.adi == null || KasaModel.kod == null)
        {
            Toast?.ShowError(Localizer["kasakoduveyaadibosolamaz"]);
            return;
        }

        // An id in PageParameters selects the update call; otherwise the model is inserted as a
        // new record.
        string? id = PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
        if (!string.IsNullOrEmpty(id))
        {
            RequestResultModel<bool> check = Api.Send<bool>(EndPoints.KasaUpdate, KasaModel);
            if (check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Sql_Success))
            {
                // The update endpoint answers with a bool, and false is reported as a generic
                // error even though the request itself succeeded.
                if (check.Response.ICERIK)
                {
                    Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                    TabPageLayout? page = TabPageManager.GetTabLayout();
                    if (page is not null)
                    {
                        // On success the KasaAra page is opened first and then this page is
                        // closed, passing false to ClosePage.
                        await page.OpenPage<KasaAra>();
                        await page.ClosePage(this, false);
                    }
                }
                else
                {
                    Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value);
                }
            }
            else
            {
                // Shows the server's MESAJ when the response has one, otherwise the generic
                // localized error.
                Toast?.ShowError(check.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"].Value);
            }
        }
        else
        {
            // The insert endpoint answers with an int. A value of 0 is treated as failure and any
            // other value as success.
            RequestResultModel<int> check = Api.Send<int>(EndPoints.KasaInsert, KasaModel);
            if (check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Sql_Success))
            {
                if (check.Response.ICERIK == 0)
                {
                    Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value);
                }
                else
                {
                    Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                    TabPageLayout? page = TabPageManager.GetTabLayout();
                    if (page is not null)
                    {
                        await page.OpenPage<KasaAra>();
                        await page.ClosePage(this, false);
                    }
                }
            }
            else
            {
                // As in the update branch, an HTTP or DURUM failure shows the server message if
                // present, else the generic error.
                Toast?.ShowError(check.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"].Value);
            }
        }
    }
}
