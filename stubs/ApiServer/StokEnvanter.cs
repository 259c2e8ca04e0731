// Stand-in for the ERP's backend API (not the real server): the stock inventory between two dates, a card's movements and analysis and the receipt and issue slip lists, from the stored stock slips and warehouse transfers.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// rapor/stok/envanterikitariharasi: for each stored stock card, the quantity its slips
/// ("stokislem": receipt types 6, 7, 8, 9, 51 add, the other types subtract) and, when warehouses
/// are asked for, its transfers ("ambar/depotransferfisi": into an asked warehouse adds, out of
/// it subtracts) move between baslangic_tarih and bitis_tarih. Cards with no movement are left out.
/// </summary>
public class StokEnvanter
{
    private static readonly HashSet<int> GirisTurleri = new() { 6, 7, 8, 9, 51 };

    private readonly Store store;

    public StokEnvanter(Store store) => this.store = store;

    public Cevap Isle(ApiRequest r)
    {
        var bas = Json.Tarih(r.Param("baslangic_tarih"));
        var bit = Json.Tarih(r.Param("bitis_tarih"));
        var depolar = r.Params("depo").Where(d => !Json.Bos(d)).ToHashSet();
        var fiyatSecimi = r.Param("envanter_fiyati");

        bool Aralikta(JObject fis)
        {
            var t = Json.Tarih(Json.Al(fis, "tarih"));
            if (t == null) return true;
            return (bas == null || t.Value.Date >= bas.Value.Date) && (bit == null || t.Value.Date <= bit.Value.Date);
        }
        bool DepoIcinde(JToken depoId) => depolar.Count == 0 || depolar.Contains(Json.Metin(depoId));

        var miktarlar = new Dictionary<string, double>();
        void Ekle(JObject satir, double isaret)
        {
            var stokId = Json.Metin(Json.Al(satir, "stok_id"));
            if (Json.Bos(stokId)) return;
            miktarlar[stokId] = miktarlar.GetValueOrDefault(stokId) + isaret * Sayi(Json.Al(satir, "miktar"));
        }

        foreach (var fis in store.Kayitlar("stokislem").OfType<JObject>().Where(Aralikta))
        {
            if (!DepoIcinde(Json.Al(fis, "depo_id"))) continue;
            var giris = GirisTurleri.Contains((int)Sayi(Json.Al(fis, "tur")));
            foreach (var satir in (Json.Al(fis, "detaylar") as JArray ?? new JArray()).OfType<JObject>())
                Ekle(satir, giris ? 1 : -1);
        }

        if (depolar.Count > 0)
        {
            foreach (var fis in store.Kayitlar("ambar/depotransferfisi").OfType<JObject>().Where(Aralikta))
            {
                var cikis = depolar.Contains(Json.Metin(Json.Al(fis, "cikis_depo_id")));
                var giris = depolar.Contains(Json.Metin(Json.Al(fis, "giris_depo_id")));
                if (cikis == giris) continue;
                foreach (var satir in (Json.Al(fis, "detaylar") as JArray ?? new JArray()).OfType<JObject>())
                    Ekle(satir, giris ? 1 : -1);
            }
        }

        var rapor = new JArray();
        foreach (var stok in store.Kayitlar("stok").OfType<JObject>())
        {
            var id = Json.Metin(Json.Al(stok, Json.IdAnahtari(stok) ?? "id"));
            if (!miktarlar.TryGetValue(id, out var miktar)) continue;
            var alis = Sayi(Json.Al(stok, "a_afiyat"));
            var satis = Sayi(Json.Al(stok, "a_sfiyat"));
            var fiyat = fiyatSecimi == "2" ? satis : alis;
            rapor.Add(new JObject
            {
                ["stok_kodu"] = Json.Al(stok, "kod"),
                ["stok_adi"] = Json.Al(stok, "adi"),
                ["stok_alternatif_adi"] = Json.Al(stok, "a_aadi"),
                ["barkod"] = Json.Al(stok, "a_barkod"),
                ["stok_birim"] = Json.Al(stok, "a_birim"),
                ["miktar"] = miktar,
                ["alis_fiyati"] = alis,
                ["satis_fiyati"] = satis,
                ["tutar"] = Math.Round(miktar * fiyat, 2)
            });
        }
        return Cevap.Tamam(r, new JObject { ["rapor"] = rapor });
    }

