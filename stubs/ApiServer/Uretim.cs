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

    /// <summary>
    /// rapor/uretim/*, the production reports computed from the stored work orders, recipes and stock cards:
    /// - mamuldurumraporu: the products of the work orders dated from baslangic_tarih to bitis_tarih in the
    ///   asked states (uretim_durumu against plan_durumu; a work order without one waits, 1), of the asked
    ///   stocks (stok), stock types (stok_tur, the card's a_tur) and units (mamul_birimi): a row a product
    ///   with the quantity made and its share of the materials' cost (tutar);
    /// - recetemaliyetraporu: a row a recipe's product (same stock, type and unit filters) with the cost of
    ///   its materials, a semi-finished material costed by its own recipe down to seviye levels;
    /// - detayraporu: a row a product and material of the work orders dated in range, of the asked branches
    ///   (islem_subesi), with the warehouses they enter and leave;
    /// - fisraporu, operasyonfisraporu (id): the work order with its recipe, its products, materials and operations.
    /// </summary>
    public Cevap Rapor(ApiRequest r, string a)
    {
        var bas = Json.Tarih(r.Param("baslangic_tarih"));
        var bit = Json.Tarih(r.Param("bitis_tarih"));
        HashSet<string> Liste(string ad) => r.Params(ad).SelectMany(x => x.Split(',')).Where(x => !Json.Bos(x)).ToHashSet();
        var stoklar = Liste("stok");
        var turler = Liste("stok_tur");
        var birimler = Liste("mamul_birimi");
        bool Uygun(string stokId, string birim)
        {
            var stok = Bul("stok", "id", stokId);
            return (stoklar.Count == 0 || stoklar.Contains(stokId)) && (turler.Count == 0 || turler.Contains(Json.Metin(Json.Al(stok, "a_tur")) ?? ""))
                && (birimler.Count == 0 || birimler.Contains(birim ?? ""));
        }
        IEnumerable<JObject> Emirler() => store.Kayitlar("uretimemri").OfType<JObject>().Where(e =>
        {
            var tarih = Json.Tarih(Json.Al(e, "tarih"));
            return tarih == null || ((bas == null || bas.Value.Year < 2 || tarih.Value.Date >= bas.Value.Date) && (bit == null || bit.Value.Year < 2 || tarih.Value.Date <= bit.Value.Date));
        });
        switch (a)
        {
            case "mamuldurumraporu":
                {
                    var durumlar = Liste("uretim_durumu");
                    var satirlar = Emirler().Where(e => durumlar.Count == 0 || durumlar.Contains(Json.Metin(Json.Al(e, "plan_durumu")) ?? "1"))
                        .SelectMany(e => Mamuller(e).Select(m => (m.mamul, m.maliyet)))
                        .Where(x => Uygun(Json.Metin(Json.Al(x.mamul, "stok_id")), Birim(x.mamul)))
                        .GroupBy(x => Json.Metin(Json.Al(x.mamul, "stok_id")))
                        .Select(g =>
                        {
                            var stok = Bul("stok", "id", g.Key);
                            var ilk = g.First().mamul;
                            return new JObject
                            {
                                ["stok_id"] = Json.Al(ilk, "stok_id")?.DeepClone(), ["stok_kod"] = (Json.Al(ilk, "stok_kod") ?? Json.Al(stok, "kod"))?.DeepClone(),
                                ["stok_adi"] = (Json.Al(ilk, "stok_adi") ?? Json.Al(stok, "adi"))?.DeepClone(), ["birim"] = Birim(ilk),
                                ["miktar"] = g.Sum(x => Sayi(Json.Al(x.mamul, "miktar"))), ["tutar"] = Math.Round(g.Sum(x => x.maliyet), 2)
                            };
                        });
                    return Cevap.Tamam(r, new JObject { ["rapor"] = new JArray(satirlar) });
                }
            case "recetemaliyetraporu":
                {
                    var seviye = (int)Sayi(r.Param("seviye"));
                    var satirlar = new JArray();
                    foreach (var recete in store.Kayitlar("recete").OfType<JObject>())
                        foreach (var m in (recete["recete_mamul"] as JArray ?? new JArray()).OfType<JObject>().Where(m => Uygun(Json.Metin(Json.Al(m, "stok_id")), Birim(m))))
                        {
                            var stok = Bul("stok", "id", Json.Metin(Json.Al(m, "stok_id")));
                            satirlar.Add(new JObject
                            {
                                ["stok_id"] = Json.Al(m, "stok_id")?.DeepClone(), ["stok_kod"] = (Json.Al(m, "stok_kod") ?? Json.Al(stok, "kod"))?.DeepClone(),
                                ["stok_adi"] = (Json.Al(m, "stok_adi") ?? Json.Al(stok, "adi"))?.DeepClone(), ["birim"] = Birim(m),
                                ["miktar"] = Sayi(Json.Al(m, "miktar")), ["tutar"] = Math.Round(ReceteMaliyeti(recete, Math.Max(seviye, 1), new HashSet<string>()), 2)
                            });
                        }
                    return Cevap.Tamam(r, new JObject { ["rapor"] = satirlar });
                }
            case "detayraporu":
                {
                    var subeler = Liste("islem_subesi");
                    var satirlar = new JArray();
                    foreach (var e in Emirler().Where(e => subeler.Count == 0 || subeler.Contains(Json.Metin(Json.Al(e, "sube_id")) ?? "")))
                        foreach (var (mamul, maliyet) in Mamuller(e))
                        {
                            var giris = Bul("ambar", "id", Json.Metin(Json.Al(mamul, "ambar_id") ?? Json.Al(e, "uretim_ambar")));
                            var mamulMiktar = Sayi(Json.Al(mamul, "miktar"));
                            foreach (var d in (e["uretimemri_detay"] as JArray ?? new JArray()).OfType<JObject>())
                            {
                                var cikis = Bul("ambar", "id", Json.Metin(Json.Al(d, "ambar_id") ?? Json.Al(e, "ambar_id")));
                                var sarfMiktar = Sayi(Json.Al(d, "miktar"));
                                satirlar.Add(new JObject
                                {
                                    ["baslangic_tarih"] = (Json.Al(e, "son_baslangic_tarih") ?? Json.Al(e, "tarih"))?.DeepClone(),
                                    ["bitis_tarih"] = (Json.Al(e, "son_bitis_tarih") ?? Json.Al(e, "termin_tarih"))?.DeepClone(),
                                    ["uretim_no"] = Json.Al(e, "uretim_no")?.DeepClone(),
                                    ["mamul_kod"] = Json.Al(mamul, "stok_kod")?.DeepClone(), ["mamul_aciklamasi"] = Json.Al(mamul, "stok_adi")?.DeepClone(),
                                    ["mamul_miktar"] = mamulMiktar, ["mamul_birim"] = Birim(mamul),
                                    ["mamul_birim_maliyet"] = mamulMiktar == 0 ? 0 : Math.Round(maliyet / mamulMiktar, 2), ["mamul_maliyet_toplam"] = Math.Round(maliyet, 2),
                                    ["mamul_giris_depo"] = Json.Al(giris, "adi")?.DeepClone(), ["mamul_giris_depo_kod"] = Json.Al(giris, "kod")?.DeepClone(),
                                    ["sarf_kodu"] = Json.Al(d, "stok_kod")?.DeepClone(), ["sarf_aciklamasi"] = Json.Al(d, "stok_adi")?.DeepClone(),
                                    ["sarf_miktar"] = sarfMiktar, ["sarf_birim"] = Birim(d),
                                    ["sarf_birim_maliyet"] = BirimMaliyet(d), ["sarf_maliyet_toplam"] = Math.Round(sarfMiktar * BirimMaliyet(d), 2),
                                    ["sarf_cikis_depo"] = Json.Al(cikis, "adi")?.DeepClone(), ["sarf_cikis_depo_kod"] = Json.Al(cikis, "kod")?.DeepClone()
                                });
                            }
                        }
                    return Cevap.Tamam(r, satirlar);
                }
            case "fisraporu":
            case "operasyonfisraporu":
                {
                    var emir = Bul("uretimemri", "id", r.Param("id"));
                    if (emir == null)
                        return Cevap.Hata("kayitbulunamadi");
                    var recete = Bul("recete", "id", Json.Metin(Json.Al(emir, "recete_id")));
                    var fis = (JObject)emir.DeepClone();
                    fis["recete_kodu"] = Json.Al(recete, "kod")?.DeepClone();
                    fis["recete_aciklamasi"] = Json.Al(recete, "aciklama1")?.DeepClone();
                    return Cevap.Tamam(r, fis);
                }
        }
        return null;
    }

    /// <summary>The products of a work order, each with its share (by quantity) of the cost of the order's materials.</summary>
    private IEnumerable<(JObject mamul, double maliyet)> Mamuller(JObject emir)
    {
        var mamuller = (emir["uretimemri_mamul"] as JArray ?? new JArray()).OfType<JObject>().ToList();
        var maliyet = (emir["uretimemri_detay"] as JArray ?? new JArray()).OfType<JObject>().Sum(d => Sayi(Json.Al(d, "miktar")) * BirimMaliyet(d));
        var toplam = mamuller.Sum(m => Sayi(Json.Al(m, "miktar")));
        return mamuller.Select(m => (m, toplam == 0 ? maliyet / mamuller.Count : maliyet * Sayi(Json.Al(m, "miktar")) / toplam));
    }

    /// <summary>The cost of a recipe's materials; one with a recipe of its own costs that recipe's unit cost while levels are left.</summary>
    private double ReceteMaliyeti(JObject recete, int seviye, HashSet<string> yol)
    {
        yol = new HashSet<string>(yol) { Json.Metin(Json.Al(recete, "id")) ?? "" };
        double toplam = 0;
        foreach (var d in (recete["recete_detay"] as JArray ?? new JArray()).OfType<JObject>())
        {
            var stokId = Json.Metin(Json.Al(d, "stok_id"));
            var alt = seviye > 1 ? Recete(stokId) : null;
            var birim = BirimMaliyet(d);
            if (alt != null && !yol.Contains(Json.Metin(Json.Al(alt, "id")) ?? ""))
            {
                var urun = (alt["recete_mamul"] as JArray ?? new JArray()).OfType<JObject>().FirstOrDefault(m => Json.Esit(Json.Al(m, "stok_id"), stokId));
                birim = ReceteMaliyeti(alt, seviye - 1, yol) / (Sayi(Json.Al(urun, "miktar")) is > 0 and var rm ? rm : 1);
            }
            toplam += Sayi(Json.Al(d, "miktar")) * birim;
        }
        return toplam;
    }

    /// <summary>A material line's unit cost: its own (birim_fiyati, birim_maliyet), else the stock card's purchase price.</summary>
    private double BirimMaliyet(JObject satir)
    {
        foreach (var alan in new[] { "birim_fiyati", "birim_maliyet" })
            if (Sayi(Json.Al(satir, alan)) is var n && n != 0)
                return n;
        return Sayi(Json.Al(Bul("stok", "id", Json.Metin(Json.Al(satir, "stok_id"))), "a_afiyat"));
    }

    private string Birim(JObject satir)
        => Json.Metin(Json.Al(satir, "stok_birim")) ?? Json.Metin(Json.Al(Bul("stok", "id", Json.Metin(Json.Al(satir, "stok_id"))), "a_birim"));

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
