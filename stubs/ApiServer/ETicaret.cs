// Stand-in for the ERP's backend API (not the real server): the routes that take marketplace orders
// and transactions into ERP documents. The marketplaces themselves are outside servers: their lists
// are the rows stored under their routes (the generic rules); a transfer turns each posted order into
// a document record of the store and answers one result per order. The charging report sums the stored transactions.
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

    /// <summary>The list each transfer's orders come from and the marker its screen reads on a transferred row (a_fisid: the document's id, the others true).</summary>
    private static readonly Dictionary<string, (string liste, string isaret)> Isaretler = new(StringComparer.OrdinalIgnoreCase)
    {
        ["pobol/pobolordertor1"] = ("pobol/orderslist", "transfer"),
        ["turpak/turpakfatura"] = ("turpak/gettransactions", "R1AktarildiMi"),
        ["jetstok/jetstoksiparis"] = ("jetstok/order", "a_fisid"),
        ["trendyolmarket/trendyolmarketsiparis"] = ("trendyolmarket/tmarketordersget", "r1Aktarim"),
        ["ideasoft/aktar"] = ("ideasoft", "erpAktarildi")
    };

    /// <summary>The marketplace's products made from ERP stock cards (stok_id, urun_id).</summary>
    public const string PazaryeriUrunleri = "jetstok/urun";

    /// <summary>The ERP's accounts as the shop's account list shows them ({cari, a_pobolid, a_akpas}).</summary>
    public const string PobolCarileri = "pobol/r1cari";

    /// <summary>The ERP's stock cards as the shop's stock list shows them ({stok, a_pobolid, a_akpas}).</summary>
    public const string PobolStoklari = "pobol/r1stok";

    private readonly Store store;
    private readonly Kayitlar kayitlar;

    public ETicaret(Store store, Kayitlar kayitlar)
    {
        this.store = store;
        this.kayitlar = kayitlar;
    }

    public Cevap Isle(ApiRequest r)
    {
        var yol = r.Yol.Trim('/');
        if (yol.Equals("jetstok/stok/list", StringComparison.OrdinalIgnoreCase))
            return StokListesi(r);
        if (yol.Equals("jetstok/erpdenjetstokolustur", StringComparison.OrdinalIgnoreCase) && r.Verb == "POST")
            return UrunOlustur(r);
        if (yol.Equals("pobol/createmember", StringComparison.OrdinalIgnoreCase) && r.Verb == "POST")
            return PobolaAktar(r, PobolCarileri, "cari");
        if (yol.Equals("pobol/r1producttopobol", StringComparison.OrdinalIgnoreCase) && r.Verb == "POST")
            return PobolaAktar(r, PobolStoklari, "stok");
        if (yol.Equals("turpak/gettransactions", StringComparison.OrdinalIgnoreCase))
            return TurpakIslemleri(r);
        if (yol.Equals("turpak/settransactions", StringComparison.OrdinalIgnoreCase) && r.Verb == "POST")
            return TurpakTamamla(r);
        if (yol.Equals("turpak/rapor", StringComparison.OrdinalIgnoreCase))
            return TurpakRaporu(r);
        if (r.Verb != "POST" || !Aktarimlar.TryGetValue(r.Rota.Yol, out var tablo))
            return null;

        var (ortak, kalemler) = Kalemler(r.Govde);
        if (kalemler.Count == 0)
            return Cevap.Hata("aktarilacakkayitbulunamadi");

        var sonuclar = new JArray();
        var aktarilanlar = new Dictionary<string, int>();
        store.Degistir(tablo, l =>
        {
            foreach (var k in kalemler)
            {
                var kayit = (JObject)k.DeepClone();
                foreach (var p in ortak.Properties())
                    if (kayit.Property(p.Name, StringComparison.OrdinalIgnoreCase) == null)
                        kayit[p.Name] = p.Value.DeepClone();
                var kaynakId = Json.Metin((kayit.Property("id", StringComparison.OrdinalIgnoreCase) ?? kayit.Property("a_id", StringComparison.OrdinalIgnoreCase)
                    ?? kayit.Properties().FirstOrDefault(p => p.Name.EndsWith("id", StringComparison.OrdinalIgnoreCase)))?.Value);
                foreach (var ad in new[] { "id", "a_id" })
                    kayit.Property(ad, StringComparison.OrdinalIgnoreCase)?.Remove();
                // An order already taken in makes no second document.
                if (!Json.Bos(kaynakId) && l.OfType<JObject>().Any(d => Json.Metin(d["kaynak"]) == r.Rota.Yol && Json.Metin(d["kaynak_id"]) == kaynakId))
                {
                    sonuclar.Add(new JObject { ["durum"] = false, ["aktarim"] = false, ["message"] = kaynakId + " dahaonceaktarildi", ["mesaj"] = kaynakId + " dahaonceaktarildi" });
                    continue;
                }
                var yeniId = Kayitlar.YeniId(l, "a_id");
                kayit["a_id"] = yeniId;
                kayit["kaynak"] = r.Rota.Yol;
                kayit["kaynak_id"] = kaynakId;
                kayit["a_tarih"] ??= DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
                l.Add(kayit);
                if (!Json.Bos(kaynakId))
                    aktarilanlar[kaynakId] = yeniId;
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
        if (Isaretler.TryGetValue(r.Rota.Yol, out var isaret))
            Isaretle(isaret.liste, aktarilanlar.Keys, (satir, id) => satir[isaret.isaret] = isaret.isaret == "a_fisid" ? aktarilanlar[id] : true);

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

    /// <summary>Runs a change on the rows of a marketplace list (stored bare or in a page object, {data: [...]}) whose id is among the given ones.</summary>
    private void Isaretle(string liste, IEnumerable<string> idler, Action<JObject, string> degistir)
    {
        var kume = idler.ToHashSet();
        if (kume.Count == 0)
            return;
        store.Degistir(liste, l =>
        {
            var satirlar = l.OfType<JObject>().SelectMany(o => o.Properties().Any(p => p.Value is JArray) && Json.Al(o, "id") == null
                ? o.Properties().Select(p => p.Value).OfType<JArray>().SelectMany(a => a.OfType<JObject>()) : new[] { o });
            foreach (var satir in satirlar.ToList())
                if (Json.Metin(Json.Al(satir, "id")) is string id && kume.Contains(id))
                    degistir(satir, id);
            return 0;
        });
    }

    /// <summary>
    /// turpak/gettransactions: the stored transactions the station network has not yet seen taken in
    /// (TransferCompalated); with SetTransferCompalated true the listed ones are marked so at once.
    /// </summary>
    private Cevap TurpakIslemleri(ApiRequest r)
    {
        var satirlar = new JArray(store.Kayitlar("turpak/gettransactions").OfType<JObject>().Where(t => Json.Al(t, "TransferCompalated")?.Value<bool?>() != true));
        if (Json.Al(r.Govde as JObject, "SetTransferCompalated")?.Value<bool?>() == true)
            Isaretle("turpak/gettransactions", satirlar.OfType<JObject>().Select(t => Json.Metin(Json.Al(t, "id"))), (satir, _) => satir["TransferCompalated"] = true);
        return Cevap.Tamam(r, satirlar);
    }

    /// <summary>turpak/settransactions: marks the posted transactions (ID) taken in, so the network lists them no more.</summary>
    private Cevap TurpakTamamla(ApiRequest r)
    {
        var idler = (Json.Al(r.Govde as JObject, "ID") as JArray ?? new JArray()).Select(Json.Metin).Where(x => !Json.Bos(x)).ToList();
        if (idler.Count == 0)
            return Cevap.Hata("faturaaktarmakicinsecimyapiniz");
        Isaretle("turpak/gettransactions", idler, (satir, _) => satir["TransferCompalated"] = true);
        return Cevap.Tamam(r, true);
    }

    /// <summary>
    /// turpak/rapor: the stored transactions (taken in or not) begun between baslangicTarih and
    /// bitisTarih, one row a plate (plaka) with its energy (kwh, kWh) and amount (tutar, Amount) summed.
    /// </summary>
    private Cevap TurpakRaporu(ApiRequest r)
    {
        var aralik = FinansRaporlari.Aralik(r, "baslangicTarih", "bitisTarih");
        return Cevap.Tamam(r, new JArray(store.Kayitlar("turpak/gettransactions").OfType<JObject>()
            .Where(t => aralik(Json.Al(t, "BeginTime")))
            .GroupBy(t => Json.Metin(Json.Al(t, "Plate")) ?? "")
            .OrderBy(g => g.Key)
            .Select(g => new JObject { ["plaka"] = g.Key, ["kwh"] = g.Sum(t => Satis.Sayi(Json.Al(t, "kWh"))), ["tutar"] = g.Sum(t => Satis.Sayi(Json.Al(t, "Amount"))) })));
    }

    /// <summary>
    /// Makes a shop member (product) of each posted account (stock card) id: its row among the shop's
    /// accounts (stock cards) gets the shop's id (a_pobolid).
    /// </summary>
    private Cevap PobolaAktar(ApiRequest r, string tablo, string kart)
    {
        var idler = r.Govde is JArray a ? a.Select(Json.Metin).Where(x => !string.IsNullOrEmpty(x)).ToList() : new List<string>();
        if (idler.Count == 0)
            return Cevap.Hata(kart + "seciniz");
        var sonuclar = new JArray();
        store.Degistir(tablo, l =>
        {
            foreach (var id in idler)
            {
                var satir = l.OfType<JObject>().FirstOrDefault(c => Json.Metin((c[kart] as JObject)?["id"]) == id);
                if (satir == null)
                {
                    sonuclar.Add(new JObject { ["durum"] = false, ["message"] = id + " " + kart + "bulunamadi" });
                    continue;
                }
                if (Json.Bos(Json.Metin(satir["a_pobolid"])))
                    satir["a_pobolid"] = l.OfType<JObject>().Select(c => int.TryParse(Json.Metin(c["a_pobolid"]), out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
                sonuclar.Add(new JObject { ["durum"] = true, ["message"] = Json.Metin((satir[kart] as JObject)?["kod"]), ["sid"] = satir["a_pobolid"] });
            }
            return 0;
        });
        return Cevap.Tamam(r, sonuclar);
    }

    /// <summary>The ERP's stock cards for the stock sync, each with the marketplace product made from it (urun_id, guncel 1).</summary>
    private Cevap StokListesi(ApiRequest r)
    {
        var urunler = store.Kayitlar(PazaryeriUrunleri).OfType<JObject>().ToList();
        var satirlar = new JArray();
        foreach (var stok in store.Kayitlar("stok").OfType<JObject>())
        {
            var id = Json.Metin(Json.Al(stok, Json.IdAnahtari(stok) ?? "id"));
            var urun = urunler.FirstOrDefault(u => Json.Metin(u["stok_id"]) == id);
            satirlar.Add(new JObject
            {
                ["stok"] = stok.DeepClone(),
                ["urun_id"] = urun?["urun_id"],
                ["guncel"] = urun == null ? 0 : 1
            });
        }
        return kayitlar.Sayfali(r, satirlar, null);
    }

    /// <summary>Makes (or refreshes) a marketplace product from each posted stock card id.</summary>
    private Cevap UrunOlustur(ApiRequest r)
    {
        var idler = r.Govde is JArray a ? a.Select(Json.Metin).Where(x => !string.IsNullOrEmpty(x)).ToList() : new List<string>();
        if (idler.Count == 0)
            return Cevap.Hata("stokseciniz");
        var stoklar = store.Kayitlar("stok").OfType<JObject>().ToList();
        var sonuclar = new JArray();
        store.Degistir(PazaryeriUrunleri, l =>
        {
            foreach (var id in idler)
            {
                var stok = stoklar.FirstOrDefault(s => Json.Metin(Json.Al(s, Json.IdAnahtari(s) ?? "id")) == id);
                if (stok == null)
                {
                    sonuclar.Add(new JObject { ["durum"] = false, ["message"] = id + " stokbulunamadi" });
                    continue;
                }
                var urun = l.OfType<JObject>().FirstOrDefault(u => Json.Metin(u["stok_id"]) == id);
                if (urun == null)
                {
                    urun = new JObject { ["urun_id"] = Kayitlar.YeniId(l, "urun_id"), ["stok_id"] = Json.Al(stok, Json.IdAnahtari(stok) ?? "id") };
                    l.Add(urun);
                }
                urun["kod"] = Json.Al(stok, "kod") ?? Json.Al(stok, "a_kod");
                urun["adi"] = Json.Al(stok, "adi") ?? Json.Al(stok, "a_adi");
                urun["tarih"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
                sonuclar.Add(new JObject { ["durum"] = true, ["message"] = Json.Metin(urun["kod"]) });
            }
            return 0;
        });
        return Cevap.Tamam(r, sonuclar);
    }
}
