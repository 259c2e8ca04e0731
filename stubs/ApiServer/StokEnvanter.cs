// Stand-in for the ERP's backend API (not the real server): the stock inventory between two dates, a card's movements and the receipt and issue slip lists, from the stored stock slips and warehouse transfers.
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

    /// <summary>The stored stock slips of the receipt list (receipt types) or of the issue list (the others).</summary>
    public JArray Fisler(bool giris)
        => new JArray(store.Kayitlar("stokislem").OfType<JObject>().Where(f => GirisTurleri.Contains((int)Sayi(Json.Al(f, "tur"))) == giris));

    private static double Sayi(JToken t)
        => double.TryParse(Json.Metin(t), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0;
}
