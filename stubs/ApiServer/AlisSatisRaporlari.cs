// Stand-in for the ERP's backend API (not the real server): the sales and purchase reports (BI purchases, sales and orders; the graphic sales report, the order lists) computed from the stored invoices, orders and waybills.
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// The report routes of the sales and purchase screens, each summed from the stored documents:
/// invoices ("fatura", lines faturaDetay, amounts as Satis.SatirTutari), orders ("siparis", lines
/// satirlar) and the waybills and invoices carrying an order (its shipped quantity). Filters are
/// the request's dates (on a_tarih), year, branches (a_sube_id), accounts, stocks, staff and types;
/// a list holding the "all" choice -1 is no filter.
/// </summary>
public class AlisSatisRaporlari
{
    private static readonly HashSet<string> SatisTurleri = new() { "10", "11", "12", "13", "14", "16", "70", "75", "121", "123", "124" };
    private static readonly HashSet<string> IadeTurleri = new() { "12", "13" };
    private static readonly string[] Aylar = { "Ocak", "Şubat", "Mart", "Nisan", "Mayıs", "Haziran", "Temmuz", "Ağustos", "Eylül", "Ekim", "Kasım", "Aralık" };

    private readonly Store store;
    private readonly Numaralar numaralar;
    private readonly Satis satis;
    private readonly FinansRaporlari finansRaporlari;

    public AlisSatisRaporlari(Store store, Numaralar numaralar, Satis satis, FinansRaporlari finansRaporlari)
    {
        this.store = store;
        this.numaralar = numaralar;
        this.satis = satis;
        this.finansRaporlari = finansRaporlari;
    }

    private record Kalem(JObject Belge, JObject Satir, string StokId, double Miktar, double Brut, double Net, double Kdv, bool Iade);

    public Cevap Isle(ApiRequest r)
    {
        switch (r.Yol.ToLowerInvariant())
        {
            case "api/bi/aylaragorealimraporu":
                return Cevap.Tamam(r, Aylik(Kalemler(r, Satis.AlisFaturaTurleri, false), "yil", "KDVHaricNetTutar", "KDVTutari"));
            case "api/bi/tedarikcibazlialimraporu":
                return Cevap.Tamam(r, Grupla(Kalemler(r, Satis.AlisFaturaTurleri).Where(k => Icinde(r, "TedarikciList", k.Belge, "a_cari_id")), k => Json.Metin(Json.Al(k.Belge, "a_cari_id")), "Cari", CariAdi, "KDVHaricNetTutar", "KDVTutari"));
            case "api/bi/urunbazlialimraporu":
                return Cevap.Tamam(r, Grupla(Kalemler(r, Satis.AlisFaturaTurleri).Where(k => StokUyar(r, k, "Stoklar", "UrunGruplari")), k => k.StokId, "Stok", StokAdi, "KDVHaricNetTutar", "KDVTutari"));
            case "api/bi/aylaragoresatisraporu":
                return Cevap.Tamam(r, Aylik(Kalemler(r, SatisTurleri, false), "Yil", "KdvHaricNetTutar", "KdvTutari"));
            case "api/bi/isyeribazlisatisraporu":
                return Cevap.Tamam(r, Grupla(Kalemler(r, SatisTurleri), k => Json.Metin(Json.Al(k.Belge, "a_sube_id")), "Sube", SubeAdi, "KDVHaricNetTutar", "KDVTutari"));
            case "api/bi/musteribazlisatisraporu":
                return Cevap.Tamam(r, Grupla(Kalemler(r, SatisTurleri).Where(k => Icinde(r, "Musteriler", k.Belge, "a_cari_id")), k => Json.Metin(Json.Al(k.Belge, "a_cari_id")), "Cari", CariAdi, "KDVHaricNetTutar", "KDVTutari"));
            case "api/bi/personelbazlisatisraporu":
                return Cevap.Tamam(r, Grupla(Kalemler(r, SatisTurleri, true, "SubeIds").Where(k => !Json.Bos(Personel(k)) && (Idler(r, "PersonelIds") is not { } p || p.Contains(Personel(k)))), Personel, "Personel", PersonelAdi, "KDVHaricNetTutar", "KDVTutari"));
            case "api/bi/urunbazlisatisraporu":
                var markalar = Markalar(r);
                return Cevap.Tamam(r, Grupla(Kalemler(r, SatisTurleri).Where(k => StokUyar(r, k, "StokId", "UrunGrup") && Icinde(r, "CariId", k.Belge, "a_cari_id") && Icinde(r, "BelgeTurId", k.Belge, "a_tur")
                    && (markalar == null || markalar.Contains(Json.Metin(Json.Al(Stok(k.StokId), "a_marka")) ?? ""))), k => k.StokId, "Stok", StokAdi, "KDVHaricNetTutar", "KDVTutari"));
            case "api/bi/alissiparisleriraporu":
                return Cevap.Tamam(r, AlisSiparisleri(r));
            case "api/bi/aylaragoresiparisraporu":
                return Cevap.Tamam(r, Aylik(SiparisKalemleri(r, new HashSet<string> { r.Param("SiparisTur") ?? "" }, false), "Yil", "KDVHaricNetTutar", null));
            case "api/bi/satissiparisleriraporu":
                return Cevap.Tamam(r, SatisSiparisleri(r));
            case "rapor/fatura/faturagrafiksatisraporu":
                return Cevap.Tamam(r, GrafikSatis(r));
            case "rapor/siparis/listeleri":
            case "rapor/siparis/kapanandetayliliste":
                return Cevap.Tamam(r, new JObject { ["rapor"] = SiparisListesi(r, r.Yol.EndsWith("kapanandetayliliste", StringComparison.OrdinalIgnoreCase)) });
        }
        return null;
    }