    /// <summary>
    /// stok/devirlihareketstok: the movements of one card (id) between baslangicTarih and bitisTarih,
    /// from its slip lines and transfer lines (a transfer gives an issue from the source warehouse and
    /// a receipt into the target; ambar keeps only one warehouse's), in date order with the running
    /// balance.
    /// </summary>
    public Cevap Hareketler(ApiRequest r)
    {
        var stokId = r.Param("id");
        var bas = Json.Tarih(r.Param("baslangicTarih"));
        var bit = Json.Tarih(r.Param("bitisTarih"));
        var ambar = r.Param("ambar");
        var depoAdlari = store.Kayitlar("ambar").OfType<JObject>()
            .GroupBy(d => Json.Metin(Json.Al(d, Json.IdAnahtari(d) ?? "id")))
            .ToDictionary(g => g.Key, g => Json.Metin(Json.Al(g.First(), "adi")));

        bool Aralikta(JObject fis)
        {
            var t = Json.Tarih(Json.Al(fis, "tarih"));
            if (t == null) return true;
            return (bas == null || t.Value.Date >= bas.Value.Date) && (bit == null || t.Value.Date <= bit.Value.Date);
        }

        var satirlar = new List<(DateTime? tarih, string evrak, string no, string depo, double miktar, JObject satir)>();
        void Ekle(JObject fis, string evrak, JToken depoId, double isaret)
        {
            if (!Json.Bos(ambar) && Json.Metin(depoId) != ambar) return;
            foreach (var satir in (Json.Al(fis, "detaylar") as JArray ?? new JArray()).OfType<JObject>())
            {
                if (Json.Metin(Json.Al(satir, "stok_id")) != stokId) continue;
                satirlar.Add((Json.Tarih(Json.Al(fis, "tarih")), evrak, Json.Metin(Json.Al(fis, "belge_no")),
                    depoAdlari.GetValueOrDefault(Json.Metin(depoId) ?? ""), isaret * Sayi(Json.Al(satir, "miktar")), satir));
            }
        }

        foreach (var fis in store.Kayitlar("stokislem").OfType<JObject>().Where(Aralikta))
        {
            var giris = GirisTurleri.Contains((int)Sayi(Json.Al(fis, "tur")));
            Ekle(fis, giris ? "Stok Giriş" : "Stok Çıkış", Json.Al(fis, "depo_id"), giris ? 1 : -1);
        }
        foreach (var fis in store.Kayitlar("ambar/depotransferfisi").OfType<JObject>().Where(Aralikta))
        {
            Ekle(fis, "Depo Transfer", Json.Al(fis, "cikis_depo_id"), -1);
            Ekle(fis, "Depo Transfer", Json.Al(fis, "giris_depo_id"), 1);
        }

        var bakiye = 0.0;
        var liste = new JArray();
        foreach (var s in satirlar.OrderBy(x => x.tarih ?? DateTime.MinValue))
        {
            bakiye += s.miktar;
            var fiyat = Sayi(Json.Al(s.satir, "fiyat"));
            liste.Add(new JObject
            {
                ["a_tarih"] = s.tarih,
                ["Evrak_Adi"] = s.evrak,
                ["Evrak_No"] = s.no,
                ["Belge_No"] = s.no,
                ["depo_adi"] = s.depo,
                ["a_mik"] = s.miktar,
                ["GMik"] = s.miktar > 0 ? s.miktar.ToString(CultureInfo.InvariantCulture) : "0",
                ["CMik"] = s.miktar < 0 ? -s.miktar : 0,
                ["KMik"] = bakiye.ToString(CultureInfo.InvariantCulture),
                ["Birim_Fiyat"] = fiyat,
                ["Net_Birim_Fiyat"] = fiyat,
                ["a_tutar"] = Math.Round(Math.Abs(s.miktar) * fiyat, 2)
            });
        }
        return Cevap.Tamam(r, liste);
    }

