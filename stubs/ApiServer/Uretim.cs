// Stand-in for the ERP's backend API (not the real server): production from received orders (the order lines a production manager works through, and work orders made from an order).
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// The received orders (table "siparis", lines under "satirlar": StokId, Skod, StokAdi, Mik, Birim,
/// SatirBirimCarpan) seen from production: each line's product (table "stok"), the recipe that makes
/// it (table "recete", the product in "recete_mamul") and the work orders made for it (table
/// "uretimemri", the order's a_bno in siparis_no, the products in "uretimemri_mamul").
/// </summary>
public class Uretim
{
    private readonly Store store;
    private readonly Numaralar numaralar;
    private readonly StokEnvanter stokEnvanter;

    public Uretim(Store store, Numaralar numaralar, StokEnvanter stokEnvanter)
    {
        this.store = store;
        this.numaralar = numaralar;
        this.stokEnvanter = stokEnvanter;
    }

    /// <summary>
    /// siparis/list: one row a line of the received orders, with its recipe, what is produced for it
    /// and what is left of its product in the warehouses.
    /// </summary>
    public Cevap SiparisListesi(ApiRequest r)
    {
        var satirlar = new JArray();
        foreach (var siparis in store.Kayitlar("siparis").OfType<JObject>())
        {
            var cari = Bul("cari", "id", Json.Metin(Json.Al(siparis, "a_cari_id")));
            foreach (var satir in (siparis["satirlar"] as JArray ?? new JArray()).OfType<JObject>())
            {
                var stokId = Json.Metin(Json.Al(satir, "StokId"));
                var stok = Bul("stok", "id", stokId);
                var recete = Recete(stokId);
                var miktar = Sayi(Json.Al(satir, "Mik"));
                var uretilen = Uretilen(stokId, Json.Metin(Json.Al(siparis, "a_bno")));
                satirlar.Add(new JObject
                {
                    ["tarih"] = Json.Al(siparis, "a_tarih")?.DeepClone(),
                    ["teslim_tarihi"] = Json.Al(siparis, "a_teslim")?.DeepClone(),
                    ["siparis_no"] = Json.Al(siparis, "a_bno")?.DeepClone(),
                    ["belge_no"] = Json.Al(siparis, "a_kod")?.DeepClone(),
                    ["cari_kod"] = Json.Al(cari, "kod")?.DeepClone(),
                    ["cari_adi"] = Json.Al(cari, "adi")?.DeepClone(),
                    ["recete_kod"] = Json.Al(recete, "kod")?.DeepClone(),
                    ["recete_aciklama"] = Json.Al(recete, "aciklama1")?.DeepClone(),
                    ["mamul_kod"] = (Json.Al(satir, "Skod") ?? Json.Al(stok, "kod"))?.DeepClone(),
                    ["mamul_aciklama"] = (Json.Al(satir, "StokAdi") ?? Json.Al(stok, "adi"))?.DeepClone(),
                    ["mamul_grup_kodu"] = Json.Al(stok, "a_grup1")?.DeepClone(),
                    ["birim"] = Json.Al(stok, "a_birim")?.DeepClone(),
                    ["ambar_toplami"] = Json.Bos(stokId) ? null : stokEnvanter.ToplamKalan(stokId),
                    ["siparis_miktari"] = miktar,
                    ["siparis_birimi"] = Json.Al(satir, "Birim")?.DeepClone(),
                    ["cevrim_katsayilari"] = Json.Al(satir, "SatirBirimCarpan")?.DeepClone(),
                    ["uretilen_miktar"] = uretilen,
                    ["uretilecek_miktar"] = Math.Max(0, miktar - uretilen),
                    ["stoga_uretilen_miktar"] = Uretilen(stokId, null),
                    ["musteri_siparis_no"] = Json.Al(siparis, "a_msipno")?.DeepClone(),
                    ["siparis_ozel_kodu"] = Json.Al(siparis, "ozelkod1")?.DeepClone()
                });
            }
        }
        return Cevap.Tamam(r, satirlar);
    }