    /// <summary>The ids a list parameter sends (repeated or comma separated); null when none, or when "all" (-1) is among them.</summary>
    private static HashSet<string> Idler(ApiRequest r, string ad)
    {
        var idler = r.Params(ad).SelectMany(v => (v ?? "").Split(',')).Select(v => v.Trim()).Where(v => v != "").ToHashSet();
        return idler.Count == 0 || idler.Contains("-1") ? null : idler;
    }

    private static bool Icinde(ApiRequest r, string ad, JObject belge, string alan) => Idler(r, ad) is not { } idler || idler.Contains(Json.Metin(Json.Al(belge, alan)) ?? "");

    /// <summary>The document is dated within the request's dates (or in its year when tarihle is false and Yil is sent) and of its branches.</summary>
    private static bool Uyar(ApiRequest r, JObject belge, bool tarihle, string subeParam)
    {
        var tarih = Json.Tarih(Json.Al(belge, "a_tarih"));
        if (!tarihle)
            return !int.TryParse(r.Param("Yil"), out var yil) || tarih?.Year == yil;
        var bas = Json.Tarih(r.Param("BaslangicTarihi", "baslangic_tarih"));
        var bit = Json.Tarih(r.Param("BitisTarihi", "bitis_tarih"));
        if (tarih != null && ((bas != null && tarih.Value.Date < bas.Value.Date) || (bit != null && tarih.Value.Date > bit.Value.Date)))
            return false;
        return Icinde(r, subeParam, belge, "a_sube_id");
    }

