/*
 * Edits one branch record (SubeKartModel) as a tab page: it loads the record from the API, binds
 * every input to it and saves it back. The page loads an existing record when an "id" parameter is
 * present; otherwise it loads blank page info and fills in the next code. The single `sube`
 * instance is the shared state: every input's setter lambda writes into it, and Kaydet sends it to
 * the insert endpoint when id is 0 and to the update endpoint otherwise. OnInitializedAsync
 * prepares the grid columns, the cari data source and the footer buttons before the first render,
 * while `loaded` holds back the e-document series dropdowns until a load succeeds.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.SistemAraclari
{
    /// <summary>
    /// The ITabLayoutPage members (Id, FooterType, FooterFragment, Parent, GUID, SinglePage,
    /// PageParameters and the popup-function list) let the tab layout host the page; the markup is
    /// built by hand in BuildRenderTree and small helper methods.
    /// </summary>
    public class SubeTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// This default is overwritten in OnInitializedAsync with the localized "subetanimlari"
        /// text.
        /// </summary>
        public string Title { get; set; } = "Şube Tanımları";
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
        [Inject] PermissionManager permissionManager { get; set; } = null!;
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] private MessageBoxManager messageBoxManager { get; set; } = null!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] private System.Net.Http.HttpClient HttpClient { get; set; } = null!;
        [Inject] TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] EnumService EnumService { get; set; } = null!;
        [Inject] DateTimeService DateTimeService { get; set; } = null!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] ParametreService parametreler { get; set; } = null!;
        [Inject] private NavigationManager Navigation { get; set; } = null!;
        [Inject] private ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] private ApiService Api { get; set; } = null!;
        [Inject] private LoadingManager LoadingManager { get; set; } = null!;
        [Inject] private IKTTheme KTTheme { get; set; } = default!;
        /// <summary>
        /// Every setter lambda reads this property when it runs, so replacing the whole instance in
        /// OnCreatingPage keeps all bindings pointed at the current model.
        /// </summary>
        protected SubeKartModel sube { get; set; } = new SubeKartModel();


        public string Id { get; set; } = $"sistemaraclari_subetanimlari";
        /// <summary>
        /// Custom pairs with FooterFragment, whose save and close buttons are built in
        /// OnInitializedAsync.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        /// <summary>
        /// Passed to the cari select box as PageFunctions; OnPopupItemSelected runs these callbacks
        /// and then empties the list, and ClearPopupSelectedFunctions empties it without running
        /// them.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        /// <summary>
        /// Assigned by the component reference capture at the end of BuildRenderTree, so it is null
        /// until the first render finishes; every use goes through `Toast?.` for that reason.
        /// </summary>
        protected Client.Components.General.ToastProvider Toast { get; set; } = null!;
        /// <summary>
        /// Stays false until OnCreatingPage gets a successful response; while false,
        /// BuildRenderTree leaves the e-document series pane empty.
        /// </summary>
        protected bool loaded { get; set; } = false;
        /// <summary>
        /// Filled in OnInitializedAsync before the first render and handed to the cari select box
        /// as its DevExtremeDataSource.
        /// </summary>
        QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Client.Pages.FinansYonetimi.Cari.CariKart.Cari> _cariDataSource = null!;
        RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = null!;

        public ITabLayoutPage Parent { get; set; } = null!;
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; } = null!;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Builds the dropdown's closed-state text by joining the a_seri of each selected series
        /// with commas, e.g. two selected items with a_seri "A" and "B" give "A,B"; a null value or
        /// one that is not a sequence of EfirmaSeriModel gives an empty string.
        /// </summary>
        private string QueryText(DevExpress.Blazor.DropDownBoxQueryDisplayTextContext arg)
        {
            var queryValues = arg.Value as IEnumerable<EfirmaSeriModel>;
            var query = queryValues?.Select(x => x.a_seri);
            return query is null ? string.Empty : string.Join(",", query);
        }

        /// <summary>
        /// Turns the dropdown's current value into the a_id list the list box uses as its checked
        /// values; it expects Value to already be a sequence of EfirmaSeriModel, which SeriSecimi
        /// passes in from the model's selected list.
        /// </summary>
        private IEnumerable<int> GetListBoxValues(DevExpress.Blazor.IDropDownBox dropDownBox) => (dropDownBox.Value as IEnumerable<EfirmaSeriModel>)!.Select(l => l.a_id);
        /// <summary>
        /// Sets the dropdown value to the items whose a_id was checked, which is what QueryText
        /// then shows. The Where result is not materialized, so it is re-evaluated against `items`
        /// each time it is enumerated.
        /// </summary>
        private void ListBoxValuesChanged(IEnumerable<int> values, DevExpress.Blazor.IDropDownBox dropDownBox, List<EfirmaSeriModel> items)
        {
            // BeginUpdate and EndUpdate wrap the assignment so the DevExpress dropdown applies the
            // new value as one batched update.
            dropDownBox.BeginUpdate();
            dropDownBox.Value = items.Where(l => values.Contains(l.a_id));
            dropDownBox.EndUpdate();
        }

        /// <summary>
        /// Chooses between loading an existing record and preparing a new one, based on the "id"
        /// page parameter. In both branches, a non-OK status or a DURUM other than the success
        /// message leaves `sube` and `loaded` unchanged and shows no message.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // A missing "id" key yields a default pair whose Value is null, and a null Parameters
            // collection short-circuits to null; either case, like an empty string, falls through
            // to the new-record branch.
            var idDeger = e.Parameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(idDeger))
            {
                // Api.Send returns its result directly rather than as a task, so the call finishes
                // before the status is read; the id is sent as a named ("id", value) pair.
                RequestResultModel<SubeKartModel> r = Api.Send<SubeKartModel>(EndPoints.SubeKartGet, ("id", idDeger));

                if (r.Status == System.Net.HttpStatusCode.OK)
                {
                    // Success is decided by comparing the response's DURUM text with the message
                    // of NUMARATOR.Basarili, not by the HTTP status alone.
                    if (r.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                    {
                        // A successful response with no ICERIK still gives the page an empty
                        // model, so the bindings never see a null `sube`.
                        sube = r.Response.ICERIK ?? new SubeKartModel();

                        // The first refresh renders the loaded fields while `loaded` is still
                        // false; the second, after the flag flips, adds the series dropdowns, so
                        // they are created only once the model holds its series lists.
                        await InvokeAsync(StateHasChanged);
                        loaded = true;
                        await InvokeAsync(StateHasChanged);

                    }

                }

            }
            else
            {
                // With no id, the page-info endpoint is called with a null payload and supplies
                // the starting model for a new record.
                RequestResultModel<SubeKartModel> r = Api.Send<SubeKartModel>(EndPoints.SubeKartPageInfoGet, (object?)null);
                if (r.Status == System.Net.HttpStatusCode.OK)
                {
                    if (r.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                    {
                        sube = r.Response.ICERIK ?? new SubeKartModel();
                        // The code shown for a new record comes from this separate call and
                        // replaces whatever kod the page-info response carried.
                        sube.kod = ApiManager.GetFirmaZmxLastKod(Api, 41, false);

                        await InvokeAsync(StateHasChanged);
                        loaded = true;
                        await InvokeAsync(StateHasChanged);
                    }

                }
            }

        }
        /// <summary>
        /// Saves the current model: id 0 means a new record and goes to SubeKartInsert, any other
        /// id goes to SubeKartUpdate. On success it shows a toast, opens SubeListesi and closes
        /// this tab; on failure it shows the server's MESAJ, or a localized fallback when there is
        /// no response body.
        /// </summary>
        protected async Task Kaydet()
        {
            if (sube.id == 0)
            {
                RequestResultModel<int> r = Api.Send<int>(EndPoints.SubeKartInsert, sube);
                if (r.Status == HttpStatusCode.OK)
                {
                    if (r.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                    {
                        Toast?.ShowSuccess(Localizer["subebasariylaeklendi"]);
                        var layout = TabPageManager.GetTabLayout();
                        if (layout != null)
                        {
                            // The list page is opened before this page is closed, and ClosePage
                            // gets false here, while the footer close button and ClickedBackBotton
                            // pass true.
                            await layout.OpenPage<SubeListesi>();
                            await layout.ClosePage(this, false);
                        }

                    }
                    else
                    {
                        Toast?.ShowError(r.Response?.MESAJ ?? Localizer["subeeklenirkenhataolustu"]);

                    }
                }
                else
                {
                    // This branch handles a non-OK HTTP status; Response may be null here, in
                    // which case the localized insert-error text is shown.
                    Toast?.ShowError(r.Response?.MESAJ ?? Localizer["subeeklenirkenhataolustu"]);

                }

            }
            else
            {
                // Updates return a bool payload but only DURUM is checked, the same way as for
                // inserts.
                RequestResultModel<bool> r = Api.Send<bool>(EndPoints.SubeKartUpdate, sube);
                if (r.Status == HttpStatusCode.OK)
                {
                    if (r.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                    {
                        Toast?.ShowSuccess(Localizer["subebasariylaguncellendi"]);
                        var layout = TabPageManager.GetTabLayout();
                        if (layout != null)
                        {
                            await layout.OpenPage<SubeListesi>();
                            await layout.ClosePage(this, false);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(r.Response?.MESAJ ?? Localizer["subeguncellenirkenhataolustu"]);

                    }
                }
                else
                {
                    // As with inserts, a non-OK status with no response body falls back to the
                    // localized update-error text.
                    Toast?.ShowError(r.Response?.MESAJ ?? Localizer["subeguncellenirkenhataolustu"]);

                }
            }
        }

        /// <summary>
        /// Fetches the GB alias lists for the entered tax number and stores them in the model,
        /// where the two EtiketSecimi combos read them. It does nothing when vergi_no is empty.
        /// Otherwise it makes two queries, EFATURA with uygulama 1 and EIRSALIYE with uygulama 5,
        /// and maps each result row's mail, baslik, tcvkn and tip to alias, title, identifier and
        /// type.
        /// </summary>
        protected void EtiketGetir()
        {
            if (string.IsNullOrEmpty(sube.vergi_no)) return;

            var request_efatura_gb = new MukellefSorgulaRequestModel()
            {
                documentType = "EFATURA",
                uygulama = 1,
                etiket = "GB",
                tcvkn = sube.vergi_no
            };
            // The query result's status is not checked; a missing response or ICERIK simply leaves
            // an empty list.
            var result_efatura_gb = Api.Send<GibUserClientView>(EndPoints.EDevletMukellefSorgula, request_efatura_gb);
            // Replaces the whole efatura_gb list, so aliases from an earlier fetch disappear even
            // when the new query returns nothing.
            sube.efatura_gb = result_efatura_gb.Response?.ICERIK?.gibUserLists.Select(f => new KolayGibUserClientData
            {
                alias = f.mail,
                title = f.baslik,
                identifier = f.tcvkn,
                type = f.tip
            }).ToList() ?? new();

            var request_eirsaliye_gb = new MukellefSorgulaRequestModel()
            {
                documentType = "EIRSALIYE",
                uygulama = 5,
                etiket = "GB",
                tcvkn = sube.vergi_no
            };
            var result_eirsaliye_gb = Api.Send<GibUserClientView>(EndPoints.EDevletMukellefSorgula, request_eirsaliye_gb);
            sube.eirsaliye_gb = result_eirsaliye_gb.Response?.ICERIK?.gibUserLists.Select(f => new KolayGibUserClientData
            {
                alias = f.mail,
                title = f.baslik,
                identifier = f.tcvkn,
                type = f.tip
            }).ToList() ?? new();

            // The success toast is shown once both queries have run, whatever number of aliases
            // came back.
            Toast?.ShowSuccess(Localizer["etiketlergetirildi"]);
            // Needed because this method is invoked from the combo's editor button, and the combos
            // must re-render with the new Data lists.
            StateHasChanged();
        }

        /// <summary>
        /// Builds the page by hand. A header card holds three columns of inputs, a tab strip has
        /// seven headers, a tab-content card has the matching seven panes, and the toast provider
        /// comes last. Sequence numbers are fixed per source position so Blazor's diff can match
        /// frames between renders; the helper methods open a region at the caller's sequence
        /// number, so their inner numbering restarts at 0 without clashing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "card mb-2");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "row mt-2 mx-2");
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "class", "row mt-4 align-items-center");

            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "col-md-4");
            // GirisAlani arguments are, in order: tooltip, input type, max length, autocomplete,
            // label, label CSS class, current value, setter and binding expression; here kod and
            // adi allow at most 15 characters.
            GirisAlani(__builder, 8, Localizer["tooltip_sistemaraclari_subetanimlari_kodu"], InputGroupType.Kod, 15, null, Localizer["kodu"], null, sube.kod, v => sube.kod = v, () => sube.kod);
            GirisAlani(__builder, 9, Localizer["tooltip_sistemaraclari_subetanimlari_adi"], InputGroupType.Text, 15, null, Localizer["adi"], null, sube.adi, v => sube.adi = v, () => sube.adi);
            GirisAlani(__builder, 10, Localizer["tooltip_sistemaraclari_subetanimlari_vergidairesi"], InputGroupType.Text, null, null, Localizer["vergidairesi"], null, sube.a_vda, v => sube.a_vda = v, () => sube.a_vda);
            GirisAlani(__builder, 11, Localizer["tooltip_sistemaraclari_subetanimlari_verginumarasi"], InputGroupType.VergiNo, null, null, Localizer["verginumarasi"], null, sube.vergi_no, v => sube.vergi_no = v, () => sube.vergi_no);
            GirisAlani(__builder, 12, Localizer["tooltip_sistemaraclari_subetanimlari_telefon"], InputGroupType.Telefon, null, null, Localizer["telefon"], null, sube.telefon, v => sube.telefon = v, () => sube.telefon);
            GirisAlani(__builder, 13, Localizer["tooltip_sistemaraclari_subetanimlari_eposta"], InputGroupType.Text, 70, null, Localizer["eposta"], null, sube.eposta, v => sube.eposta = v, () => sube.eposta);
            // The cari picker is generic over the model, list-row and page types; it binds the
            // nullable cari_id and receives the shared popup-function list.
            __builder.OpenComponent<Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput_1<CariModel, CariListModel, Client.Pages.FinansYonetimi.Cari.CariKart.Cari>>(14);
            __builder.AddComponentParameter(15, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            __builder.AddComponentParameter(16, "Label", (string)Localizer["subecari"]);
            __builder.AddComponentParameter(17, "GridColumns", ModernSelectBoxGridColumns.Cari());
            __builder.AddComponentParameter(18, "DevExtremeDataSource", _cariDataSource);
            __builder.AddComponentParameter(19, "Value", sube.cari_id);
            // The cast to Action<int?> picks the EventCallback.Factory.Create overload that
            // matches the nullable cari_id.
            __builder.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<int?>(this, (Action<int?>)(v => sube.cari_id = v)));
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.OpenElement(21, "div");
            __builder.AddAttribute(22, "class", "col-md-4");
            GirisAlani(__builder, 23, Localizer["tooltip_sistemaraclari_kayitnumaralandirmasablonukayit_adres1"], InputGroupType.Text, 70, null, Localizer["adres"] + " 1", null, sube.adres1, v => sube.adres1 = v, () => sube.adres1);
            GirisAlani(__builder, 24, Localizer["tooltip_sistemaraclari_kayitnumaralandirmasablonukayit_adres2"], InputGroupType.Text, 70, null, Localizer["adres"] + " 2", null, sube.adres2, v => sube.adres2 = v, () => sube.adres2);
            GirisAlani(__builder, 25, Localizer["tooltip_sistemaraclari_kayitnumaralandirmasablonukayit_adres3"], InputGroupType.Text, 70, null, Localizer["adres"] + " 3", null, sube.adres3, v => sube.adres3 = v, () => sube.adres3);
            GirisAlani(__builder, 26, Localizer["tooltip_sistemaraclari_kayitnumaralandirmasablonukayit_postakodu"], InputGroupType.PostaKodu, 70, null, Localizer["postakodu"], null, sube.posta_kod, v => sube.posta_kod = v, () => sube.posta_kod);
            GirisAlani(__builder, 27, Localizer["tooltip_sistemaraclari_kayitnumaralandirmasablonukayit_ulke"], InputGroupType.Text, 70, null, Localizer["ulke"], null, sube.ulke, v => sube.ulke = v, () => sube.ulke);
            GirisAlani(__builder, 28, Localizer["tooltip_sistemaraclari_kayitnumaralandirmasablonukayit_sehir"], InputGroupType.Text, 70, null, Localizer["sehir"], null, sube.sehir, v => sube.sehir = v, () => sube.sehir);
            GirisAlani(__builder, 29, Localizer["tooltip_sistemaraclari_kayitnumaralandirmasablonukayit_ilce"], InputGroupType.Text, 70, null, Localizer["ilce"], null, sube.ilce, v => sube.ilce = v, () => sube.ilce);
            __builder.CloseElement();

            __builder.OpenElement(30, "div");
            __builder.AddAttribute(31, "class", "col-md-4");
            // The autocomplete="off" form wraps only the integration user name and the password
            // field; it closes before the label combos and the e-firma name.
            __builder.OpenElement(32, "form");
            __builder.AddAttribute(33, "autocomplete", "off");
            GirisAlani(__builder, 34, Localizer["tooltip_sistemaraclari_kayitnumaralandirmasablonukayit_kullaniciadi"], InputGroupType.Text, null, "off", Localizer["kullaniciadi"], null, sube.entegre_kul, v => sube.entegre_kul = v, () => sube.entegre_kul);
            __builder.OpenElement(35, "div");
            __builder.AddAttribute(36, "class", "align-items-center d-flex mb-3 form-floating");
            __builder.OpenComponent<InputText>(37);
            __builder.AddComponentParameter(38, "class", "w-100 p-2 dxbl-text-edit form-control");
            // The new-password autocomplete hint, together with type="password", asks browsers not
            // to fill a saved password into this field.
            __builder.AddComponentParameter(39, "autocomplete", "new-password");
            __builder.AddComponentParameter(40, "type", "password");
            __builder.AddComponentParameter(41, "placeholder", (string)Localizer["sifre"]);
            __builder.AddComponentParameter(42, "Value", sube.entegre_sifre);
            __builder.AddComponentParameter(43, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)(v => sube.entegre_sifre = v)));
            __builder.AddComponentParameter(44, "ValueExpression", (Expression<Func<string>>)(() => sube.entegre_sifre));
            __builder.CloseComponent();
            __builder.OpenElement(45, "label");
            __builder.AddContent(46, (string)Localizer["sifre"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            // The e-invoice combo stores its chosen alias in `posta` and lists efatura_gb; the
            // e-waybill combo below stores into `iposta` and lists eirsaliye_gb.
            EtiketSecimi(__builder, 47, Localizer["tooltip_sistemaraclari_kayitnumaralandirmasablonukayit_efaturagb"], Localizer["efaturagb"], sube.efatura_gb, sube.posta, v => sube.posta = v, () => sube.posta);
            EtiketSecimi(__builder, 48, Localizer["tooltip_sistemaraclari_kayitnumaralandirmasablonukayit_eirsaliyegb"], Localizer["eirsaliyegb"], sube.eirsaliye_gb, sube.iposta, v => sube.iposta = v, () => sube.iposta);
            GirisAlani(__builder, 49, Localizer["tooltip_sistemaraclari_kayitnumaralandirmasablonukayit_efirmaadi"], InputGroupType.Text, null, null, Localizer["efirmaadi"], null, sube.efirma_adi, v => sube.efirma_adi = v, () => sube.efirma_adi);
            __builder.CloseElement();

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenElement(50, "div");
            __builder.AddAttribute(51, "class", "card mb-0");
            __builder.OpenElement(52, "div");
            __builder.AddAttribute(53, "class", "mb-0");
            __builder.OpenElement(54, "ul");
            __builder.AddAttribute(55, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");
            // Each header's href target must equal a pane id below, including the dotless ı in
            // "subekullanıcılar", and only the first header is active, matching the one pane that
            // carries "show active".
            SekmeBasligi(__builder, 56, "subekasalar", Localizer["kasalar"], true);
            SekmeBasligi(__builder, 57, "subebankalar", Localizer["bankalar"], false);
            SekmeBasligi(__builder, 58, "subedepolar", Localizer["depolar"], false);
            SekmeBasligi(__builder, 59, "subekullanıcılar", Localizer["kullanicilar"], false);
            SekmeBasligi(__builder, 60, "subepersoneller", Localizer["personeller"], false);
            SekmeBasligi(__builder, 61, "subebelgenumaralari", Localizer["belgenumaralari"], false);
            SekmeBasligi(__builder, 62, "subeebelgenumaralari", Localizer["ebelgenumaralari"], false);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenElement(63, "div");
            __builder.AddAttribute(64, "class", "card mb-2 overflow-y-scroll");
            __builder.OpenElement(65, "div");
            __builder.AddAttribute(66, "class", "tab-content");

            // This is the only pane rendered with "show active", so the cash-box tab is the one
            // visible on open.
            __builder.OpenElement(67, "div");
            __builder.AddAttribute(68, "class", "tab-pane fade show active");
            __builder.AddAttribute(69, "id", "subekasalar");
            __builder.AddAttribute(70, "role", "tabpanel");
            __builder.AddAttribute(71, "aria-labelledby", "subekasalar");
            SekmeBasligiYazisi(__builder, 72, Localizer["subekasalari"]);
            __builder.OpenElement(73, "div");
            __builder.AddAttribute(74, "class", "row mt-1 px-0 w-100 h-100");
            // Each of the five permission panes shows a read-only grid over one SubeKartYetkiDetay
            // list from the model, with its own config and column list.
            YetkiGrid(__builder, 75, KasaGridConfig, KasaGridColumns, sube.kasalar);
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenElement(76, "div");
            __builder.AddAttribute(77, "class", "tab-pane fade");
            __builder.AddAttribute(78, "id", "subebankalar");
            __builder.AddAttribute(79, "role", "tabpanel");
            __builder.AddAttribute(80, "aria-labelledby", "subebankalar");
            SekmeBasligiYazisi(__builder, 81, Localizer["subebankalari"]);
            __builder.OpenElement(82, "div");
            __builder.AddAttribute(83, "class", "row mt-1 px-0 w-100 h-100");
            YetkiGrid(__builder, 84, BankaGridConfig, BankaGridColumns, sube.bankalar);
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenElement(85, "div");
            __builder.AddAttribute(86, "class", "tab-pane fade");
            __builder.AddAttribute(87, "id", "subedepolar");
            __builder.AddAttribute(88, "role", "tabpanel");
            __builder.AddAttribute(89, "aria-labelledby", "subedepolar");
            SekmeBasligiYazisi(__builder, 90, Localizer["subedepolari"]);
            __builder.OpenElement(91, "div");
            __builder.AddAttribute(92, "class", "row mt-1 px-0 w-100 h-100");
            YetkiGrid(__builder, 93, DepoGridConfig, DepoGridColumns, sube.depolar);
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenElement(94, "div");
            __builder.AddAttribute(95, "class", "tab-pane fade");
            __builder.AddAttribute(96, "id", "subekullanıcılar");
            __builder.AddAttribute(97, "role", "tabpanel");
            __builder.AddAttribute(98, "aria-labelledby", "subekullanıcılar");
            SekmeBasligiYazisi(__builder, 99, Localizer["subekullanicilar"]);
            __builder.OpenElement(100, "div");
            __builder.AddAttribute(101, "class", "row mt-1 px-0 w-100 h-100");
            YetkiGrid(__builder, 102, KullanicilarGridConfig, KullanicilarGridColumns, sube.kullanicilar);
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenElement(103, "div");
            __builder.AddAttribute(104, "class", "tab-pane fade");
            __builder.AddAttribute(105, "id", "subepersoneller");
            __builder.AddAttribute(106, "role", "tabpanel");
            __builder.AddAttribute(107, "aria-labelledby", "subepersoneller");
            __builder.OpenElement(108, "div");
            __builder.AddAttribute(109, "class", "row mt-1 px-0 w-100 h-100");
            SekmeBasligiYazisi(__builder, 110, Localizer["subepersonelleri"]);
            YetkiGrid(__builder, 111, PersonelGridConfig, PersonelGridColumns, sube.personeller);
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenElement(112, "div");
            __builder.AddAttribute(113, "class", "tab-pane fade");
            __builder.AddAttribute(114, "id", "subebelgenumaralari");
            __builder.AddAttribute(115, "role", "tabpanel");
            __builder.AddAttribute(116, "aria-labelledby", "subebelgenumaralari");
            __builder.OpenElement(117, "div");
            __builder.AddAttribute(118, "class", "card mb-3");
            __builder.OpenElement(119, "div");
            __builder.AddAttribute(120, "class", "row mt-2 mx-2");
            __builder.OpenElement(121, "div");
            __builder.AddAttribute(122, "class", "row mt-4 align-items-center");
            __builder.OpenElement(123, "div");
            __builder.AddAttribute(124, "class", "col-md-7");
            // Each row pairs a text series field with a nullable numeric next-number field, both
            // bound to the model through their own setter and expression.
            BelgeNumarasiSatiri(__builder, 125, Localizer["satisfaturasibelgesi"], sube.sfbseri, v => sube.sfbseri = v, () => sube.sfbseri, sube.sfbno, v => sube.sfbno = v, () => sube.sfbno);
            BelgeNumarasiSatiri(__builder, 126, Localizer["satisirsaliyesibelgesi"], sube.sibseri, v => sube.sibseri = v, () => sube.sibseri, sube.sibno, v => sube.sibno = v, () => sube.sibno);
            BelgeNumarasiSatiri(__builder, 127, Localizer["mustahsilbelgesibelgesi"], sube.afbseri, v => sube.afbseri = v, () => sube.afbseri, sube.afbno, v => sube.afbno = v, () => sube.afbno);
            BelgeNumarasiSatiri(__builder, 128, Localizer["satisfisiobeleseri"], sube.sfisseri, v => sube.sfisseri = v, () => sube.sfisseri, sube.sfisbno, v => sube.sfisbno = v, () => sube.sfisbno);
            BelgeNumarasiSatiri(__builder, 129, Localizer["verilenteklifbelgeseri"], sube.tebseri, v => sube.tebseri = v, () => sube.tebseri, sube.tebno, v => sube.tebno = v, () => sube.tebno);
            BelgeNumarasiSatiri(__builder, 130, Localizer["verilensiparisbelgeseri"], sube.sipseri, v => sube.sipseri = v, () => sube.sipseri, sube.sipbno, v => sube.sipbno = v, () => sube.sipbno);
            BelgeNumarasiSatiri(__builder, 131, Localizer["alisiyade_faturabelgesi"], sube.aifbseri, v => sube.aifbseri = v, () => sube.aifbseri, sube.aiffbno, v => sube.aiffbno = v, () => sube.aiffbno);
            // The default cari code field sits in the same column as the series rows, with a
            // 50-character limit and no tooltip.
            GirisAlani(__builder, 132, null, InputGroupType.Text, 50, null, Localizer["carikodondegeri"], "quavinex-default-input-text col-4", sube.cari_kodu, v => sube.cari_kodu = v, () => sube.cari_kodu);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenElement(133, "div");
            __builder.AddAttribute(134, "class", "tab-pane fade");
            __builder.AddAttribute(135, "id", "subeebelgenumaralari");
            __builder.AddAttribute(136, "role", "tabpanel");
            __builder.AddAttribute(137, "aria-labelledby", "subeebelgenumaralari");
            __builder.OpenElement(138, "div");
            __builder.AddAttribute(139, "class", "card mb-3");
            __builder.OpenElement(140, "div");
            __builder.AddAttribute(141, "class", "row mt-2 mx-2");
            __builder.OpenElement(142, "div");
            __builder.AddAttribute(143, "class", "row mt-4 align-items-center");
            __builder.OpenElement(144, "div");
            __builder.AddAttribute(145, "class", "col-md-7 mb-3");
            // The series dropdowns are left out of the tree until a load succeeds, because their
            // list boxes read the model's series lists.
            if (loaded)
            {
                SeriSecimi(__builder, 146, Localizer["efatura"], sube.efatura_seri_selected, sube.efatura_seri_list, s => sube.efatura_seri_selected = s);
                SeriSecimi(__builder, 147, Localizer["earsiv"], sube.earsiv_seri_selected, sube.earsiv_seri_list, s => sube.earsiv_seri_selected = s);
                SeriSecimi(__builder, 148, Localizer["eirsaliye"], sube.eirsaliye_seri_selected, sube.eirsaliye_seri_list, s => sube.eirsaliye_seri_selected = s);
                SeriSecimi(__builder, 149, Localizer["eirsaliyeyanit"], sube.eirsaliyeyanit_seri_selected, sube.eirsaliyeyanit_seri_list, s => sube.eirsaliyeyanit_seri_selected = s);
                SeriSecimi(__builder, 150, Localizer["emustahsil"], sube.emustahsil_seri_selected, sube.emustahsil_seri_list, s => sube.emustahsil_seri_selected = s);
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenComponent<Client.Components.General.ToastProvider>(151);
            // This capture is what fills Toast; calls made before the first render completes find
            // it null.
            __builder.AddComponentReferenceCapture(152, value => Toast = (Client.Components.General.ToastProvider)value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Renders one QUAVINEXInput&lt;T&gt; bound through value, setter and expression, e.g.
        /// string for kod and double? for document numbers. The optional tooltip, max length,
        /// autocomplete and label class are added only when not null, so the component keeps its
        /// own defaults otherwise; the fixed sequence numbers stay valid because the diff tolerates
        /// skipped frames.
        /// </summary>
        private void GirisAlani<T>(RenderTreeBuilder __builder, int sequence, string? tooltip, InputGroupType tip, int? maxLength, string? autoComplete, string label, string? labelCssClass, T value, Action<T> setter, Expression<Func<T>> expression)
        {
            __builder.OpenRegion(sequence);
            __builder.OpenComponent<QUAVINEXInput<T>>(0);
            if (tooltip != null)
                __builder.AddComponentParameter(1, "InfoTooltip", tooltip);
            __builder.AddComponentParameter(2, "InputGroupType", tip);
            if (maxLength != null)
                __builder.AddComponentParameter(3, "MaxLength", maxLength);
            if (autoComplete != null)
                __builder.AddComponentParameter(4, "AutoComplete", autoComplete);
            __builder.AddComponentParameter(5, "Label", label);
            if (labelCssClass != null)
                __builder.AddComponentParameter(6, "LabelCssClass", labelCssClass);
            __builder.AddComponentParameter(7, "Value", value);
            __builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<T>(this, setter));
            __builder.AddComponentParameter(9, "ValueExpression", expression);
            __builder.CloseComponent();
            __builder.CloseRegion();
        }

        /// <summary>
        /// Renders a non-searchable combo over the fetched GB aliases. Both the text and value
        /// fields are "alias", so the bound string holds the alias itself. Its editor button calls
        /// EtiketGetir, which refreshes both lists, not just this combo's.
        /// </summary>
        private void EtiketSecimi(RenderTreeBuilder __builder, int sequence, string tooltip, string label, IEnumerable<KolayGibUserClientData> data, string value, Action<string> setter, Expression<Func<string>> expression)
        {
            __builder.OpenRegion(sequence);
            __builder.OpenComponent<Client.Components.ComboBoxInput<KolayGibUserClientData, string>>(0);
            __builder.AddComponentParameter(1, "InfoTooltip", tooltip);
            __builder.AddComponentParameter(2, "Label", label);
            __builder.AddComponentParameter(3, "AllowSearch", false);
            __builder.AddComponentParameter(4, "TextFieldName", "alias");
            __builder.AddComponentParameter(5, "ValueFieldName", "alias");
            __builder.AddComponentParameter(6, "Data", data);
            __builder.AddComponentParameter(7, "Value", value);
            __builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setter));
            __builder.AddComponentParameter(9, "ValueExpression", expression);
            // The Buttons slot is a RenderFragment, so it is added with AddAttribute and builds
            // its button with a nested builder that continues the region's numbering.
            __builder.AddAttribute(10, "Buttons", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<DxEditorButton>(11);
                __builder2.AddComponentParameter(12, "IconCssClass", "fa fa-recycle");
                __builder2.AddComponentParameter(13, "Tooltip", (string)Localizer["etiketlerigetir"]);
                __builder2.AddComponentParameter(14, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, EtiketGetir));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseRegion();
        }

        /// <summary>
        /// Renders one tab header; the class strings differ only by the trailing "active", and
        /// data-bs-toggle="tab" with the "#" + hedef link switches to the pane whose id equals
        /// hedef.
        /// </summary>
        private void SekmeBasligi(RenderTreeBuilder __builder, int sequence, string hedef, string baslik, bool aktif)
        {
            __builder.OpenRegion(sequence);
            __builder.OpenElement(0, "li");
            __builder.AddAttribute(1, "class", "nav-item");
            __builder.OpenElement(2, "a");
            __builder.AddAttribute(3, "class", aktif
                ? "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 active"
                : "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
            __builder.AddAttribute(4, "data-bs-toggle", "tab");
            __builder.AddAttribute(5, "href", "#" + hedef);
            __builder.AddContent(6, baslik);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseRegion();
        }

        /// <summary>
        /// Renders the full-width grey title band shown at the top of each permission pane.
        /// </summary>
        private void SekmeBasligiYazisi(RenderTreeBuilder __builder, int sequence, string baslik)
        {
            __builder.OpenRegion(sequence);
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "col-12");
            __builder.OpenElement(2, "span");
            __builder.AddAttribute(3, "class", "bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100");
            __builder.AddContent(4, baslik);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseRegion();
        }

        /// <summary>
        /// Every grid is rendered with IsReadOnly true over the model's list; the config comes from
        /// an expression-bodied property, so a new config object is passed on each render.
        /// </summary>
        private void YetkiGrid(RenderTreeBuilder __builder, int sequence, Client.Components.General.Y_Grid.GridConfig config, List<GridColumnConfig> columns, List<SubeKartYetkiDetay> data)
        {
            __builder.OpenRegion(sequence);
            __builder.OpenComponent<Client.Components.Grid.YGrid<SubeKartYetkiDetay>>(0);
            __builder.AddComponentParameter(1, "Config", config);
            __builder.AddComponentParameter(2, "Columns", columns);
            __builder.AddComponentParameter(3, "IsReadOnly", true);
            __builder.AddComponentParameter(4, "DataSource", data);
            __builder.CloseComponent();
            __builder.CloseRegion();
        }

        /// <summary>
        /// Renders one document-number row: a TooltipLabel using the label as both text and
        /// tooltip, followed by the series and number inputs. Those two inputs get empty labels
        /// with the "d-none" label class, so the row shows only the one caption.
        /// </summary>
        private void BelgeNumarasiSatiri(RenderTreeBuilder __builder, int sequence, string label, string seri, Action<string> seriSetter, Expression<Func<string>> seriExpression, double? no, Action<double?> noSetter, Expression<Func<double?>> noExpression)
        {
            __builder.OpenRegion(sequence);
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "align-items-center d-flex mb-1");
            __builder.OpenComponent<Client.Components.General.TooltipLabel>(2);
            __builder.AddComponentParameter(3, "Label", label);
            __builder.AddComponentParameter(4, "TooltipText", label);
            __builder.AddComponentParameter(5, "LabelCssClass", "quavinex-default-input-text col-4");
            __builder.CloseComponent();
            GirisAlani(__builder, 6, null, InputGroupType.Text, 50, null, "", "d-none", seri, seriSetter, seriExpression);
            GirisAlani(__builder, 7, null, InputGroupType.Text, 50, null, "", "d-none", no, noSetter, noExpression);
            __builder.CloseElement();
            __builder.CloseRegion();
        }

        /// <summary>
        /// Renders a dropdown box whose body is a multi-select list box of the given series. A
        /// change flows from the checked a_id values to ListBoxValuesChanged, which sets the
        /// dropdown value shown through QueryText, and then to setSelected, which stores a
        /// materialized list in the model for Kaydet. Example: with items whose a_id is 1, 2 and 3,
        /// checking 1 and 3 stores those two items and shows their a_seri values joined by a comma.
        /// </summary>
        private void SeriSecimi(RenderTreeBuilder __builder, int sequence, string label, object selected, List<EfirmaSeriModel> list, Action<List<EfirmaSeriModel>> setSelected)
        {
            __builder.OpenRegion(sequence);
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "align-items-center d-flex mb-1");
            __builder.OpenComponent<Client.Components.General.TooltipLabel>(2);
            __builder.AddComponentParameter(3, "Label", label);
            __builder.AddComponentParameter(4, "TooltipText", label);
            __builder.AddComponentParameter(5, "LabelCssClass", "quavinex-default-input-text col-4");
            __builder.CloseComponent();
            object value = selected;
            __builder.OpenComponent<DxDropDownBox>(6);
            // The cast turns the QueryText method group into the delegate type the parameter
            // expects.
            __builder.AddComponentParameter(7, "QueryDisplayText", (Func<DropDownBoxQueryDisplayTextContext, string>)QueryText);
            __builder.AddComponentParameter(8, "DropDownWidthMode", DropDownWidthMode.EditorWidth);
            __builder.AddComponentParameter(9, "CssClass", "w-100 p-1");
            __builder.AddComponentParameter(10, "Value", value);
            __builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<object>(this, (Action<object>)(v => value = v)));
            __builder.AddComponentParameter(12, "ValueExpression", (Expression<Func<object>>)(() => value));
            __builder.AddAttribute(13, "DropDownBodyTemplate", (RenderFragment<DropDownBoxTemplateContext>)(context => __builder2 =>
            {
                __builder2.OpenComponent<DxListBox<EfirmaSeriModel, int>>(14);
                __builder2.AddComponentParameter(15, "Data", (IEnumerable<EfirmaSeriModel>)list);
                // The checked values come from the dropdown's current value each time the body
                // renders, not from `list`.
                __builder2.AddComponentParameter(16, "Values", GetListBoxValues(context.DropDownBox));
                __builder2.AddComponentParameter(17, "ValuesChanged", EventCallback.Factory.Create<IEnumerable<int>>(this, (Action<IEnumerable<int>>)(values =>
                {
                    ListBoxValuesChanged(values, context.DropDownBox, list);
                    setSelected(list.Where(l => values.Contains(l.a_id)).ToList());
                })));
                __builder2.AddComponentParameter(18, "TextFieldName", "a_seri");
                __builder2.AddComponentParameter(19, "ValueFieldName", "a_id");
                __builder2.AddComponentParameter(20, "SelectionMode", ListBoxSelectionMode.Multiple);
                __builder2.AddComponentParameter(21, "ShowCheckboxes", true);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseRegion();
        }

        /// <summary>
        /// Runs before the first render: it creates the cari data source, builds the grid columns,
        /// sets the localized title and prepares the footer fragment that the tab layout can show.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            _cariDataSource = modernSelectBoxGridDataSources.Cari();
            InitializeColumnConfigs();

            Title = Localizer["subetanimlari"];

            // The footer holds two icon buttons: save runs Kaydet, and close fetches the tab
            // layout and closes this page with true when a layout exists.
            _footerFragment = context => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(2);
                __builder.AddComponentParameter(3, "TooltipText", (string)Localizer["kaydet"]);
                __builder.AddComponentParameter(4, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                __builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Kaydet()));
                __builder.CloseComponent();
                __builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(7);
                __builder.AddComponentParameter(8, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(9, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var layout = TabPageManager.GetTabLayout(); if (layout != null) await layout.ClosePage(this, true); }));
                __builder.CloseComponent();
                __builder.CloseElement();
            };
        }
        /// <summary>
        /// Closes the page the same way as the footer close button; it does nothing when no tab
        /// layout is available.
        /// </summary>
        protected virtual async Task ClickedBackBotton()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.ClosePage(this, true);
        }
        public void Dispose() { }
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Awaits each registered callback in order with the selected item, then clears the list so
        /// each registration fires for only one selection.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var func in PageSelectBox_PopupSelectFunctions)
            {
                await func(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Each grid config is an expression-bodied property, so every read returns a new instance;
        /// the five configs differ only in their Id.
        /// </summary>
        protected Client.Components.General.Y_Grid.GridConfig KasaGridConfig => new Client.Components.General.Y_Grid.GridConfig
        {
            Id = "grid-subetanimlari-kasa",
            Height = "40vh",
            EnablePaging = false,
            EnableVirtualScrolling = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false
        };
        
        protected Client.Components.General.Y_Grid.GridConfig BankaGridConfig => new Client.Components.General.Y_Grid.GridConfig
        {
            Id = "grid-subetanimlari-banka",
            Height = "40vh",
            EnablePaging = false,
            EnableVirtualScrolling = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false
        }; 
        
        protected Client.Components.General.Y_Grid.GridConfig DepoGridConfig => new Client.Components.General.Y_Grid.GridConfig
        {
            Id = "grid-subetanimlari-depo",
            Height = "40vh",
            EnablePaging = false,
            EnableVirtualScrolling = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false
        }; 
          protected Client.Components.General.Y_Grid.GridConfig KullanicilarGridConfig => new Client.Components.General.Y_Grid.GridConfig
        {
            Id = "grid-subetanimlari-kullanicilar",
            Height = "40vh",
            EnablePaging = false,
            EnableVirtualScrolling = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false
        }; 
        
        protected Client.Components.General.Y_Grid.GridConfig PersonelGridConfig => new Client.Components.General.Y_Grid.GridConfig
        {
            Id = "grid-subetanimlari-personel",
            Height = "40vh",
            EnablePaging = false,
            EnableVirtualScrolling = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false
        };

        /// <summary>
        /// These start empty and are filled by InitializeColumnConfigs during initialization.
        /// </summary>
        protected List<GridColumnConfig> KasaGridColumns { get; set; } = new List<GridColumnConfig>();
        protected List<GridColumnConfig> BankaGridColumns { get; set; } = new List<GridColumnConfig>();
        protected List<GridColumnConfig> DepoGridColumns { get; set; } = new List<GridColumnConfig>();
        protected List<GridColumnConfig> KullanicilarGridColumns { get; set; } = new List<GridColumnConfig>();
        protected List<GridColumnConfig> PersonelGridColumns { get; set; } = new List<GridColumnConfig>();

        /// <summary>
        /// Defines the columns shared by all five permission grids: read-only id, kod and adi, then
        /// a checkable "deger" checkbox column, each at least 120 wide with automatic width.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var columnOrder = 0;
            var builder = new GridColumnsBuilder();

            // The post-increment gives the columns orders 0, 1, 2 and 3 in the order they are
            // added.
            builder.AddReadOnlyColumn(Localizer["id"], "id", columnOrder++).MinWidth(120).Width("auto");
                builder.AddReadOnlyColumn(Localizer["kodu"], "kod", columnOrder++).MinWidth(120).Width("auto");
                builder.AddReadOnlyColumn(Localizer["adi"], "adi", columnOrder++).MinWidth(120).Width("auto");
                builder.AddCheckboxColumn(Localizer["deger"], "deger", columnOrder++).MinWidth(120).Width("auto").MakeCheckable();

            // Each grid's column list comes from its own Build call on the same builder, after all
            // four columns have been added.
            KasaGridColumns = builder.Build();
            BankaGridColumns = builder.Build();
            DepoGridColumns = builder.Build();
            KullanicilarGridColumns = builder.Build();
            PersonelGridColumns = builder.Build();
        }
    }
}
