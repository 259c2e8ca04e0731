// Stand-in for the ERP's backend API (not the real server): numbering calls, each counting from the stored records.
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// Table "numarator" (the record numbering templates): one row a numbering (tur = the type number
/// the client sends as tur/id, firma_peryot "F" firm-wide or "P" period, adi, kod = prefix,
/// genislik = digits, tablo = the store table(s) whose records carry the numbers, alan = their key(s),
/// tur_alan = the key holding the type when one table holds several).
/// The next number is the highest number found in those records plus one, kept in the width and
/// prefix of the highest; with no record yet it is the prefix and 1 in the row's width (default 6).
/// Table "maxid" lists the document types (Id, Adi, Tur, FP, Kod, evrak_kesin, evrak_ara); its
/// Deger (the next number) is worked out the same way. "tablo_adlari" maps database table names (GetMaxSayi, kodUret)
/// to store tables.
/// </summary>
public class Numaralar
{
    public const string Numarator = "numarator";
    public const string MaxId = "maxid";
    public const string TabloAdlari = "tablo_adlari";

    private static readonly string[] NumaraAlanlari = { "a_kod", "kod", "a_bno", "a_belge_no", "belge_no", "islem_no", "a_islem_no", "a_no", "no", "uretim_no", "fiyat_liste_kodu", "a_evrak_no", "evrak_no" };
    private static readonly string[] TurAlanlari = { "a_tur", "tur", "a_fattur", "belge_tur" };

    private readonly Store store;
    private readonly Kayitlar kayitlar;

    public Numaralar(Store store, Kayitlar kayitlar)
    {
        this.store = store;
        this.kayitlar = kayitlar;
    }

