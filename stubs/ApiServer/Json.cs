// Stand-in for the ERP's backend API (not the real server): JSON helpers (parsing without date guessing, record keys, matching).
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public static class Json
{
    public static JToken Parse(string metin)
    {
        using var r = new JsonTextReader(new StringReader(metin)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal };
        return JToken.Load(r);
    }

    public static string Metin(JToken t)
    {
        if (t == null || t.Type == JTokenType.Null || t.Type == JTokenType.Undefined)
            return null;
        if (t is JValue v)
        {
            return v.Value switch
            {
                DateTime d => d.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                bool b => b ? "true" : "false",
                IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
                _ => v.Value?.ToString()
            };
        }
        return t.ToString(Formatting.None);
    }

    public static JToken Al(JObject o, string ad) => o?.GetValue(ad, StringComparison.OrdinalIgnoreCase);

    /// <summary>The record's key: a_id or id (any case).</summary>
    public static string IdAnahtari(JObject o)
    {
        if (o == null) return null;
        foreach (var ad in new[] { "a_id", "id" })
        {
            var p = o.Properties().FirstOrDefault(x => string.Equals(x.Name, ad, StringComparison.OrdinalIgnoreCase));
            if (p != null) return p.Name;
        }
        return null;
    }

    public static string IdAnahtari(JArray kayitlar, JObject yeni = null)
    {
        var k = IdAnahtari(yeni);
        if (k != null) return k;
        foreach (var o in kayitlar.OfType<JObject>())
        {
            k = IdAnahtari(o);
            if (k != null) return k;
        }
        // Tables whose rows have neither (e.g. parameter rows keyed by parametre_id): the stored
        // rows' first key ending in "id".
        var ilk = kayitlar.OfType<JObject>().FirstOrDefault()?.Properties().FirstOrDefault(p => p.Name.EndsWith("id", StringComparison.OrdinalIgnoreCase));
        if (ilk != null && (yeni == null || yeni.GetValue(ilk.Name, StringComparison.OrdinalIgnoreCase) != null))
            return ilk.Name;
        return "id";
    }

    public static bool Esit(JToken deger, string aranan)
    {
        var m = Metin(deger);
        if (m == null) return string.IsNullOrEmpty(aranan);
        if (string.Equals(m, aranan, StringComparison.OrdinalIgnoreCase)) return true;
        if (decimal.TryParse(m, NumberStyles.Any, CultureInfo.InvariantCulture, out var a) && decimal.TryParse(aranan, NumberStyles.Any, CultureInfo.InvariantCulture, out var b))
            return a == b;
        if (deger.Type == JTokenType.Boolean && (aranan == "1" || aranan == "0"))
            return (bool)deger == (aranan == "1");
        return false;
    }

    public static readonly string[] TarihBicimleri =
    {
        "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy-MM-ddTHH:mm:ssK", "yyyy-MM-dd",
        "yyyy-MM-dd HH:mm:ss", "dd/MM/yyyy", "dd.MM.yyyy", "dd/MM/yyyy HH:mm:ss", "dd.MM.yyyy HH:mm:ss", "MM/dd/yyyy HH:mm:ss", "M/d/yyyy h:mm:ss tt"
    };

    public static DateTime? Tarih(string s)
    {
        if (string.IsNullOrWhiteSpace(s) || s.Length < 8) return null;
        if (DateTime.TryParseExact(s.Trim(), TarihBicimleri, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var d))
            return d;
        return null;
    }

    public static DateTime? Tarih(JToken t) => t is JValue v && v.Value is DateTime d ? d : Tarih(Metin(t));

    public static bool Bos(string s) => string.IsNullOrWhiteSpace(s) || s == "0" || s == "null" || s == "0001-01-01T00:00:00";
}