    /// <summary>The lines of the stored invoices of the types, within the request's dates and branches; a return's amounts count against.</summary>
    private List<Kalem> Kalemler(ApiRequest r, HashSet<string> turler, bool tarihle = true, string subeParam = "Subeler") =>
        store.Kayitlar("fatura").OfType<JObject>()
            .Where(f => turler.Contains(Json.Metin(Json.Al(f, "a_tur")) ?? "") && Uyar(r, f, tarihle, subeParam))
            .SelectMany(f => (f["faturaDetay"] as JArray ?? new JArray()).OfType<JObject>().Select(d =>
            {
                var (net, kdv) = Satis.SatirTutari(f, d);
                var miktar = Satis.Sayi(Json.Al(d, "a_mik")) != 0 ? Satis.Sayi(Json.Al(d, "a_mik")) : Satis.Sayi(Json.Al(d, "a_sbrmmik"));
                return new Kalem(f, d, Json.Metin(Json.Al(d, "a_stok_id")), miktar, net, net, kdv, IadeTurleri.Contains(Json.Metin(Json.Al(f, "a_tur"))));
            })).ToList();

    /// <summary>The lines of the stored orders of the types (33 sales, 34 purchase), within the request's dates and branches.</summary>
    private List<Kalem> SiparisKalemleri(ApiRequest r, HashSet<string> turler, bool tarihle = true) =>
        store.Kayitlar(Satis.Siparisler).OfType<JObject>()
            .Where(s => turler.Contains(Json.Metin(Json.Al(s, "a_tur")) ?? "") && Uyar(r, s, tarihle, "Subeler"))
            .SelectMany(s => (s["satirlar"] as JArray ?? new JArray()).OfType<JObject>().Select(d =>
            {
                var carp = Satis.Sayi(Json.Al(d, "SatirBirimCarpan"));
                var brut = Satis.Sayi(Json.Al(d, "SatirBirimMiktar")) * Satis.Sayi(Json.Al(d, "SatirBirimFiyat"));
                var net = brut * (1 - Satis.Sayi(Json.Al(d, "Isk")) / 100);
                return new Kalem(s, d, Json.Metin(Json.Al(d, "StokId")), Satis.Sayi(Json.Al(d, "SatirBirimMiktar")) * (carp == 0 ? 1 : carp), brut, net, net * Satis.Sayi(Json.Al(d, "Kdv")) / 100, false);
            })).ToList();

    private static JObject Toplamlar(IEnumerable<Kalem> kalemler, string netAdi, string kdvAdi)
    {
        double Isaretli(Kalem k, double x) => k.Iade ? -x : x;
        var l = kalemler.ToList();
        var satir = new JObject
        {
            ["Miktar"] = l.Where(k => !k.Iade).Sum(k => k.Miktar),
            ["IadeMiktar"] = l.Where(k => k.Iade).Sum(k => k.Miktar),
            ["NetMiktar"] = l.Sum(k => Isaretli(k, k.Miktar)),
            [netAdi] = Math.Round(l.Sum(k => Isaretli(k, k.Net)), 2),
            ["GenelTutar"] = Math.Round(l.Sum(k => Isaretli(k, k.Net + k.Kdv)), 2)
        };
        if (kdvAdi != null)
            satir[kdvAdi] = Math.Round(l.Sum(k => Isaretli(k, k.Kdv)), 2);
        return satir;
    }

    private static JArray Aylik(List<Kalem> kalemler, string yilAdi, string netAdi, string kdvAdi) =>
        new(kalemler.GroupBy(k => Json.Tarih(Json.Al(k.Belge, "a_tarih")) is DateTime t ? (Yil: t.Year, Ay: t.Month) : (Yil: 1, Ay: 1)).OrderBy(g => g.Key).Select(g =>
        {
            var satir = Toplamlar(g, netAdi, kdvAdi);
            satir["AyString"] = Aylar[g.Key.Ay - 1];
            satir[yilAdi] = g.Key.Yil;
            return satir;
        }));

    private static JArray Grupla(IEnumerable<Kalem> kalemler, Func<Kalem, string> anahtar, string adAlani, Func<string, string> ad, string netAdi, string kdvAdi) =>
        new(kalemler.GroupBy(k => anahtar(k) ?? "").Select(g =>
        {
            var satir = Toplamlar(g, netAdi, kdvAdi);
            satir[adAlani] = ad(g.Key);
            return satir;
        }).OrderByDescending(s => (double)s["GenelTutar"]));

