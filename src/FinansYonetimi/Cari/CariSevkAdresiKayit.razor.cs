/*
 * Renders a popup form that creates or edits one cari address record. It offers cascading country,
 * province, district and neighbourhood pickers, and a footer with Save and Close. A caller passes
 * a model to Init after the first render, and every input is bound straight to that object. Save
 * sends the object to an insert or an update endpoint, chosen by a_sira. Each location list is a
 * property getter read during rendering: it calls the API only when the selection above it changes
 * and caches the result in a field. Each lower level finds its parent id by matching the chosen
 * name in the list the level above loaded, so the lists must be read in country, province,
 * district, neighbourhood order.
 */
using Client.Components;
using Client.Components.General;
using Client.Components.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Linq.Expressions;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using DevExpress.Blazor;
using Client.Components.Interface;
using Client.Utilities;

namespace Client.Pages.FinansYonetimi.Cari
{
    using Components = global::Client.Components;
    public class CariSevkAdresiKayit:ComponentBase
    {
        /// <summary>
        /// Supplies every field label and tooltip: labels use the field key itself, and tooltips
        /// use the same key prefixed with tooltip_finans_cari_carisevkadreskayit_.
        /// </summary>
        [Inject]
        private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }

        [Inject]
        private Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private System.Net.Http.HttpClient HttpClient { get; set; }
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
        /// <summary>
        /// Carries every server call in this class; each result exposes an HTTP Status and a
        /// Response whose DURUM, ICERIK and MESAJ are read below.
        /// </summary>
        [Inject]
        private Services.ApiService Api { get; set; }
        [Inject]
        private Services.LoadingManager LoadingManager { get; set; }  
        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        // Model değişkeni
        public CariAdresModel item { get; set; } = new CariAdresModel();