    /// <summary>
    /// uretimemri/insertfromsiparis (sipid): a work order for each line of the order whose product
    /// has a recipe and is not yet produced in full, for the quantity left; the recipe's materials
    /// scaled to it. Answers how many work orders were made.
    /// </summary>
    public Cevap SiparistenUretim(ApiRequest r)
    {
        var siparis = Bul("siparis", "a_id", r.Param("sipid"));
        if (siparis == null)
            return Cevap.Hata("kayitbulunamadi", 0);
        var siparisNo = Json.Metin(Json.Al(siparis, "a_bno"));
        var emirler = new List<JObject>();
        foreach (var satir in (siparis["satirlar"] as JArray ?? new JArray()).OfType<JObject>())
        {
            var stokId = Json.Metin(Json.Al(satir, "StokId"));
            var recete = Recete(stokId);
            var kalan = Sayi(Json.Al(satir, "Mik")) - Uretilen(stokId, siparisNo);
            if (recete == null || kalan <= 0)
                continue;
            var mamul = (recete["recete_mamul"] as JArray ?? new JArray()).OfType<JObject>().ToList();
            var receteMiktari = Sayi(Json.Al(mamul.First(m => Json.Esit(Json.Al(m, "stok_id"), stokId)), "miktar"));
            var oran = kalan / (receteMiktari > 0 ? receteMiktari : 1);
            emirler.Add(new JObject
            {
                ["tarih"] = DateTime.Now,
                ["termin_tarih"] = Json.Tarih(Json.Al(siparis, "a_teslim")) ?? DateTime.Now,
                ["aciklama"] = (siparisNo + " " + (Json.Metin(Json.Al(satir, "StokAdi")) ?? "")).Trim(),
                ["recete_id"] = Json.Al(recete, "id")?.DeepClone(),
                ["rota_id"] = Json.Al(recete, "rota_id")?.DeepClone(),
                ["siparis_no"] = siparisNo,
                ["cari_id"] = Json.Al(siparis, "a_cari_id")?.DeepClone(),
                ["cari_siparis_no"] = Json.Al(siparis, "a_msipno")?.DeepClone(),
                ["uretimemri_mamul"] = Olcekle(mamul, oran),
                ["uretimemri_detay"] = Olcekle((recete["recete_detay"] as JArray ?? new JArray()).OfType<JObject>(), oran)
            });
        }
        foreach (var emir in emirler)
        {
            emir["uretim_no"] = numaralar.SonrakiNo("uretimemri");
            store.Degistir("uretimemri", l =>
            {
                emir["id"] = Kayitlar.YeniId(l, "id");
                l.Add(emir);
                return 0;
            });
        }
        return Cevap.Tamam(r, emirler.Count);
    }

    /// <summary>
    /// uretimemri/resim (GET, id): the documents of a work order, those uploaded for it (table
    /// "uretimemri/resim", uretimid; one without a url is shown from its data) and the pictures of
    /// its products and materials (table "stok/resim", stok_id).
    /// </summary>
    public Cevap Dokumanlar(ApiRequest r)
    {
        var id = r.Param("id");
        var emir = Bul("uretimemri", "id", id);
        JArray Resimler(string satirlar) => new JArray((emir?[satirlar] as JArray ?? new JArray()).OfType<JObject>()
            .SelectMany(d => store.Kayitlar("stok/resim").OfType<JObject>().Where(x => Json.Esit(Json.Al(x, "stok_id"), Json.Metin(Json.Al(d, "stok_id")))))
            .Select(x =>
            {
                var stok = Bul("stok", "id", Json.Metin(Json.Al(x, "stok_id")));
                return new JObject
                {
                    ["id"] = Json.Al(x, "id")?.DeepClone(), ["sira"] = Json.Al(x, "sira")?.DeepClone(), ["stok_id"] = Json.Al(x, "stok_id")?.DeepClone(),
                    ["stok_kod"] = Json.Al(stok, "kod")?.DeepClone(), ["stok_adi"] = Json.Al(stok, "adi")?.DeepClone(), ["orjinal_url"] = Json.Al(x, "orjinal_url")?.DeepClone()
                };
            }));
        var dokumanlar = store.Kayitlar("uretimemri/resim").OfType<JObject>()
            .Where(x => Json.Esit(Json.Al(x, "uretimid"), id))
            .OrderBy(x => Sayi(Json.Al(x, "sira")))
            .Select(x =>
            {
                var d = (JObject)x.DeepClone();
                if (Json.Bos(Json.Metin(Json.Al(d, "url"))))
                    d["url"] = "data:application/octet-stream;base64," + Json.Metin(Json.Al(d, "data"));
                return d;
            });
        return Cevap.Tamam(r, new JObject { ["uretim_resim"] = new JArray(dokumanlar), ["mamul_resim"] = Resimler("uretimemri_mamul"), ["sarf_resim"] = Resimler("uretimemri_detay") });
    }

