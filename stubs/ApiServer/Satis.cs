// Stand-in for the ERP's backend API (not the real server): the sales documents (given quotes with their approval and revisions, orders made from them) kept with their lines, the invoice lists, and the purchasing chain (quote from a request, order lines from quotes, price update).
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// Table "teklif": one record a quote (the screen's master fields, a_id, a_tur, and its lines under
/// "detaylar"). The list rows carry the names the list screens read (id, tur, kod, belge_no, tarih,
/// cari_kod, cari_adi, tutar_toplam, onay); the account comes from the stored accounts.
/// Table "siparis": one record a received order (the screen's order fields and its lines under
/// "satirlar"); its list rows (Id, Tur, Kod, BelgeNo, Tarih, CariKodu, CariAdi, ToplamTutar) total
/// the lines (TutTop).
/// </summary>
public class Satis
{
    public const string Teklifler = "teklif";
    public const string Kapamalar = "faturakapat";
    public const string Siparisler = "siparis";
    public const string Revizyonlar = "teklif_revizyon";
    public const string SiparisRevizyonlari = "siparis_revizyon";
    public const string Irsaliyeler = "irsaliye";
    public const string FaturaIrsaliye = "fatura_irsaliye";

    private readonly Store store;
    private readonly Kayitlar kayitlar;
    private readonly Numaralar numaralar;

    public Satis(Store store, Kayitlar kayitlar, Numaralar numaralar)
    {
        this.store = store;
        this.kayitlar = kayitlar;
        this.numaralar = numaralar;
    }

