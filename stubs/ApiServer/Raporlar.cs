// Stand-in for the ERP's backend API (not the real server): reports answered from the rows stored under their route.
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// A report's rows live in the data folder under its route (api/Bi/UrunBazliSatisRaporu ->
/// api_bi_urunbazlisatisraporu.json, rapor/kasa/ekstre -> rapor_kasa_ekstre.json). A JSON array is
/// filtered by the request (dates, ids and other values the rows carry; see Kayitlar.Filtrele); a
/// JSON object is answered with each of its arrays filtered the same way. A report that wants one
/// object and has rows gets the first row left. No file: an empty answer.
/// </summary>
public class Raporlar
{
    private static readonly HashSet<string> RaporTabloEylemleri = new(StringComparer.OrdinalIgnoreCase) { "", "list", "default", "defaultget", "info" };

    private readonly Store store;
    private readonly Kayitlar kayitlar;

    public Raporlar(Store store, Kayitlar kayitlar)
    {
        this.store = store;
        this.kayitlar = kayitlar;
    }

    public static bool RaporMu(string c, string a)
    {
        if (c.StartsWith("rapor/"))
            return true;
        if (c == "rapor")
            return !RaporTabloEylemleri.Contains(a);
        return a.Contains("rapor") || a.EndsWith("ekstre") || a.EndsWith("ekstresi");
    }

    public Cevap Isle(ApiRequest r, string yol)
    {
        var tablo = yol.Trim('/');
        var veri = store.Oku(tablo);
        var sekil = r.Rota?.Sekil ?? "-";
        if (tablo.StartsWith("api/", StringComparison.OrdinalIgnoreCase))
            sekil = "list";
        JToken sonuc;
        if (veri is JArray dizi)
        {
            var satirlar = kayitlar.Filtrele(dizi, RaporParametreleri(dizi, r.Parametreler), null);
            if (sekil == "object")
                sonuc = satirlar.FirstOrDefault() ?? (JToken)JValue.CreateNull();
            else
                sonuc = new JArray(satirlar);
        }
        else if (veri is JObject nesne)
        {
            sonuc = NesneFiltrele(nesne, r);
            if (sekil == "list")
                sonuc = new JArray(sonuc);
        }
        else
        {
            sonuc = veri;
        }
        return Cevap.Tamam(r, sonuc);
    }

    private JObject NesneFiltrele(JObject nesne, ApiRequest r)
    {
        var kopya = (JObject)nesne.DeepClone();
        foreach (var p in kopya.Properties().ToList())
        {
            if (p.Value is JArray a && a.All(x => x is JObject))
                p.Value = new JArray(kayitlar.Filtrele(a, RaporParametreleri(a, r.Parametreler), null).Select(NesneFiltreleSatir(r)));
            else if (p.Value is JObject alt)
                p.Value = NesneFiltrele(alt, r);
        }
        return kopya;
    }

    private Func<JObject, JObject> NesneFiltreleSatir(ApiRequest r) => o => o.Properties().Any(p => p.Value is JArray) ? NesneFiltrele(o, r) : o;

    /// <summary>
    /// The report filters' "all" choice is -1 (Subeler = [-1]): such a parameter is no filter. Ids
    /// come under a list name (Subeler, PersonelIds, TedarikciList, UrunGruplari): when the rows
    /// carry the singular id key (SubeId, PersonelId, TedarikciId, UrunGrupId), the ids bound that key.
    /// </summary>
    public static Dictionary<string, List<string>> RaporParametreleri(JArray satirlar, Dictionary<string, List<string>> p)
    {
        var sonuc = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        foreach (var (ad, degerler) in p)
        {
            if (degerler.Any(d => d?.Trim() == "-1"))
                continue;
            var anahtar = degerler.Count > 0 && degerler.All(d => int.TryParse(d, out _)) ? IdAnahtari(satirlar, ad) : null;
            sonuc[anahtar ?? ad] = degerler;
        }
        return sonuc;
    }

    private static string IdAnahtari(JArray satirlar, string ad)
    {
        var kok = ad;
        foreach (var ek in new[] { "Ids", "List", "leri", "lari", "ler", "lar", "Id" })
            if (kok.Length > ek.Length && kok.EndsWith(ek, StringComparison.OrdinalIgnoreCase))
            {
                kok = kok[..^ek.Length];
                break;
            }
        foreach (var aday in new[] { kok + "Id", kok + "_id", "a_" + kok + "_id" })
            if (Kayitlar.Anahtar(satirlar, aday) is string k)
                return k;
        return null;
    }
}