    /// <summary>
    /// uretimemri/urunagaci (uretimid): the semi-finished products the work order consumes, those of
    /// its material lines (uretimemri_detay) that have a recipe of their own, and theirs in turn,
    /// as a tree (uretim_no a row's key, master_uretim_no its parent's; the first level's parent is
    /// the work order's number); empty when it consumes none.
    /// </summary>
    public Cevap UrunAgaci(ApiRequest r)
    {
        var emir = Bul("uretimemri", "id", r.Param("uretimid"));
        var satirlar = new JArray();
        void Ekle(IEnumerable<JObject> malzemeler, string ust, double oran, HashSet<string> yol)
        {
            var n = 0;
            foreach (var d in malzemeler)
            {
                var stokId = Json.Metin(Json.Al(d, "stok_id"));
                var recete = Recete(stokId);
                var receteId = Json.Metin(Json.Al(recete, "id"));
                if (recete == null || yol.Contains(receteId))
                    continue;
                var stok = Bul("stok", "id", stokId);
                var miktar = Sayi(Json.Al(d, "miktar")) * oran;
                var anahtar = ust + "." + ++n;
                var urun = (recete["recete_mamul"] as JArray ?? new JArray()).OfType<JObject>().FirstOrDefault(m => Json.Esit(Json.Al(m, "stok_id"), stokId));
                var receteMiktari = Sayi(Json.Al(urun, "miktar")) is > 0 and var rm ? rm : 1;
                var maliyet = (recete["recete_detay"] as JArray ?? new JArray()).OfType<JObject>().Sum(x => Sayi(Json.Al(x, "miktar")) * Sayi(Json.Al(x, "birim_maliyet"))) / receteMiktari;
                satirlar.Add(new JObject
                {
                    ["tur"] = 2,
                    ["recete_id"] = Json.Al(recete, "id")?.DeepClone(),
                    ["recete_kodu"] = Json.Al(recete, "kod")?.DeepClone(),
                    ["recete_aciklamasi"] = Json.Al(recete, "aciklama1")?.DeepClone(),
                    ["mamul_id"] = Json.Al(d, "stok_id")?.DeepClone(),
                    ["mamul_kodu"] = (Json.Al(d, "stok_kod") ?? Json.Al(stok, "kod"))?.DeepClone(),
                    ["mamul_adi"] = (Json.Al(d, "stok_adi") ?? Json.Al(stok, "adi"))?.DeepClone(),
                    ["birim"] = (Json.Al(d, "stok_birim") ?? Json.Al(stok, "a_birim"))?.DeepClone(),
                    ["uretim_no"] = anahtar,
                    ["master_uretim_no"] = ust,
                    ["maliyet"] = maliyet * miktar,
                    ["uretim_sarf_miktari"] = miktar,
                    ["uretilecek_sarf_miktari"] = miktar
                });
                Ekle((recete["recete_detay"] as JArray ?? new JArray()).OfType<JObject>(), anahtar, miktar / receteMiktari, new HashSet<string>(yol) { receteId });
            }
        }
        if (emir != null)
            Ekle((emir["uretimemri_detay"] as JArray ?? new JArray()).OfType<JObject>(), Json.Metin(Json.Al(emir, "uretim_no")), 1, new HashSet<string> { Json.Metin(Json.Al(emir, "recete_id")) ?? "" });
        return Cevap.Tamam(r, satirlar);
    }

