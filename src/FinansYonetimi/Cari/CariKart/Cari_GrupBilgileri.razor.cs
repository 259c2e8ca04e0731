/*
 * Renders the group section of a cari card as a Blazor component whose render tree is built by
 * hand: an account type box, an account group box, four group boxes and two accounting-account
 * boxes, all placed inside a collapsible tree panel. Before the first render the edit permission
 * is checked and BelgeKilit is cleared when it is missing, which makes every input read-only.
 * After the first render the type and group lists are loaded through Api.Send, the stored names on
 * Cari are turned back into ids, and the parent page's loader is closed. Selections write names
 * and ids straight onto the shared Cari model, and each of the four group boxes fetches its own
 * list through SelectBox_GetCariGrupList whenever it asks for data.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Models.Results;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    using Components = global::Client.Components;
    public class Cari_GrupBilgileri : ComponentBase
    {
        /// <summary>
        /// The record being edited; every selection callback writes onto it, and RenderGrupInputs
        /// reads its id fields, so it must be set before the component renders.
        /// </summary>
        [Parameter]
        public CariModel Cari { get; set; }

        /// <summary>
        /// The owning card page; used to close its loader once the lists are loaded, and as the
        /// parent when a definition page is opened in a tab.
        /// </summary>
        [Parameter]
        public Client.Pages.FinansYonetimi.Cari.CariKart.Cari Page { get; set; }

        /// <summary>
        /// Passed on unchanged to each of the six page select boxes so their popups can call back
        /// into the page.
        /// </summary>
        [Parameter]
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; }

        /// <summary>
        /// True means the inputs are editable: each box gets IsReadOnly = !BelgeKilit. It starts
        /// true and only OnInitializedAsync can turn it off.
        /// </summary>
        private bool BelgeKilit { get; set; } = true;
        [Inject]
        IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        private Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private Services.EnumService EnumService { get; set; }
        [Inject]
        private Services.DateTimeService DateTimeService { get; set; }
        [Inject]
        private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject]
        private Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private Services.ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private Services.ApiService Api { get; set; }
        [Inject]
        private Services.LoadingManager LoadingManager { get; set; }
        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Builds the outer layout by hand; the sequence numbers are fixed per call site so
        /// Blazor's diff can match frames between renders, and they must stay constant when the
        /// markup is edited.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "w-100 overflow-hidden");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mx-0");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mt-4 mx-2");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row w-100");
            builder.OpenComponent<Components.General.QuavinexTreeContent>(13);
            builder.AddComponentParameter(14, "Title", (string)Localizer["grupbilgileri"]);
            builder.AddComponentParameter(15, "TreeViewOpened", true);
            // The inputs are handed over as a RenderFragment, so QuavinexTreeContent decides where
            // and when they are rendered inside the panel.
            builder.AddComponentParameter(16, "ChildContent", (RenderFragment)RenderGrupInputs);
            builder.CloseComponent();
            builder.CloseElement();
            // An empty row placed after the panel's wrapper; it uses a sequence number above those
            // used inside RenderGrupInputs.
            builder.AddMarkupContent(108, "<div class=\"row w-100\"></div>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits the eight inputs in order; each CloseComponent must pair with its OpenComponent or
        /// the render tree becomes malformed.
        /// </summary>
        private void RenderGrupInputs(RenderTreeBuilder builder)
        {
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariHesapTuruModel, Grup.CariHesapTuru>>(17);
            // The box binds to an id, but the model keeps the type by name, so the chosen model's
            // adi is copied into Cari.htur while the id lives in _hturid.
            builder.AddComponentParameter(18, "SelectedItemChanged", EventCallback.Factory.Create<CariHesapTuruModel>(this, model => Cari.htur = model.adi));
            // Lets the box turn a stored id into a model by looking it up in HesapTuruList; an
            // unknown id gives an empty model rather than null.
            builder.AddComponentParameter(19, "CustomGetItem", new Func<int, CariHesapTuruModel>(GetCariHesapTuru));
            builder.AddComponentParameter(20, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(21, "Label", (string)Localizer["hesapturu"]);
            builder.AddComponentParameter(22, "InfoTooltip", (string)Localizer["tooltip_finans_cari_grupbilgileri_hesapturu"]);
            builder.AddComponentParameter(23, "HeaderText", (string)Localizer["hesapturu"]);
            builder.AddComponentParameter(24, "NullText", (string)Localizer["hesapturu"]);
            builder.AddComponentParameter(25, "IsReadOnly", !BelgeKilit);
            // _hturid stays null until OnAfterRenderAsync has matched Cari.htur against the loaded
            // list.
            builder.AddComponentParameter(26, "Value", _hturid);
            builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => _hturid = value));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariHesapGrubuModel, Grup.CariHesapGrubu>>(29);
            // Same pattern as the type box: the name goes to Cari.hgrp, the id stays in _grpid.
            builder.AddComponentParameter(30, "SelectedItemChanged", EventCallback.Factory.Create<CariHesapGrubuModel>(this, model => Cari.hgrp = model.adi));
            builder.AddComponentParameter(31, "CustomGetItem", new Func<int, CariHesapGrubuModel>(GetCariHesapGrubu));
            builder.AddComponentParameter(32, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(33, "Label", (string)Localizer["hesapgrubu"]);
            builder.AddComponentParameter(34, "InfoTooltip", (string)Localizer["tooltip_finans_cari_grupbilgileri_hesapgrubu"]);
            builder.AddComponentParameter(35, "HeaderText", (string)Localizer["hesapgrubu"]);
            builder.AddComponentParameter(36, "NullText", (string)Localizer["hesapgrubu"]);
            builder.AddComponentParameter(37, "IsReadOnly", !BelgeKilit);
            builder.AddComponentParameter(38, "Value", _grpid);
            builder.AddComponentParameter(39, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => _grpid = value));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariGrupModel, Grup.CariGrupTanimlari>>(41);
            // Copies the chosen group's name into Cari.ogrup1; when the selection carries no model
            // (for example when cleared) an empty string is stored instead of null.
            builder.AddComponentParameter(42, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<CariGrupModel>>(this, model => Cari.ogrup1 = model.Model?.adi ?? ""));
            builder.AddComponentParameter(43, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(44, "Label", Localizer["grup"] + " 1");
            builder.AddComponentParameter(45, "InfoTooltip", (string)Localizer["tooltip_finans_cari_grupbilgileri_grup1"]);
            builder.AddComponentParameter(46, "HeaderText", Localizer["grup"] + "1");
            builder.AddComponentParameter(47, "NullText", (string)Localizer["grupseciniz"]);
            // The list is fetched by calling the API on each invocation of this delegate, with
            // group level 1 selecting the CariGrup1GetList endpoint.
            builder.AddComponentParameter(48, "CustomDataSource", new Func<List<CariGrupModel>>(() => SelectBox_GetCariGrupList<CariGrupModel>(1)));
            // Tells the popup page which of the four group levels it is serving.
            builder.AddComponentParameter(49, "PageParameters", new (string, object)[] { ("CariGrup", 1) });
            builder.AddComponentParameter(50, "IsReadOnly", !BelgeKilit);
            // Unlike type and group, the group ids are bound directly to fields on Cari, so no
            // name-to-id lookup is needed after loading.
            builder.AddComponentParameter(51, "Value", Cari.ogrup1_id);
            builder.AddComponentParameter(52, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Cari.ogrup1_id = value));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariGrup2Model, Grup.CariGrupTanimlari>>(54);
            // Level 2 follows the level 1 box exactly, using CariGrup2Model, ogrup2 and ogrup2_id.
            builder.AddComponentParameter(55, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<CariGrup2Model>>(this, model => Cari.ogrup2 = model.Model?.adi ?? ""));
            builder.AddComponentParameter(56, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(57, "Label", Localizer["grup"] + " 2");
            builder.AddComponentParameter(58, "InfoTooltip", (string)Localizer["tooltip_finans_cari_grupbilgileri_grup2"]);
            builder.AddComponentParameter(59, "HeaderText", Localizer["grup"] + "2");
            builder.AddComponentParameter(60, "NullText", (string)Localizer["grupseciniz"]);
            builder.AddComponentParameter(61, "CustomDataSource", new Func<List<CariGrup2Model>>(() => SelectBox_GetCariGrupList<CariGrup2Model>(2)));
            builder.AddComponentParameter(62, "PageParameters", new (string, object)[] { ("CariGrup", 2) });
            builder.AddComponentParameter(63, "IsReadOnly", !BelgeKilit);
            builder.AddComponentParameter(64, "Value", Cari.ogrup2_id);
            builder.AddComponentParameter(65, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Cari.ogrup2_id = value));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariGrup3Model, Grup.CariGrupTanimlari>>(67);
            // Level 3 follows the same pattern with CariGrup3Model, ogrup3 and ogrup3_id.
            builder.AddComponentParameter(68, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<CariGrup3Model>>(this, model => Cari.ogrup3 = model.Model?.adi ?? ""));
            builder.AddComponentParameter(69, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(70, "Label", Localizer["grup"] + " 3");
            builder.AddComponentParameter(71, "InfoTooltip", (string)Localizer["tooltip_finans_cari_grupbilgileri_grup3"]);
            builder.AddComponentParameter(72, "HeaderText", Localizer["grup"] + "3");
            builder.AddComponentParameter(73, "NullText", (string)Localizer["grupseciniz"]);
            builder.AddComponentParameter(74, "CustomDataSource", new Func<List<CariGrup3Model>>(() => SelectBox_GetCariGrupList<CariGrup3Model>(3)));
            builder.AddComponentParameter(75, "PageParameters", new (string, object)[] { ("CariGrup", 3) });
            builder.AddComponentParameter(76, "IsReadOnly", !BelgeKilit);
            builder.AddComponentParameter(77, "Value", Cari.ogrup3_id);
            builder.AddComponentParameter(78, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Cari.ogrup3_id = value));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariGrup4Model, Grup.CariGrupTanimlari>>(80);
            // Level 4 follows the same pattern with CariGrup4Model, ogrup4 and ogrup4_id.
            builder.AddComponentParameter(81, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<CariGrup4Model>>(this, model => Cari.ogrup4 = model.Model?.adi ?? ""));
            builder.AddComponentParameter(82, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(83, "Label", Localizer["grup"] + " 4");
            builder.AddComponentParameter(84, "InfoTooltip", (string)Localizer["tooltip_finans_cari_grupbilgileri_grup4"]);
            builder.AddComponentParameter(85, "HeaderText", Localizer["grup"] + "4");
            builder.AddComponentParameter(86, "NullText", (string)Localizer["grupseciniz"]);
            builder.AddComponentParameter(87, "CustomDataSource", new Func<List<CariGrup4Model>>(() => SelectBox_GetCariGrupList<CariGrup4Model>(4)));
            builder.AddComponentParameter(88, "PageParameters", new (string, object)[] { ("CariGrup", 4) });
            builder.AddComponentParameter(89, "IsReadOnly", !BelgeKilit);
            builder.AddComponentParameter(90, "Value", Cari.ogrup4_id);
            builder.AddComponentParameter(91, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Cari.ogrup4_id = value));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexModernSelectBoxInput<MuhasebeModel>>(93);
            builder.AddComponentParameter(94, "Label", (string)Localizer["kvborclarhesabi"]);
            builder.AddComponentParameter(95, "InfoTooltip", (string)Localizer["tooltip_finans_cari_grupbilgileri_kvborclarhesabi"]);
            // Shows each accounting account as name, then code; an account named "Kasa" with code
            // "100" is displayed as "Kasa - 100".
            builder.AddComponentParameter(96, "DisplayTextExpression", (Expression<Func<MuhasebeModel, string>>)(e => e.a_adi + " - " + e.a_kod));
            builder.AddComponentParameter(97, "IsReadOnly", !BelgeKilit);
            builder.AddComponentParameter(98, "Value", Cari.hpid);
            // The chosen account id is written straight into Cari.hpid.
            builder.AddComponentParameter(99, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Cari.hpid = value));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexModernSelectBoxInput<MuhasebeModel>>(101);
            builder.AddComponentParameter(102, "Label", (string)Localizer["kvalacaklarhesabi"]);
            builder.AddComponentParameter(103, "InfoTooltip", (string)Localizer["tooltip_finans_cari_grupbilgileri_kvalacaklarhesabi"]);
            builder.AddComponentParameter(104, "DisplayTextExpression", (Expression<Func<MuhasebeModel, string>>)(e => e.a_adi + " - " + e.a_kod));
            builder.AddComponentParameter(105, "IsReadOnly", !BelgeKilit);
            // Same as the box above, but bound to Cari.hpidsat.
            builder.AddComponentParameter(106, "Value", Cari.hpidsat);
            builder.AddComponentParameter(107, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Cari.hpidsat = value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs before the first render, so an edit permission that is missing makes the inputs
        /// read-only from the very first frame; it awaits nothing and finishes synchronously.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            if (!permissionManager.HasPermission("Finans.Cari.Kart.Duzenle"))
            {
                BelgeKilit = false;
            }
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The lists are loaded only once; later renders skip straight to the base call.
            if (firstRender)
            {
                // Api.Send returns its result directly, not as a task. The list replaces the empty
                // default only when the HTTP status is OK and DURUM equals the message for
                // NUMARATOR.CARI; in every other case HesapTuruList stays empty.
                RequestResultModel<List<CariHesapTuruModel>> hturreq = Api.Send<List<CariHesapTuruModel>>(Utilities.EndPoints.CariHesapTuruGetList);
                if (hturreq.Status == System.Net.HttpStatusCode.OK)
                {
                    if (hturreq.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.CARI))
                    {
                        this.HesapTuruList = hturreq.Response?.ICERIK ?? new List<CariHesapTuruModel>();
                    }
                }

                // Account groups load under the same two checks, filling HesapGrubuList.
                RequestResultModel<List<CariHesapGrubuModel>> hgrpreq = Api.Send<List<CariHesapGrubuModel>>(Utilities.EndPoints.CariHesapGrubuGetList);
                if (hgrpreq.Status == System.Net.HttpStatusCode.OK)
                {
                    if (hgrpreq.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.CARI))
                    {
                        this.HesapGrubuList = hgrpreq.Response?.ICERIK ?? new List<CariHesapGrubuModel>();
                    }
                }
                // Turns the stored name back into an id: if Cari.htur equals the adi of an item
                // with id 5, _hturid becomes 5; with no match, or an empty list, the id of a fresh
                // empty model is used.
                _hturid = HesapTuruList.Where(l => l.adi == Cari.htur).FirstOrDefault(new CariHesapTuruModel()).id;
                _grpid = HesapGrubuList.Where(l => l.adi == Cari.hgrp).FirstOrDefault(new CariHesapGrubuModel()).id;
                // Closes the parent's loader only after both lists are loaded and the ids
                // resolved.
                this.Page.CloseLoader();
            }
            await base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Filled once in OnAfterRenderAsync; read by the id lookups in GetCariHesapTuru and by the
        /// name-to-id match.
        /// </summary>
        protected List<CariHesapTuruModel> HesapTuruList { get; set; } = new List<CariHesapTuruModel>();
        protected List<CariHesapGrubuModel> HesapGrubuList { get; set; } = new List<CariHesapGrubuModel>();
        /// <summary>
        /// Ids shown by the type and group boxes; the model itself keeps only the names.
        /// </summary>
        protected int? _hturid { get; set; }
        protected int? _grpid { get; set; }
        /// <summary>
        /// Opens the account type definition page in a tab with Page as its parent; it does nothing
        /// when no tab layout is available.
        /// </summary>
        protected async Task OpenHesapTuruPage()
        {
            var Layout = TabPageManager.GetTabLayout();
            if (Layout != null)
            {
                await Layout.OpenPage<Grup.CariHesapTuru>(this.Page, true);
            }
        }
        /// <summary>
        /// Same as OpenHesapTuruPage, but for the account group definition page.
        /// </summary>
        protected async Task OpenHesapGrubuPage()
        {
            var Layout = TabPageManager.GetTabLayout();
            if (Layout != null)
            {
                await Layout.OpenPage<Grup.CariHesapGrubu>(this.Page, true);
            }
        }
        /// <summary>
        /// A linear search of the loaded list by id; a miss, or a list that is still empty, yields
        /// a new empty model so the box never receives null.
        /// </summary>
        protected virtual CariHesapTuruModel GetCariHesapTuru(int id)
        {
            return HesapTuruList.Where(l => l.id == id).FirstOrDefault() ?? new CariHesapTuruModel();
        }
        /// <summary>
        /// The same lookup as GetCariHesapTuru, run over HesapGrubuList.
        /// </summary>
        protected virtual CariHesapGrubuModel GetCariHesapGrubu(int id)
        {
            return HesapGrubuList.Where(l => l.id == id).FirstOrDefault() ?? new CariHesapGrubuModel();
        }
        /// <summary>
        /// Maps group levels 1 to 4 to their list endpoints and fetches the list as T, so T must
        /// match the type that endpoint returns. Any other level leaves qid null and gives back an
        /// empty list without calling the API.
        /// </summary>
        protected virtual List<T> SelectBox_GetCariGrupList<T>(int gruptur)
        {
            ApiRequestOption? qid = null;
            List<T> DataList = new();
            switch (gruptur)
            {
                case 1:
                    qid = Utilities.EndPoints.CariGrup1GetList;
                    DataList = new List<T>();
                    break;
                case 2:
                    qid = Utilities.EndPoints.CariGrup2GetList;
                    DataList = new List<T>();
                    break;
                case 3:
                    qid = Utilities.EndPoints.CariGrup3GetList;
                    DataList = new List<T>();
                    break;
                case 4:
                    qid = Utilities.EndPoints.CariGrup4GetList;
                    DataList = new List<T>();
                    break;
                default:
                    break;
            }
            if (qid != null)
            {
                // Called synchronously each time a box asks for data; for level 3 the request goes
                // to CariGrup3GetList.
                RequestResultModel<List<T>> req = Api.Send<List<T>>(qid);
                if (req.Status == System.Net.HttpStatusCode.OK)
                {
                    // As with the type and group lists, data is taken only when the status is OK
                    // and DURUM matches; otherwise the empty list set in the switch is returned.
                    if (req.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.CARI))
                    {
                        DataList = req.Response?.ICERIK ?? new List<T>();
                    }
                }
            }
            return DataList;
        }
    }
}
