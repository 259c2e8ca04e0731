// Stand-in for the ERP's backend API (not the real server): cash boxes' balances and movements, summed from the stored cash vouchers.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// The cash vouchers ("kasa/kasaislem": kasa_id, tur, mebla, tarih, ref_id) move money in and out
/// of the cash boxes ("kasa"): a collection slip (tur 29) brings mebla in, a payment slip (30) takes
/// it out, a transfer slip (72) takes it out of kasa_id and brings it into the box ref_id.
/// - POST/PUT kasa/kasaislem: a voucher needs a cash box and an amount above zero;
/// - kasa/pagerlist and kasa?id=K: the boxes with their balance (bakiye, bakiye_tur B when more came in than went out,
///   A otherwise) counted from their opening balance and vouchers; boxes and vouchers are those of the signed-in company
///   (firma, set when one is added) and those stored without a company;
/// - yedekleme/kasa, yedekleme/kasaislem: copies of boxes or vouchers into other companies;
/// - kasa/kasaislem/pagerlist: the vouchers with their in/out amounts, the box's code and name, the counterparty and
///   the module they were entered in (yer, KASA unless stored);
/// - kasa/KasaHareket?id=K: the movements of box K between baslangicTarihi and bitisTarihi with a running balance
///   from its opening balance;
/// - rapor/kasa/*: the cash reports made from the same movements (see Rapor).
/// </summary>
public class KasaHareketleri
{
    private const string Fisler = "kasa/kasaislem";

    private static readonly Dictionary<int, string> TurAdlari = new()
    {
        [29] = "Kasa Tahsilat Fişi", [30] = "Kasa Tediye Fişi", [72] = "Kasa Virman Fişi"
    };

    private readonly Store store;
    private readonly Kayitlar kayitlar;

    public KasaHareketleri(Store store, Kayitlar kayitlar)
    {
        this.store = store;
        this.kayitlar = kayitlar;
    }

