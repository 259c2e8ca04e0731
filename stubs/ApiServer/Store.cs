// Stand-in for the ERP's backend API (not the real server): JSON file store, one file a table in the data folder.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public class Store
{
    private readonly object kilit = new();
    private readonly Dictionary<string, JToken> tablolar = new(StringComparer.OrdinalIgnoreCase);

    public string Klasor { get; }

    public Store(string klasor, string seedKlasor)
    {
        Klasor = Path.GetFullPath(klasor);
        Directory.CreateDirectory(Klasor);
        if (!string.IsNullOrEmpty(seedKlasor) && Directory.Exists(seedKlasor) && !File.Exists(Path.Combine(Klasor, ".seeded")))
        {
            foreach (var dosya in Directory.GetFiles(seedKlasor, "*.json"))
            {
                var hedef = Path.Combine(Klasor, Path.GetFileName(dosya));
                if (!File.Exists(hedef))
                    File.Copy(dosya, hedef);
            }
            File.WriteAllText(Path.Combine(Klasor, ".seeded"), DateTime.UtcNow.ToString("o"));
        }
    }

    public static string DosyaAdi(string tablo)
    {
        var ad = string.Concat(tablo.Trim('/').Select(c => char.IsLetterOrDigit(c) || c == '-' || c == '_' ? char.ToLowerInvariant(c) : '_'));
        return ad + ".json";
    }

    public bool Var(string tablo)
    {
        lock (kilit)
            return File.Exists(Path.Combine(Klasor, DosyaAdi(tablo)));
    }

    private readonly Dictionary<string, DateTime> zamanlar = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>A table is read once and kept; a file changed from outside (rows put in for a report) is read again.</summary>
    private JToken Yukle(string tablo)
    {
        var yol = Path.Combine(Klasor, DosyaAdi(tablo));
        var zaman = File.Exists(yol) ? File.GetLastWriteTimeUtc(yol) : DateTime.MinValue;
        if (tablolar.TryGetValue(tablo, out var t) && zamanlar.TryGetValue(tablo, out var z) && z == zaman)
            return t;
        t = zaman != DateTime.MinValue ? Json.Parse(File.ReadAllText(yol)) : new JArray();
        tablolar[tablo] = t;
        zamanlar[tablo] = zaman;
        return t;
    }

    private void Yaz(string tablo, JToken veri)
    {
        tablolar[tablo] = veri;
        var yol = Path.Combine(Klasor, DosyaAdi(tablo));
        var gecici = yol + ".tmp";
        File.WriteAllText(gecici, veri.ToString(Formatting.Indented));
        File.Move(gecici, yol, true);
        zamanlar[tablo] = File.GetLastWriteTimeUtc(yol);
    }

    /// <summary>The stored value of a table: a JArray of records, or for reports any JSON the file holds.</summary>
    public JToken Oku(string tablo)
    {
        lock (kilit)
            return Yukle(tablo).DeepClone();
    }

    public JArray Kayitlar(string tablo)
    {
        var t = Oku(tablo);
        return t as JArray ?? new JArray();
    }

    /// <summary>Runs a change on the table's records under the store's lock and writes them back.</summary>
    public T Degistir<T>(string tablo, Func<JArray, T> islem)
    {
        lock (kilit)
        {
            var kayitlar = Yukle(tablo) as JArray ?? new JArray();
            var sonuc = islem(kayitlar);
            Yaz(tablo, kayitlar);
            return sonuc;
        }
    }

    public void Kaydet(string tablo, JToken veri)
    {
        lock (kilit)
            Yaz(tablo, veri);
    }
}
