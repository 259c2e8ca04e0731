// Stand-in for the ERP's backend API (not the real server): the routes that take marketplace orders
// and transactions into ERP documents. The marketplaces themselves are outside servers: their lists
// are the rows stored under their routes (the generic rules); a transfer turns each posted order into
// a document record of the store and answers one result per order.
using Newtonsoft.Json.Linq;

namespace ApiServer;

public class ETicaret
{
    /// <summary>The transfer routes and the document table each one writes (invoices or orders).</summary>
    private static readonly Dictionary<string, string> Aktarimlar = new(StringComparer.OrdinalIgnoreCase)
    {
        ["pobol/pobolordertor1"] = "fatura",
        ["ticimax/importbelge"] = "fatura",
        ["turpak/turpakfatura"] = "fatura",
        ["jetstok/jetstoksiparis"] = "siparis",
        ["trendyolmarket/trendyolmarketsiparis"] = "siparis",
        ["ideasoft/aktar"] = "siparis"
    };

    private readonly Store store;

    public ETicaret(Store store)
    {
        this.store = store;
    }

    public Cevap Isle(ApiRequest r)
    {
        if (r.Verb != "POST" || !Aktarimlar.TryGetValue(r.Rota.Yol, out var tablo))
            return null;

        var (ortak, kalemler) = Kalemler(r.Govde);
        if (kalemler.Count == 0)
            return Cevap.Hata("aktarilacakkayitbulunamadi");

        var sonuclar = new JArray();
        store.Degistir(tablo, l =>
        {
            foreach (var k in kalemler)
            {
                var kayit = (JObject)k.DeepClone();
                foreach (var p in ortak.Properties())
                    if (kayit.Property(p.Name, StringComparison.OrdinalIgnoreCase) == null)
                        kayit[p.Name] = p.Value.DeepClone();
                var kaynakId = Json.Metin(kayit.Properties().FirstOrDefault(p => p.Name.Equals("id", StringComparison.OrdinalIgnoreCase) || p.Name.Equals("a_id", StringComparison.OrdinalIgnoreCase) || p.Name.EndsWith("id", StringComparison.OrdinalIgnoreCase))?.Value);
                foreach (var ad in new[] { "id", "a_id" })
                    kayit.Property(ad, StringComparison.OrdinalIgnoreCase)?.Remove();
                var yeniId = Kayitlar.YeniId(l, "a_id");
                kayit["a_id"] = yeniId;
                kayit["kaynak"] = r.Rota.Yol;
                kayit["kaynak_id"] = kaynakId;
                kayit["a_tarih"] ??= DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
                l.Add(kayit);
                var mesaj = tablo + " " + yeniId;
                sonuclar.Add(new JObject
                {
                    ["durum"] = true,
                    ["aktarim"] = true,
                    ["message"] = mesaj,
                    ["mesaj"] = mesaj,
                    ["ack"] = mesaj,
                    ["sid"] = yeniId
                });
            }
            return 0;
        });

        if (r.Rota.Sekil == "string")
            return Cevap.Tamam(r, sonuclar.Count.ToString());
        return Cevap.Tamam(r, sonuclar);
    }

    /// <summary>The posted orders: the body itself when it is a list, else its first list of objects (order_list, ...), with the body's other values.</summary>
    private static (JObject ortak, List<JObject> kalemler) Kalemler(JToken govde)
    {
        if (govde is JArray dizi)
            return (new JObject(), dizi.OfType<JObject>().ToList());
        if (govde is not JObject o)
            return (new JObject(), new List<JObject>());
        var liste = o.Properties().FirstOrDefault(p => p.Value is JArray a && a.Count > 0 && a.All(x => x is JObject));
        if (liste == null)
            return (new JObject(), new List<JObject>());
        var ortak = new JObject(o.Properties().Where(p => p != liste && p.Value is JValue).Select(p => new JProperty(p.Name, p.Value)));
        return (ortak, ((JArray)liste.Value).OfType<JObject>().ToList());
    }
}