    /// <summary>The answer for a cash route, or null for the routes the generic rules serve.</summary>
    public Cevap Isle(ApiRequest r, string c, string a)
    {
        // A new box or voucher belongs to the signed-in company; the generic insert stores it.
        if (c == "kasa" && a is "" or "kasaislem" && r.Verb == "POST" && r.Govde is JObject yeni)
            yeni["firma"] ??= r.FirmaId;
        if (c == "kasa" && a == "kasaislem" && r.Verb is "POST" or "PUT")
            return FisDenetle(r);
        if (c == "yedekleme" && a is "kasa" or "kasaislem")
            return Kopyala(r, a == "kasa" ? "kasa" : Fisler);
        if (c == "kasa" && a == "pagerlist")
            return kayitlar.Sayfali(r, Kasalar(r), null);
        if (c == "kasa/kasaislem" && a == "pagerlist")
            return kayitlar.Sayfali(r, FisSatirlari(r), null);
        if (c == "rapor/kasa")
            return Rapor(r, a);
        if (c == "kasa" && a == "kasahareket")
            return Cevap.Tamam(r, Hareketler(r));
        if (c == "kasa" && a == "" && r.Verb == "GET" && !Json.Bos(r.Param("id")))
        {
            var kasa = store.Kayitlar("kasa").OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, "id"), r.Param("id")));
            return kasa == null ? null : Cevap.Tamam(r, Bakiyeli(kasa, FisleriOku(r).ToList()));
        }
        return null;
    }

    /// <summary>
    /// Each posted entry copies the box (or the voucher of type resource_tur) resource_id under a new
    /// id into the company target_company, whose box list then shows it.
    /// </summary>
    private Cevap Kopyala(ApiRequest r, string tablo)
    {
        var istekler = (r.Govde as JArray ?? new JArray()).OfType<JObject>().ToList();
        var kopyalanan = store.Degistir(tablo, l =>
        {
            var n = 0;
            foreach (var istek in istekler)
            {
                var kaynak = l.OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, "id"), Json.Metin(istek["resource_id"]))
                    && (tablo == "kasa" || Json.Esit(Json.Al(k, "tur"), Json.Metin(istek["resource_tur"]))));
                if (kaynak == null)
                    continue;
                var kopya = (JObject)kaynak.DeepClone();
                kopya["id"] = Kayitlar.YeniId(l, "id");
                kopya["firma"] = istek["target_company"];
                l.Add(kopya);
                n++;
            }
            return n;
        });
        return kopyalanan > 0 ? Cevap.Tamam(r, true) : Cevap.Hata("kayitbulunamadi", false);
    }

    private static Cevap FisDenetle(ApiRequest r)
    {
        foreach (var fis in (r.Govde is JArray l ? l.OfType<JObject>() : new[] { r.Govde as JObject }).Where(f => f != null))
        {
            if (Json.Bos(Json.Metin(Json.Al(fis, "kasa_id"))))
                return Cevap.Hata("kasaseciniz", false);
            if (Sayi(Json.Al(fis, "mebla")) <= 0)
                return Cevap.Hata("tutarsifirdanbuyukolmali", false);
        }
        return null;
    }

    /// <summary>What a voucher moves in (+) or out (-) of the given box.</summary>
    private static double Etki(JObject fis, string kasaId)
    {
        var tutar = Sayi(Json.Al(fis, "mebla"));
        var tur = (int)Sayi(Json.Al(fis, "tur"));
        var kendisi = Json.Esit(Json.Al(fis, "kasa_id"), kasaId);
        if (tur == 72)
            return kendisi ? -tutar : Json.Esit(Json.Al(fis, "ref_id"), kasaId) ? tutar : 0;
        if (!kendisi)
            return 0;
        return tur == 30 ? -tutar : tutar;
    }

    private IEnumerable<JObject> FisleriOku(ApiRequest r) => Firmanin(store.Kayitlar(Fisler), r);

    /// <summary>The records of the signed-in company and those stored without a company.</summary>
    private static IEnumerable<JObject> Firmanin(JArray kayitlar, ApiRequest r) =>
        kayitlar.OfType<JObject>().Where(k => Json.Bos(Json.Metin(k["firma"])) || Json.Esit(k["firma"], r.FirmaId?.ToString()));

    private JArray Kasalar(ApiRequest r)
    {
        var fisler = FisleriOku(r).ToList();
        var subeler = store.Kayitlar("sube").OfType<JObject>().ToList();
        var satirlar = new JArray();
        foreach (var kasa in Firmanin(store.Kayitlar("kasa"), r))
        {
            var satir = Bakiyeli(kasa, fisler);
            satir["sube"] = subeler.FirstOrDefault(s => Json.Esit(Json.Al(s, "id"), Json.Metin(Json.Al(kasa, "sube_id"))))?["adi"];
            satirlar.Add(satir);
        }
        return satirlar;
    }

    /// <summary>
    /// A box with its totals: the opening balance (devir_borc, devir_alacak) and the vouchers' in
    /// and out amounts (borclu_bakiye, alacak_bakiye), the balance and its side.
    /// </summary>
    private static JObject Bakiyeli(JObject kasa, List<JObject> fisler)
    {
        var satir = (JObject)kasa.DeepClone();
        var id = Json.Metin(Json.Al(kasa, "id"));
        var giris = Sayi(Json.Al(kasa, "devir_borc")) + fisler.Select(f => Etki(f, id)).Where(x => x > 0).Sum();
        var cikis = Sayi(Json.Al(kasa, "devir_alacak")) - fisler.Select(f => Etki(f, id)).Where(x => x < 0).Sum();
        var net = giris - cikis;
        satir["borclu_bakiye"] = giris;
        satir["alacak_bakiye"] = cikis;
        satir["bakiye"] = Math.Abs(net);
        satir["bakiye_tur"] = net > 0 ? "B" : net < 0 ? "A" : "";
        return satir;
    }

    private JArray FisSatirlari(ApiRequest r)
    {
        var kasalar = store.Kayitlar("kasa").OfType<JObject>().ToList();
        var cariler = store.Kayitlar("cari").OfType<JObject>().ToList();
        JObject Bul(List<JObject> l, JToken id) => l.FirstOrDefault(k => Json.Esit(Json.Al(k, "id"), Json.Metin(id)));
        var satirlar = new JArray();
        foreach (var fis in FisleriOku(r))
        {
            var satir = (JObject)fis.DeepClone();
            var tur = (int)Sayi(Json.Al(fis, "tur"));
            var tutar = Sayi(Json.Al(fis, "mebla"));
            var kasa = Bul(kasalar, Json.Al(fis, "kasa_id"));
            satir["kasa_kodu"] = kasa?["kod"];
            satir["kasa_adi"] = kasa?["adi"];
            satir["islem_turu"] = TurAdlari.GetValueOrDefault(tur, tur.ToString(CultureInfo.InvariantCulture));
            satir["giris_tutar"] = tur == 29 ? tutar : 0;
            satir["cikis_tutar"] = tur is 30 or 72 ? tutar : 0;
            var karsi = tur == 72 ? Bul(kasalar, Json.Al(fis, "ref_id")) : Bul(cariler, Json.Al(fis, "ref_id"));
            satir["kod"] = karsi?["kod"];
            satir["adi"] = karsi?["adi"];
            // Vouchers entered in the cash module are "KASA" ones; the list opens and deletes only those.
            satir["yer"] = Json.Al(fis, "yer")?.DeepClone() ?? "KASA";
            satirlar.Add(satir);
        }
        return satirlar;
    }

    private JArray Hareketler(ApiRequest r) =>
        HareketSatirlari(r, r.Param("id", "kasa_id"), Json.Tarih(r.Param("baslangicTarihi", "baslangic_tarih")), Json.Tarih(r.Param("bitisTarihi", "bitis_tarih")));

    /// <summary>The movements of a box between two dates, the running balance counted from its opening balance.</summary>
    private JArray HareketSatirlari(ApiRequest r, string id, DateTime? bas, DateTime? bit)
    {
        var kasa = store.Kayitlar("kasa").OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, "id"), id));
        var fisler = FisleriOku(r).Where(f => Etki(f, id) != 0)
            .OrderBy(f => Json.Tarih(Json.Al(f, "tarih")) ?? DateTime.MinValue).ThenBy(f => Sayi(Json.Al(f, "id"))).ToList();
        double bakiye = Sayi(Json.Al(kasa, "devir_borc")) - Sayi(Json.Al(kasa, "devir_alacak"));
        var satirlar = new JArray();
        foreach (var fis in fisler)
        {
            var etki = Etki(fis, id);
            bakiye += etki;
            var tarih = Json.Tarih(Json.Al(fis, "tarih"));
            if (tarih != null && ((bas != null && tarih.Value.Date < bas.Value.Date) || (bit != null && tarih.Value.Date > bit.Value.Date)))
                continue;
            var tur = (int)Sayi(Json.Al(fis, "tur"));
            satirlar.Add(new JObject
            {
                ["ref_id"] = Json.Al(fis, "id")?.DeepClone(),
                ["tarih"] = Json.Al(fis, "tarih")?.DeepClone(),
                ["belge_no"] = Json.Al(fis, "belge_no")?.DeepClone(),
                ["aciklama"] = Json.Al(fis, "aciklama")?.DeepClone(),
                ["tur"] = tur,
                ["tur_adi"] = TurAdlari.GetValueOrDefault(tur, ""),
                ["islem_turu"] = TurAdlari.GetValueOrDefault(tur, ""),
                ["kasa_kodu"] = kasa?["kod"],
                ["kasa_adi"] = kasa?["adi"],
                ["borc"] = etki > 0 ? etki : 0,
                ["alacak"] = etki < 0 ? -etki : 0,
                ["tutar"] = Math.Abs(etki),
                ["bakiye"] = bakiye
            });
        }
        return satirlar;
    }

    /// <summary>
    /// rapor/kasa/*: the statement of a box (ekstre,
    /// ekstrerapor, rapor: KasaId, BasTarih, BitTarih), the daily statement and the totals of the
    /// asked boxes of the asked branches (ekstregunlukrapor, kasatoplamlarirapor: Kasalar, Subeler, Baslangic_Tarihi, Bitis_Tarihi),
    /// the receipt of a voucher (makbuz: id).
    /// </summary>
    public Cevap Rapor(ApiRequest r, string a)
    {
        var bas = Json.Tarih(r.Param("BasTarih", "Baslangic_Tarihi", "baslangic_tarih"));
        var bit = Json.Tarih(r.Param("BitTarih", "Bitis_Tarihi", "bitis_tarih"));
        JObject Ekstre(string kasaId)
        {
            var kasa = store.Kayitlar("kasa").OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, "id"), kasaId));
            var satirlar = HareketSatirlari(r, kasaId, bas, bit);
            return new JObject
            {
                ["KasaId"] = kasa?["id"], ["kasa_kodu"] = kasa?["kod"], ["kasa_adi"] = kasa?["adi"],
                ["BasTarih"] = bas, ["BitTarih"] = bit, ["Hareketler"] = satirlar,
                ["ToplamBorc"] = satirlar.Sum(s => Sayi(s["borc"])), ["ToplamAlacak"] = satirlar.Sum(s => Sayi(s["alacak"])),
                ["Bakiye"] = satirlar.LastOrDefault()?["bakiye"] ?? Sayi(Json.Al(kasa, "devir_borc")) - Sayi(Json.Al(kasa, "devir_alacak"))
            };
        }
        switch (a)
        {
            case "ekstre":
            case "ekstrerapor":
            case "rapor":
                return Cevap.Tamam(r, Ekstre(r.Param("KasaId", "kasa_id", "id")));
            case "ekstregunlukrapor":
            case "kasatoplamlarirapor":
                {
                    var istenen = r.Params("Kasalar").SelectMany(x => x.Split(',')).Where(x => !Json.Bos(x)).ToHashSet();
                    var subeler = r.Params("Subeler").SelectMany(x => x.Split(',')).Where(x => !Json.Bos(x)).ToHashSet();
                    var kasalar = store.Kayitlar("kasa").OfType<JObject>()
                        .Where(k => istenen.Count == 0 || istenen.Contains(Json.Metin(Json.Al(k, "id"))))
                        .Where(k => subeler.Count == 0 || subeler.Contains(Json.Metin(Json.Al(k, "sube_id"))))
                        .Select(k => Ekstre(Json.Metin(Json.Al(k, "id"))));
                    return Cevap.Tamam(r, new JObject { ["Baslangic_Tarihi"] = bas, ["Bitis_Tarihi"] = bit, ["Kasalar"] = new JArray(kasalar) });
                }
            case "makbuz":
                {
                    var fis = FisSatirlari(r).OfType<JObject>().FirstOrDefault(f => Json.Esit(Json.Al(f, "id"), r.Param("id", "fisId")));
                    return fis == null ? Cevap.Hata("kayitbulunamadi") : Cevap.Tamam(r, fis);
                }
        }
        return null;
    }

    private static double Sayi(JToken t) =>
        double.TryParse(Json.Metin(t), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0;
}