    /// <summary>
    /// stok/analiz: the analysis of one card (id). "giris" gives, from its slip and transfer lines,
    /// what went into and out of each warehouse and what is left, the total left, how many
    /// warehouses are above and below zero, and the card's last purchase and sales prices; the
    /// other parts (yer) are lists this store keeps no records for, so they come back empty.
    /// </summary>
    public Cevap Analiz(ApiRequest r)
    {
        var stokId = r.Param("id");
        var yer = r.Param("yer") ?? "";
        var stok = store.Kayitlar("stok").OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, Json.IdAnahtari(k) ?? "id"), stokId));
        if (stok == null)
            return Cevap.Hata("kayitbulunamadi");
        if (yer != "giris")
        {
            var alanlar = new Dictionary<string, string>
            {
                ["process_Faturalar"] = "fatura_hareket", ["process_Irsaliyeler"] = "irsaliye_hareket", ["process_Siparisler"] = "siparis_hareket",
                ["process_Teklifler"] = "teklif_hareket", ["process_IsEmirleri"] = "uretim_hareket", ["inventory_Sube"] = "sube_bazli_envanter",
                ["inventory_Barkod"] = "barkod_listesi", ["analyze_Maliyet"] = "maliyetler", ["analyze_OzelFiyatlar"] = "ozel_fiyatlar",
                ["analyze_FiyatListesi"] = "fiyat_listesi"
            };
            var bos = new JObject();
            if (alanlar.TryGetValue(yer, out var alan))
                bos[alan] = new JArray();
            return Cevap.Tamam(r, bos);
        }

        var depolar = store.Kayitlar("ambar").OfType<JObject>().ToList();
        var (giren, cikan) = DepoHareketleri(stokId);

        var envanter = new JArray();
        var kalanlar = new List<double>();
        foreach (var depo in giren.Keys.Union(cikan.Keys))
        {
            var kart = depolar.FirstOrDefault(d => Json.Esit(Json.Al(d, Json.IdAnahtari(d) ?? "id"), depo));
            var kalan = giren.GetValueOrDefault(depo) - cikan.GetValueOrDefault(depo);
            kalanlar.Add(kalan);
            envanter.Add(new JObject
            {
                ["depo_kod"] = kart == null ? depo : Json.Al(kart, "kod"),
                ["depo_adi"] = kart == null ? null : Json.Al(kart, "adi"),
                ["giren_stok"] = giren.GetValueOrDefault(depo).ToString(CultureInfo.InvariantCulture),
                ["cikan_stok"] = cikan.GetValueOrDefault(depo).ToString(CultureInfo.InvariantCulture),
                ["kalan_stok"] = kalan.ToString(CultureInfo.InvariantCulture)
            });
        }
        return Cevap.Tamam(r, new JObject
        {
            ["toplam_stok_miktari"] = kalanlar.Sum(),
            ["depo_arti_miktar"] = kalanlar.Count(k => k > 0),
            ["depo_eksi_miktar"] = kalanlar.Count(k => k < 0),
            ["depo_bazli_envanter"] = envanter,
            ["son_alis_fiyati"] = Sayi(Json.Al(stok, "a_afiyat")),
            ["son_satis_fiyati"] = Sayi(Json.Al(stok, "a_sfiyat")),
            ["devirli_hareket"] = new JArray(),
            ["fiyat_degisim"] = new JArray()
        });
    }

    /// <summary>What the slip and transfer lines of a card (dated between bas and bit, when given) brought into and took out of each warehouse.</summary>
    public (Dictionary<string, double> giren, Dictionary<string, double> cikan) DepoHareketleri(string stokId, DateTime? bas = null, DateTime? bit = null)
    {
        var giren = new Dictionary<string, double>();
        var cikan = new Dictionary<string, double>();
        void Ekle(JObject fis, JToken depoId, bool giris)
        {
            var t = Json.Tarih(Json.Al(fis, "tarih"));
            if (t != null && ((bas != null && t.Value.Date < bas.Value.Date) || (bit != null && t.Value.Date > bit.Value.Date))) return;
            var depo = Json.Metin(depoId) ?? "";
            foreach (var satir in (Json.Al(fis, "detaylar") as JArray ?? new JArray()).OfType<JObject>())
            {
                if (Json.Metin(Json.Al(satir, "stok_id")) != stokId) continue;
                var hedef = giris ? giren : cikan;
                hedef[depo] = hedef.GetValueOrDefault(depo) + Sayi(Json.Al(satir, "miktar"));
            }
        }
        foreach (var fis in store.Kayitlar("stokislem").OfType<JObject>())
            Ekle(fis, Json.Al(fis, "depo_id"), GirisTurleri.Contains((int)Sayi(Json.Al(fis, "tur"))));
        foreach (var fis in store.Kayitlar("ambar/depotransferfisi").OfType<JObject>())
        {
            Ekle(fis, Json.Al(fis, "cikis_depo_id"), false);
            Ekle(fis, Json.Al(fis, "giris_depo_id"), true);
        }
        return (giren, cikan);
    }

    /// <summary>What is left of a card in all warehouses together.</summary>
    public double ToplamKalan(string stokId)
    {
        var (giren, cikan) = DepoHareketleri(stokId);
        return giren.Values.Sum() - cikan.Values.Sum();
    }

    /// <summary>The stored stock slips of the receipt list (receipt types) or of the issue list (the others).</summary>
    public JArray Fisler(bool giris)
        => new JArray(store.Kayitlar("stokislem").OfType<JObject>().Where(f => GirisTurleri.Contains((int)Sayi(Json.Al(f, "tur"))) == giris));

    private static double Sayi(JToken t)
        => double.TryParse(Json.Metin(t), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0;
}