        // Page parametresi
        [Parameter]
        public ITabLayoutPage Page { get; set; }
        /// <summary>
        /// Passed unchanged to the cari select box as PageFunctions, alongside Page as CurrentPage.
        /// </summary>
        [Parameter]
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; }

        // Popup ve Toast referansları
        public Popup Popup { get; set; }
        /// <summary>
        /// Popup and Toast are assigned only by the reference captures in BuildRenderTree, so both
        /// are null until the component has rendered once.
        /// </summary>
        public ToastProvider Toast { get; set; }

        // Init metodu - Popup açmak için
        public void Init(CariAdresModel model)
        {
            // Stores the caller's object itself, so edits made in the form change the caller's
            // model even if the popup is closed without saving.
            item = model;
            // Popup is dereferenced without a null check, so Init must be called after the first
            // render has captured it.
            Popup.Show();
            // Re-renders so the body shows the new model and the location getters run against its
            // country and names.
            StateHasChanged();
        }

        // Ülkeler listesi
        private List<UlkeModel> ulkeler = null;
        /// <summary>
        /// Id of the country whose provinces are held in iller; 0 means no country is cached.
        /// </summary>
        private int ulke = 0;
        protected virtual List<UlkeModel> Ulkeler
        {
            get
            {
                // After the first read, the list is returned for the component's lifetime without
                // another call, including an empty list left by a failed call.
                if (ulkeler != null)
                {
                    return ulkeler;
                }

                // Api.Send is used synchronously inside a getter, so this fetch runs in the middle
                // of rendering.
                var result = Api.Send<List<UlkeModel>>(EndPoints.AzureUlkeGetList);
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    // A call counts as successful only when the HTTP status is OK and DURUM equals
                    // the message for NUMARATOR.BASARILI; every API call in this class uses the
                    // same two-step check.
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        ulkeler = result.Response?.ICERIK ?? new List<UlkeModel>();
                    }
                }
                return ulkeler ?? (ulkeler = new List<UlkeModel>());
            }
        }

        // İller listesi
        private List<IlModel> iller = null;
        private int il = 0;
        protected virtual List<IlModel> Il
        {
            get
            {
                // With no country chosen, the province cache is cleared and ulke reset, so any
                // later country choice triggers a fetch.
                if (item.a_ulke == null)
                {
                    ulke = 0;
                    iller = new List<IlModel>();
                    return iller;
                }

                // The country matches the last fetch, so the cached list is reused; for example,
                // a_ulke 5 against ulke 5 matches and no call is made.
                if (item.a_ulke == ulke)
                {
                    return iller ?? new List<IlModel>();
                }

                // The id is recorded before the call, so if the call fails, a later render with
                // the same country returns an empty list instead of calling again.
                ulke = item.a_ulke.GetValueOrDefault();

               
                var result = Api.Send<List<IlModel>>(EndPoints.AzureIlGetList,
                    ("ulke_id", item.a_ulke?.ToString() ?? "0"));
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        iller = result.Response?.ICERIK ?? new List<IlModel>();
                    }
                }
                return iller ?? (iller = new List<IlModel>());
            }
        }

        // İlçeler listesi
        private List<IlceModel> ilceler = null;
        /// <summary>
        /// Id of the province whose districts are held in ilceler; this field is set by the Ilce
        /// getter, not by Il.
        /// </summary>
        private int ilce = 0;
        protected virtual List<IlceModel> Ilce
        {
            get
            {
                // The province is found by name: the first entry in iller whose a_adi equals
                // item.a_sehirad gives its id, so this relies on Il having filled iller earlier in
                // the same render. The local il shadows the field, which is reached as this.il.
                var il = iller?.FirstOrDefault(p => p.a_adi == item.a_sehirad)?.a_id.ToString();
                // A missing province name, or one not found in iller, resets the district cache.
                if (il == null)
                {
                    this.il = 0;
                    ilceler = new List<IlceModel>();
                    return ilceler;
                }
                // Example: if province id 12 is cached and still selected, the cached districts
                // are returned; choosing another province changes a_sehirad, the lookup yields a
                // new id, and districts are fetched with that id sent as plaka_kod.
                if (this.il == Convert.ToInt32(il))
                {
                    return ilceler ?? new List<IlceModel>();
                }
                this.il = Convert.ToInt32(il ?? "0");
              
                var result = Api.Send<List<IlceModel>>(EndPoints.AzureIlceGetList,
                    ("plaka_kod", il));
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        ilceler = result.Response?.ICERIK ?? new List<IlceModel>();
                    }
                }
                return ilceler ?? (ilceler = new List<IlceModel>());
            }
        }

        // Mahalleler listesi
        private List<MahalleModel> mahalleler = null;
        /// <summary>
        /// Id of the district whose neighbourhoods are held in mahalleler.
        /// </summary>
        private int mahalle = 0;
        protected virtual List<MahalleModel> Mahalle
        {
            get
            {
                // Same pattern one level down: the district is matched by item.a_ilcead in the
                // ilceler list filled by Ilce, and its id is sent as ilce_kod.
                var ilce = ilceler?.FirstOrDefault(p => p.a_adi == item.a_ilcead)?.a_id.ToString();
                if (ilce == null)
                {
                    this.ilce = 0;
                    mahalleler = new List<MahalleModel>();
                    return mahalleler;
                }
                if (this.ilce == Convert.ToInt32(ilce))
                {
                    return mahalleler ?? new List<MahalleModel>();
                }
                this.ilce = Convert.ToInt32(ilce ?? "0");
             
                var result = Api.Send<List<MahalleModel>>(EndPoints.AzureMahalleGetList,
                    ("ilce_kod", ilce));
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        mahalleler = result.Response?.ICERIK ?? new List<MahalleModel>();
                    }
                }
                return mahalleler ?? (mahalleler = new List<MahalleModel>());
            }
        }

        // Save metodu
        protected void Save()
        {
            // An a_sira of -1 marks a new address, which is inserted; any other value updates the
            // existing record.
            if (item.a_sira == -1)
            {
                // A new address needs a selected cari; a_id holds the id written by the cari
                // select box, which is 0 when nothing is chosen.
                if (item.a_id == 0)
                {
                    Toast?.ShowError("Cari seçiniz");
                    return;
                }
                // The whole model is sent as the payload, and the call blocks until the result is
                // back.
                var result = Api.Send<int>(EndPoints.CariAdresInsert, item);
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        // On success the toast shows, the popup closes and the component
                        // re-renders; item still holds the saved values.
                        Toast?.ShowSuccess("İşlem tamamlandı");
                        Popup?.Close();
                        StateHasChanged();
                        return;
                    }
                }
                // Reached for a non-OK status or an unsuccessful DURUM; the server's MESAJ is
                // shown when present, otherwise a generic message.
                Toast?.ShowError(result.Response?.MESAJ ?? "Bir hata oluştu");
            }
            else
            {
                // No cari check on this path, because the cari select box is read-only for
                // existing records.
                var result = Api.Send<bool>(EndPoints.CariAdresUpdate, item);
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        Toast?.ShowSuccess("İşlem tamamlandı");
                        Popup?.Close();
                        StateHasChanged();
                        return;
                    }
                }
                Toast?.ShowError(result.Response?.MESAJ ?? "Bir hata oluştu");
            }
        }

        // Arayüz
        private const string CssScope = "b-38z98tdzu7";
        /// <summary>
        /// Bootstrap column classes for a standard field: full width on small screens and half
        /// width from md upward, so fields pair up two per row.
        /// </summary>
        private const string AlanSinifi = "col-12 col-md-6 p-1 p-md-2";

        /// <summary>
        /// The Popup hosts the form body and footer, and both fragments ignore the popup context
        /// passed to them. The reference captures store the Popup and ToastProvider instances in
        /// the properties that Init and Save use.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "MinWidth", "min(70vw, 95vw)");
            builder.AddComponentParameter(2, "MinHeight", "40vh");
            builder.AddComponentParameter(3, "MaxHeight", "90vh");
            builder.AddComponentParameter(4, "Height", "85vh");
            // BuildBody is handed over as a fragment rather than run once, so each render of the
            // popup body re-evaluates the location getters against the current item.
            builder.AddAttribute(5, "Body", new RenderFragment<IPopupElementInfo>(context => BuildBody));
            builder.AddAttribute(6, "FooterTemplate", new RenderFragment<IPopupElementInfo>(context => BuildFooter));
            builder.AddComponentReferenceCapture(7, value => Popup = (Popup)value);
            builder.CloseComponent();
            builder.OpenComponent<ToastProvider>(8);
            builder.AddComponentReferenceCapture(9, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds a title band and one row of fields; each field helper opens its own region, so
        /// its inner sequence numbers do not clash with the ones here.
        /// </summary>
        private void BuildBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light h-100 mx-0 p-2 p-md-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px; overflow-y: auto; overflow-x: hidden; box-sizing: border-box;");
            // Every element gets the valueless CssScope attribute, so style rules scoped to that
            // attribute also match this hand-built markup.
            builder.AddAttribute(3, CssScope);
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "style", "width: 100%; max-width: 100%; overflow: hidden; box-sizing: border-box;");
            builder.AddAttribute(6, CssScope);

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mx-0 mb-3");
            builder.AddAttribute(9, CssScope);
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-12 px-0");
            builder.AddAttribute(12, CssScope);
            builder.OpenElement(13, "span");
            builder.AddAttribute(14, "class", "bg-gray-300i bg-opacity-25 d-block fs-6 py-1 rounded-2 rounded-bottom-0 text-center w-100");
            builder.AddAttribute(15, CssScope);
            builder.AddContent(16, Localizer["carihesapsevkiyatadresi"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "row mx-0 g-0");
            builder.AddAttribute(19, "style", "width: 100%; max-width: 100%;");
            builder.AddAttribute(20, CssScope);

            CariAlani(builder, 21);
            MetinAlani(builder, 22, InputGroupType.Text, "adresbasligi", item.a_adi, v => item.a_adi = v, () => item.a_adi, 50);
            MetinAlani(builder, 23, InputGroupType.Text, "adi", item.a_ad, v => item.a_ad = v, () => item.a_ad, 50);
            MetinAlani(builder, 24, InputGroupType.Text, "soyadi", item.a_soyad, v => item.a_soyad = v, () => item.a_soyad, 50);
            MetinAlani(builder, 25, InputGroupType.Text, "ilgili", item.a_ilgili, v => item.a_ilgili = v, () => item.a_ilgili, 50);
            MetinAlani(builder, 26, InputGroupType.Tckn, "tckn", item.a_vnosu, v => item.a_vnosu = v, () => item.a_vnosu);
            MetinAlani(builder, 27, InputGroupType.Telefon, "telefonu", item.a_tel, v => item.a_tel = v, () => item.a_tel);
            MetinAlani(builder, 28, InputGroupType.Telefon, "gsm", item.a_gsm, v => item.a_gsm = v, () => item.a_gsm);
            MetinAlani(builder, 29, InputGroupType.Text, "eposta", item.a_email, v => item.a_email = v, () => item.a_email, 50);

            // Keep the four pickers in this order: arguments are evaluated as written, so Il fills
            // iller before Ilce reads it, and Ilce fills ilceler before Mahalle reads it. Each
            // picker binds both an id and a display name, and the lower levels match on those
            // names.
            SecimAlani(builder, 30, "ulke", Ulkeler,
                item.a_ulke, v => item.a_ulke = v, () => item.a_ulke,
                item.a_ulkead, v => item.a_ulkead = v, () => item.a_ulkead);
            SecimAlani(builder, 31, "il", Il,
                item.a_sehir, v => item.a_sehir = v, () => item.a_sehir,
                item.a_sehirad, v => item.a_sehirad = v, () => item.a_sehirad);
            SecimAlani(builder, 32, "ilce", Ilce,
                item.a_ilce, v => item.a_ilce = v, () => item.a_ilce,
                item.a_ilcead, v => item.a_ilcead = v, () => item.a_ilcead);
            SecimAlani(builder, 33, "mahalle", Mahalle,
                item.a_mahalle, v => item.a_mahalle = v, () => item.a_mahalle,
                item.a_mahallead, v => item.a_mahallead = v, () => item.a_mahallead);

            MetinAlani(builder, 34, InputGroupType.PostaKodu, "postakodu", item.a_pkod, v => item.a_pkod = v, () => item.a_pkod);
            MetinAlani(builder, 35, InputGroupType.Text, "bulvarcaddesokak", item.a_cadde, v => item.a_cadde = v, () => item.a_cadde, 50);
            MetinAlani(builder, 36, InputGroupType.Text, "binadaireno", item.a_kapino, v => item.a_kapino = v, () => item.a_kapino, 50);
            MetinAlani(builder, 37, InputGroupType.Text, "tanim", item.a_tanim, v => item.a_tanim = v, () => item.a_tanim, 50);

            // Radio pair for the address type; choosing Kurumsal sets a_adrestur to 2.
            AdresTurAlani(builder, 38);

            // kurumsal is true only when a_adrestur is 2. It is always passed as Required to the
            // three company fields, so a null or 1 value renders them with Required set to false.
            var kurumsal = item.a_adrestur.GetValueOrDefault() == 2;
            MetinAlani(builder, 39, InputGroupType.Text, "vergidairesi", item.a_vdaire, v => item.a_vdaire = v, () => item.a_vdaire, 50, kurumsal);
            MetinAlani(builder, 40, InputGroupType.Text, "vkntckn", item.a_tckn, v => item.a_tckn = v, () => item.a_tckn, 50, kurumsal);
            MetinAlani(builder, 41, InputGroupType.Text, "unvan", item.a_unvan, v => item.a_unvan = v, () => item.a_unvan, 50, kurumsal);

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Save runs Save; Close only hides the popup and leaves in item any edits the inputs
        /// already wrote.
        /// </summary>
        private void BuildFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxButton>(0);
            builder.AddComponentParameter(1, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(2, "CssClass", "btn btn-light-success btn-sm me-2");
            builder.AddComponentParameter(3, "Text", Localizer["kaydet"].Value);
            // Passing this as the receiver makes the component re-render after the handler runs.
            builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            builder.CloseComponent();

            builder.OpenComponent<DxButton>(5);
            builder.AddComponentParameter(6, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(7, "CssClass", "btn btn-light-danger btn-sm");
            builder.AddComponentParameter(8, "Text", Localizer["kapat"].Value);
            builder.AddComponentParameter(9, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Popup?.Close()));
            builder.CloseComponent();
        }

        /// <summary>
        /// Opens three nested divs (column, row and input wrapper) using sequence numbers 0 to 8.
        /// Callers add their component from 10 upward and must call AlanKapat to close all three
        /// divs.
        /// </summary>
        private void AlanAc(RenderTreeBuilder builder, string sinif)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", sinif);
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "quavinex-field-row");
            builder.AddAttribute(5, CssScope);
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "quavinex-field-input");
            builder.AddAttribute(8, CssScope);
        }

        /// <summary>
        /// Closes exactly the three elements AlanAc opened, innermost first.
        /// </summary>
        private void AlanKapat(RenderTreeBuilder builder)
        {
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Full-width cari picker: it shows item.a_id as the selected value and writes the chosen
        /// cari's id back, or 0 when the selection is cleared.
        /// </summary>
        private void CariAlani(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            AlanAc(builder, "col-12 p-1 p-md-2");
            builder.OpenComponent<QuavinexPageSelectBox<CariModel, CariAra>>(10);
            builder.AddComponentParameter(11, "InfoTooltip", Localizer["tooltip_finans_cari_carisevkadreskayit_cari"].Value);
            builder.AddComponentParameter(12, "Label", Localizer["cari"].Value);
            builder.AddComponentParameter(13, "Value", (int?)item.a_id);
            builder.AddComponentParameter(14, "Selected", EventCallback.Factory.Create<CariModel>(this, e => { item.a_id = e?.id ?? 0; }));
            // Read-only for existing addresses (any a_sira other than -1), so the owning cari can
            // be picked only when inserting.
            builder.AddComponentParameter(15, "ReadOnly", item.a_sira != -1);
            builder.AddComponentParameter(16, "CurrentPage", Page);
            builder.AddComponentParameter(17, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.CloseComponent();
            AlanKapat(builder);
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one input bound two-way to a string property through the value, setter and
        /// expression triple; the expression is passed as ValueExpression, as Blazor binding
        /// expects.
        /// </summary>
        private void MetinAlani(RenderTreeBuilder builder, int sequence, InputGroupType tip, string anahtar,
            string deger, Action<string> degerAta, Expression<Func<string>> degerIfadesi,
            int? maxLength = null, bool? zorunlu = null)
        {
            builder.OpenRegion(sequence);
            AlanAc(builder, AlanSinifi);
            builder.OpenComponent<QUAVINEXInput<string>>(10);
            builder.AddComponentParameter(11, "InputGroupType", tip);
            builder.AddComponentParameter(12, "InfoTooltip", Localizer["tooltip_finans_cari_carisevkadreskayit_" + anahtar].Value);
            builder.AddComponentParameter(13, "Label", Localizer[anahtar].Value);
            // Optional parameters are added only when given; their fixed sequence numbers 14 and
            // 15 keep render diffing aligned whether or not they are present.
            if (maxLength.HasValue)
            {
                builder.AddComponentParameter(14, "MaxLength", maxLength);
            }
            if (zorunlu.HasValue)
            {
                builder.AddComponentParameter(15, "Required", zorunlu.Value);
            }
            builder.AddComponentParameter(16, "Value", deger);
            builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<string>(this, degerAta));
            builder.AddComponentParameter(18, "ValueExpression", degerIfadesi);
            builder.CloseComponent();
            AlanKapat(builder);
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a combo box over veri, bound to both an int? id and a display text; every item
        /// type must expose a_adi and a_id, which are named as the text and value fields.
        /// </summary>
        private void SecimAlani<TItem>(RenderTreeBuilder builder, int sequence, string anahtar, IEnumerable<TItem> veri,
            int? deger, Action<int?> degerAta, Expression<Func<int?>> degerIfadesi,
            string metin, Action<string> metinAta, Expression<Func<string>> metinIfadesi)
        {
            builder.OpenRegion(sequence);
            AlanAc(builder, AlanSinifi);
            builder.OpenComponent<ComboBoxInput<TItem, int?>>(10);
            builder.AddComponentParameter(11, "InfoTooltip", Localizer["tooltip_finans_cari_carisevkadreskayit_" + anahtar].Value);
            builder.AddComponentParameter(12, "Label", Localizer[anahtar].Value);
            builder.AddComponentParameter(13, "TextFieldName", "a_adi");
            builder.AddComponentParameter(14, "ValueFieldName", "a_id");
            builder.AddComponentParameter(15, "Data", veri);
            builder.AddComponentParameter(16, "Value", deger);
            builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<int?>(this, degerAta));
            builder.AddComponentParameter(18, "ValueExpression", degerIfadesi);
            builder.AddComponentParameter(19, "Text", metin);
            // TextChanged keeps the name property in step with the chosen id, and the district and
            // neighbourhood lookups depend on those names.
            builder.AddComponentParameter(20, "TextChanged", EventCallback.Factory.Create<string>(this, metinAta));
            builder.AddComponentParameter(21, "TextExpression", metinIfadesi);
            builder.CloseComponent();
            AlanKapat(builder);
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the Bireysel and Kurumsal radios in the same field layout as AlanAc, but builds
        /// its own divs because a label element must sit before the input wrapper.
        /// </summary>
        private void AdresTurAlani(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", AlanSinifi);
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "quavinex-field-row");
            builder.AddAttribute(5, CssScope);
            builder.AddMarkupContent(6, $"<label class=\"quavinex-field-label\" {CssScope}>Adres Tür</label>");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "quavinex-field-input");
            builder.AddAttribute(9, CssScope);
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "d-flex flex-row flex-wrap gap-3 gap-md-4 align-items-center h-100");
            builder.AddAttribute(12, CssScope);
            AdresTurSecenegi(builder, 13, 1, "radioadresturbireysel", "Bireysel");
            AdresTurSecenegi(builder, 14, 2, "radioadresturkurumsal", "Kurumsal");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one radio that is checked when a_adrestur equals tur. A null a_adrestur counts
        /// as 0, so neither radio is checked at first. A change sets a_adrestur to tur, and the
        /// re-render then updates the company fields' Required flags.
        /// </summary>
        private void AdresTurSecenegi(RenderTreeBuilder builder, int sequence, int tur, string id, string metin)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-check form-check-custom form-check-solid");
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "input");
            builder.AddAttribute(4, "class", "form-check-input");
            builder.AddAttribute(5, "type", "radio");
            builder.AddAttribute(6, "checked", item.a_adrestur.GetValueOrDefault() == tur);
            builder.AddAttribute(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => { item.a_adrestur = tur; }));
            builder.AddAttribute(8, "id", id);
            builder.AddAttribute(9, CssScope);
            builder.CloseElement();
            // The label's for attribute matches the input id, so clicking the text selects that
            // radio.
            builder.AddMarkupContent(10, $"<label class=\"form-check-label\" for=\"{id}\" {CssScope}>{metin}</label>");
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
