/*
 * Shows a stored order revision: it is keyed by id, tur and revizyon_no, its line grid columns are
 * built by hand with RenderTreeBuilder, and the detail tab sections are exposed as render
 * fragments. KalemHesapla updates one line's open quantity and calls ToplamHesapla, which sums
 * every line with a stock into the protected total fields and calls StateHasChanged. The address,
 * contact type and special code helpers call the API synchronously and fall back to empty lists or
 * empty models when there is no result.
 */
using System.Net;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.SatisDagitim.Siparis
{
    /// <summary>
    /// The order revision page's order and revision keys, the line grid's columns, the sections
    /// of the detail tabs, the totals and the pickers' lists. The lines and totals follow the
    /// sales order.
    /// </summary>
    public partial class SiparisRevizyonDetay
    {
        public int id { get; set; }
        public int tur { get; set; }
        public int revizyon_no { get; set; }

        private GridView siparisDetGrid;
        private ToastProvider toastProvider;
        protected GridView SiparisGrid => siparisDetGrid;
        protected ToastProvider Toast => toastProvider;

        protected double toplam { get; set; }
        protected double kiskontotoplam { get; set; }
        protected double giskontotoplam { get; set; }
        protected double aratoplam { get; set; }
        protected double kdvtoplami { get; set; }
        protected double tevkifattutari { get; set; }
        protected double doviztop { get; set; }
        protected double geneltoplam { get; set; }

        /// <summary>
        /// Each method takes a RenderTreeBuilder, so the method group converts to a RenderFragment;
        /// a new delegate is created on every read.
        /// </summary>
        private RenderFragment GenelBilgilerContent => RenderSiparisBilgileri;
        private RenderFragment TarihBilgileriContent => RenderTarihBilgileri;
        private RenderFragment OzelKodBilgisiContent => RenderOzelKodlar;
        private RenderFragment FaturaBilgileriContent => RenderFaturaBilgileri;
        private RenderFragment SevkiyatBilgileriContent => RenderSevkBilgileri;
        private RenderFragment OdemeSevkiyatBilgileriContent => RenderOdemeSevkiyatBilgileri;

        /// <summary>
        /// The payment, delivery, packing and transport terms; this block spans 1248–1287.
        /// </summary>
        private void RenderOdemeSevkiyatBilgileri(RenderTreeBuilder __builder2)
        {
            // The input bases are ten apart (1248, 1258, 1268, 1278), so each input has ten
            // sequence numbers of its own before the next one starts.
            AddReadOnlyInput(__builder2, 1248, Localizer["tooltip_satisdagitim_siparisrevizyondetay_odemesekli"].Value, InputGroupType.TextBox, 99, Localizer["odemesekli"].Value, Siparis.a_is_odesek, __value => Siparis.a_is_odesek = __value, () => Siparis.a_is_odesek);
            AddReadOnlyInput(__builder2, 1258, Localizer["tooltip_satisdagitim_siparisrevizyondetay_sevkiyatveteslim"].Value, InputGroupType.TextBox, 99, Localizer["sevkiyatveteslim"].Value, Siparis.a_is_sevsek, __value => Siparis.a_is_sevsek = __value, () => Siparis.a_is_sevsek);
            AddReadOnlyInput(__builder2, 1268, Localizer["tooltip_satisdagitim_siparisrevizyondetay_ambalaj"].Value, InputGroupType.TextBox, 99, Localizer["ambalaj"].Value, Siparis.a_is_ambsek, __value => Siparis.a_is_ambsek = __value, () => Siparis.a_is_ambsek);
            AddReadOnlyInput(__builder2, 1278, Localizer["tooltip_satisdagitim_siparisrevizyondetay_nakliye"].Value, InputGroupType.TextBox, 99, Localizer["nakliye"].Value, Siparis.a_is_naksek, __value => Siparis.a_is_naksek = __value, () => Siparis.a_is_naksek);
        }

        /// <summary>
        /// The order lines as the revision stored them; every column is read-only.
        /// </summary>
        private void SiparisDetColumns(RenderTreeBuilder builder)
        {
            // The sequences step by six, matching the six numbers AddSiparisDetColumn may use, so
            // no two columns share a sequence number. A new column needs its own gap of six.
            AddSiparisDetColumn(builder, 141, "sira", "Sira", 60, null);
            AddSiparisDetColumn(builder, 147, "stokkodu", "SKod", 120, null);
            AddSiparisDetColumn(builder, 153, "stokadi", "StokAdi", 200, null);
            // Quantities use BASAMAK digits, unit prices BRF_BASAMAK and amounts KBS; percentages
            // are fixed at two.
            AddSiparisDetColumn(builder, 159, "miktar", "SatirBirimMiktar", 90, "N" + BASAMAK);
            AddSiparisDetColumn(builder, 165, "birim", "SatirBirim", 80, null);
            AddSiparisDetColumn(builder, 171, "birimfiyat", "SatirBirimFiyat", 100, "N" + BRF_BASAMAK);
            AddSiparisDetColumn(builder, 177, "kdv", "Kdv", 60, "N2");
            AddSiparisDetColumn(builder, 183, "iskonto", "Isk1", 70, "N2");
            AddSiparisDetColumn(builder, 189, "iskontotutari", "IskTut", 100, "N" + KBS);
            AddSiparisDetColumn(builder, 195, "kdvtutari", "KdvTut", 100, "N" + KBS);
            AddSiparisDetColumn(builder, 201, "tutar", "TutTop", 110, "N" + KBS);
            AddSiparisDetColumn(builder, 207, "kalan", "Kalan", 90, "N" + BASAMAK);
            AddSiparisDetColumn(builder, 213, "aciklama", "SatirAciklama", 150, null);
        }

        /// <summary>
        /// Uses six sequence numbers (sequence to sequence + 5).
        /// </summary>
        private void AddSiparisDetColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName, int minWidth, string displayFormat)
        {
            builder.OpenComponent<DxGridDataColumn>(sequence);
            builder.AddComponentParameter(sequence + 1, "Caption", LocalizedText(captionKey));
            builder.AddComponentParameter(sequence + 2, "FieldName", fieldName);
            builder.AddComponentParameter(sequence + 3, "MinWidth", minWidth);
            // Without a format, sequence + 4 and sequence + 5 are skipped; this is harmless
            // because each number stays tied to the same parameter on every render.
            if (displayFormat != null)
            {
                builder.AddComponentParameter(sequence + 4, "DisplayFormat", displayFormat);
                builder.AddComponentParameter(sequence + 5, "TextAlignment", GridTextAlignment.Right);
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// The amounts come stored with the revision; only the open quantity is derived from the
        /// quantity and what is already closed, then the totals are refreshed.
        /// </summary>
        protected void KalemHesapla(AlinanSiparisDetayResultModel row)
        {
            // StokId > 0 skips lines without a stock. Example: Mik 10 and Kapamik 4 give Kalan 6.
            if (row.StokId > 0)
            {
                row.Kalan = row.Mik - row.Kapamik;
                ToplamHesapla();
            }
        }

        /// <summary>
        /// The same sums as the sales order: the subtotal is the grand total less VAT with the
        /// withheld VAT added back, and the gross total adds all discounts to the subtotal.
        /// </summary>
        protected void ToplamHesapla()
        {
            // Lines with StokId 0 are left out of every sum.
            double kdvToplami = 0, iskontoToplami = 0, genelIsko = 0, kdvTevkifat = 0, genelToplam = 0;
            foreach (var item in SiparisDetDataSource.Where(l => l.StokId != 0))
            {
                kdvToplami += item.KdvTut;
                iskontoToplami += item.IskTut;
                genelToplam += item.TutTop;
                genelIsko += item.GsIskt;
                kdvTevkifat += item.KdvTevtut;
            }
            // Example: TutTop 1180, KdvTut 180 and KdvTevtut 90 give a subtotal of 1180 − 180 + 90
            // = 1090 before Kurus(KBS).
            double araToplam = (genelToplam - kdvToplami + kdvTevkifat).Kurus(KBS);
            iskontoToplami = iskontoToplami.Kurus(KBS);
            // Example: with a subtotal of 1090 and IskTut totalling 100, of which GsIskt is 30,
            // toplam is 1190, kiskontotoplam is 70 and giskontotoplam is 30. genelIsko is not
            // passed through Kurus.
            toplam = araToplam + iskontoToplami;
            kiskontotoplam = iskontoToplami - genelIsko;
            giskontotoplam = genelIsko;
            aratoplam = araToplam;
            kdvtoplami = kdvToplami.Kurus(KBS);
            tevkifattutari = kdvTevkifat.Kurus(KBS);
            geneltoplam = genelToplam.Kurus(KBS);
            // A null or zero rate divides by 1, so the foreign total equals the grand total.
            // Example: 1180 at a rate of 30 gives about 39.33.
            doviztop = geneltoplam / (Siparis.a_dkur is null or 0 ? 1 : Siparis.a_dkur.Value);
            StateHasChanged();
        }

        protected async Task<IEnumerable<SipAlturModel>> GetIletisimTurList()
        {
            // The call is synchronous and is wrapped in Task.FromResult for callers that expect a
            // task; no status check is made, only a null content falls back to an empty list.
            var sonuc = Api.Send<List<SipAlturModel>>(EndPoints.SipAlturGetList);
            return await Task.FromResult(sonuc.Response?.ICERIK ?? new List<SipAlturModel>());
        }

        protected List<CariAdresModel> GetCariAdresList()
        {
            // Without an account there is no call and the list is empty; a non-OK status also
            // gives an empty list.
            if (Siparis.a_cari_id is null or 0)
                return [];
            var sonuc = Api.Send<List<CariAdresModel>>(EndPoints.CariAdresGetList, ("cariId", Siparis.a_cari_id.ToString()));
            return sonuc.Status == HttpStatusCode.OK ? sonuc.Response?.ICERIK ?? [] : [];
        }

        protected CariAdresModel GetCariAdres(int sira)
        {
            // Without an account, or with no content, an empty address model is returned rather
            // than null.
            if (Siparis.a_cari_id is null or 0)
                return new CariAdresModel();
            var sonuc = Api.Send<CariAdresModel>(EndPoints.CariAdresGet, ("cariId", Siparis.a_cari_id.ToString()), ("sira", sira.ToString()));
            return sonuc.Response?.ICERIK ?? new CariAdresModel();
        }

        protected List<GruplarModel> SelectBox_GetOzelKodList(int gruptur)
        {
            // Only a null content falls back; the status is not checked.
            var sonuc = Api.Send<List<GruplarModel>>(EndPoints.OzelKodGetList, ("gruptur", gruptur.ToString()));
            return sonuc.Response?.ICERIK ?? new List<GruplarModel>();
        }
    }
}
