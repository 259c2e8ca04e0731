/*
 * Provides a tab page that creates or edits one e-bank rule, held in `kural`, together with its
 * grid of per-account detail rows in `kural.hesap_data`. OnCreatingPage loads the active bank
 * accounts, then either fetches the rule named by the "id" parameter or seeds a new rule with a
 * generated code and default choices. BuildRenderTree writes the render tree by hand. Header
 * inputs are bound two ways to `kural`, and a cell-editing grid's row edits are written back into
 * `hesap_data` by Grid_EditModelSaving. Save reads "id" again from PageParameters to choose the
 * insert or update endpoint, and closes the tab on success. Popup pickers in the grid share
 * PageSelectBox_PopupSelectFunctions, a callback list that OnPopupItemSelected runs once and then
 * empties.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.General;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Components.General;
using Client.Components.Resources;
using Client.Comps;
using Client.Models;
using Client.Models.Results;
using Client.Pages.Stok;
using Client.Services;
using Client.Utilities;
using static Client.Utilities.Constants;
using DevExpress.Blazor;
using DevExpress.ClipboardSource.SpreadsheetML;
using DevExpress.Pdf.Native.BouncyCastle.Utilities;
using DevExpress.Utils.Extensions;
using DevExpress.XtraSpreadsheet.Layout;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Primitives;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Data;
using System.Linq.Expressions;
using System.Net;
using static System.Runtime.InteropServices.JavaScript.JSType;
using Client.Pages.SatisDagitim.Components;
using Client.Components.General;
using Client.Pages.FinansYonetimi.Cari;

namespace Client.Pages.FinansYonetimi.EBanka
{
    /// <summary>
    /// Implementing ITabLayoutPage lets the tab layout host this page. Parent, GUID,
    /// PageParameters, FooterFragment, Title, Id, FooterType and the popup-callback members near
    /// the end of the class are that contract's surface.
    /// </summary>
    public class E_BankaKurallariKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Backing store for FooterFragment. OnInitializedAsync and ChangeFooterButtons each assign
        /// a new fragment and then call RefreshPage on the tab layout, so the layout draws the
        /// replacement.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// Filled by the reference capture on the ToastProvider rendered at the bottom of
        /// BuildRenderTree. It is null until that first render has happened, which is why every use
        /// goes through `?.`.
        /// </summary>
        protected ToastProvider Toast { get; set; }

        /// <summary>
        /// The rule being edited. Every header input and the grid bind straight into this object,
        /// and Save sends it as the request body. OnCreatingPage replaces the whole instance, so
        /// anything that captured the old instance before then no longer sees edits.
        /// </summary>
        protected QUAVINEXModels.Models.Api.EBankaKuralModel kural { get; set; } = new QUAVINEXModels.Models.Api.EBankaKuralModel();
        /// <summary>
        /// Starts empty. OnCreatingPage replaces it with the accounts returned by BankaHesapAra
        /// whose akpas is 1. OnInitializedAsync reads its first element for the record-info footer
        /// button.
        /// </summary>
        protected List<BankaHesapModel> BankaList { get; set; } = new List<BankaHesapModel>();
        /// <summary>
        /// Set by the component reference capture on the grid. The "+" header link, the cancel path
        /// in the edit template and the alignment lookup in BuildCellDisplay all use it. Before the
        /// first render it is null.
        /// </summary>
        protected GridView BankaHesapGrid;
        /// <summary>
        /// Captured from the KayitBilgisi component at the end of the render tree. The footer's
        /// info button calls Init on it with the creator and changer fields.
        /// </summary>
        protected KayitBilgisi KayitBilgisi;

        /// <summary>
        /// The key is the value stored in `kural.islem_tur`, and the whole string is the text shown
        /// in the combo. OnCreatingPage seeds new rules with "BONOSAT", so that key has to stay in
        /// this list for the default to match an entry.
        /// </summary>
        protected Dictionary<string, string> IslemList { get; set; } = new Dictionary<string, string>
        {
            { "BONOSAT", "BONOSAT Bono Satış" },
            { "CEKODE", "CEKODE Çek Ödeme" },
            { "CEKTAH", "CEKTAH Çek Tahsilat" },
            { "DBSODE", "DBSODE DBS Ödeme" },
            { "DBSTAH", "DBSTAH DBS Tahsilat" },
            { "DOVALSAT", "DOVALSAT Döviz Alış/Satış" },
            { "FAIZGEL", "FAIZGEL Faiz Gelirleri" },
            { "FAIZGID", "FAIZGID Faiz Giderleri" },
            { "FATODEME", "FATODEME Fatura Ödeme" },
            { "FONAL", "FONAL Fon Alış" },
            { "FONSAT", "FONSAT Fon Satış" },
            { "KARTHARC", "KARTHARC Debit/Kredi Kartı Harcama" },
            { "KARTODE", "KARTODE Debit/Kredi Kart Ödeme" },
            { "KDVGRCK", "KDVGRCK KDV Gerçek" },
            { "KIRAGID", "KIRAGID Kira Gideri" },
            { "KKDF", "KKDF KKDF" },
            { "KRDKUL", "KRDKUL Kredi Kullanma" },
            { "KRDODE", "KRDODE Kredi Ödeme" },
            { "KRMGCC", "KRMGCC Geçici Kurumlar Vergisi" },
            { "KURUML", "KURUML Kurumlar Vergisi" },
            { "MASRKOM", "MASRKOM Banka Masraf/Komisyon" },
            { "MUHTSR", "MUHTSR Muhtasar" },
            { "NAKCEK", "NAKCEK Nakit Çekilen" },
            { "NAKYAT", "NAKYAT Nakit Yatan" },
            { "OGSHGS", "OGSHGS HGS Yükleme" },
            { "PERSODE", "PERSODE Personel Giderleri" },
            { "POSBLC", "POSBLC POS Bloke Çıkış" },
            { "POSBLG", "POSBLG POS Bloke Giriş" },
            { "POSYAT", "POSYAT POS Yatan" },
            { "POSYATIA", "POSYATIAD POS Yatan İade" },
            { "REPOCEK", "REPOCEK Repo Çekilen" },
            { "REPOYAT", "REPOYAT Repo Yatırma" },
            { "SGKODE", "SGKODE SGK Ödeme" },
            { "SNTODE", "SNTODE Senet Ödeme" },
            { "SNTTAH", "SNTTAH Senet Tahsilat" },
            { "TEMMEKT", "TEMMEKT Teminat Mektubu" },
            { "TRFGEL", "TRFGEL Transfer Gelen" },
            { "TRFGID", "TRFGID Transfer Giden" },
            { "VDHSACMA", "VDHSACMA Vadeli Açma" },
            { "VDHSKAPA", "VDHSKAPA Vadeli Dönüş/Kapanış" },
            { "VERGI", "VERGI Vergi Ödeme" },
            { "VIRMGEL", "VIRMGEL Virman Gelen" },
            { "VIRMGID", "VIRMGID Virman Giden" }
        };

        /// <summary>
        /// The keys are nullable so they line up with `kural.fis_tur` (int?) in the combo that
        /// binds to it. New rules are seeded with 27, which is the "Alınan Havale" entry here.
        /// </summary>
        public Dictionary<int?, string> FisTurList { get; set; } = new Dictionary<int?, string>
        {
            { 27, "Alınan Havale" },
            { 28, "Gönderilen Havale" },
            { 90, "Bankaya Para Girişi" },
            { 91, "Bankadan Para Çıkışı" },
            { 13, "Bankada Çek Tahsili" },
            { 32, "Müşteride Tahsil Edilen Çeklerimiz" },
            { 86, "Banka Kredi Ödemesi" },
            { 25, "Bankadan Çekilen" },
            { 26, "Bankaya Yatırılan" }
        };

        /// <summary>
        /// The string keys "1" to "5" are what a grid row stores in `detay`. The detaykod editor
        /// branches on "1", "2", "4" and "5", and BuildCellDisplay maps a stored key back to its
        /// label here.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> EvrakTurList { get; set; } = new List<KeyValuePair<string, string>>()
        {
            new KeyValuePair<string, string>("1", "Cari"),
            new KeyValuePair<string, string>("2", "Hizmet/Gider"),
            new KeyValuePair<string, string>("3", "Banka Virman"),
            new KeyValuePair<string, string>("4", "Kasa"),
            new KeyValuePair<string, string>("5", "Muhasebe Kodu"),
        }.AsEnumerable();

        /// <summary>
        /// Runs when the tab layout creates the page. Bank accounts load first whatever the id is;
        /// then the id decides between fetching a rule and building a new one. An id of "42"
        /// fetches rule 42. A missing, empty or non-numeric id such as "abc" parses to 0 and takes
        /// the new-rule branch.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // If Parameters is null, or it has no "id" entry, the null-conditional chain gives
            // null instead of throwing. FirstOrDefault's default pair carries a null Value.
            var idValue = e.Parameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            // The return value is ignored on purpose. On failure TryParse sets `id` to 0, and 0 is
            // exactly the new-rule signal tested below.
            long.TryParse(idValue, out var id);

            // Api.Send is not awaited; its returned object is read directly. The list is only
            // replaced when the HTTP status is OK and ICERIK is present. Otherwise BankaList keeps
            // its previous contents, which is the empty initial list on first creation.
            var resultBankaHesap = Api.Send<List<BankaHesapModel>>(EndPoints.BankaHesapAra);
            if (resultBankaHesap.Status == System.Net.HttpStatusCode.OK && resultBankaHesap.Response?.ICERIK != null)
            {
                BankaList = resultBankaHesap.Response.ICERIK ?? new List<BankaHesapModel>();
                // Keeps accounts whose akpas equals 1. A null akpas becomes 0 through
                // GetValueOrDefault and is dropped, so accounts with akpas 1, null and 0 leave one
                // entry.
                BankaList = BankaList.Where(l => l.akpas.GetValueOrDefault() == 1).ToList();
            }

            // A non-zero id loads an existing rule. If that request fails or returns no ICERIK,
            // `kural` keeps whatever it already held: the empty model from the field initializer
            // on a fresh page.
            if (id != 0)
            {
                // The id goes to EBankaGetKural as a single named parameter, with the parsed
                // number turned back into a string.
                var result = Api.Send<EBankaKuralModel>(EndPoints.EBankaGetKural, new[]
                {
                   ("id", id.ToString())
                });

                if (result.Status == HttpStatusCode.OK && result.Response?.ICERIK != null)
                {
                    kural = result.Response.ICERIK ?? new EBankaKuralModel();
                }
            }
            else
            {
               // A new rule gets a fresh model. Its code comes from the same GetKodUret call that
               // the F5 shortcut on the code field uses. Active is set to 1, matching the "aktif"
               // option of the status combo. The operation type and slip type are set to the first
               // keys of IslemList and FisTurList.
               kural = new EBankaKuralModel();
                kural.kod = ApiManager.GetKodUret(Api, "ebnkkural", "a_id", "");
               kural.aktif = 1;
               kural.islem_tur = "BONOSAT";
               kural.fis_tur = 27;
            }
        }

        /// <summary>
        /// The layout is a card holding one flex row of three w-100 columns of header fields, then
        /// the detail grid, then the toast and record-info components. Sequence numbers are fixed
        /// literals that rise through this method. AddInput uses seven consecutive numbers per
        /// call, which explains the gaps of eight between its calls. Each render passes the current
        /// `kural` values in, and each ValueChanged writes edits back.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "card mb-2");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "row mt-4 mx-2");
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "class", "d-flex flex-column-fluid flex-md-nowrap flex-wrap gap-0 gap-md-5");

            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "w-100");

            // The code field is a Code-type input with an F5 shortcut. Pressing F5 asks the server
            // for a new code and overwrites whatever is in `kural.kod`, including a code the user
            // typed.
            __builder.OpenComponent<QUAVINEXInput<string>>(8);
            __builder.AddComponentParameter(9, "InfoTooltip", (string)Localizer["tooltip_finans_cari_ebankakurallarikayit_kod"]);
            __builder.AddComponentParameter(10, "Type", InputGroupType.Code);
            __builder.AddComponentParameter(11, "Label", (string)Localizer["kod"]);
            __builder.AddComponentParameter(12, "Shortcuts", new List<string> { "F5" });
            __builder.AddComponentParameter(13, "OnShortcut", EventCallback.Factory.Create<KeyboardEventArgs>(this, e =>
            {
                kural.kod = ApiManager.GetKodUret(Api, "ebnkkural", "a_id", "");
            }));
            __builder.AddComponentParameter(14, "Value", kural.kod);
            __builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => kural.kod = value));
            __builder.AddComponentParameter(16, "ValueExpression", (Expression<Func<string>>)(() => kural.kod));
            __builder.CloseComponent();

            // This call uses sequence numbers 18 to 24, so the next component starts at 26.
            AddInput(__builder, 18, "tooltip_finans_cari_ebankakurallarikayit_aciklama", "aciklama", kural.aciklama, value => kural.aciklama = value, () => kural.aciklama);

            // AllowUserInput is false, so only keys from IslemList can be picked. The dictionary
            // is passed as a sequence of pairs: "Key" becomes the stored value and "Value" the
            // displayed text.
            __builder.OpenComponent<ComboBoxInput<KeyValuePair<string, string>, string>>(26);
            __builder.AddComponentParameter(27, "InfoTooltip", (string)Localizer["tooltip_finans_cari_ebankakurallarikayit_islemturu"]);
            __builder.AddComponentParameter(28, "Label", (string)Localizer["islemturu"]);
            __builder.AddComponentParameter(29, "Data", (IEnumerable<KeyValuePair<string, string>>)IslemList);
            __builder.AddComponentParameter(30, "ValueFieldName", "Key");
            __builder.AddComponentParameter(31, "TextFieldName", "Value");
            __builder.AddComponentParameter(32, "AllowUserInput", false);
            __builder.AddComponentParameter(33, "Value", kural.islem_tur);
            __builder.AddComponentParameter(34, "ValueChanged", EventCallback.Factory.Create<string>(this, value => kural.islem_tur = value));
            __builder.AddComponentParameter(35, "ValueExpression", (Expression<Func<string>>)(() => kural.islem_tur));
            __builder.CloseComponent();

            // The item type is KeyValuePair<int?, string> to match FisTurList exactly, so the
            // selected Key can flow into `kural.fis_tur` without conversion. Search and free input
            // are both turned off.
            __builder.OpenComponent<ComboBoxInput<KeyValuePair<int?, string>, int?>>(37);
            __builder.AddComponentParameter(38, "InfoTooltip", (string)Localizer["tooltip_finans_cari_ebankakurallarikayit_fisturu"]);
            __builder.AddComponentParameter(39, "Label", (string)Localizer["fisturu"]);
            __builder.AddComponentParameter(40, "Data", (IEnumerable<KeyValuePair<int?, string>>)FisTurList);
            __builder.AddComponentParameter(41, "ValueFieldName", "Key");
            __builder.AddComponentParameter(42, "TextFieldName", "Value");
            __builder.AddComponentParameter(43, "AllowUserInput", false);
            __builder.AddComponentParameter(44, "AllowSearch", false);
            __builder.AddComponentParameter(45, "Value", kural.fis_tur);
            __builder.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => kural.fis_tur = value));
            __builder.AddComponentParameter(47, "ValueExpression", (Expression<Func<int?>>)(() => kural.fis_tur));
            __builder.CloseComponent();

            // The branch selector is bound to `kural.sube` as an int? through Value and
            // ValueChanged alone.
            __builder.OpenComponent<QUAVINEXSelectBoxInput<SubeModel>>(49);
            __builder.AddComponentParameter(50, "InfoTooltip", (string)Localizer["tooltip_finans_cari_ebankakurallarikayit_islemsubesi"]);
            __builder.AddComponentParameter(51, "Label", (string)Localizer["islemsubesi"]);
            __builder.AddComponentParameter(52, "Value", kural.sube);
            __builder.AddComponentParameter(53, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => kural.sube = value));
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.OpenElement(55, "div");
            __builder.AddAttribute(56, "class", "w-100");
            // The second column holds the matching criteria: two description fragments and the
            // sender and receiver tax or ID numbers. Each goes through AddInput at 57, 65, 73 and
            // 81.
            AddInput(__builder, 57, "tooltip_finans_cari_ebankakurallarikayit_aciklamadagecn", "aciklamadagecen", kural.aciklamada_gecen1, value => kural.aciklamada_gecen1 = value, () => kural.aciklamada_gecen1);
            AddInput(__builder, 65, "tooltip_finans_cari_ebankakurallarikayit_veyaaciklamadagecen", "veyaaciklamadagecen", kural.aciklamada_gecen2, value => kural.aciklamada_gecen2 = value, () => kural.aciklamada_gecen2);
            AddInput(__builder, 73, "tooltip_finans_cari_ebankakurallarikayit_gondericivkntckn", "gondericivkntckn", kural.gonderen_tc_vkn, value => kural.gonderen_tc_vkn = value, () => kural.gonderen_tc_vkn);
            AddInput(__builder, 81, "tooltip_finans_cari_ebankakurallarikayit_alicivkntckn", "alicivkntckn", kural.alici_tc_vkn, value => kural.alici_tc_vkn = value, () => kural.alici_tc_vkn);
            __builder.CloseElement();

            __builder.OpenElement(89, "div");
            __builder.AddAttribute(90, "class", "w-100");
            AddInput(__builder, 91, "tooltip_finans_cari_ebankakurallarikayit_gondericiiban", "gondericiiban", kural.gonderen_iban, value => kural.gonderen_iban = value, () => kural.gonderen_iban);
            AddInput(__builder, 99, "tooltip_finans_cari_ebankakurallarikayit_aliciiban", "aliciiban", kural.alici_iban, value => kural.alici_iban = value, () => kural.alici_iban);
            // The explicit int? type argument makes AddInput render a QUAVINEXInput<int?> bound to
            // the nullable `kural.oncelik`. Every other AddInput call here uses string.
            AddInput<int?>(__builder, 107, "tooltip_finans_cari_ebankakurallarikayit_oncelik", "oncelik", kural.oncelik, value => kural.oncelik = value, () => kural.oncelik);

            // The status combo stores 1 for active and 0 for passive in `kural.aktif`. Its item
            // keys are int while the bound value is int?. The two-entry dictionary is rebuilt on
            // every render, so the labels follow the current localizer culture.
            __builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(115);
            __builder.AddComponentParameter(116, "Label", (string)Localizer["aktifpasif"]);
            __builder.AddComponentParameter(117, "InfoTooltip", (string)Localizer["tooltip_finans_cari_ebankakurallarikayit_aktifpasif"]);
            __builder.AddComponentParameter(118, "ValueFieldName", "Key");
            __builder.AddComponentParameter(119, "TextFieldName", "Value");
            __builder.AddComponentParameter(120, "AllowUserInput", false);
            __builder.AddComponentParameter(121, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string>
            {
                { 1, Localizer["aktif"] },
                { 0, Localizer["pasif"] }
            });
            __builder.AddComponentParameter(122, "Value", kural.aktif);
            __builder.AddComponentParameter(123, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => kural.aktif = value));
            __builder.AddComponentParameter(124, "ValueExpression", (Expression<Func<int?>>)(() => kural.aktif));
            __builder.CloseComponent();
            __builder.CloseElement();

            // These three closings pair, in reverse order, with the flex container, the row and
            // the card opened at the start of the method.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenElement(126, "div");
            __builder.AddAttribute(127, "class", "w-100 overflow-hidden");
            __builder.OpenElement(128, "div");
            __builder.AddAttribute(129, "class", "row mx-0");
            __builder.OpenElement(130, "div");
            __builder.AddAttribute(131, "class", "col-12");

            // The grid's Data is the `kural.hesap_data` list itself. With EditCell mode and new
            // rows placed at the bottom, edits reach the list through Grid_EditModelSaving, which
            // appends new rows or replaces the edited one.
            __builder.OpenComponent<GridView>(132);
            __builder.AddComponentParameter(133, "Data", (object)kural.hesap_data);
            __builder.AddComponentParameter(134, "CustomCellColumns", true);
            __builder.AddComponentParameter(135, "VirtualScrollingEnabled", true);
            __builder.AddComponentParameter(136, "Pager", false);
            __builder.AddComponentParameter(137, "style", "height: 50vh;");
            __builder.AddComponentParameter(138, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
            __builder.AddComponentParameter(139, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, Grid_CustomizeEditModel));
            __builder.AddComponentParameter(140, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            __builder.AddComponentParameter(141, "EditMode", GridEditMode.EditCell);
            // The column fragment runs on its own builder. BuildGridColumns numbers its frames 143
            // to 253, within the gap this builder leaves before 254.
            __builder.AddAttribute(142, "Columns", (RenderFragment)(builder2 => BuildGridColumns(builder2)));
            // Every data column's display cell goes through BuildCellDisplay, which picks the
            // shown text by field name.
            __builder.AddAttribute(254, "DataColumnCellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => builder2 => BuildCellDisplay(builder2, context)));
            __builder.AddComponentReferenceCapture(279, value => BankaHesapGrid = (GridView)value);
            __builder.CloseComponent();

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            __builder.OpenComponent<ToastProvider>(281);
            __builder.AddComponentReferenceCapture(282, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();

            __builder.OpenComponent<KayitBilgisi>(284);
            __builder.AddComponentReferenceCapture(285, value => KayitBilgisi = (KayitBilgisi)value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Renders one labelled QUAVINEXInput bound two ways to a single field. It uses sequence
        /// through sequence+6, so callers step by 8. For example, the call at 57 takes 57–63 and
        /// the next one starts at 65. Reusing a number within one fragment would confuse the render
        /// diff.
        /// </summary>
        private void AddInput<TValue>(RenderTreeBuilder builder, int sequence, string tooltipKey, string labelKey, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
        {
            builder.OpenComponent<QUAVINEXInput<TValue>>(sequence);
            builder.AddComponentParameter(sequence + 1, "InfoTooltip", (string)Localizer[tooltipKey]);
            builder.AddComponentParameter(sequence + 2, "Type", InputGroupType.Default);
            builder.AddComponentParameter(sequence + 3, "Label", (string)Localizer[labelKey]);
            builder.AddComponentParameter(sequence + 4, "Value", value);
            builder.AddComponentParameter(sequence + 5, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
            builder.AddComponentParameter(sequence + 6, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds one command column and five data columns. Only "bnkid" and "detaykod" get custom
        /// cell editors. "detay" uses combo-box edit settings, and "ack", "oranValue" and "satack"
        /// keep the grid's default editors.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridCommandColumn>(143);
            builder.AddComponentParameter(144, "Width", "65px");
            // The "+" in the header fakes an Insert key press through Grid_KeyUp. That saves any
            // row still in edit before opening a new one at the bottom.
            builder.AddAttribute(145, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => builder3 =>
            {
                builder3.OpenElement(146, "a");
                builder3.AddAttribute(147, "style", "text-decoration: none;");
                builder3.AddAttribute(148, "class", "cursor-pointer");
                builder3.AddAttribute(149, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    Grid_KeyUp<EBANKARULE.DetailData>(new KeyboardEventArgs { Key = "Insert" }, kural.hesap_data, BankaHesapGrid)));
                builder3.AddMarkupContent(150, "<i class=\"text-primary fas fa-plus user-select-none fs-2\"></i>");
                builder3.CloseElement();
            }));
            // The trash icon on a displayed row passes the row's VisibleIndex, its position in the
            // grid's current view, to DeleteBankaHesap.
            builder.AddAttribute(151, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => builder3 =>
            {
                builder3.OpenElement(152, "a");
                builder3.AddAttribute(153, "style", "text-decoration: none;");
                builder3.AddAttribute(154, "class", "cursor-pointer");
                builder3.AddAttribute(155, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteBankaHesap(context.VisibleIndex)));
                builder3.AddMarkupContent(156, "<i class=\"text-primary fas fa-trash-alt user-select-none fs-2\"></i>");
                builder3.CloseElement();
            }));
            // While a row is in edit, a null DataItem means it is a new row not yet saved, so the
            // icon cancels the edit and discards it. An existing row goes to DeleteBankaHesap
            // instead.
            builder.AddAttribute(157, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => builder3 =>
            {
                builder3.OpenElement(158, "a");
                builder3.AddAttribute(159, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    if (context.DataItem == null)
                        await BankaHesapGrid.CancelEditAsync();
                    else
                        DeleteBankaHesap(context.VisibleIndex);
                }));
                builder3.AddAttribute(160, "style", "text-decoration: none;");
                builder3.AddAttribute(161, "class", "cursor-pointer");
                builder3.AddMarkupContent(162, "<i class=\"text-primary fas fa-trash-alt user-select-none fs-2\"></i>");
                builder3.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(164);
            builder.AddComponentParameter(165, "Caption", (string)Localizer["bankahesabi"]);
            builder.AddComponentParameter(166, "FieldName", "bnkid");
            builder.AddComponentParameter(167, "Width", "auto");
            builder.AddComponentParameter(168, "MinWidth", 100);
            // Bank account editor. Picking an account copies its id into `_bnkid`, its name into
            // `bnkad` and its code into `hkod`. The display cell for "bnkid" shows `bnkad`, so the
            // name appears only because of this copy.
            builder.AddAttribute(169, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => builder3 =>
            {
                // The edit model is cast with `as` and then used without a null check, so the
                // template expects the grid's edit model to be an EBANKARULE.DetailData.
                var model = context.EditModel as EBANKARULE.DetailData;

                builder3.OpenComponent<QuavinexPageSelectBox<BankaHesapModel, MamulSelectBoxPage<BankaHesapModel>>>(170);
                builder3.AddComponentParameter(171, "InGrid", true);
                builder3.AddComponentParameter(172, "ReadOnly", false);
                builder3.AddComponentParameter(173, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                builder3.AddComponentParameter(174, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<BankaHesapModel>>(this, e =>
                {
                    if (e.Model != null)
                    {
                        model._bnkid = e.Model.id;
                        model.bnkad = e.Model.adi;
                        model.hkod = e.Model.kod;
                    }
                }));
                builder3.AddComponentParameter(175, "CurrentPage", (ITabLayoutPage)this);
                // This passes the page's shared callback list to the picker. Whatever the picker
                // adds to that list runs when OnPopupItemSelected receives the popup's choice.
                builder3.AddComponentParameter(176, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                builder3.AddComponentParameter(177, "Value", model._bnkid);
                builder3.AddComponentParameter(178, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => model._bnkid = value));
                builder3.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(180);
            builder.AddComponentParameter(181, "Caption", (string)Localizer["detay"]);
            builder.AddComponentParameter(182, "FieldName", "detay");
            builder.AddComponentParameter(183, "Width", "auto");
            builder.AddComponentParameter(184, "MinWidth", 90);
            // The "detay" cell edits as a combo over EvrakTurList. It stores the string Key ("1"
            // to "5") in the row, filters by substring, and can be cleared.
            builder.AddAttribute(185, "EditSettings", (RenderFragment)(builder3 =>
            {
                builder3.OpenComponent<DxComboBoxSettings>(186);
                builder3.AddComponentParameter(187, "Data", (object)EvrakTurList);
                builder3.AddComponentParameter(188, "ValueFieldName", "Key");
                builder3.AddComponentParameter(189, "TextFieldName", "Value");
                builder3.AddComponentParameter(190, "FilteringMode", DataGridFilteringMode.Contains);
                builder3.AddComponentParameter(191, "ClearButtonDisplayMode", DataEditorClearButtonDisplayMode.Auto);
                builder3.AddComponentParameter(192, "ShowValidationIcon", (bool?)false);
                builder3.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(194);
            builder.AddComponentParameter(195, "Caption", (string)Localizer["kodu"]);
            builder.AddComponentParameter(196, "FieldName", "detaykod");
            builder.AddComponentParameter(197, "Width", "auto");
            builder.AddComponentParameter(198, "MinWidth", 90);
            // The editor depends on the row's current `detay`. "1" opens a cari search, "2" a
            // stock search, "4" a cash-box picker and "5" an accounting-code picker. Each one
            // writes `detadi` and `detaykod` on selection and binds `detid`. For "3", null or any
            // other value the template adds nothing, so the cell has no editor.
            builder.AddAttribute(199, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => builder3 =>
            {
                var model = context.EditModel as EBANKARULE.DetailData;

                // Each branch returns after closing its component, so only one picker is rendered
                // per cell.
                if (model.detay == "1")
                {
                    builder3.OpenComponent<QuavinexPageSelectBox<CariModel, CariAra>>(200);
                    builder3.AddComponentParameter(201, "InGrid", true);
                    builder3.AddComponentParameter(202, "ShowValidationIcon", (bool?)false);
                    builder3.AddComponentParameter(203, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                    builder3.AddComponentParameter(204, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<CariModel>>(this, e =>
                    {
                        if (e.Model != null)
                        {
                            model.detadi = e.Model.adi;
                            model.detaykod = e.Model.kod;
                        }
                    }));
                    builder3.AddComponentParameter(205, "CurrentPage", (ITabLayoutPage)this);
                    builder3.AddComponentParameter(206, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    builder3.AddComponentParameter(207, "Value", model.detid);
                    builder3.AddComponentParameter(208, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => model.detid = value));
                    builder3.CloseComponent();
                    return;
                }

                if (model.detay == "2")
                {
                    builder3.OpenComponent<QuavinexPageSelectBox<StokModel, StokAra>>(209);
                    builder3.AddComponentParameter(210, "InGrid", true);
                    builder3.AddComponentParameter(211, "ShowValidationIcon", (bool?)false);
                    builder3.AddComponentParameter(212, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                    builder3.AddComponentParameter(213, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<StokModel>>(this, e =>
                    {
                        if (e.Model != null)
                        {
                            model.detadi = e.Model.adi;
                            model.detaykod = e.Model.kod;
                        }
                    }));
                    builder3.AddComponentParameter(214, "CurrentPage", (ITabLayoutPage)this);
                    builder3.AddComponentParameter(215, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    builder3.AddComponentParameter(216, "Value", model.detid);
                    builder3.AddComponentParameter(217, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => model.detid = value));
                    builder3.CloseComponent();
                    return;
                }

                if (model.detay == "4")
                {
                    builder3.OpenComponent<QuavinexPageSelectBox<KasaModel, MamulSelectBoxPage<KasaModel>>>(218);
                    builder3.AddComponentParameter(219, "InGrid", true);
                    builder3.AddComponentParameter(220, "ReadOnly", false);
                    builder3.AddComponentParameter(221, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                    builder3.AddComponentParameter(222, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<KasaModel>>(this, e =>
                    {
                        if (e.Model != null)
                        {
                            model.detadi = e.Model.adi;
                            model.detaykod = e.Model.kod;
                        }
                    }));
                    builder3.AddComponentParameter(223, "CurrentPage", (ITabLayoutPage)this);
                    builder3.AddComponentParameter(224, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    builder3.AddComponentParameter(225, "Value", model.detid);
                    builder3.AddComponentParameter(226, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => model.detid = value));
                    builder3.CloseComponent();
                    return;
                }

                if (model.detay == "5")
                {
                    builder3.OpenComponent<QuavinexPageSelectBox<MuhasebeModel, MamulSelectBoxPage<MuhasebeModel>>>(227);
                    builder3.AddComponentParameter(228, "InGrid", true);
                    builder3.AddComponentParameter(229, "ReadOnly", false);
                    builder3.AddComponentParameter(230, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                    builder3.AddComponentParameter(231, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<MuhasebeModel>>(this, e =>
                    {
                        if (e.Model != null)
                        {
                            // The accounting model exposes its name and code as `a_adi` and
                            // `a_kod`, unlike the `adi` and `kod` of the other pickers.
                            model.detadi = e.Model.a_adi;
                            model.detaykod = e.Model.a_kod;
                        }
                    }));
                    builder3.AddComponentParameter(232, "CurrentPage", (ITabLayoutPage)this);
                    builder3.AddComponentParameter(233, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    builder3.AddComponentParameter(234, "Value", model.detid);
                    builder3.AddComponentParameter(235, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => model.detid = value));
                    builder3.CloseComponent();
                }
            }));
            builder.CloseComponent();

            // The last three columns, information note, ratio and line description, use the
            // default editor and the default branch of BuildCellDisplay.
            builder.OpenComponent<DxGridDataColumn>(237);
            builder.AddComponentParameter(238, "Caption", (string)Localizer["bilginotu"]);
            builder.AddComponentParameter(239, "FieldName", "ack");
            builder.AddComponentParameter(240, "Width", "auto");
            builder.AddComponentParameter(241, "MinWidth", 90);
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(243);
            builder.AddComponentParameter(244, "Caption", (string)Localizer["oran"]);
            builder.AddComponentParameter(245, "FieldName", "oranValue");
            builder.AddComponentParameter(246, "Width", "auto");
            builder.AddComponentParameter(247, "MinWidth", 90);
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(249);
            builder.AddComponentParameter(250, "Caption", (string)Localizer["satiraciklamasi"]);
            builder.AddComponentParameter(251, "FieldName", "satack");
            builder.AddComponentParameter(252, "Width", "auto");
            builder.AddComponentParameter(253, "MinWidth", 90);
            builder.CloseComponent();
        }

        /// <summary>
        /// The column's FieldName selects the branch, with the column Name used when FieldName is
        /// empty. "bnkid" shows the account name, "detay" shows the label for the stored key, and
        /// "detaykod" shows `detadi`. Every other column shows the grid's DisplayText and may be
        /// right-aligned.
        /// </summary>
        private void BuildCellDisplay(RenderTreeBuilder builder, GridDataColumnCellDisplayTemplateContext context)
        {
            var fieldName = context.DataColumn.FieldName;
            var columnName = ((IGridColumn)context.DataColumn).Name;
            if (string.IsNullOrEmpty(fieldName))
                fieldName = columnName;

            var model = context.DataItem as EBANKARULE.DetailData;
            // When the grid reports the column's alignment class as "dxbl-align-right", the inner
            // flex span gets justify-content-end so the text stays right-aligned in the custom
            // template. With no grid reference yet the comparison fails and the class is empty.
            // Only the default branch uses this value.
            var alignClass = BankaHesapGrid?.GetRenderHelper().GetTextAlignmentCssClass((IGridColumn)context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";

            switch (fieldName)
            {
                case "bnkid":
                    builder.OpenElement(255, "span");
                    builder.AddAttribute(256, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.AddAttribute(257, "tabindex", "-1");
                    builder.OpenElement(258, "span");
                    builder.AddAttribute(259, "class", "align-items-center d-flex h-100 w-100");
                    builder.AddContent(260, model?.bnkad);
                    builder.CloseElement();
                    builder.CloseElement();
                    break;
                case "detay":
                    builder.OpenElement(261, "span");
                    builder.AddAttribute(262, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.AddAttribute(263, "tabindex", "-1");
                    builder.OpenElement(264, "span");
                    builder.AddAttribute(265, "class", "align-items-center d-flex h-100 w-100");
                    // A null `detay` is shown as key "1", that is "Cari". A key not in
                    // EvrakTurList gives a default pair whose Value is null, which leaves the cell
                    // blank. For example, "4" displays "Kasa".
                    builder.AddContent(266, EvrakTurList.FirstOrDefault(l => l.Key == (model?.detay ?? "1")).Value);
                    builder.CloseElement();
                    builder.CloseElement();
                    break;
                case "detaykod":
                    builder.OpenElement(267, "span");
                    builder.AddAttribute(268, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.AddAttribute(269, "tabindex", "-1");
                    builder.OpenElement(270, "span");
                    builder.AddAttribute(271, "class", "align-items-center d-flex h-100 w-100");
                    builder.AddContent(272, model?.detadi);
                    builder.CloseElement();
                    builder.CloseElement();
                    break;
                default:
                    builder.OpenElement(273, "span");
                    builder.AddAttribute(274, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.AddAttribute(275, "tabindex", "-1");
                    builder.OpenElement(276, "span");
                    builder.AddAttribute(277, "class", "align-items-center d-flex h-100 w-100 " + alignClass);
                    builder.AddContent(278, context.DisplayText);
                    builder.CloseElement();
                    builder.CloseElement();
                    break;
            }
        }

        /// <summary>
        /// Sets the localized title and builds the footer: save, an optional record-info button,
        /// and close. It then asks the tab layout to refresh this page so the new title and footer
        /// are drawn. If no layout is found, nothing is refreshed.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Read once here and captured by the footer lambda. The footer keeps using this object
            // even if BankaList is replaced afterwards; an empty list at this moment gives null
            // and hides the info button.
            var bankalar = BankaList.FirstOrDefault();

            Title = Localizer["ebankakurallariyenikayit"];

            FooterFragment = context => builder =>
            {

                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", (string)Localizer["kaydet"]);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                // The save icon runs Save, which picks insert or update and closes the tab on
                // success.
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                builder.CloseComponent();

                // The info button is rendered only when a first account was present and its
                // `kayit_kullanici` is set. Clicking it passes that account's creator, changer,
                // dates and times to KayitBilgisi.Init.
                if (bankalar != null)
                {
                    if (bankalar.kayit_kullanici != null)
                    {
                        builder.OpenComponent<QuavinexTooltipButton>(8);
                        builder.AddComponentParameter(9, "TooltipText", (string)Localizer["kayitbilgisi"]);
                        builder.AddComponentParameter(10, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                        builder.AddComponentParameter(11, "IconCssClass", "fas fa-circle-info fs-4");
                        builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        {
                            KayitBilgisi?.Init(bankalar.kayit_kullanici, bankalar.degistiren_kullanici, bankalar.kayit_tarihi, bankalar.kayit_saati, bankalar.degistirilme_tarihi, bankalar.degistirilme_saati);
                        }));
                        builder.CloseComponent();
                    }
                }



                // The close button looks up the tab layout at click time and closes this page with
                // true as the second argument. Save passes false to the same call.
                builder.OpenComponent<QuavinexTooltipButton>(68);
                builder.AddComponentParameter(69, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(70, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(71, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(72, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var pageInfo = TabPageManager.GetTabLayout();

                    if (pageInfo is not null)
                    {
                        await pageInfo.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

            // The refresh happens after FooterFragment is assigned, so the layout reads the new
            // fragment.
            var pageInfo = TabPageManager.GetTabLayout();

            if (pageInfo is not null)
            {
                await pageInfo.RefreshPage(this);
            }
        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            await base.OnAfterRenderAsync(firstRender);
        }

        protected virtual void DeleteBankaHesap(int index)
        {
        }

        protected virtual async Task ClickedSaveButton()
        {
            await Task.Delay(0);
        }

        /// <summary>
        /// Replaces the footer with save, a disabled delete, print and close buttons, then
        /// refreshes the page the same way OnInitializedAsync does. Of these four, only close has a
        /// click handler.
        /// </summary>
        protected virtual async void ChangeFooterButtons(string page)
        {
            FooterFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", (string)Localizer["kaydet"]);
                builder.AddComponentParameter(4, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-save");
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(6);
                builder.AddComponentParameter(7, "TooltipText", (string)Localizer["sil"]);
                builder.AddComponentParameter(8, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(9, "IconCssClass", "fas fa-trash-alt");
                builder.AddComponentParameter(10, "Enabled", false);
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(11);
                builder.AddComponentParameter(12, "TooltipText", (string)Localizer["yazdir"]);
                builder.AddComponentParameter(13, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(14, "IconCssClass", "fas fa-print");
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(15);
                builder.AddComponentParameter(16, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(17, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(18, "IconCssClass", "fas fa-times");
                builder.AddComponentParameter(19, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var pageInfo = TabPageManager.GetTabLayout();

                    if (pageInfo is not null)
                    {
                        await pageInfo.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();
                builder.CloseElement();
            };

            var pageInfo = TabPageManager.GetTabLayout();

            if (pageInfo is not null)
            {
                await pageInfo.RefreshPage(this);
            }

        }

        /// <summary>
        /// Shift+Enter or Insert adds a row. An edit still open is saved first, so its values pass
        /// through Grid_EditModelSaving before StartEditNewRowAsync opens a blank row. BeginUpdate
        /// and EndUpdate wrap both steps as one update. A null grid, such as before the first
        /// render, makes the call do nothing. The one-millisecond delay yields once before any of
        /// this runs.
        /// </summary>
        protected virtual async Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, GridView grid)
        {
            await Task.Delay(1);

            if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
            {
                if (grid != null)
                {
                    grid.BeginUpdate();

                    if (grid.IsEditingNewRow() || grid.IsEditing())
                        await grid.SaveChangesAsync();

                    await grid.StartEditNewRowAsync();
                    grid.EndUpdate();
                }
            }
        }

        /// <summary>
        /// New rows are appended to `kural.hesap_data`. For an existing row, the original DataItem
        /// is located in the list and that slot is overwritten with the edit model. If IndexOf
        /// returns -1, nothing is replaced and the edit does not reach the list.
        /// </summary>
        protected virtual async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            var newItem = (EBANKARULE.DetailData)e.EditModel; // Düzenlenmiş yeni değer

            if (e.IsNew)
            {
                kural.hesap_data.Add(newItem);
            }
            else
            {
                var datas = e.DataItem as EBANKARULE.DetailData;
                // Only an existing row can change kind. detaykod, detadi and detid belong to the
                // kind in detay (1 Cari, 2 Stok, 4 Kasa, 5 Muhasebe), so switching kinds clears
                // them unless a new code was picked in the same edit; otherwise a Cari code could
                // stay on a Kasa row. New rows skip this step.
                if (datas.detay != newItem.detay && newItem.detaykod == datas.detaykod && newItem.detid == datas.detid)
                {
                    newItem.detaykod = "";
                    newItem.detadi = "";
                    newItem.detid = null;
                }

                int index = kural.hesap_data.IndexOf(datas);
                if (index >= 0)
                {
                    kural.hesap_data[index] = newItem;
                }
            }
        }

        protected virtual void Grid_CustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {
            if (e.IsNew)
            {
                // A new row's edit model is cast here, and no field is set on it at this point.
                var newItem = (EBANKARULE.DetailData)e.EditModel; // Düzenlenmiş yeni değer
            }
        }

        /// <summary>
        /// Reads "id" from PageParameters, not from the creation event args, so a page opened
        /// without a parsable id inserts and one opened with an id updates. Before sending,
        /// `hesap_data` is replaced by a new list holding the same rows.
        /// </summary>
        protected virtual async Task Save()
        {
            var idValue = PageParameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            long.TryParse(idValue, out var id);

            var addedhesap = kural.hesap_data.ToList();
            kural.hesap_data = addedhesap;

            // Insert succeeds only if all three hold: HTTP status OK, DURUM equal to the
            // BasariliKayit message, and a non-zero int in ICERIK. An ICERIK of 0 shows a retry
            // error and leaves the page open with its data.
            if (id == 0)
            {

                var result = Api.Send<int>(EndPoints.EBankaInsertKural, kural);
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BasariliKayit))
                    {
                        if (result.Response.ICERIK == 0)
                        {
                            Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                            return;
                        }

                        var pageInfo = TabPageManager.GetTabLayout();
                        // When no tab layout is found, Save returns before the success toast, so a
                        // successful insert then shows no message and the page stays open.
                        if (pageInfo is null) return;

                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                        await pageInfo.ClosePage(this, false);
                    }
                    else
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                }
                else
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }
            else
            {
                // Update expects a bool body. Here the success toast is shown before the
                // tab-layout lookup, unlike the insert path, so it appears even when no layout is
                // found to close.
                var result = Api.Send<bool>(EndPoints.EBankaUpdateKural, kural);

                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BasariliKayit))
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                        var pageInfo = TabPageManager.GetTabLayout();
                        if (pageInfo is null) return;
                        await pageInfo.ClosePage(this, false);
                    }
                    else
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                }
                else
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }
        }

        protected virtual async Task LoadGridData()
        {
        }

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// SinglePage is fixed at true for this page.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// Save looks up the "id" entry here. A null dictionary or missing key leads to the insert
        /// path.
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject]
        private PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private EnumService EnumService { get; set; }
        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private IKTTheme KTTheme { get; set; }
        /// <summary>
        /// This default text is replaced by the localized "ebankakurallariyenikayit" entry in
        /// OnInitializedAsync.
        /// </summary>
        public string Title { get; set; } = "E-Banka Kuralları Yeni Kayıt";
        public string Id { get; set; } = "finansyonetimi_ebanka_ebankakurallaripage";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        /// <summary>
        /// Shared by every picker in the grid through the PageFunctions parameter.
        /// OnPopupItemSelected runs the registered callbacks and then empties the list, so each
        /// registration handles one selection.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        string TextValue = "";
        DateTime DateTimeValue = DateTime.Now;



        /// <summary>
        /// Drops every registered popup callback without running any of them.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Awaits each registered callback in list order with the selected item, then clears the
        /// list. If a callback throws, the Clear is not reached and the remaining callbacks stay
        /// registered.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var function in PageSelectBox_PopupSelectFunctions)
            {
                await function.Invoke(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public void Dispose()
        {
        }
    }
}
