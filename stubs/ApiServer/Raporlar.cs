// Stand-in for the ERP's backend API (not the real server): the answer of a report no stored record can give.
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// A report route that no rule of the stand-in computes from the stored records (FinansRaporlari,
/// AlisSatisRaporlari, KasaHareketleri, Satis, Uretim, Ozel, ETicaret) answers empty: no object, or no rows.
/// </summary>
public class Raporlar
{
    private static readonly HashSet<string> RaporTabloEylemleri = new(StringComparer.OrdinalIgnoreCase) { "", "list", "default", "defaultget", "info" };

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
        var sekil = yol.Trim('/').StartsWith("api/", StringComparison.OrdinalIgnoreCase) ? "list" : r.Rota?.Sekil ?? "-";
        return Cevap.Tamam(r, sekil == "object" ? JValue.CreateNull() : new JArray());
    }
}