    public Cevap Isle(ApiRequest r, string c, string a)
    {
        switch (c, a)
        {
            case ("fatura", "kod"):
                return Cevap.Tamam(r, Sonraki("fatura", new[] { "a_kod", "kod" }, r.Param("tur"), null, null, "F", 6));
            case ("fatura", "belgeno"):
                return Cevap.Tamam(r, Sonraki("fatura", new[] { "a_bno", "a_belge_no", "belge_no" }, r.Param("tur"), "a_sube_id", r.Param("sube"), "", 6));
            case ("bymgenel", "getmaxsayi"):
                return Cevap.Tamam(r, MaxSayi(r.Param("tabloAd"), r.Param("tabloAlan")));
            case ("bymgenel", "koduret"):
                {
                    var kod = r.Param("kod") ?? "";
                    var tablo = TabloAdi(r.Param("tabloAd"));
                    var alan = r.Param("tabloAlan") ?? "kod";
                    var alanlar = alan.Equals("a_id", StringComparison.OrdinalIgnoreCase) ? new[] { "kod", "a_kod" } : new[] { alan, "kod" };
                    return Cevap.Tamam(r, Sonraki(tablo, alanlar, null, null, null, kod, 6));
                }
            case ("bymgenel", "zmxfkod"):
                return Cevap.Tamam(r, NumaratorNo(r.Param("id"), "F", r.Param("addZero") != "False"));
            case ("bymgenel", "zmxpkod"):
                return Cevap.Tamam(r, NumaratorNo(r.Param("id"), "P", r.Param("addZero") != "False"));
            case ("numarator", "numara"):
                {
                    // The template the number comes from goes back as its id (the documents send it as numarator_id).
                    var fp = string.IsNullOrEmpty(r.Param("fp")) ? "P" : r.Param("fp");
                    var sablon = store.Kayitlar(Numarator).OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, "tur") ?? Json.Al(x, "Id"), r.Param("tur"))
                        && string.Equals(Json.Metin(Json.Al(x, "firma_peryot") ?? Json.Al(x, "FP")) ?? "P", fp, StringComparison.OrdinalIgnoreCase));
                    return Cevap.Tamam(r, new JObject { ["numara"] = NumaratorNo(r.Param("tur"), fp, true), ["id"] = Json.Al(sablon, "id")?.DeepClone(), ["tur"] = r.Param("tur"), ["fp"] = r.Param("fp") });
                }
            case ("maxid", ""):
                {
                    if (r.Verb != "GET") return null;
                    var tur = r.Param("id", "tur");
                    return Cevap.Tamam(r, MaxIdSatiri(tur, r.Param("fp")));
                }
            case ("maxid", "getlistbytur"):
                {
                    var degerler = r.Parametreler.Where(p => !Kayitlar.FiltreDisi.Contains(p.Key)).SelectMany(p => p.Value).ToHashSet(StringComparer.OrdinalIgnoreCase);
                    var liste = store.Kayitlar(MaxId).OfType<JObject>().Where(x => degerler.Count == 0 || degerler.Contains(Json.Metin(Json.Al(x, "Tur")) ?? ""))
                        .Select(x => MaxIdSatiri(Json.Metin(x["Id"]), Json.Metin(x["FP"])));
                    return Cevap.Tamam(r, new JArray(liste));
                }
            case ("maxid", "alllist"):
                return Cevap.Tamam(r, new JArray(store.Kayitlar(MaxId).OfType<JObject>().Select(x => MaxIdSatiri(Json.Metin(x["Id"]), Json.Metin(x["FP"])))));
            case ("maxid", "getir"):
                {
                    // kod=max: the highest stored invoice id (of the year); else the next document
                    // number of the invoices with that code (d_kod) in the branch.
                    var fatura = store.Kayitlar("fatura").OfType<JObject>().ToList();
                    if (string.Equals(r.Param("kod"), "max", StringComparison.OrdinalIgnoreCase))
                    {
                        var yil = r.Param("year");
                        var enBuyuk = fatura.Where(o => string.IsNullOrEmpty(yil) || o.Properties().Where(p => Kayitlar.TarihAnahtari(p.Name)).Select(p => Json.Tarih(p.Value)).FirstOrDefault(d => d != null)?.Year.ToString() == yil)
                            .Select(o => int.TryParse(Json.Metin(Json.Al(o, Json.IdAnahtari(o) ?? "a_id")), out var n) ? n : 0).DefaultIfEmpty(0).Max();
                        return Cevap.Tamam(r, enBuyuk);
                    }
                    var dKod = r.Param("d_kod");
                    var sube = r.Param("subeId");
                    var secili = fatura.Where(o => (string.IsNullOrEmpty(dKod) || Json.Esit(Json.Al(o, "a_kod"), dKod)) && (Json.Bos(sube) || Json.Al(o, "a_sube_id") == null || Json.Esit(Json.Al(o, "a_sube_id"), sube)));
                    var degerler = secili.Select(o => Json.Metin(Json.Al(o, "a_bno") ?? Json.Al(o, "a_belge_no"))).Where(x => !string.IsNullOrEmpty(x));
                    return Cevap.Tamam(r, SonrakiKod(degerler, "", 6));
                }
            case ("ceksenet", "bordromaxid"):
                return Cevap.Tamam(r, NumaratorNo(r.Param("tur", "id"), "P", true));
        }
        // The callers take the answer as the new record's number (lastno as the new work order's
        // number, firma/lastkod as the new company's code), so it is the next one, not the last.
        if (a == "lastno" || a == "lastkod")
        {
            var tablo = c;
            var sonraki = Sonraki(tablo, NumaraAlanlari, r.Param("tur"), null, null, "", 6);
            if (r.Rota.Sekil == "number")
                return Cevap.Tamam(r, int.TryParse(Regex.Match(sonraki, @"\d+$").Value, out var n) ? n : 1);
            return Cevap.Tamam(r, sonraki);
        }
        return null;
    }

    /// <summary>The next number of a table's records (as lastno answers it).</summary>
    public string SonrakiNo(string tablo) => Sonraki(tablo, NumaraAlanlari, null, null, null, "", 6);

    public JObject MaxIdSatiri(string tur, string fp)
    {
        var satir = store.Kayitlar(MaxId).OfType<JObject>().FirstOrDefault(x => Json.Esit(x["Id"], tur) && (string.IsNullOrEmpty(fp) || x["FP"] == null || string.Equals(Json.Metin(x["FP"]), fp, StringComparison.OrdinalIgnoreCase)))
            ?? new JObject { ["Id"] = int.TryParse(tur, out var n) ? n : 0, ["Adi"] = "", ["Tur"] = "", ["FP"] = fp ?? "P", ["Kod"] = "" };
        // The date up to which the type's documents are final: none unless the row stores one (the saves read it).
        satir["evrak_kesin"] ??= new JObject { ["tarih"] = null };
        // A document type that stores its Deger (an invoice type's sign on the account, as the invoice
        // closing reads it) keeps it; the others get their next number.
        if (satir["Deger"] != null && satir["Deger"].Type != JTokenType.Null)
            return satir;
        var no = NumaratorNo(tur, Json.Metin(satir["FP"]) ?? fp ?? "P", true);
        satir["Deger"] = int.TryParse(Regex.Match(no, @"\d+$").Value, out var n2) ? n2 : 1;
        return satir;
    }

    /// <summary>The next number of a numbering type (Id, FP) from the numarator row's table, else from any stored record of that type.</summary>
    public string NumaratorNo(string tur, string fp, bool sifirEkle)
    {
        fp = string.IsNullOrEmpty(fp) ? "P" : fp.ToUpperInvariant();
        var tanim = store.Kayitlar(Numarator).OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, "tur") ?? Json.Al(x, "Id"), tur)
            && string.Equals(Json.Metin(Json.Al(x, "firma_peryot") ?? Json.Al(x, "FP")) ?? "P", fp, StringComparison.OrdinalIgnoreCase));
        var onek = Json.Metin(Json.Al(tanim, "kod") ?? Json.Al(tanim, "onek") ?? Json.Al(tanim, "on_ek")) ?? "";
        var genislik = int.TryParse(Json.Metin(Json.Al(tanim, "genislik") ?? Json.Al(tanim, "uzunluk")), out var g) ? g : 6;
        if (!sifirEkle) genislik = 1;
        var tablo = Json.Metin(tanim?["tablo"]);
        var alan = Json.Metin(tanim?["alan"]);
        var turAlan = Json.Metin(tanim?["tur_alan"]);
        // A numbering several tables share (tablo "stok,fiyatlistesi", alan "kod,fiyat_liste_kodu") counts the numbers of each.
        if (!string.IsNullOrEmpty(tablo))
            return SonrakiKod(tablo.Split(',').SelectMany(t => Degerler(t, string.IsNullOrEmpty(alan) ? NumaraAlanlari : alan.Split(','), string.IsNullOrEmpty(turAlan) ? null : tur, turAlan, null, !string.IsNullOrEmpty(turAlan))), onek, genislik);
        // No definition: the records of every table that carry this type.
        var degerler = new List<string>();
        foreach (var dosya in Directory.GetFiles(store.Klasor, "*.json"))
        {
            var t = Path.GetFileNameWithoutExtension(dosya);
            if (t is Auth.Oturumlar or Auth.GirisLoglari or Sunucu.IstekLoglari or Sunucu.Ceviriler or Numarator or MaxId)
                continue;
            foreach (var o in store.Kayitlar(t).OfType<JObject>())
            {
                var turDeger = TurAlanlari.Select(x => Json.Al(o, x)).FirstOrDefault(x => x != null);
                if (turDeger == null || !Json.Esit(turDeger, tur))
                    continue;
                var no = NumaraAlanlari.Select(x => Json.Metin(Json.Al(o, x))).FirstOrDefault(x => !string.IsNullOrEmpty(x));
                if (no != null) degerler.Add(no);
            }
        }
        return SonrakiKod(degerler, onek, genislik);
    }

    private string TabloAdi(string ad)
    {
        if (string.IsNullOrEmpty(ad)) return "";
        var eslesme = store.Kayitlar(TabloAdlari).OfType<JObject>().FirstOrDefault(x => string.Equals(Json.Metin(x["ad"]), ad, StringComparison.OrdinalIgnoreCase));
        return Json.Metin(eslesme?["tablo"]) ?? ad.ToLowerInvariant();
    }

    private string MaxSayi(string tabloAd, string alan)
    {
        var tablo = TabloAdi(tabloAd);
        var l = store.Kayitlar(tablo);
        var eslesme = store.Kayitlar(TabloAdlari).OfType<JObject>().FirstOrDefault(x => string.Equals(Json.Metin(x["ad"]), tabloAd, StringComparison.OrdinalIgnoreCase));
        var anahtar = Kayitlar.Anahtar(l, Json.Metin(eslesme?["alanlar"]?[alan ?? ""]) ?? alan ?? "id")
            ?? ((alan ?? "").EndsWith("id", StringComparison.OrdinalIgnoreCase) ? Json.IdAnahtari(l) : null);
        if (anahtar == null)
            return "1";
        var enBuyuk = l.OfType<JObject>().Select(o => long.TryParse(Regex.Match(Json.Metin(Json.Al(o, anahtar)) ?? "", @"\d+$").Value, out var n) ? n : 0).DefaultIfEmpty(0).Max();
        return (enBuyuk + 1).ToString();
    }

    private string Sonraki(string tablo, string[] alanlar, string tur, string filtreAlan, string filtreDeger, string onek, int genislik, bool turAlaniVerildi = false)
        => SonrakiKod(Degerler(tablo, alanlar, tur, filtreAlan, filtreDeger, turAlaniVerildi), onek, genislik);

    /// <summary>The numbers a table's records carry under the first of the keys they have (of the type, of the filter's value).</summary>
    private List<string> Degerler(string tablo, string[] alanlar, string tur, string filtreAlan, string filtreDeger, bool turAlaniVerildi)
    {
        var l = store.Kayitlar(tablo);
        var anahtar = alanlar.Select(x => Kayitlar.Anahtar(l, x)).FirstOrDefault(x => x != null);
        IEnumerable<JObject> kayit = l.OfType<JObject>();
        if (!string.IsNullOrEmpty(tur))
        {
            var turAnahtar = turAlaniVerildi ? filtreAlan : TurAlanlari.Select(x => Kayitlar.Anahtar(l, x)).FirstOrDefault(x => x != null);
            if (turAnahtar != null)
                kayit = kayit.Where(o => Json.Esit(Json.Al(o, turAnahtar), tur));
        }
        if (!turAlaniVerildi && !string.IsNullOrEmpty(filtreAlan) && !Json.Bos(filtreDeger) && Kayitlar.Anahtar(l, filtreAlan) is string fa)
            kayit = kayit.Where(o => Json.Esit(Json.Al(o, fa), filtreDeger));
        return anahtar == null ? new List<string>() : kayit.Select(o => Json.Metin(Json.Al(o, anahtar))).Where(x => !string.IsNullOrEmpty(x)).ToList();
    }

    /// <summary>"FAT000041" after "FAT000040"; "9" after "8"; prefix + 1 padded when there is none.</summary>
    public static string SonrakiKod(IEnumerable<string> degerler, string onek, int genislik)
    {
        string enIyi = null;
        long enBuyuk = -1;
        foreach (var d in degerler)
        {
            var m = Regex.Match(d, @"^(.*?)(\d+)$");
            if (!m.Success || !long.TryParse(m.Groups[2].Value, out var n))
                continue;
            if (!string.IsNullOrEmpty(onek) && !m.Groups[1].Value.Equals(onek, StringComparison.OrdinalIgnoreCase))
                continue;
            if (n > enBuyuk)
            {
                enBuyuk = n;
                enIyi = d;
            }
        }
        if (enIyi == null)
            return (onek ?? "") + 1.ToString().PadLeft(Math.Max(1, genislik), '0');
        var mm = Regex.Match(enIyi, @"^(.*?)(\d+)$");
        return mm.Groups[1].Value + (enBuyuk + 1).ToString().PadLeft(mm.Groups[2].Value.Length, '0');
    }
}