    private JObject Kayit(string tablo, string id) => Json.Bos(id) ? null : store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, Json.IdAnahtari(x) ?? "id"), id));

    private JObject Stok(string id) => Kayit("stok", id);
    private string StokAdi(string id) => Json.Metin(Json.Al(Stok(id), "adi")) ?? "";
    private string CariAdi(string id) => Json.Metin(Json.Al(Kayit("cari", id), "adi")) ?? "";
    private string SubeAdi(string id) => Json.Metin(Json.Al(Kayit("sube", id), "adi")) ?? "";
    private string PersonelAdi(string id) => Json.Metin(Json.Al(Kayit("personel", id), "a_adi")) ?? "";

    /// <summary>The salesperson of a line: its own (a_perid), else the invoice's (a_personel).</summary>
    private static string Personel(Kalem k) => Json.Bos(Json.Metin(Json.Al(k.Satir, "a_perid"))) ? Json.Metin(Json.Al(k.Belge, "a_personel")) : Json.Metin(Json.Al(k.Satir, "a_perid"));

    /// <summary>The brands the brand filter sends by their place (0, 1, ...) among the stored brands with a name, as its drop-down numbers them.</summary>
    private HashSet<string> Markalar(ApiRequest r) => Idler(r, "Marka") is { } siralar
        ? store.Kayitlar("stok/marka").OfType<JObject>().Select(m => Json.Metin(Json.Al(m, "adi"))).Where(a => !string.IsNullOrEmpty(a)).Where((a, i) => siralar.Contains(i.ToString())).ToHashSet()
        : null;

    /// <summary>The line's stock is among the sent stocks and its card's group (a_grup1, a name) among the sent groups (ids of stoktur/stoktur).</summary>
    private bool StokUyar(ApiRequest r, Kalem k, string stokParam, string grupParam) =>
        (Idler(r, stokParam) is not { } stoklar || stoklar.Contains(k.StokId ?? ""))
        && (Idler(r, grupParam) is not { } gruplar || gruplar.Select(g => finansRaporlari.StokGrubu(1, g)).Contains(Json.Metin(Json.Al(Stok(k.StokId), "a_grup1")) ?? ""));

    /// <summary>
    /// How much of each line of an order was shipped: what the waybills carrying the order took (Satis.IrsaliyeyleGiden)
    /// and the lines of the invoices made from the order (a_yer SIPARIS) not over a waybill, taken by stock in the order's line order.
    /// </summary>
    private Dictionary<JObject, double> Sevkler(JObject siparis)
    {
        bool Bagli(JObject b) => Json.Metin(Json.Al(b, "a_yer")) == "SIPARIS" && Json.Esit(Json.Al(b, "a_yerid"), Json.Metin(Json.Al(siparis, "a_id"))) && Json.Esit(Json.Al(b, "a_yertur"), Json.Metin(Json.Al(siparis, "a_tur")));
        var irsaliyeli = store.Kayitlar(Satis.FaturaIrsaliye).OfType<JObject>().Select(b => (Json.Metin(Json.Al(b, "fatura_id")), Json.Metin(Json.Al(b, "fatura_tur")))).ToHashSet();
        var sevk = satis.IrsaliyeyleGiden(siparis);
        foreach (var d in store.Kayitlar("fatura").OfType<JObject>().Where(f => Bagli(f) && !irsaliyeli.Contains((Json.Metin(Json.Al(f, "a_id")), Json.Metin(Json.Al(f, "a_tur"))))).SelectMany(f => (f["faturaDetay"] as JArray ?? new JArray()).OfType<JObject>()))
            sevk[Json.Metin(Json.Al(d, "a_stok_id")) ?? ""] = sevk.GetValueOrDefault(Json.Metin(Json.Al(d, "a_stok_id")) ?? "") + Satis.Sayi(Json.Al(d, "a_mik"));
        var sonuc = new Dictionary<JObject, double>();
        foreach (var d in (siparis["satirlar"] as JArray ?? new JArray()).OfType<JObject>())
        {
            var stok = Json.Metin(Json.Al(d, "StokId")) ?? "";
            var carp = Satis.Sayi(Json.Al(d, "SatirBirimCarpan"));
            var miktar = Satis.Sayi(Json.Al(d, "SatirBirimMiktar")) * (carp == 0 ? 1 : carp);
            sonuc[d] = Math.Min(miktar, sevk.GetValueOrDefault(stok));
            sevk[stok] = sevk.GetValueOrDefault(stok) - sonuc[d];
        }
        return sonuc;
    }

    /// <summary>api/Bi/AlisSiparisleriRaporu: the purchase orders (34) by branch; OdemeMiktari is what was received of them, NetMiktar what is still awaited.</summary>
    private JArray AlisSiparisleri(ApiRequest r)
    {
        var kalemler = SiparisKalemleri(r, new HashSet<string> { "34" });
        var sevkler = kalemler.Select(k => k.Belge).Distinct().SelectMany(Sevkler).ToDictionary(x => x.Key, x => x.Value);
        return new JArray(kalemler.GroupBy(k => Json.Metin(Json.Al(k.Belge, "a_sube_id")) ?? "").Select(g =>
        {
            var alinan = g.Sum(k => sevkler.GetValueOrDefault(k.Satir));
            return new JObject
            {
                ["Sube"] = SubeAdi(g.Key), ["Miktar"] = g.Sum(k => k.Miktar), ["OdemeMiktari"] = alinan, ["NetMiktar"] = g.Sum(k => k.Miktar) - alinan,
                ["Tutar"] = Math.Round(g.Sum(k => k.Brut), 2), ["KdvHaricNetTutar"] = Math.Round(g.Sum(k => k.Net), 2), ["KdvTutari"] = Math.Round(g.Sum(k => k.Kdv), 2),
                ["GenelTutar"] = Math.Round(g.Sum(k => k.Net + k.Kdv), 2)
            };
        }));
    }

    /// <summary>api/Bi/SatisSiparisleriRaporu: one row a sales order (33), what was shipped of it and what waits; SiparisDurumu 0 those waiting, 1 those shipped in full.</summary>
    private JArray SatisSiparisleri(ApiRequest r)
    {
        var satirlar = new JArray();
        foreach (var g in SiparisKalemleri(r, new HashSet<string> { "33" }).GroupBy(k => k.Belge))
        {
            var sevkler = Sevkler(g.Key);
            var miktar = g.Sum(k => k.Miktar);
            var sevk = g.Sum(k => sevkler.GetValueOrDefault(k.Satir));
            var tutar = g.Sum(k => k.Net + k.Kdv);
            var sevkTutari = g.Sum(k => k.Miktar == 0 ? 0 : (k.Net + k.Kdv) * sevkler.GetValueOrDefault(k.Satir) / k.Miktar);
            if ((r.Param("SiparisDurumu") == "0" && miktar - sevk <= 0) || (r.Param("SiparisDurumu") == "1" && miktar - sevk > 0))
                continue;
            satirlar.Add(new JObject
            {
                ["BelgeId"] = Json.Al(g.Key, "a_id")?.DeepClone(), ["CariAdi"] = CariAdi(Json.Metin(Json.Al(g.Key, "a_cari_id"))),
                ["SiparisTarihi"] = Json.Al(g.Key, "a_tarih")?.DeepClone(), ["TerminTarihi"] = Json.Al(g.Key, "a_teslim")?.DeepClone(),
                ["SiparisMiktari"] = miktar, ["SevkedilenMiktar"] = sevk, ["BekleyenMiktar"] = miktar - sevk,
                ["SiparisTutari"] = Math.Round(tutar, 2), ["KdvTutari"] = Math.Round(g.Sum(k => k.Kdv), 2),
                ["SevkTutari"] = Math.Round(sevkTutari, 2), ["BekleyenTutar"] = Math.Round(tutar - sevkTutari, 2)
            });
        }
        return satirlar;
    }

    /// <summary>
    /// rapor/fatura/faturagrafiksatisraporu: the sales invoices of the dates, branches (islem_subesi), types
    /// (islem_turu) and currency (doviz_birimi, the currency id the invoice keeps in a_did; none is the local 0):
    /// AcikHesapSatislar those not closed in full by their closings ("faturakapat"),
    /// SatisOrtalamalarList each branch's count, sales, returns and average a type, from the lines of the stock types (stok_turu).
    /// </summary>
    private JObject GrafikSatis(ApiRequest r)
    {
        var turler = Idler(r, "islem_turu") ?? SatisTurleri;
        var stokTurleri = Idler(r, "stok_turu");
        var dovizli = int.TryParse(r.Param("doviz_birimi"), out var doviz);
        var kalemler = Kalemler(r, turler, true, "islem_subesi").Where(k => !dovizli || (int)Satis.Sayi(Json.Al(k.Belge, "a_did")) == doviz).ToList();
        var acik = new JArray();
        foreach (var g in kalemler.Where(k => !k.Iade).GroupBy(k => k.Belge))
        {
            var f = g.Key;
            var tutar = Math.Round(g.Sum(k => k.Net + k.Kdv), 2);
            var kapanan = store.Kayitlar(Satis.Kapamalar).OfType<JObject>().Where(k => Json.Esit(Json.Al(k, "fatura_id"), Json.Metin(Json.Al(f, "a_id"))) && Json.Esit(Json.Al(k, "fatura_tur"), Json.Metin(Json.Al(f, "a_tur")))).Sum(k => Satis.Sayi(Json.Al(k, "tutar")));
            if (tutar - kapanan <= 0)
                continue;
            var cari = Kayit("cari", Json.Metin(Json.Al(f, "a_cari_id")));
            acik.Add(new JObject
            {
                ["cari_kodu"] = Json.Al(cari, "kod")?.DeepClone(), ["cari_adi"] = Json.Al(cari, "adi")?.DeepClone() ?? Json.Al(f, "a_fcari")?.DeepClone(),
                ["islem_no"] = Json.Al(f, "a_kod")?.DeepClone(), ["belge_no"] = Json.Al(f, "a_bno")?.DeepClone(), ["tarih"] = Json.Al(f, "a_tarih")?.DeepClone(),
                ["depo_adi"] = Json.Al(Kayit("ambar", Json.Metin(Json.Al(f, "a_ambar_id"))), "adi")?.DeepClone(),
                ["fis_tutari"] = tutar, ["kapanan_tutar"] = kapanan, ["kalan_tutar"] = Math.Round(tutar - kapanan, 2)
            });
        }
        var ortalamalar = new JArray(kalemler.Where(k => stokTurleri == null || stokTurleri.Contains(Json.Metin(Json.Al(Stok(k.StokId), "a_tur")) ?? ""))
            .GroupBy(k => (sube: Json.Metin(Json.Al(k.Belge, "a_sube_id")) ?? "", tur: Json.Metin(Json.Al(k.Belge, "a_tur")))).Select(g =>
            {
                var adet = g.Where(k => !k.Iade).Select(k => k.Belge).Distinct().Count();
                var satis = Math.Round(g.Where(k => !k.Iade).Sum(k => k.Net + k.Kdv), 2);
                return new JObject
                {
                    ["sube_adi"] = SubeAdi(g.Key.sube), ["fis_adi"] = Json.Al(numaralar.MaxIdSatiri(g.Key.tur, null), "Adi")?.DeepClone() ?? g.Key.tur,
                    ["adet"] = adet, ["satis_tutari"] = satis, ["iade_tutari"] = Math.Round(g.Where(k => k.Iade).Sum(k => k.Net + k.Kdv), 2),
                    ["poset_ortalama"] = adet == 0 ? 0 : Math.Round(satis / adet, 2)
                };
            }));
        return new JObject { ["AcikHesapSatislar"] = acik, ["SatisOrtalamalarList"] = ortalamalar };
    }

    /// <summary>
    /// rapor/siparis/listeleri: one row a line of the orders of the report type (rapor_tur 1 received, 2 given),
    /// dates, branches (islem_subesi), warehouses (depo_listesi), account and stock code ranges, all (siparis_durum 1),
    /// closed (2) or open (3); kapanandetayliliste (rapor_tur 3 received, 4 given): the closed lines.
    /// </summary>
    private JArray SiparisListesi(ApiRequest r, bool kapananDetayli)
    {
        var tur = r.Param("rapor_tur") is "2" or "4" ? "34" : "33";
        bool Aralikta(string kod, string bas, string bit) => (Json.Bos(bas) || string.CompareOrdinal(kod ?? "", bas) >= 0) && (Json.Bos(bit) || string.CompareOrdinal(kod ?? "", bit) <= 0);
        var satirlar = new JArray();
        foreach (var g in SiparisKalemleri(r, new HashSet<string> { tur }).Where(k => Icinde(r, "islem_subesi", k.Belge, "a_sube_id") && Icinde(r, "depo_listesi", k.Belge, "a_ambar_id")).GroupBy(k => k.Belge))
        {
            var cari = Kayit("cari", Json.Metin(Json.Al(g.Key, "a_cari_id")));
            if (!Aralikta(Json.Metin(Json.Al(cari, "kod")), r.Param("cari_baslangic_kod"), r.Param("cari_bitis_kod")))
                continue;
            var sevkler = Sevkler(g.Key);
            foreach (var k in g)
            {
                var stok = Stok(k.StokId);
                var kapanan = sevkler.GetValueOrDefault(k.Satir);
                if (!Aralikta(Json.Metin(Json.Al(stok, "kod")), r.Param("stok_baslangic_kod"), r.Param("stok_bitis_kod"))
                    || (kapananDetayli || r.Param("siparis_durum") == "2" ? k.Miktar - kapanan > 0 : r.Param("siparis_durum") == "3" && k.Miktar - kapanan <= 0))
                    continue;
                satirlar.Add(new JObject
                {
                    ["islem_no"] = Json.Al(g.Key, "a_kod")?.DeepClone(), ["belge_no"] = Json.Al(g.Key, "a_bno")?.DeepClone(), ["tarih"] = Json.Al(g.Key, "a_tarih")?.DeepClone(),
                    ["cari_kodu"] = Json.Al(cari, "kod")?.DeepClone(), ["cari_adi"] = Json.Al(cari, "adi")?.DeepClone(),
                    ["sube_adi"] = SubeAdi(Json.Metin(Json.Al(g.Key, "a_sube_id"))), ["depo_adi"] = Json.Al(Kayit("ambar", Json.Metin(Json.Al(g.Key, "a_ambar_id"))), "adi")?.DeepClone(),
                    ["stok_kodu"] = Json.Al(stok, "kod")?.DeepClone(), ["stok_adi"] = Json.Al(stok, "adi")?.DeepClone(), ["birim"] = Json.Al(k.Satir, "SatirBirim")?.DeepClone(),
                    ["miktar"] = k.Miktar, ["kapanan_miktar"] = kapanan, ["kalan_miktar"] = k.Miktar - kapanan,
                    ["fiyat"] = Satis.Sayi(Json.Al(k.Satir, "SatirBirimFiyat")), ["tutar"] = Math.Round(k.Net + k.Kdv, 2)
                });
            }
        }
        return satirlar;
    }
}