    /// <summary>
    /// uretimprosesform/list: the stored process forms with the names the list shows, the form's
    /// (uretimprosesformtanimlari adi, by form_id) and the work order's number and date (uretimemri, by uretim_id).
    /// </summary>
    public Cevap ProsesFormListesi(ApiRequest r)
        => Cevap.Tamam(r, new JArray(store.Kayitlar("uretimprosesform").OfType<JObject>().Select(x =>
        {
            var k = (JObject)x.DeepClone();
            var emir = Bul("uretimemri", "id", Json.Metin(Json.Al(x, "uretim_id")));
            k["form_adi"] = Json.Al(Bul("uretimprosesformtanimlari", "id", Json.Metin(Json.Al(x, "form_id"))), "adi")?.DeepClone();
            k["uretim_adi"] = Json.Al(emir, "uretim_no")?.DeepClone();
            k["tarih"] = Json.Al(emir, "tarih")?.DeepClone();
            return k;
        })));

    /// <summary>
    /// stok/mamullist, stok/yarimamullist: the stock cards as the recipe and work order pickers read
    /// them (birim, alis_fiyat, alis_fiyat_kur_id from the card's a_birim, a_afiyat, a_afkurid).
    /// </summary>
    public Cevap StokListesi(ApiRequest r)
        => Cevap.Tamam(r, new JArray(store.Kayitlar("stok").OfType<JObject>().Select(x =>
        {
            var k = (JObject)x.DeepClone();
            k["birim"] ??= Json.Al(x, "a_birim")?.DeepClone();
            k["alis_fiyat"] ??= Json.Al(x, "a_afiyat")?.DeepClone();
            k["alis_fiyat_kur_id"] ??= Json.Al(x, "a_afkurid")?.DeepClone();
            return k;
        })));

    /// <summary>The recipe lines at the work order's quantity (miktar and stok_birim_miktari times oran).</summary>
    private static JArray Olcekle(IEnumerable<JObject> satirlar, double oran)
    {
        var sonuc = new JArray();
        foreach (var s in satirlar)
        {
            var k = (JObject)s.DeepClone();
            k.Remove("id");
            foreach (var alan in new[] { "miktar", "stok_birim_miktari" })
                if (k[alan] != null && k[alan].Type != JTokenType.Null)
                    k[alan] = Sayi(k[alan]) * oran;
            sonuc.Add(k);
        }
        return sonuc;
    }

    /// <summary>The quantity of the product in the work orders of the order (siparisNo), or of those made for stock (null).</summary>
    private double Uretilen(string stokId, string siparisNo)
        => store.Kayitlar("uretimemri").OfType<JObject>()
            .Where(e => siparisNo == null ? Json.Bos(Json.Metin(Json.Al(e, "siparis_no"))) : Json.Metin(Json.Al(e, "siparis_no")) == siparisNo)
            .SelectMany(e => (e["uretimemri_mamul"] as JArray ?? new JArray()).OfType<JObject>())
            .Where(m => Json.Esit(Json.Al(m, "stok_id"), stokId))
            .Sum(m => Sayi(Json.Al(m, "miktar")));

    private JObject Recete(string stokId)
        => Json.Bos(stokId) ? null : store.Kayitlar("recete").OfType<JObject>()
            .FirstOrDefault(x => (x["recete_mamul"] as JArray ?? new JArray()).OfType<JObject>().Any(m => Json.Esit(Json.Al(m, "stok_id"), stokId)));

    private JObject Bul(string tablo, string anahtar, string id)
        => Json.Bos(id) ? null : store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, anahtar), id));

    private static double Sayi(JToken t)
        => double.TryParse(Json.Metin(t), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : 0;
}