    public Cevap Isle(ApiRequest r, string c, string a)
    {
        switch (c, a)
        {
            case ("faturakapat", "") when r.Verb == "GET":
                return Cevap.Tamam(r, new JArray(store.Kayitlar(Kapamalar).OfType<JObject>()
                    .Where(k => Json.Esit(Json.Al(k, "fatura_id"), r.Param("fid")) && Json.Esit(Json.Al(k, "fatura_tur"), r.Param("ftur"))).Select(k => k.DeepClone())));
            case ("faturakapat", "") when r.Verb == "POST":
                return FaturaKapat(r);
            case ("bankahesap", "bankahareketler"):
                return Cevap.Tamam(r, BankaHareketleri(r.Param("id"), Json.Tarih(r.Param("baslangicTarihi")), Json.Tarih(r.Param("bitisTarihi"))));
            case ("fatura", "satisfaturasilist"):
                return Cevap.Tamam(r, new JArray(store.Kayitlar("fatura").OfType<JObject>().Where(f => SatisFaturaTurleri.Contains(Json.Metin(Json.Al(f, "a_tur")) ?? "")).Select(f => Kesin(FaturaListeSatiri(f), f))));
            case ("fatura", "faturabilgi"):
                {
                    var istenen = (r.Govde as JArray ?? new JArray()).OfType<JObject>();
                    var liste = istenen.Select(i => Bul("fatura", Json.Metin(Json.Al(i, "fatura_id")), Json.Metin(Json.Al(i, "fatura_tur"))))
                        .Where(k => k != null).Select(k => { var b = (JObject)k.DeepClone(); b.Remove("faturaDetay"); return Kesin(b, k); });
                    return Cevap.Tamam(r, new JObject { ["faturaList"] = new JArray(liste) });
                }
            case ("cari", "satilanalinanlist"):
                return Cevap.Tamam(r, SatilanAlinan(r.Param("cariId"), FinansRaporlari.Aralik(r, "baslangicTarih", "bitisTarih")));
            case ("fatura", "satisfaturasidetay"):
                // The invoice screen asks by a_id, a_tur; its copy page by fatura_id, fatura_tur.
                return Cevap.Tamam(r, FaturaSatirlari(r.Param("a_id", "fatura_id"), r.Param("a_tur", "fatura_tur")));
            case ("irsaliye", "satisirsaliyesilist"):
                return Cevap.Tamam(r, new JArray(store.Kayitlar(Irsaliyeler).OfType<JObject>().Select(IrsaliyeListeSatiri)));
            case ("irsaliye", "siparisbaglalist"):
                return Cevap.Tamam(r, SiparisBaglaSatirlari(r));
            case ("irsaliye", "alisirsaliyesilist"):
                return Cevap.Tamam(r, new JArray(store.Kayitlar("irsaliye").OfType<JObject>().Select(FaturaListeSatiri)));
            case ("fatura", "alisfaturasilistpager"):
                return kayitlar.Sayfali(r, new JArray(store.Kayitlar("fatura").OfType<JObject>().Where(f => AlisFaturaTurleri.Contains(Json.Metin(Json.Al(f, "a_tur")) ?? "")).Select(AlisFaturaListeSatiri)), null);
            case ("fatura", "alisfaturasifiyatguncelle") when r.Verb == "GET":
                return Cevap.Tamam(r, StokFiyatlari(r.Param("stok_id")));
            case ("fatura", "alisfaturasifiyatguncelle"):
                return StokFiyatlariYaz(r);
            case ("fatura", "alisfaturasidetay"):
                // The invoice screen asks by f_no/f_tip, its copy by id/tur.
                return Cevap.Tamam(r, FaturaSatirlari(r.Param("f_no", "id"), r.Param("f_tip", "tur")));
            case ("fatura", "faturacevir") when r.Verb == "GET":
                return Cevap.Tamam(r, CevrilecekFaturalar(r));
            case ("fatura", "faturacevir"):
                return FaturaCevir(r);
            case ("stoklot", "liststokbrm"):
                return Cevap.Tamam(r, StokBirimleri(r.Param("stokId")));
            case ("fatura", "faturapreperation"):
                return Cevap.Tamam(r, FaturaHazirlik(r.Param("tur")));
            case ("teklif", "teklifbagla") when r.Verb == "GET":
                return Cevap.Tamam(r, TeklifBaglaSatirlari(r.Param("tur"), r.Param("cid")));
            case ("teklif", "teklifbagla"):
                return TeklifBagla(r);
            case ("talep", "teklifolustur"):
                return TeklifOlustur(r);
            case ("teklif", "verilenteklifkaydet"):
                Kaydet(Teklifler, (r.Govde as JObject)?["teklif_master"] as JObject);
                return Cevap.Tamam(r, true);
            case ("teklif", "verilentekliflistpager"):
                return kayitlar.Sayfali(r, new JArray(store.Kayitlar(Teklifler).OfType<JObject>().Select(ListeSatiri)), null);
            case ("teklif", "teklifbilgi"):
                {
                    var istenen = (r.Govde as JArray ?? new JArray()).OfType<JObject>();
                    var liste = istenen.Select(i => Bul(Teklifler, Json.Metin(Json.Al(i, "teklif_id")), Json.Metin(Json.Al(i, "teklif_tur"))))
                        .Where(k => k != null).Select(Basligi);
                    return Cevap.Tamam(r, new JObject { ["teklifList"] = new JArray(liste) });
                }
            case ("siparis", "siparisekle"):
            case ("siparis", "siparisguncelle"):
                {
                    var govde = r.Govde as JObject ?? new JObject();
                    // A purchase order comes as {siparisBaslik, siparisSatir (a_* lines), onaylı}; the
                    // production needs list sends its lines as siparisDetay instead.
                    if ((govde["siparis"] ?? govde["siparisBaslik"]) is not JObject siparis)
                        return null;
                    if (govde["onaylı"] is JValue onayli)
                        siparis["onaylı"] = onayli.DeepClone();
                    siparis["satirlar"] = govde["satirlar"]?.DeepClone() ?? SiparisSatirlari(govde["siparisSatir"] is JArray { Count: > 0 } satir ? satir : govde["siparisDetay"] as JArray);
                    return Cevap.Tamam(r, a == "siparisekle" ? Kaydet(Siparisler, siparis) : Kaydet(Siparisler, siparis) > 0);
                }
            case ("siparis", "siparislistpager"):
                return kayitlar.Sayfali(r, new JArray(store.Kayitlar(Siparisler).OfType<JObject>().Select(SiparisSatiri)), null);
            case ("siparis", "siparisbilgi"):
                {
                    var istenen = (r.Govde as JArray ?? new JArray()).OfType<JObject>();
                    var liste = istenen.Select(i => Bul(Siparisler, Json.Metin(Json.Al(i, "siparis_id")), Json.Metin(Json.Al(i, "siparis_tur"))))
                        .Where(k => k != null).Select(k => { var b = (JObject)k.DeepClone(); b.Remove("satirlar"); return b; });
                    return Cevap.Tamam(r, new JObject { ["siparisList"] = new JArray(liste) });
                }
            case ("siparis", "alinansiparisdetay"):
                return Cevap.Tamam(r, SiparisDetay(Bul(Siparisler, r.Param("id"), r.Param("sip_tur"))));
            case ("teklif", "teklifonay"):
            case ("teklif", "teklifonayiptal"):
                return TeklifOnay(r, a == "teklifonayiptal");
            case ("teklif", "teklifrevbilgi"):
                {
                    var istenen = (r.Govde as JArray ?? new JArray()).OfType<JObject>();
                    var liste = istenen.Select(i => Revizyon(Json.Metin(Json.Al(i, "teklif_id")), Json.Metin(Json.Al(i, "teklif_tur")), Json.Metin(Json.Al(i, "rev_no"))))
                        .Where(k => k != null).Select(Basligi);
                    return Cevap.Tamam(r, new JObject { ["teklifList"] = new JArray(liste) });
                }
            case ("teklif", "teklifrevdetay"):
                return Cevap.Tamam(r, Revizyon(r.Param("Value1"), r.Param("Value2"), r.Param("Value3"))?["detaylar"]?.DeepClone() ?? new JArray());
            case ("teklif", "belgebag"):
                return TeklifBelgeBag(r);
            case ("siparis", "siparisonay"):
            case ("siparis", "siparisonayiptal"):
                return Onay(r, Siparisler, SiparisRevizyonlari, "siparis", a == "siparisonayiptal");
            case ("siparis", "siparisrevbilgi"):
                {
                    var istenen = (r.Govde as JArray ?? new JArray()).OfType<JObject>();
                    var liste = istenen.Select(i => Revizyon(Json.Metin(Json.Al(i, "siparis_id")), Json.Metin(Json.Al(i, "siparis_tur")), Json.Metin(Json.Al(i, "rev_no")), SiparisRevizyonlari, "siparis"))
                        .Where(k => k != null).Select(k => { var b = (JObject)k.DeepClone(); b.Remove("satirlar"); return b; });
                    return Cevap.Tamam(r, new JObject { ["siparisList"] = new JArray(liste) });
                }
            case ("siparis", "siparisrevdetay"):
                return Cevap.Tamam(r, Revizyon(r.Param("Id"), r.Param("Tur"), r.Param("RevizyonNo"), SiparisRevizyonlari, "siparis")?["satirlar"]?.DeepClone() ?? new JArray());
            case ("siparis", "belgebag"):
                return SiparisBelgeBag(r);
            case ("siparis", "belgelistesi"):
                return Cevap.Tamam(r, new JArray(new[] { Irsaliyeler, "fatura" }.SelectMany(t => SipariseBagli(t, r.Param("siparisId"), r.Param("siparisTur")))
                    .Select(b => new JObject { ["belge_id"] = Json.Al(b, "a_id")?.DeepClone(), ["belge_tur"] = Json.Al(b, "a_tur")?.DeepClone() })));
            case ("irsaliye", "irsaliyebilgi"):
                {
                    var istenen = (r.Govde as JArray ?? new JArray()).OfType<JObject>();
                    var liste = istenen.Select(i => Bul(Irsaliyeler, Json.Metin(Json.Al(i, "fatura_id")), Json.Metin(Json.Al(i, "fatura_tur"))))
                        .Where(k => k != null).Select(k => { var b = (JObject)k.DeepClone(); b.Remove("faturaDetay"); return Kesin(b, k); });
                    return Cevap.Tamam(r, new JObject { ["faturaList"] = new JArray(liste) });
                }
            case ("irsaliye", "satisirsaliyesidetay"):
                return Cevap.Tamam(r, IrsaliyeSatirlari(r.Param("a_id"), r.Param("a_tur")));
            case ("irsaliye", "alisirsaliyesidetay"):
                return Cevap.Tamam(r, IrsaliyeSatirlari(r.Param("a_id", "id"), r.Param("a_tur", "tur")));
            case ("fatura", "irsaliyebag"):
                return Cevap.Tamam(r, new JArray(store.Kayitlar(FaturaIrsaliye).OfType<JObject>()
                    .Where(b => Json.Esit(Json.Al(b, "fatura_id"), r.Param("id")) && Json.Esit(Json.Al(b, "fatura_tur"), r.Param("tur")))
                    .Select(b => (b, irs: Bul(Irsaliyeler, Json.Metin(Json.Al(b, "evrak_id")), Json.Metin(Json.Al(b, "evrak_tur")))))
                    .Where(x => x.irs != null)
                    .Select(x => IrsaliyeBagSatiri(x.irs))));
            case ("fatura", "baglisiparislist"):
                return Cevap.Tamam(r, FaturaSiparisSatirlari(r.Param("fatid"), r.Param("fattur")));
            case ("fatura", "irsaliyebagla") when r.Verb == "GET":
                return Cevap.Tamam(r, AcikIrsaliyeler(r.Param("cariId"), r.Param("tur")));
            case ("fatura", "irsaliyebagla/detay"):
                return Cevap.Tamam(r, IrsaliyeSatirlari(r.Param("id"), r.Param("tur")));
            case ("rapor", "fatura/yazdir"):
                {
                    var fatura = Bul("fatura", r.Param("id"), r.Param("tur"));
                    if (fatura == null)
                        return Cevap.Hata("kayitbulunamadi");
                    var yazdir = FaturaListeSatiri(fatura);
                    var cari = store.Kayitlar("cari").OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, "id"), Json.Metin(Json.Al(fatura, "a_cari_id"))));
                    yazdir["cari_kod"] = cari?["kod"]?.DeepClone();
                    yazdir["cari_adi"] = cari?["adi"]?.DeepClone();
                    yazdir["satirlar"] = FaturaSatirlari(r.Param("id"), r.Param("tur"));
                    return Cevap.Tamam(r, yazdir);
                }
            case ("rapor", "teklif/yazdir"):
            case ("rapor", "siparis/yazdir"):
                {
                    var teklifMi = a == "teklif/yazdir";
                    var belge = Bul(teklifMi ? Teklifler : Siparisler, r.Param("id"), r.Param("tur"));
                    if (belge == null)
                        return Cevap.Hata("kayitbulunamadi");
                    var yazdir = teklifMi ? ListeSatiri(belge) : SiparisSatiri(belge);
                    yazdir["satirlar"] = teklifMi ? TeklifSatirlari(belge) : belge["satirlar"]?.DeepClone() ?? new JArray();
                    return Cevap.Tamam(r, yazdir);
                }
            case ("teklif", "verilenteklifdetay"):
                return Cevap.Tamam(r, TeklifSatirlari(Bul(Teklifler, r.Param("teklifId"), r.Param("teklifTur"))));
        }
        return null;
    }

    /// <summary>
    /// What an invoice screen loads before it starts: the document type's maxid row (with its
    /// evrak_kesin, the date up to which documents are final), the company, and the e-document and
    /// tax lists as stored under their own tables (empty when none is stored).
    /// </summary>
    private JObject FaturaHazirlik(string tur)
    {
        var maxId = numaralar.MaxIdSatiri(tur, null);
        JArray Liste(string tablo) => new JArray(store.Kayitlar(tablo).OfType<JObject>().Select(x => x.DeepClone()));
        return new JObject
        {
            ["max_id"] = maxId,
            ["firma"] = store.Kayitlar("firma").OfType<JObject>().FirstOrDefault()?.DeepClone(),
            ["ebelge_list"] = new JObject { ["ebelge_senaryo_list"] = Liste("ebelge_senaryo"), ["ebelge_tip_list"] = Liste("ebelge_tip") },
            ["muafiyet_list"] = Liste("muafiyet"),
            ["xslt_list"] = Liste("xslt"),
            ["tevkifat_list"] = Liste("tevkifat"),
            ["teslim_sarti_list"] = Liste("teslim_sarti"),
            ["teslim_sekli_list"] = Liste("teslim_sekli"),
            ["kap_tur_list"] = Liste("kap_tur"),
            ["tasima_arac_list"] = Liste("tasima_arac"),
            ["stopaj_list"] = Liste("stopaj")
        };
    }

    /// <summary>
    /// An invoice closed by cash (evrak_tur 29 collection, 30 payment) or bank (27, 28, 65, 74): the
    /// closing row (table "faturakapat", its sira the next of the invoice) and the voucher it makes,
    /// a cash voucher of the box referans_id in "kasa/kasaislem" (so it is the box's movement) or a
    /// bank voucher of the account referans_id in "bankaislem" (hesap_id; see BankaHareketleri); the voucher carries the
    /// invoice as its place (yer FATURA, yer_id, yer_tur), the row its evrak_id.
    /// </summary>
    private Cevap FaturaKapat(ApiRequest r)
    {
        if (r.Govde is not JObject kapama)
            return Cevap.Hata("kayitbulunamadi", false);
        var evrakTur = (int)(double.TryParse(Json.Metin(Json.Al(kapama, "evrak_tur")), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var t) ? t : 0);
        var tutar = double.TryParse(Json.Metin(Json.Al(kapama, "tutar")), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var u) ? u : 0;
        var kasa = evrakTur is 29 or 30;
        var banka = evrakTur is 27 or 28 or 65 or 74;
        if (!kasa && !banka)
            return Cevap.Hata("belgeturuseciniz", false);
        if (Json.Bos(Json.Metin(Json.Al(kapama, "referans_id"))))
            return Cevap.Hata(kasa ? "kasaseciniz" : "bankaseciniz", false);
        if (tutar <= 0)
            return Cevap.Hata("tutarsifirdanbuyukolmali", false);
        var fatura = Bul("fatura", Json.Metin(Json.Al(kapama, "fatura_id")), Json.Metin(Json.Al(kapama, "fatura_tur")));
        var fisTablo = kasa ? "kasa/kasaislem" : "bankaislem";
        var fisId = store.Degistir(fisTablo, l =>
        {
            var id = Kayitlar.YeniId(l, "id");
            l.Add(new JObject
            {
                ["id"] = id,
                [kasa ? "kasa_id" : "hesap_id"] = Json.Al(kapama, "referans_id")?.DeepClone(),
                ["tur"] = evrakTur,
                ["mebla"] = tutar,
                ["tarih"] = Json.Al(kapama, "tarih")?.DeepClone(),
                ["aciklama"] = Json.Al(kapama, "aciklama")?.DeepClone(),
                ["belge_no"] = fatura?["a_bno"]?.DeepClone(),
                ["ref_id"] = fatura?["a_cari_id"]?.DeepClone(),
                ["doviz_id"] = Json.Al(kapama, "doviz_id")?.DeepClone(),
                ["doviz_kur"] = Json.Al(kapama, "doviz_kur")?.DeepClone(),
                ["yer"] = "FATURA",
                ["yer_id"] = Json.Al(kapama, "fatura_id")?.DeepClone(),
                ["yer_tur"] = Json.Al(kapama, "fatura_tur")?.DeepClone()
            });
            return id;
        });
        var sira = store.Degistir(Kapamalar, l =>
        {
            var satir = (JObject)kapama.DeepClone();
            var sonraki = l.OfType<JObject>().Where(k => Json.Esit(Json.Al(k, "fatura_id"), Json.Metin(Json.Al(kapama, "fatura_id"))) && Json.Esit(Json.Al(k, "fatura_tur"), Json.Metin(Json.Al(kapama, "fatura_tur"))))
                .Select(k => (int)(double.TryParse(Json.Metin(Json.Al(k, "sira")), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var n) ? n : 0)).DefaultIfEmpty(0).Max() + 1;
            satir["sira"] = sonraki;
            satir["evrak_id"] = fisId;
            l.Add(satir);
            return sonraki;
        });
        return Cevap.Tamam(r, sira);
    }

    /// <summary>
    /// The movements of a bank account: its stored bank vouchers ("bankaislem", hesap_id), money in
    /// for a collection (27, 65 card), out for a payment (28, 74 card), between the two dates, with a
    /// running balance; each row names its voucher (yer_tur its type, yer_id its id) as the account
    /// card opens it.
    /// </summary>
    private JArray BankaHareketleri(string hesapId, DateTime? bas, DateTime? bit)
    {
        static double Sayi(JToken x) => double.TryParse(Json.Metin(x), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var n) ? n : 0;
        var satirlar = new JArray();
        double bakiye = 0;
        foreach (var fis in store.Kayitlar("bankaislem").OfType<JObject>().Where(f => Json.Esit(Json.Al(f, "hesap_id"), hesapId))
                     .OrderBy(f => Json.Tarih(Json.Al(f, "tarih")) ?? DateTime.MinValue).ThenBy(f => Sayi(Json.Al(f, "id"))))
        {
            var tur = (int)Sayi(Json.Al(fis, "tur"));
            var tutar = Sayi(Json.Al(fis, "mebla"));
            var borc = tur is 27 or 65 ? tutar : 0;
            var alacak = tur is 28 or 74 ? tutar : 0;
            bakiye += borc - alacak;
            var tarih = Json.Tarih(Json.Al(fis, "tarih"));
            if (tarih != null && ((bas != null && tarih.Value.Date < bas.Value.Date) || (bit != null && tarih.Value.Date > bit.Value.Date)))
                continue;
            satirlar.Add(new JObject
            {
                ["tarih"] = Json.Al(fis, "tarih")?.DeepClone(),
                ["belge_no"] = Json.Al(fis, "belge_no")?.DeepClone(),
                ["aciklama"] = Json.Al(fis, "aciklama")?.DeepClone(),
                ["tutar"] = tutar,
                ["borc"] = borc,
                ["alacak"] = alacak,
                ["bakiye"] = bakiye,
                ["yer_tur"] = tur,
                ["yer_id"] = Json.Al(fis, "id")?.DeepClone()
            });
        }
        return satirlar;
    }

    /// <summary>The sales invoice types (as the account card opens them), the purchase ones left out.</summary>
    private static readonly HashSet<string> SatisFaturaTurleri = new() { "10", "11", "12", "13", "14", "16", "17", "18", "20" };

    /// <summary>The sale price fields of the stock card, in the order of the price update screen's rows (sale price, special prices 1-6).</summary>
    private static readonly (string kart, string ekran)[] SatisFiyatAlanlari =
    {
        ("a_sfiyat", "satis_fiyat"), ("a_ofiyat1", "ozel_fiyat1"), ("a_ofiyat2", "ozel_fiyat2"), ("a_ofiyat3", "ozel_fiyat3"),
        ("a_ofiyat4", "ozel_fiyat4"), ("a_ofiyat5", "ozel_fiyat5"), ("a_ofiyat6", "ozel_fiyat6")
    };

    /// <summary>
    /// fatura/alisfaturasifiyatguncelle (GET): the stock card's sale prices and purchase price as the
    /// price update screen shows them; the costs are the card's last cost, its barcodes those the card
    /// holds (barkod_list).
    /// </summary>
    private JObject StokFiyatlari(string stokId)
    {
        static double Sayi(JToken x) => double.TryParse(Json.Metin(x), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var n) ? n : 0;
        var stok = store.Kayitlar("stok").OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, "id"), stokId));
        if (stok == null)
            return null;
        var model = new JObject
        {
            ["stok_kod"] = Json.Al(stok, "kod")?.DeepClone(),
            ["stok_adi"] = Json.Al(stok, "adi")?.DeepClone(),
            ["kart_alis_fiyat"] = Sayi(Json.Al(stok, "a_afiyat")),
            ["ortalama_maliyet"] = Sayi(Json.Al(stok, "a_sonmaliyet")),
            ["barkod_list"] = Json.Al(stok, "barkod_list")?.DeepClone() ?? new JArray()
        };
        foreach (var (kart, ekran) in SatisFiyatAlanlari)
            model[ekran] = Sayi(Json.Al(stok, kart));
        return model;
    }

    /// <summary>fatura/alisfaturasifiyatguncelle (POST): writes the screen's sale prices onto the stock card it names by code.</summary>
    private Cevap StokFiyatlariYaz(ApiRequest r)
    {
        if (r.Govde is not JObject model || Json.Bos(Json.Metin(Json.Al(model, "stok_kod"))))
            return Cevap.Hata("kayitbulunamadi", false);
        var yazildi = store.Degistir("stok", l =>
        {
            var stok = l.OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, "kod"), Json.Metin(Json.Al(model, "stok_kod"))));
            if (stok == null)
                return false;
            foreach (var (kart, ekran) in SatisFiyatAlanlari)
                stok[kart] = Json.Al(model, ekran)?.DeepClone();
            if (Json.Al(model, "barkod_list") is JArray barkodlar && barkodlar.Count > 0)
                stok["barkod_list"] = barkodlar.DeepClone();
            return true;
        });
        return yazildi ? Cevap.Tamam(r, true) : Cevap.Hata("kayitbulunamadi", false);
    }

    /// <summary>The purchase invoice types (as the cash and bank movements and the invoice conversion open the purchase invoice).</summary>
    internal static readonly HashSet<string> AlisFaturaTurleri = new() { "17", "18", "19", "21", "22", "54", "71", "87", "88" };

    /// <summary>
    /// cari/satilanalinanlist: a row a stock of the account's stored invoices within the dates, its quantity
    /// and last date sold, bought and returned (sales returns 12, 13; purchase return 20; purchases AlisFaturaTurleri; the others sales).
    /// </summary>
    private JArray SatilanAlinan(string cariId, Func<JToken, bool> aralik)
    {
        var satirlar = new Dictionary<string, JObject>();
        foreach (var f in store.Kayitlar("fatura").OfType<JObject>().Where(f => Json.Esit(Json.Al(f, "a_cari_id"), cariId) && aralik(Json.Al(f, "a_tarih"))).OrderBy(f => Json.Tarih(Json.Al(f, "a_tarih"))))
        {
            var tur = Json.Metin(Json.Al(f, "a_tur")) ?? "";
            var alan = tur is "12" or "13" ? "satis_iade" : tur == "20" ? "alis_iade" : AlisFaturaTurleri.Contains(tur) ? "alis" : "satis";
            foreach (var d in (f["faturaDetay"] as JArray ?? new JArray()).OfType<JObject>())
            {
                var stokId = Json.Metin(Json.Al(d, "a_stok_id")) ?? "";
                if (!satirlar.TryGetValue(stokId, out var satir))
                    satirlar[stokId] = satir = new JObject { ["stok_adi"] = Json.Al(store.Kayitlar("stok").OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, "id"), stokId)), "adi")?.DeepClone() };
                satir[alan + "_miktar"] = Sayi(satir[alan + "_miktar"]) + (Sayi(Json.Al(d, "a_mik")) != 0 ? Sayi(Json.Al(d, "a_mik")) : Sayi(Json.Al(d, "a_sbrmmik")));
                satir[alan + "_tarihi"] = Json.Al(f, "a_tarih")?.DeepClone();
            }
        }
        return new JArray(satirlar.Values);
    }

    /// <summary>
    /// A purchase invoice as its list and mobile list show it: the sales list row (grand total from
    /// the lines), with the supplier's name (c_adi, and a_fcari when the invoice has none) and the type's name.
    /// </summary>
    private JObject AlisFaturaListeSatiri(JObject fatura)
    {
        var satir = FaturaListeSatiri(fatura);
        var cari = store.Kayitlar("cari").OfType<JObject>().FirstOrDefault(c => Json.Esit(Json.Al(c, "id"), Json.Metin(Json.Al(fatura, "a_cari_id"))));
        satir["c_adi"] = Json.Al(cari, "adi")?.DeepClone();
        if (Json.Bos(Json.Metin(Json.Al(satir, "a_fcari"))))
            satir["a_fcari"] = satir["c_adi"]?.DeepClone();
        satir["Belge_Tur"] = Json.Al(numaralar.MaxIdSatiri(Json.Metin(Json.Al(fatura, "a_tur")), null), "Adi")?.DeepClone();
        satir["a_kesin"] = Onayli(fatura);
        return satir;
    }

    /// <summary>An invoice (or a waybill) approved: a_kesin 1, or onaylı true (its screen's save and fatura/faturaonay write it).</summary>
    private static bool Onayli(JObject fatura) => Json.Metin(Json.Al(fatura, "a_kesin")) == "1" || Json.Al(fatura, "onaylı")?.Type == JTokenType.Boolean && (bool)fatura["onaylı"];

    /// <summary>An invoice's row (the sales list, fatura/faturabilgi, a waybill's irsaliye/irsaliyebilgi) with a_kesin 1 when it is approved, as its screen and list read it, and a_onay alike (the purchase invoice's approve button approves or takes back by it).</summary>
    private static JObject Kesin(JObject satir, JObject fatura)
    {
        satir["a_kesin"] = satir["a_onay"] = Onayli(fatura) ? 1 : 0;
        return satir;
    }

    /// <summary>
    /// A sales invoice (or a waybill) as its list shows it: the header, with a_tuttop the grand total of its lines
    /// (quantity x unit price less the line discount, plus VAT; types 10 and 12 are priced with VAT).
    /// </summary>
    private static JObject FaturaListeSatiri(JObject fatura)
    {
        double toplam = 0;
        foreach (var d in (fatura["faturaDetay"] as JArray ?? new JArray()).OfType<JObject>())
        {
            var (net, kdv) = SatirTutari(fatura, d);
            toplam += net + kdv;
        }
        var satir = (JObject)fatura.DeepClone();
        satir.Remove("faturaDetay");
        satir["a_tuttop"] = Math.Round(toplam, 2);
        return satir;
    }

    /// <summary>An invoice (or waybill) line's amount less its discount, without VAT, and its VAT (types 10 and 12 are priced with VAT).</summary>
    internal static (double net, double kdv) SatirTutari(JObject fatura, JObject d)
    {
        // A waybill line carries its quantity and price as s_miktar, s_fiyat (no VAT rate).
        var tutar = (Sayi(Json.Al(d, "a_sbrmmik")) != 0 ? Sayi(Json.Al(d, "a_sbrmmik")) * Sayi(Json.Al(d, "a_sbrmfiy")) : Sayi(Json.Al(d, "s_miktar")) * Sayi(Json.Al(d, "s_fiyat")))
            * (1 - Sayi(Json.Al(d, "a_isk")) / 100);
        var oran = Sayi(Json.Al(d, "a_kdv")) / 100;
        var net = Json.Metin(Json.Al(fatura, "a_tur")) is "10" or "12" ? tutar / (1 + oran) : tutar;
        return (net, net * oran);
    }

    /// <summary>
    /// The lines of a stored sales invoice under the names the invoice screen reads (the save sends
    /// them as a_stok_id, a_mik, a_brmfiy, ...), with the stock's code and name and the amounts: the
    /// line less its discount (sataratop), its VAT (tut_kdv) and both (tut_top), as the screen computes them.
    /// </summary>
    private JArray FaturaSatirlari(string id, string tur)
    {
        static double Sayi(JToken x) => double.TryParse(Json.Metin(x), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var n) ? n : 0;
        var stoklar = store.Kayitlar("stok").OfType<JObject>().ToList();
        var satirlar = new JArray();
        var fatura = Bul("fatura", id, tur);
        foreach (var d in (fatura?["faturaDetay"] as JArray ?? new JArray()).OfType<JObject>())
        {
            var stok = stoklar.FirstOrDefault(x => Json.Esit(Json.Al(x, "id"), Json.Metin(Json.Al(d, "a_stok_id"))));
            var (net, kdv) = SatirTutari(fatura, d);
            var mik = Sayi(Json.Al(d, "a_mik"));
            var carp = Sayi(Json.Al(d, "a_sbrmcrp"));
            var fiyat = Sayi(Json.Al(d, "a_sbrmfiy")) / (carp == 0 ? 1 : carp);
            var kur = Sayi(Json.Al(d, "a_dkur"));
            satirlar.Add(new JObject
            {
                ["a_id"] = Json.Al(d, "a_id")?.DeepClone() ?? (int.TryParse(id, out var belgeId) ? belgeId : 0), ["a_tur"] = int.TryParse(tur, out var t) ? t : 0, ["itur"] = int.TryParse(tur, out var t2) ? t2 : 0,
                ["sira"] = Json.Al(d, "a_sira")?.DeepClone(), ["sirano"] = Json.Al(d, "a_sirano")?.DeepClone(),
                ["sid"] = Json.Al(d, "a_stok_id")?.DeepClone(), ["skod"] = stok?["kod"], ["sadi"] = stok?["adi"], ["sbrm"] = stok?["a_birim"] ?? "",
                ["a_ambar_id"] = Json.Al(d, "a_ambar_id")?.DeepClone(), ["smik"] = mik, ["sfiyat"] = fiyat,
                ["sbrmfiy"] = Json.Al(d, "a_sbrmfiy")?.DeepClone(), ["sbrmmik"] = Json.Al(d, "a_sbrmmik")?.DeepClone(), ["sbrmcarp"] = carp == 0 ? 1 : carp,
                ["sabirim"] = Json.Al(d, "a_sbrm")?.DeepClone() ?? "", ["skdvo"] = Json.Al(d, "a_kdv")?.DeepClone(), ["sisko"] = Json.Al(d, "a_isk")?.DeepClone(),
                ["sack"] = Json.Al(d, "a_ack")?.DeepClone(), ["sdovtur"] = Json.Al(d, "a_did")?.DeepClone(), ["sdovkur"] = kur == 0 ? 1 : kur,
                ["sdovtut"] = mik * fiyat * (1 + Sayi(Json.Al(d, "a_kdv")) / 100) / (kur == 0 ? 1 : kur),
                ["sataratop"] = Math.Round(net, 2), ["tut_kdv"] = Math.Round(kdv, 2), ["tut_top"] = Math.Round(net + kdv, 2)
            });
        }
        return satirlar;
    }

    /// <summary>
    /// The units a stock is sold in: its card's main unit (multiplier 1, the card's prices), then the
    /// stored unit rows (table "stoklot") of that stock.
    /// </summary>
    private JArray StokBirimleri(string stokId)
    {
        var liste = new JArray();
        var stok = store.Kayitlar("stok").OfType<JObject>().FirstOrDefault(s => Json.Esit(Json.Al(s, "id"), stokId));
        if (stok == null)
            return liste;
        liste.Add(new JObject { ["a_1birim"] = Json.Al(stok, "a_birim"), ["a_1brmcar"] = "1", ["a_afiyat"] = Json.Al(stok, "a_afiyat") ?? 0, ["a_sfiyat"] = Json.Al(stok, "a_sfiyat") ?? 0 });
        foreach (var lot in store.Kayitlar("stoklot").OfType<JObject>().Where(l => Json.Esit(Json.Al(l, "a_stok_id") ?? Json.Al(l, "stok_id") ?? Json.Al(l, "a_sid"), stokId)))
            liste.Add(new JObject { ["a_1birim"] = Json.Al(lot, "a_1birim"), ["a_1brmcar"] = Json.Metin(Json.Al(lot, "a_1brmcar")) ?? "1", ["a_afiyat"] = Json.Al(lot, "a_afiyat") ?? 0, ["a_sfiyat"] = Json.Al(lot, "a_sfiyat") ?? 0 });
        return liste;
    }

    /// <summary>
    /// A quote (or an order) approved (a_kesin 1, as the quote screen and the order list read it) or its
    /// approval withdrawn, after the question is answered. Withdrawing keeps the approved version as the
    /// document's next revision (table "teklif_revizyon" / "siparis_revizyon": the document as it stood,
    /// its lines, rev_no, teklif_id / siparis_id, teklif_tur / siparis_tur and the note revack), so it can
    /// be changed and approved again.
    /// </summary>
    private Cevap TeklifOnay(ApiRequest r, bool iptal) => Onay(r, Teklifler, Revizyonlar, "teklif", iptal);

    private Cevap Onay(ApiRequest r, string tablo, string revizyonTablo, string on, bool iptal)
    {
        var id = r.Param("id");
        var tur = r.Param("tur");
        var belge = Bul(tablo, id, tur);
        if (belge == null)
            return Cevap.Hata("kayitbulunamadi", false);
        var no = Json.Metin(Json.Al(belge, "a_bno")) ?? id;
        var soru = iptal ? $"{no} numaralı belgenin onayı kaldırılacak. Devam edilsin mi?" : $"{no} numaralı belge onaylanacak. Devam edilsin mi?";
        if (!r.OnaylananSorular().Contains(soru))
            return Cevap.Soru(soru, false);
        if (iptal)
        {
            store.Degistir(revizyonTablo, l =>
            {
                var revNo = l.OfType<JObject>().Count(k => Json.Esit(Json.Al(k, on + "_id"), id) && Json.Esit(Json.Al(k, on + "_tur"), tur)) + 1;
                var rev = (JObject)belge.DeepClone();
                rev["rev_no"] = revNo;
                rev[on + "_id"] = belge["a_id"]?.DeepClone();
                rev[on + "_tur"] = belge["a_tur"]?.DeepClone();
                rev["revack"] = r.Param("revack");
                l.Add(rev);
                return revNo;
            });
        }
        store.Degistir(tablo, l =>
        {
            var k = l.OfType<JObject>().First(o => Json.Esit(Json.Al(o, "a_id"), id) && Json.Esit(Json.Al(o, "a_tur"), tur));
            k["a_kesin"] = iptal ? 0 : 1;
            // A record that keeps its approval under its own flag (a_onay, onay) has it set too.
            var alan = k.Properties().FirstOrDefault(p => (p.Name.StartsWith("a_onay", StringComparison.OrdinalIgnoreCase) || p.Name.StartsWith("onay", StringComparison.OrdinalIgnoreCase)) && !p.Name.Contains("iptal", StringComparison.OrdinalIgnoreCase))?.Name;
            if (alan != null)
                k[alan] = !iptal;
            return 0;
        });
        return Cevap.Tamam(r, true);
    }

    private JObject Revizyon(string id, string tur, string revNo, string tablo = Revizyonlar, string on = "teklif") =>
        store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, on + "_id"), id) && Json.Esit(Json.Al(k, on + "_tur"), tur) && Json.Esit(Json.Al(k, "rev_no"), revNo));

    /// <summary>
    /// A document made from an approved quote (teklifId, teklifTur): a received order (belgeTur 33,
    /// table "siparis", in the shape the order screen saves and reads: the header with the quote as its
    /// place a_yer TEKLIF, a_yerid, a_yertur, and its lines under "satirlar"), numbered after the stored
    /// orders, or a waybill or invoice of belgeTur (see Belge). The answer is the new document's id; 0
    /// (no document made) for another document type.
    /// </summary>
    private Cevap TeklifBelgeBag(ApiRequest r)
    {
        var teklif = Bul(Teklifler, r.Param("teklifId"), r.Param("teklifTur"));
        if (teklif == null)
            return Cevap.Hata("kayitbulunamadi", 0);
        if (!Json.Esit(Json.Al(teklif, "a_kesin"), "1"))
            return Cevap.Hata("onaylanmamisbelgedenbelgeolusturulamaz", 0);
        var belgeTur = r.Param("belgeTur") ?? "";
        if (IrsaliyeTurleri.Contains(belgeTur) || FaturaTurleri.Contains(belgeTur))
        {
            var kalemler = (teklif["detaylar"] as JArray ?? new JArray()).OfType<JObject>().Select(d => new Kalem(Json.Al(d, "sid"), Sayi(Json.Al(d, "sbrmmik")), Sayi(Json.Al(d, "sbrmcarp")),
                Sayi(Json.Al(d, "sbrmfiy")), Sayi(Json.Al(d, "skdvo")), Sayi(Json.Al(d, "sisko")), (int)Sayi(Json.Al(d, "sdovtur")), Sayi(Json.Al(d, "sdovkur")), Json.Al(d, "sabirim") ?? Json.Al(d, "sbrm") ?? Json.Al(d, "d_birim"), Json.Al(d, "sack")));
            return Cevap.Tamam(r, Kaydet(IrsaliyeTurleri.Contains(belgeTur) ? Irsaliyeler : "fatura", Belge(teklif, "TEKLIF", belgeTur, null, DateTime.Now, null, kalemler)));
        }
        if (belgeTur != "33")
            return Cevap.Tamam(r, 0);
        var siparis = new JObject { ["a_id"] = 0, ["a_tur"] = 33, ["a_kesin"] = 0, ["a_bno"] = numaralar.NumaratorNo("33", "P", true), ["a_tarih"] = DateTime.Now };
        foreach (var alan in new[] { "a_ack", "a_ambar_id", "a_cari_id", "a_did", "a_dkur", "a_fadres1", "a_fadres2", "a_fcari", "a_femail", "a_filce", "a_fsehir", "a_ftel", "a_fvda", "a_fvno",
                     "a_fpkod", "a_giskonto", "a_ilgili", "a_is_ambsek", "a_is_naksek", "a_is_odesek", "a_is_sevsek", "a_personel", "a_proje", "a_sube_id", "a_tevtur", "ozelkod1", "ozelkod2", "ozelkod3", "ozelkod4" })
            if (teklif[alan] != null)
                siparis[alan] = teklif[alan].DeepClone();
        siparis["a_yer"] = "TEKLIF";
        siparis["a_yerid"] = Json.Metin(Json.Al(teklif, "a_id"));
        siparis["a_yertur"] = Json.Metin(Json.Al(teklif, "a_tur"));
        var satirlar = new JArray();
        foreach (var d in (teklif["detaylar"] as JArray ?? new JArray()).OfType<JObject>())
        {
            var carp = Sayi(Json.Al(d, "sbrmcarp"));
            satirlar.Add(new JObject
            {
                ["Sira"] = satirlar.Count + 1, ["Tur"] = 33, ["StokId"] = Json.Al(d, "sid")?.DeepClone(), ["SKod"] = Json.Al(d, "skod")?.DeepClone(), ["StokAdi"] = Json.Al(d, "sadi")?.DeepClone(),
                ["SatirBirim"] = (Json.Al(d, "sabirim") ?? Json.Al(d, "sbrm") ?? Json.Al(d, "d_birim"))?.DeepClone(), ["SatirBirimCarpan"] = carp == 0 ? 1 : carp,
                ["SatirBirimMiktar"] = Sayi(Json.Al(d, "sbrmmik")), ["SatirBirimFiyat"] = Sayi(Json.Al(d, "sbrmfiy")), ["Kdv"] = Sayi(Json.Al(d, "skdvo")), ["Isk"] = Sayi(Json.Al(d, "sisko")),
                ["DovTur"] = (int)Sayi(Json.Al(d, "sdovtur")), ["DovKur"] = Sayi(Json.Al(d, "sdovkur")), ["SatirAciklama"] = Json.Al(d, "sack")?.DeepClone(),
                ["Tutar"] = Sayi(Json.Al(d, "tut_top")) - Sayi(Json.Al(d, "tut_kdv")), ["TutKdv"] = Sayi(Json.Al(d, "tut_kdv")), ["TutIsk"] = Sayi(Json.Al(d, "tut_isk")), ["TutTop"] = Sayi(Json.Al(d, "tut_top"))
            });
        }
        siparis["satirlar"] = satirlar;
        return Cevap.Tamam(r, Kaydet(Siparisler, siparis));
    }

    /// <summary>A document line as the waybill and invoice are made from: stock, quantity in the line's unit, unit multiplier, unit price, VAT and discount rates, currency.</summary>
    private record Kalem(JToken Stok, double Mik, double Carp, double Fiyat, double Kdv, double Isk, int DovTur, double Kur, JToken Birim, JToken Ack);

    internal static double Sayi(JToken x) => double.TryParse(Json.Metin(x), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var n) ? n : 0;

    private static readonly HashSet<string> IrsaliyeTurleri = new() { "41", "96" };
    private static readonly HashSet<string> FaturaTurleri = new() { "10", "11", "12", "70", "75" };

    /// <summary>
    /// A waybill (belgeTur 41, 96; table "irsaliye") or an invoice (11, 75, 70; table "fatura") made
    /// from a stored order (siparisId, siparisTur), numbered fatIrsBNO (else the type's next number),
    /// dated fatIrsTarih, due fatIrsVadeTarih (see Belge). An invoice made from an order that has
    /// waybills is linked to them (table "fatura_irsaliye"). The answer is the new document's id.
    /// </summary>
    private Cevap SiparisBelgeBag(ApiRequest r)
    {
        var siparis = Bul(Siparisler, r.Param("siparisId"), r.Param("siparisTur"));
        if (siparis == null)
            return Cevap.Hata("kayitbulunamadi", 0);
        var tur = r.Param("belgeTur");
        if (!IrsaliyeTurleri.Contains(tur ?? "") && !FaturaTurleri.Contains(tur ?? ""))
            return Cevap.Hata("belgeturuseciniz", 0);
        // A waybill takes what is left of each line (see Kalanlar); an invoice the lines as ordered.
        var kalanlar = Kalanlar(siparis);
        var kalemler = (siparis["satirlar"] as JArray ?? new JArray()).OfType<JObject>().Select((d, i) => new Kalem(Json.Al(d, "StokId"), IrsaliyeTurleri.Contains(tur) ? kalanlar[i] : Sayi(Json.Al(d, "SatirBirimMiktar")), Sayi(Json.Al(d, "SatirBirimCarpan")),
            Sayi(Json.Al(d, "SatirBirimFiyat")), Sayi(Json.Al(d, "Kdv")), Sayi(Json.Al(d, "Isk")), (int)Sayi(Json.Al(d, "DovTur")), Sayi(Json.Al(d, "DovKur")), Json.Al(d, "SatirBirim"), Json.Al(d, "SatirAciklama"))).Where(k => k.Mik > 0).ToList();
        if (kalemler.Count == 0 && IrsaliyeTurleri.Contains(tur))
            return Cevap.Hata("siparistekalanmiktarbulunmamaktadir", 0);
        var bno = r.Param("fatIrsBNO");
        var belge = Belge(siparis, "SIPARIS", tur, bno, Json.Tarih(r.Param("fatIrsTarih")), Json.Tarih(r.Param("fatIrsVadeTarih")) ?? Json.Tarih(r.Param("fatIrsTarih")), kalemler);
        belge["a_sipno"] = Json.Al(siparis, "a_bno")?.DeepClone();
        // The waybills already made from the order are those the invoice takes.
        var irsaliyeler = IrsaliyeTurleri.Contains(tur) ? new List<JObject>() : SipariseBagli(Irsaliyeler, Json.Metin(Json.Al(siparis, "a_id")), Json.Metin(Json.Al(siparis, "a_tur"))).ToList();
        var id = Kaydet(IrsaliyeTurleri.Contains(tur) ? Irsaliyeler : "fatura", belge);
        if (irsaliyeler.Count > 0)
            store.Degistir(FaturaIrsaliye, l =>
            {
                foreach (var i in irsaliyeler)
                    l.Add(new JObject { ["fatura_id"] = id, ["fatura_tur"] = int.Parse(tur), ["evrak_id"] = Json.Al(i, "a_id")?.DeepClone(), ["evrak_tur"] = Json.Al(i, "a_tur")?.DeepClone() });
                return 0;
            });
        return Cevap.Tamam(r, id);
    }

    /// <summary>
    /// A waybill or invoice of type tur made from a stored document (kaynak, an order or a quote): its
    /// account, depot, branch and currency, the source as its place (a_yer, a_yerid, a_yertur), and the
    /// lines in the shape each screen saves them (the invoice's a_stok_id, a_sbrmmik, ...; the waybill's
    /// s_sid, s_miktar, s_fiyat with the line fields its screen reads), its total a_tuttop.
    /// </summary>
    private JObject Belge(JObject kaynak, string yer, string tur, string bno, DateTime? tarih, DateTime? vade, IEnumerable<Kalem> kalemler)
    {
        var irsaliye = IrsaliyeTurleri.Contains(tur);
        var belge = new JObject
        {
            ["a_id"] = 0, ["a_tur"] = int.Parse(tur), ["a_kesin"] = 0,
            ["a_bno"] = Json.Bos(bno) ? numaralar.NumaratorNo(tur, "P", true) : bno,
            ["a_tarih"] = tarih ?? DateTime.Now, ["a_vadetarihi"] = vade ?? tarih ?? DateTime.Now,
            ["a_yer"] = yer, ["a_yerid"] = Json.Metin(Json.Al(kaynak, "a_id")), ["a_yertur"] = Json.Metin(Json.Al(kaynak, "a_tur"))
        };
        foreach (var alan in new[] { "a_cari_id", "a_ambar_id", "a_sube_id", "a_did", "a_dkur", "a_fcari", "a_fadres1", "a_fadres2", "a_fvno", "a_fvda", "a_ack", "a_personel", "a_proje", "a_giskonto", "a_tevtur" })
            if (kaynak[alan] != null)
                belge[alan] = kaynak[alan].DeepClone();
        var satirlar = new JArray();
        double toplam = 0;
        foreach (var k in kalemler)
        {
            var sira = satirlar.Count + 1;
            var carp = k.Carp == 0 ? 1 : k.Carp;
            var kur = k.Kur == 0 ? 1 : k.Kur;
            toplam += k.Mik * k.Fiyat * (1 - k.Isk / 100) * (1 + k.Kdv / 100);
            satirlar.Add(irsaliye
                ? new JObject
                {
                    ["sira"] = sira, ["sirano"] = sira, ["a_tur"] = int.Parse(tur), ["s_tur"] = tur, ["s_sid"] = Json.Metin(k.Stok), ["s_miktar"] = (k.Mik * carp).ToString(System.Globalization.CultureInfo.InvariantCulture),
                    ["s_fiyat"] = k.Fiyat / carp, ["s_ack"] = k.Ack?.DeepClone(),
                    ["sid"] = k.Stok?.DeepClone(), ["sbrmmik"] = k.Mik, ["smik"] = k.Mik * carp, ["sbrmcarp"] = carp, ["sbrmfiy"] = k.Fiyat, ["sfiyat"] = k.Fiyat / carp,
                    ["skdvo"] = k.Kdv, ["sisko"] = k.Isk, ["sdovtur"] = k.DovTur, ["sdovkur"] = kur
                }
                : new JObject
                {
                    ["a_sira"] = sira, ["a_sirano"] = sira, ["a_stok_id"] = k.Stok?.DeepClone(), ["a_ambar_id"] = (int)Sayi(Json.Al(kaynak, "a_ambar_id")),
                    ["a_mik"] = k.Mik * carp, ["a_sbrmmik"] = k.Mik, ["a_sbrmcrp"] = carp, ["a_sbrmfiy"] = k.Fiyat, ["a_sbrm"] = k.Birim?.DeepClone(),
                    ["a_kdv"] = k.Kdv, ["a_isk"] = k.Isk, ["a_ack"] = k.Ack?.DeepClone(), ["a_did"] = k.DovTur, ["a_dkur"] = kur
                });
        }
        belge["a_tuttop"] = Math.Round(toplam, 2);
        belge["faturaDetay"] = satirlar;
        return belge;
    }

    /// <summary>The documents of a table made from the order (a_yer SIPARIS, a_yerid, a_yertur).</summary>
    private IEnumerable<JObject> SipariseBagli(string tablo, string id, string tur) =>
        store.Kayitlar(tablo).OfType<JObject>().Where(b => Json.Metin(Json.Al(b, "a_yer")) == "SIPARIS" && Json.Esit(Json.Al(b, "a_yerid"), id) && Json.Esit(Json.Al(b, "a_yertur"), tur));

    /// <summary>A sales waybill as its list shows it: a_tuttop the total of its lines with their VAT, as its screen reads them.</summary>
    private JObject IrsaliyeListeSatiri(JObject irsaliye)
    {
        var satir = FaturaListeSatiri(irsaliye);
        satir["a_tuttop"] = Math.Round(IrsaliyeSatirlari(Json.Metin(Json.Al(irsaliye, "a_id")), Json.Metin(Json.Al(irsaliye, "a_tur"))).OfType<JObject>()
            .Sum(d => Sayi(Json.Al(d, "sbrmmik")) * Sayi(Json.Al(d, "sbrmfiy")) * (1 + Sayi(Json.Al(d, "skdvo")) / 100)), 2);
        return satir;
    }

    /// <summary>
    /// The lines of a stored waybill under the names its screen reads (sid, sbrmmik, sbrmfiy, ...);
    /// a line saved by a waybill screen (its stock s_sid or sid, s_miktar, s_fiyat) is read from those,
    /// with the stock's code, name and unit and its VAT from the stock card (wholesale for 41, purchase
    /// for a purchase waybill).
    /// </summary>
    private JArray IrsaliyeSatirlari(string id, string tur)
    {
        var satirlar = new JArray();
        foreach (var d in (Bul(Irsaliyeler, id, tur)?["faturaDetay"] as JArray ?? new JArray()).OfType<JObject>())
        {
            var satir = (JObject)d.DeepClone();
            if (Json.Al(satir, "sbrmmik") == null && !Json.Bos(SatirStokId(satir)))
            {
                var stok = store.Kayitlar("stok").OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, "id"), SatirStokId(satir)));
                satir["sid"] = int.TryParse(SatirStokId(satir), out var sid) ? sid : null;
                satir["skod"] = stok?["kod"]?.DeepClone();
                satir["sadi"] = stok?["adi"]?.DeepClone();
                satir["sbrm"] = satir["sabirim"] = stok?["a_birim"]?.DeepClone() ?? "";
                satir["sbrmmik"] = satir["smik"] = Sayi(Json.Al(satir, "s_miktar"));
                satir["sbrmfiy"] = satir["sfiyat"] = Sayi(Json.Al(satir, "s_fiyat"));
                satir["sbrmcarp"] = 1;
                satir["skdvo"] = Sayi(Json.Al(stok, !IrsaliyeTurleri.Contains(tur) ? "a_alkdvor" : tur == "41" ? "a_tpsakdvor" : "a_sakdvor"));
            }
            satirlar.Add(satir);
        }
        return satirlar;
    }

    /// <summary>A saved waybill line's stock: the sales screen saves it as s_sid, the purchase screen as sid.</summary>
    private static string SatirStokId(JObject satir) => Json.Metin(Json.Bos(Json.Metin(Json.Al(satir, "sid"))) ? Json.Al(satir, "s_sid") : Json.Al(satir, "sid"));

    internal JObject Bul(string tablo, string id, string tur) =>
        store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, "a_id"), id) && (string.IsNullOrEmpty(tur) || Json.Esit(Json.Al(k, "a_tur"), tur)));

    /// <summary>Inserts the document (a_id 0 gets the next id of its table) or replaces the stored one.</summary>
    /// <summary>
    /// talep/teklifolustur: a quote of type teklif_tur (38 received, 39 given) made from the request
    /// id/tur for the account cari_id with the document number belge_no: the request's warehouse,
    /// branch, currency and total, its lines (as the request screen sends them) as the quote's lines,
    /// the next number of the quote type as its code; answers the new quote's id.
    /// </summary>
    private Cevap TeklifOlustur(ApiRequest r)
    {
        var talep = Bul("talep", r.Param("id"), r.Param("tur"));
        if (talep == null)
            return Cevap.Hata("kayitbulunamadi", 0);
        var tur = r.Param("teklif_tur");
        var teklif = new JObject
        {
            ["a_id"] = 0,
            ["a_tur"] = int.TryParse(tur, out var t) ? t : 38,
            ["a_kod"] = numaralar.NumaratorNo(tur, "P", true),
            ["a_bno"] = r.Param("belge_no") ?? "",
            ["a_tarih"] = DateTime.Today,
            ["a_cari_id"] = int.TryParse(r.Param("cari_id"), out var c) ? c : 0,
            ["kaynak_id"] = talep["a_id"]?.DeepClone(),
            ["kaynak_tur"] = talep["a_tur"]?.DeepClone()
        };
        foreach (var alan in new[] { "a_ambar_id", "a_sube_id", "a_did", "a_dkur", "a_tuttop", "a_kdvtop", "a_isktop" })
            if (Json.Al(talep, alan) is JToken deger)
                teklif[alan] = deger.DeepClone();
        teklif["detaylar"] = new JArray((talep["talepSatir"] as JArray ?? new JArray()).OfType<JObject>().Select(satir =>
        {
            var kopya = (JObject)satir.DeepClone();
            kopya["a_tur"] = teklif["a_tur"];
            kopya["a_stok_id"] = Json.Al(satir, "sid")?.DeepClone();
            return kopya;
        }));
        return Cevap.Tamam(r, Kaydet(Teklifler, teklif));
    }

    /// <summary>
    /// A purchase order's lines as its screen sends them (a_stok_id, a_miktar, a_fiyat in the line's
    /// unit a_fk_yekod) under the names the order screen and list read (StokId, SatirBirim, SatirBirimMiktar,
    /// SatirBirimFiyat, Mik, BrmFiy, Tutar, TutTop), with the stock's code and name and the unit's multiplier
    /// from the stock's units (StokBirimleri); no VAT rate comes with them. The production needs list sends
    /// a_stok_id, a_sbrmmik, a_sbrmfiy and its VAT rate a_kdv (siparisDetay lines) in the stock's unit.
    /// </summary>
    private JArray SiparisSatirlari(JArray gelen)
    {
        static double Sayi(JToken x) => double.TryParse(Json.Metin(x), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var n) ? n : 0;
        var stoklar = store.Kayitlar("stok").OfType<JObject>().ToList();
        var satirlar = new JArray();
        foreach (var d in (gelen ?? new JArray()).OfType<JObject>())
        {
            var stok = stoklar.FirstOrDefault(x => Json.Esit(Json.Al(x, "id"), Json.Metin(Json.Al(d, "a_stok_id"))));
            var miktar = Sayi(Json.Al(d, "a_miktar") ?? Json.Al(d, "a_sbrmmik"));
            var fiyat = Sayi(Json.Al(d, "a_fiyat") ?? Json.Al(d, "a_sbrmfiy"));
            var birim = Json.Metin(Json.Al(d, "a_fk_yekod")) ?? Json.Metin(stok?["a_birim"]);
            var carp = Sayi(StokBirimleri(Json.Metin(Json.Al(d, "a_stok_id"))).OfType<JObject>().FirstOrDefault(b => Json.Metin(b["a_1birim"]) == birim)?["a_1brmcar"]);
            carp = carp == 0 ? 1 : carp;
            satirlar.Add(new JObject
            {
                ["Id"] = Json.Al(d, "a_id")?.DeepClone(), ["Tur"] = Json.Al(d, "a_tur")?.DeepClone(), ["Sira"] = satirlar.Count + 1, ["Sirano"] = satirlar.Count + 1,
                ["StokId"] = Json.Al(d, "a_stok_id")?.DeepClone(), ["SKod"] = stok?["kod"]?.DeepClone(), ["StokAdi"] = stok?["adi"]?.DeepClone(),
                ["SatirBirim"] = birim, ["SatirBirimCarpan"] = carp, ["SatirBirimMiktar"] = miktar, ["SatirBirimFiyat"] = fiyat,
                ["Mik"] = miktar * carp, ["BrmFiy"] = fiyat / carp, ["Tutar"] = miktar * fiyat, ["TutTop"] = miktar * fiyat
            });
            // The line's VAT is the stock card's, as the order screen fills it (its lines are sent without it),
            // unless the line sends its own rate (a_kdv).
            var kdv = Sayi(Json.Al(d, "a_kdv") ?? Json.Al(stok, "a_sakdvor"));
            satirlar.Last()["Kdv"] = kdv;
            satirlar.Last()["TutKdv"] = miktar * fiyat * kdv / 100;
            satirlar.Last()["TutTop"] = miktar * fiyat + miktar * fiyat * kdv / 100;
        }
        return satirlar;
    }

    /// <summary>
    /// irsaliye/siparisbaglalist (GET): the lines of the account's (cari_id) orders dated up to tarih,
    /// of the stock (stok_id) unless baz_tur is 2 (account based); siparis_tur 1 those with something
    /// left (see Kalanlar), 2 the closed ones, 3 all.
    /// </summary>
    private JArray SiparisBaglaSatirlari(ApiRequest r)
    {
        var tarih = Json.Tarih(r.Param("tarih"));
        return new JArray(store.Kayitlar(Siparisler).OfType<JObject>().Where(s => Json.Esit(Json.Al(s, "a_cari_id"), r.Param("cari_id")))
            .Where(s => tarih == null || !(Json.Tarih(Json.Al(s, "a_tarih")) is DateTime t && t.Date > tarih.Value.Date))
            .SelectMany(SiparisKalanSatirlari)
            .Where(d => r.Param("baz_tur") == "2" || !(r.Param("stok_id") is string sid && sid != "0" && !Json.Esit(d["stok_id"], sid)))
            .Where(d => !(r.Param("siparis_tur") == "1" && Sayi(d["kalan"]) <= 0) && !(r.Param("siparis_tur") == "2" && Sayi(d["kalan"]) > 0)));
    }

    /// <summary>
    /// fatura/baglisiparislist (GET): the lines of the orders an invoice (fatid, fattur) carries, the
    /// order it was made from and those its waybills (fatura_irsaliye) were made from, whose stock is
    /// on the invoice's lines, with what is left of each.
    /// </summary>
    private JArray FaturaSiparisSatirlari(string id, string tur)
    {
        var fatura = Bul("fatura", id, tur);
        if (fatura == null)
            return new JArray();
        var belgeler = store.Kayitlar(FaturaIrsaliye).OfType<JObject>().Where(b => Json.Esit(Json.Al(b, "fatura_id"), id) && Json.Esit(Json.Al(b, "fatura_tur"), tur))
            .Select(b => Bul(Irsaliyeler, Json.Metin(Json.Al(b, "evrak_id")), Json.Metin(Json.Al(b, "evrak_tur")))).Where(i => i != null).Prepend(fatura);
        var stoklar = (fatura["faturaDetay"] as JArray ?? new JArray()).OfType<JObject>().Select(d => Json.Metin(Json.Al(d, "a_stok_id"))).ToHashSet();
        return new JArray(belgeler.Where(b => Json.Metin(Json.Al(b, "a_yer")) == "SIPARIS")
            .Select(b => Bul(Siparisler, Json.Metin(Json.Al(b, "a_yerid")), Json.Metin(Json.Al(b, "a_yertur")))).Where(s => s != null).DistinctBy(s => Json.Metin(Json.Al(s, "a_id")))
            .SelectMany(SiparisKalanSatirlari).Where(d => stoklar.Contains(Json.Metin(d["stok_id"])))
            .Select(d => { d["stok_kodu"] = d["stok_kod"]?.DeepClone(); d["cari_kodu"] = d["cari_kod"]?.DeepClone(); d["isk"] = d["iskonto"]?.DeepClone(); return d; }));
    }

    /// <summary>
    /// fatura/irsaliyebagla (GET): the account's (cariId) waybills of the invoice's (tur) side, purchase
    /// or sales, that no invoice takes yet: none linked to them (fatura_irsaliye) nor naming their number
    /// (a_irsaliye, the invoice's waybill numbers), with their total.
    /// </summary>
    private JArray AcikIrsaliyeler(string cariId, string tur)
    {
        var faturalar = store.Kayitlar("fatura").OfType<JObject>().Where(f => Json.Esit(Json.Al(f, "a_cari_id"), cariId)).ToList();
        var bagli = store.Kayitlar(FaturaIrsaliye).OfType<JObject>().Select(b => Json.Metin(Json.Al(b, "evrak_id")) + "/" + Json.Metin(Json.Al(b, "evrak_tur"))).ToHashSet();
        var numaralar = faturalar.SelectMany(f => (Json.Metin(Json.Al(f, "a_irsaliye")) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)).ToHashSet();
        return new JArray(store.Kayitlar(Irsaliyeler).OfType<JObject>()
            .Where(i => Json.Esit(Json.Al(i, "a_cari_id"), cariId) && IrsaliyeTurleri.Contains(Json.Metin(Json.Al(i, "a_tur")) ?? "") != AlisFaturaTurleri.Contains(tur ?? ""))
            .Where(i => !bagli.Contains(Json.Metin(Json.Al(i, "a_id")) + "/" + Json.Metin(Json.Al(i, "a_tur"))) && !numaralar.Contains(Json.Metin(Json.Al(i, "a_bno")) ?? ""))
            .Select(IrsaliyeBagSatiri));
    }

    /// <summary>A waybill as the invoice's waybill popups show it, its total the stored one (else that of its lines).</summary>
    private static JObject IrsaliyeBagSatiri(JObject i) => new()
    {
        ["evrak_id"] = Json.Al(i, "a_id")?.DeepClone(), ["evrak_tur"] = Json.Al(i, "a_tur")?.DeepClone(), ["tarih"] = Json.Al(i, "a_tarih")?.DeepClone(),
        ["kod"] = Json.Al(i, "a_kod")?.DeepClone(), ["belge_no"] = Json.Al(i, "a_bno")?.DeepClone(), ["tutar"] = Json.Al(i, "a_tuttop")?.DeepClone() ?? FaturaListeSatiri(i)["a_tuttop"]
    };

    /// <summary>An order's lines as stored, each with what is left of it (Kalan) and what of it was shipped in the base unit (Kapamik, the screen's Kalan being Mik - Kapamik).</summary>
    private JArray SiparisDetay(JObject siparis)
    {
        var satirlar = siparis?["satirlar"]?.DeepClone() as JArray ?? new JArray();
        var kalanlar = siparis == null ? new List<double>() : Kalanlar(siparis);
        foreach (var (d, i) in satirlar.OfType<JObject>().Select((d, i) => (d, i)))
        {
            d["Kalan"] = kalanlar[i];
            d["Kapamik"] = (Sayi(d["SatirBirimMiktar"]) - kalanlar[i]) * (Sayi(d["SatirBirimCarpan"]) == 0 ? 1 : Sayi(d["SatirBirimCarpan"]));
        }
        return satirlar;
    }

    /// <summary>An order's lines as the order-link popups show them, with what is ordered (miktar), shipped (kapanan) and left (kalan) of each.</summary>
    private IEnumerable<JObject> SiparisKalanSatirlari(JObject siparis)
    {
        var cari = store.Kayitlar("cari").OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, "id"), Json.Metin(Json.Al(siparis, "a_cari_id"))));
        var kalanlar = Kalanlar(siparis);
        return (siparis["satirlar"] as JArray ?? new JArray()).OfType<JObject>().Select((d, i) => new JObject
        {
            ["id"] = siparis["a_id"]?.DeepClone(), ["tur"] = siparis["a_tur"]?.DeepClone(), ["sira"] = d["Sira"]?.DeepClone(), ["sira_no"] = d["Sirano"]?.DeepClone(),
            ["tarih"] = siparis["a_tarih"]?.DeepClone(), ["belge_no"] = siparis["a_bno"]?.DeepClone(), ["stok_id"] = d["StokId"]?.DeepClone(), ["stok_kod"] = d["SKod"]?.DeepClone(), ["stok_adi"] = d["StokAdi"]?.DeepClone(),
            ["miktar"] = Sayi(d["SatirBirimMiktar"]), ["kapanan"] = Sayi(d["SatirBirimMiktar"]) - kalanlar[i], ["kalan"] = kalanlar[i], ["birim_fiyat"] = Sayi(d["SatirBirimFiyat"]),
            ["kdv"] = Sayi(d["Kdv"]), ["iskonto"] = Sayi(d["Isk"]), ["cari_kod"] = cari?["kod"]?.DeepClone(), ["cari_adi"] = cari?["adi"]?.DeepClone()
        });
    }

    /// <summary>
    /// What is left of each line of an order (in the line's unit): its quantity less what the stored
    /// waybills carrying the order took of the line's stock (IrsaliyeyleGiden); two lines of one stock are filled in turn.
    /// </summary>
    private List<double> Kalanlar(JObject siparis)
    {
        var giden = IrsaliyeyleGiden(siparis);
        return (siparis["satirlar"] as JArray ?? new JArray()).OfType<JObject>().Select(d =>
        {
            var stok = Json.Metin(Json.Al(d, "StokId")) ?? "";
            var carp = Sayi(Json.Al(d, "SatirBirimCarpan")) == 0 ? 1 : Sayi(Json.Al(d, "SatirBirimCarpan"));
            var alinan = Math.Min(giden.GetValueOrDefault(stok), Sayi(Json.Al(d, "SatirBirimMiktar")) * carp);
            giden[stok] = giden.GetValueOrDefault(stok) - alinan;
            return Sayi(Json.Al(d, "SatirBirimMiktar")) - alinan / carp;
        }).ToList();
    }

    /// <summary>
    /// What the stored waybills carrying an order took of each stock: the waybills made from the order
    /// (a_yer SIPARIS) and the lines naming it (s_sip_id).
    /// </summary>
    internal Dictionary<string, double> IrsaliyeyleGiden(JObject siparis)
    {
        var id = Json.Metin(Json.Al(siparis, "a_id"));
        var yapilanlar = SipariseBagli(Irsaliyeler, id, Json.Metin(Json.Al(siparis, "a_tur"))).Select(i => Json.Metin(Json.Al(i, "a_id"))).ToHashSet();
        var giden = new Dictionary<string, double>();
        foreach (var irsaliye in store.Kayitlar(Irsaliyeler).OfType<JObject>())
        {
            var siparistenYapildi = yapilanlar.Contains(Json.Metin(Json.Al(irsaliye, "a_id")));
            foreach (var d in (irsaliye["faturaDetay"] as JArray ?? new JArray()).OfType<JObject>().Where(d => siparistenYapildi || Json.Esit(Json.Al(d, "s_sip_id"), id)))
            {
                var stok = SatirStokId(d) ?? "";
                giden[stok] = giden.GetValueOrDefault(stok) + Sayi(Json.Al(d, "s_miktar"));
            }
        }
        return giden;
    }

    /// <summary>The quote type an order takes its lines from: a given (purchase) order from received quotes, a received (sales) order from given quotes.</summary>
    private static string TeklifTuru(string siparisTur) => siparisTur is "34" or "127" ? "38" : "39";

    /// <summary>
    /// teklif/teklifbagla (GET): the lines of the account's (cid) quotes of the type the order (tur)
    /// takes, with what is left of them (kapanan_miktar, the quantity already moved to orders).
    /// </summary>
    private JArray TeklifBaglaSatirlari(string siparisTur, string cid)
    {
        var satirlar = new JArray();
        foreach (var teklif in store.Kayitlar(Teklifler).OfType<JObject>().Where(t => Json.Esit(Json.Al(t, "a_tur"), TeklifTuru(siparisTur)) && Json.Esit(Json.Al(t, "a_cari_id"), cid)))
        {
            foreach (var d in TeklifSatirlari(teklif).OfType<JObject>())
            {
                static double Sayi(JToken x) => double.TryParse(Json.Metin(x), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var n) ? n : 0;
                var miktar = Sayi(d["smik"]);
                var kapanan = Sayi(d["kapanan_miktar"]);
                if (miktar - kapanan <= 0)
                    continue;
                var tutar = miktar * Sayi(d["sfiyat"]);
                var iskonto = tutar * Sayi(d["sisko"]) / 100;
                satirlar.Add(new JObject
                {
                    ["id"] = teklif["a_id"]?.DeepClone(), ["tur"] = teklif["a_tur"]?.DeepClone(), ["sira"] = d["sira"]?.DeepClone(), ["sira_no"] = d["sirano"]?.DeepClone(),
                    ["stok_id"] = d["sid"]?.DeepClone(), ["stok_kod"] = d["skod"]?.DeepClone(), ["stok_adi"] = d["sadi"]?.DeepClone(),
                    ["islem_birim_miktar"] = Sayi(d["sbrmmik"]), ["islem_birim"] = d["sabirim"]?.DeepClone(), ["islem_birim_fiyat"] = Sayi(d["sbrmfiy"]),
                    ["islem_birim_carpan"] = Sayi(d["sbrmcarp"]) == 0 ? 1 : Sayi(d["sbrmcarp"]), ["miktar"] = miktar, ["stok_birim"] = d["sbrm"]?.DeepClone(), ["birim_fiyat"] = Sayi(d["sfiyat"]),
                    ["kdv_orani"] = Sayi(d["skdvo"]), ["iskonto"] = Sayi(d["sisko"]), ["satir_tutari"] = tutar, ["iskonto_tutari"] = iskonto,
                    ["kdv_haric_tutar"] = tutar - iskonto, ["kdv_tutari"] = (tutar - iskonto) * Sayi(d["skdvo"]) / 100,
                    ["kapanan_miktar"] = kapanan, ["kalan_miktar"] = miktar - kapanan,
                    ["doviz_id"] = (int)Sayi(d["sdovtur"]), ["doviz_kur"] = Sayi(d["sdovkur"]) == 0 ? 1 : Sayi(d["sdovkur"]), ["satir_aciklama"] = d["sack"]?.DeepClone()
                });
            }
        }
        return satirlar;
    }

    /// <summary>
    /// teklif/teklifbagla (POST): the chosen quote lines become lines of the order
    /// (baglanacak_belge_id/tur, kept under "satirlar" as the order screen reads them), for what is
    /// left of each; the quote line keeps the quantity moved (kapanan_miktar).
    /// </summary>
    private Cevap TeklifBagla(ApiRequest r)
    {
        if (r.Govde is not JObject istek || istek["list"] is not JArray secilenler || secilenler.Count == 0)
            return Cevap.Hata("satirseciniz", false);
        static double Sayi(JToken x) => double.TryParse(Json.Metin(x), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var n) ? n : 0;
        var siparisId = Json.Metin(Json.Al(istek, "baglanacak_belge_id"));
        var siparisTur = Json.Metin(Json.Al(istek, "baglanacak_belge_tur"));
        var eklendi = store.Degistir(Siparisler, l =>
        {
            var siparis = l.OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, "a_id"), siparisId) && Json.Esit(Json.Al(k, "a_tur"), siparisTur));
            if (siparis == null)
                return false;
            var satirlar = siparis["satirlar"] as JArray ?? new JArray();
            foreach (var s in secilenler.OfType<JObject>())
            {
                var miktar = Sayi(s["kalan_miktar"]);
                var fiyat = Sayi(s["birim_fiyat"]);
                var tutar = miktar * fiyat * (1 - Sayi(s["iskonto"]) / 100);
                var kdv = tutar * Sayi(s["kdv_orani"]) / 100;
                satirlar.Add(new JObject
                {
                    ["Id"] = siparis["a_id"]?.DeepClone(), ["Tur"] = siparis["a_tur"]?.DeepClone(), ["Sira"] = satirlar.Count + 1, ["Sirano"] = satirlar.Count + 1,
                    ["StokId"] = s["stok_id"]?.DeepClone(), ["SKod"] = s["stok_kod"]?.DeepClone(), ["StokAdi"] = s["stok_adi"]?.DeepClone(),
                    ["SatirBirim"] = s["islem_birim"]?.DeepClone(), ["SatirBirimCarpan"] = s["islem_birim_carpan"]?.DeepClone(),
                    ["SatirBirimMiktar"] = miktar / (Sayi(s["islem_birim_carpan"]) == 0 ? 1 : Sayi(s["islem_birim_carpan"])), ["SatirBirimFiyat"] = s["islem_birim_fiyat"]?.DeepClone(),
                    ["Mik"] = miktar, ["BrmFiy"] = fiyat, ["Kdv"] = s["kdv_orani"]?.DeepClone(), ["Isk"] = s["iskonto"]?.DeepClone(),
                    ["Tutar"] = tutar, ["TutKdv"] = kdv, ["TutTop"] = tutar + kdv,
                    ["DovTur"] = s["doviz_id"]?.DeepClone(), ["DovKur"] = s["doviz_kur"]?.DeepClone(), ["SatirAciklama"] = s["satir_aciklama"]?.DeepClone(),
                    ["TeklifId"] = s["id"]?.DeepClone(), ["TeklifTur"] = s["tur"]?.DeepClone()
                });
            }
            siparis["satirlar"] = satirlar;
            return true;
        });
        if (!eklendi)
            return Cevap.Hata("kayitbulunamadi", false);
        store.Degistir(Teklifler, l =>
        {
            foreach (var s in secilenler.OfType<JObject>())
            {
                var teklif = l.OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, "a_id"), Json.Metin(s["id"])) && Json.Esit(Json.Al(k, "a_tur"), Json.Metin(s["tur"])));
                var satir = (teklif?["detaylar"] ?? teklif?["teklifDetay"]) is JArray dizi && Sayi(s["sira"]) >= 1 && Sayi(s["sira"]) <= dizi.Count ? dizi[(int)Sayi(s["sira"]) - 1] as JObject : null;
                if (satir != null)
                    satir["kapanan_miktar"] = Sayi(satir["kapanan_miktar"]) + Sayi(s["kalan_miktar"]);
            }
            return true;
        });
        return Cevap.Tamam(r, true);
    }

    /// <summary>
    /// A quote's lines as its screen reads them: those kept under "detaylar" as they are; a received
    /// quote saved by its own screen keeps them under "teklifDetay" as a_* values (a_stok_id,
    /// a_miktar, a_fiyat, a_kdv), given here under the screen's names with the stock's code, name and unit.
    /// </summary>
    private JArray TeklifSatirlari(JObject teklif)
    {
        if (teklif?["detaylar"] is JArray detaylar)
            return (JArray)detaylar.DeepClone();
        static double Sayi(JToken x) => double.TryParse(Json.Metin(x), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var n) ? n : 0;
        var stoklar = store.Kayitlar("stok").OfType<JObject>().ToList();
        var satirlar = new JArray();
        var sira = 0;
        foreach (var d in (teklif?["teklifDetay"] as JArray ?? new JArray()).OfType<JObject>())
        {
            var stok = stoklar.FirstOrDefault(x => Json.Esit(Json.Al(x, "id"), Json.Metin(Json.Al(d, "a_stok_id"))));
            var satir = (JObject)d.DeepClone();
            satir["sira"] = satir["sirano"] = ++sira;
            satir["sid"] = Json.Al(d, "a_stok_id")?.DeepClone();
            satir["skod"] = stok?["kod"]?.DeepClone() ?? Json.Al(d, "a_stok_kod")?.DeepClone();
            satir["sadi"] = stok?["adi"]?.DeepClone();
            satir["sbrm"] = satir["sabirim"] = stok?["a_birim"]?.DeepClone() ?? "";
            satir["sbrmcarp"] = 1;
            satir["smik"] = satir["sbrmmik"] = Sayi(Json.Al(d, "a_miktar"));
            satir["sfiyat"] = satir["sbrmfiy"] = Sayi(Json.Al(d, "a_fiyat"));
            satir["skdvo"] = Sayi(Json.Al(d, "a_kdv"));
            satir["sisko"] = Sayi(Json.Al(d, "a_isk1"));
            satirlar.Add(satir);
        }
        return satirlar;
    }

    private int Kaydet(string tablo, JObject belge)
    {
        if (belge == null)
            return 0;
        return store.Degistir(tablo, l =>
        {
            var id = int.TryParse(Json.Metin(Json.Al(belge, "a_id")), out var n) ? n : 0;
            var eski = id == 0 ? null : l.OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, "a_id"), id.ToString()));
            if (eski != null)
                eski.Replace(belge);
            else
            {
                belge["a_id"] = Kayitlar.YeniId(l, "a_id");
                l.Add(belge);
            }
            return (int)belge["a_id"];
        });
    }

    private static JObject Basligi(JObject belge)
    {
        var b = (JObject)belge.DeepClone();
        b.Remove("detaylar");
        return b;
    }

    private JObject SiparisSatiri(JObject belge)
    {
        var cari = store.Kayitlar("cari").OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, "id"), Json.Metin(Json.Al(belge, "a_cari_id"))));
        var satirlar = (belge["satirlar"] as JArray ?? new JArray()).OfType<JObject>();
        return new JObject
        {
            ["Id"] = Json.Al(belge, "a_id"),
            ["Tur"] = Json.Al(belge, "a_tur"),
            ["a_tur"] = Json.Al(belge, "a_tur"),
            ["Kod"] = Json.Al(belge, "a_kod"),
            ["BelgeNo"] = Json.Al(belge, "a_bno"),
            ["Tarih"] = Json.Al(belge, "a_tarih"),
            ["CariKodu"] = Json.Al(cari, "kod"),
            ["CariAdi"] = Json.Al(cari, "adi"),
            ["ToplamTutar"] = satirlar.Sum(x => (double?)Json.Al(x, "TutTop") ?? 0),
            ["KdvHaricTutar"] = satirlar.Sum(x => (double?)Json.Al(x, "Tutar") ?? 0),
            ["Kesin"] = Json.Esit(Json.Al(belge, "a_kesin"), "1")
        };
    }

    private JObject ListeSatiri(JObject belge)
    {
        var cari = store.Kayitlar("cari").OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, "id"), Json.Metin(Json.Al(belge, "a_cari_id"))));
        return new JObject
        {
            ["id"] = Json.Al(belge, "a_id"),
            ["tur"] = Json.Al(belge, "a_tur"),
            ["a_tur"] = Json.Al(belge, "a_tur"),
            ["kod"] = Json.Al(belge, "a_kod"),
            ["belge_no"] = Json.Al(belge, "a_bno"),
            ["tarih"] = Json.Al(belge, "a_tarih"),
            ["cari_kod"] = Json.Al(cari, "kod"),
            ["cari_adi"] = Json.Al(cari, "adi"),
            ["tutar_toplam"] = Json.Al(belge, "a_tuttop"),
            ["onay"] = Json.Esit(Json.Al(belge, "a_kesin"), "1"),
            ["aciklama"] = Json.Al(belge, "a_ack")
        };
    }

    /// <summary>
    /// fatura/faturacevir (GET): the stored invoices of type kaynak_tur of the account cari_id dated
    /// baslangic_tarih to bitis_tarih in the branches sube_list (0 is an invoice without a branch), as
    /// the conversion screen lists them, each with its lines (detay: quantity, unit price, discount,
    /// VAT and the amount less discount).
    /// </summary>
    private JArray CevrilecekFaturalar(ApiRequest r)
    {
        var bas = Json.Tarih(r.Param("baslangic_tarih"))?.Date ?? DateTime.MinValue;
        var bit = Json.Tarih(r.Param("bitis_tarih"))?.Date ?? DateTime.MaxValue;
        var subeler = r.Params("sube_list");
        var liste = new JArray();
        foreach (var f in store.Kayitlar("fatura").OfType<JObject>().Where(f => Json.Esit(Json.Al(f, "a_tur"), r.Param("kaynak_tur")) && Json.Esit(Json.Al(f, "a_cari_id"), r.Param("cari_id"))))
        {
            var tarih = Json.Tarih(Json.Al(f, "a_tarih"))?.Date;
            if (tarih < bas || tarih > bit || subeler.Count > 0 && !subeler.Contains(Json.Metin(Json.Al(f, "a_sube_id")) ?? "0"))
                continue;
            var id = Json.Metin(Json.Al(f, "a_id"));
            var detay = new JArray(FaturaSatirlari(id, Json.Metin(Json.Al(f, "a_tur"))).OfType<JObject>().Select(s =>
            {
                var tutar = Sayi(s["sbrmmik"]) * Sayi(s["sbrmfiy"]);
                var iskonto = tutar * Sayi(s["sisko"]) / 100;
                return new JObject
                {
                    ["stok_kod"] = s["skod"]?.DeepClone(), ["stok_adi"] = s["sadi"]?.DeepClone(), ["miktar"] = Sayi(s["sbrmmik"]), ["birim_fiyat"] = Sayi(s["sbrmfiy"]),
                    ["iskonto_tutar"] = iskonto, ["kdv_tutar"] = (tutar - iskonto) * Sayi(s["skdvo"]) / 100, ["otv_tutar"] = 0, ["tutar"] = tutar - iskonto
                };
            }));
            liste.Add(new JObject
            {
                ["id"] = id, ["tarih"] = Json.Al(f, "a_tarih")?.DeepClone(), ["islem_no"] = Json.Al(f, "a_kod")?.DeepClone(), ["belge_no"] = Json.Al(f, "a_bno")?.DeepClone(),
                ["aciklama"] = Json.Al(f, "a_ack")?.DeepClone(), ["tutar_toplam"] = FaturaListeSatiri(f)["a_tuttop"], ["detay"] = detay
            });
        }
        return liste;
    }

    /// <summary>
    /// fatura/faturacevir (POST): an invoice of type hedef_tur for cari_id made from the lines of the
    /// chosen stored invoices (id, of type kaynak_tur), numbered belge_no, dated belge_tarih, in the
    /// branch sube, described aciklama (see Belge); answers its id as belge_id.
    /// </summary>
    private Cevap FaturaCevir(ApiRequest r)
    {
        var kaynaklar = r.Params("id").Select(id => Bul("fatura", id, r.Param("kaynak_tur"))).Where(f => f != null).ToList();
        if (kaynaklar.Count == 0)
            return Cevap.Hata("kayitbulunamadi");
        var kalemler = kaynaklar.SelectMany(f => (f["faturaDetay"] as JArray ?? new JArray()).OfType<JObject>()).Select(d => new Kalem(Json.Al(d, "a_stok_id"), Sayi(Json.Al(d, "a_sbrmmik")), Sayi(Json.Al(d, "a_sbrmcrp")),
            Sayi(Json.Al(d, "a_sbrmfiy")), Sayi(Json.Al(d, "a_kdv")), Sayi(Json.Al(d, "a_isk")), (int)Sayi(Json.Al(d, "a_did")), Sayi(Json.Al(d, "a_dkur")), Json.Al(d, "a_sbrm"), Json.Al(d, "a_ack")));
        var tarih = Json.Tarih(r.Param("belge_tarih"));
        var belge = Belge(kaynaklar[0], "FATURA", r.Param("hedef_tur"), r.Param("belge_no"), tarih, tarih, kalemler);
        belge["a_cari_id"] = (int)Sayi(r.Param("cari_id"));
        belge["a_sube_id"] = (int)Sayi(r.Param("sube"));
        if (!Json.Bos(r.Param("aciklama")))
            belge["a_ack"] = r.Param("aciklama");
        return Cevap.Tamam(r, new JObject { ["belge_id"] = Kaydet("fatura", belge).ToString() });
    }
}
