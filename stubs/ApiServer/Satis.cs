// Stand-in for the ERP's backend API (not the real server): the sales documents (given quotes) kept with their lines, and the line price of a stock.
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// Table "teklif": one record a quote (the screen's master fields, a_id, a_tur, and its lines under
/// "detaylar"). The list rows carry the names the list screens read (id, tur, kod, belge_no, tarih,
/// cari_kod, cari_adi, tutar_toplam, onay); the account comes from the stored accounts.
/// Table "siparis": one record a received order (the screen's order fields and its lines under
/// "satirlar"); its list rows (Id, Tur, Kod, BelgeNo, Tarih, CariKodu, CariAdi, ToplamTutar) total
/// the lines (TutTop).
/// </summary>
public class Satis
{
    public const string Teklifler = "teklif";
    public const string Siparisler = "siparis";

    private readonly Store store;
    private readonly Kayitlar kayitlar;
    private readonly Numaralar numaralar;

    public Satis(Store store, Kayitlar kayitlar, Numaralar numaralar)
    {
        this.store = store;
        this.kayitlar = kayitlar;
        this.numaralar = numaralar;
    }

    public Cevap Isle(ApiRequest r, string c, string a)
    {
        switch (c, a)
        {
            case ("fatura", "kalemfiyatgetir"):
                return Cevap.Tamam(r, KalemFiyati(r));
            case ("stoklot", "liststokbrm"):
                return Cevap.Tamam(r, StokBirimleri(r.Param("stokId")));
            case ("fatura", "faturapreperation"):
                return Cevap.Tamam(r, FaturaHazirlik(r.Param("tur")));
            case ("teklif", "verilenteklifkaydet"):
                Kaydet(Teklifler, (r.Govde as JObject)?["teklif_master"] as JObject);
                return Cevap.Tamam(r, true);
            case ("teklif", "verilentekliflistpager"):
                return kayitlar.Sayfali(r, new JArray(store.Kayitlar(Teklifler).OfType<JObject>().Select(ListeSatiri)), null);
            case ("teklif", "teklifbilgi"):
                {
                    var istenen = (r.Govde as JArray ?? new JArray()).OfType<JObject>();
                    var liste = istenen.Select(i => Bul(Teklifler, Json.Metin(Json.Al(i, "teklif_id")), Json.Metin(Json.Al(i, "teklif_tur"))))
                        .Where(k => k != null).Select(Basligi);
                    return Cevap.Tamam(r, new JObject { ["teklifList"] = new JArray(liste) });
                }
            case ("siparis", "siparisekle"):
            case ("siparis", "siparisguncelle"):
                {
                    var govde = r.Govde as JObject ?? new JObject();
                    if (govde["siparis"] is not JObject siparis)
                        return null;
                    siparis["satirlar"] = govde["satirlar"]?.DeepClone() ?? new JArray();
                    return Cevap.Tamam(r, a == "siparisekle" ? Kaydet(Siparisler, siparis) : Kaydet(Siparisler, siparis) > 0);
                }
            case ("siparis", "siparislistpager"):
                return kayitlar.Sayfali(r, new JArray(store.Kayitlar(Siparisler).OfType<JObject>().Select(SiparisSatiri)), null);
            case ("siparis", "siparisbilgi"):
                {
                    var istenen = (r.Govde as JArray ?? new JArray()).OfType<JObject>();
                    var liste = istenen.Select(i => Bul(Siparisler, Json.Metin(Json.Al(i, "siparis_id")), Json.Metin(Json.Al(i, "siparis_tur"))))
                        .Where(k => k != null).Select(k => { var b = (JObject)k.DeepClone(); b.Remove("satirlar"); return b; });
                    return Cevap.Tamam(r, new JObject { ["siparisList"] = new JArray(liste) });
                }
            case ("siparis", "alinansiparisdetay"):
                return Cevap.Tamam(r, Bul(Siparisler, r.Param("id"), r.Param("sip_tur"))?["satirlar"]?.DeepClone() ?? new JArray());
            case ("teklif", "verilenteklifdetay"):
                return Cevap.Tamam(r, Bul(Teklifler, r.Param("teklifId"), r.Param("teklifTur"))?["detaylar"]?.DeepClone() ?? new JArray());
        }
        return null;
    }

    /// <summary>
    /// What an invoice screen loads before it starts: the document type's maxid row (with its
    /// evrak_kesin, the date up to which documents are final), the company, and the e-document and
    /// tax lists as stored under their own tables (empty when none is stored).
    /// </summary>
    private JObject FaturaHazirlik(string tur)
    {
        var maxId = numaralar.MaxIdSatiri(tur, "F");
        maxId["evrak_kesin"] ??= new JObject { ["tarih"] = null };
        JArray Liste(string tablo) => new JArray(store.Kayitlar(tablo).OfType<JObject>().Select(x => x.DeepClone()));
        return new JObject
        {
            ["max_id"] = maxId,
            ["firma"] = store.Kayitlar("firma").OfType<JObject>().FirstOrDefault()?.DeepClone(),
            ["ebelge_list"] = new JObject { ["ebelge_senaryo_list"] = Liste("ebelge_senaryo"), ["ebelge_tip_list"] = Liste("ebelge_tip") },
            ["muafiyet_list"] = Liste("muafiyet"),
            ["xslt_list"] = Liste("xslt"),
            ["tevkifat_list"] = Liste("tevkifat"),
            ["teslim_sarti_list"] = Liste("teslim_sarti"),
            ["teslim_sekli_list"] = Liste("teslim_sekli"),
            ["kap_tur_list"] = Liste("kap_tur"),
            ["tasima_arac_list"] = Liste("tasima_arac"),
            ["stopaj_list"] = Liste("stopaj")
        };
    }

    /// <summary>
    /// The units a stock is sold in: its card's main unit (multiplier 1, the card's prices), then the
    /// stored unit rows (table "stoklot") of that stock.
    /// </summary>
    private JArray StokBirimleri(string stokId)
    {
        var liste = new JArray();
        var stok = store.Kayitlar("stok").OfType<JObject>().FirstOrDefault(s => Json.Esit(Json.Al(s, "id"), stokId));
        if (stok == null)
            return liste;
        liste.Add(new JObject { ["a_1birim"] = Json.Al(stok, "a_birim"), ["a_1brmcar"] = "1", ["a_afiyat"] = Json.Al(stok, "a_afiyat") ?? 0, ["a_sfiyat"] = Json.Al(stok, "a_sfiyat") ?? 0 });
        foreach (var lot in store.Kayitlar("stoklot").OfType<JObject>().Where(l => Json.Esit(Json.Al(l, "a_stok_id") ?? Json.Al(l, "stok_id") ?? Json.Al(l, "a_sid"), stokId)))
            liste.Add(new JObject { ["a_1birim"] = Json.Al(lot, "a_1birim"), ["a_1brmcar"] = Json.Metin(Json.Al(lot, "a_1brmcar")) ?? "1", ["a_afiyat"] = Json.Al(lot, "a_afiyat") ?? 0, ["a_sfiyat"] = Json.Al(lot, "a_sfiyat") ?? 0 });
        return liste;
    }

    /// <summary>The sale (SAT) or purchase price of the stock card, in its unit, without currency.</summary>
    private JObject KalemFiyati(ApiRequest r)
    {
        var stok = store.Kayitlar("stok").OfType<JObject>().FirstOrDefault(s => Json.Esit(Json.Al(s, "id"), r.Param("sid")));
        if (stok == null)
            return null;
        var satis = !string.Equals(r.Param("alSat"), "ALS", StringComparison.OrdinalIgnoreCase);
        return new JObject
        {
            ["RET_Fiyat"] = Json.Al(stok, satis ? "a_sfiyat" : "a_afiyat") ?? 0,
            ["RET_DovizID"] = 0,
            ["RET_DovizKur"] = 1,
            ["sabirim"] = Json.Al(stok, "a_birim"),
            ["sbrmcarp"] = 1
        };
    }

    private JObject Bul(string tablo, string id, string tur) =>
        store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, "a_id"), id) && (string.IsNullOrEmpty(tur) || Json.Esit(Json.Al(k, "a_tur"), tur)));

    /// <summary>Inserts the document (a_id 0 gets the next id of its table) or replaces the stored one.</summary>
    private int Kaydet(string tablo, JObject belge)
    {
        if (belge == null)
            return 0;
        return store.Degistir(tablo, l =>
        {
            var id = int.TryParse(Json.Metin(Json.Al(belge, "a_id")), out var n) ? n : 0;
            var eski = id == 0 ? null : l.OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, "a_id"), id.ToString()));
            if (eski != null)
                eski.Replace(belge);
            else
            {
                belge["a_id"] = Kayitlar.YeniId(l, "a_id");
                l.Add(belge);
            }
            return (int)belge["a_id"];
        });
    }

    private static JObject Basligi(JObject belge)
    {
        var b = (JObject)belge.DeepClone();
        b.Remove("detaylar");
        return b;
    }

    private JObject SiparisSatiri(JObject belge)
    {
        var cari = store.Kayitlar("cari").OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, "id"), Json.Metin(Json.Al(belge, "a_cari_id"))));
        var satirlar = (belge["satirlar"] as JArray ?? new JArray()).OfType<JObject>();
        return new JObject
        {
            ["Id"] = Json.Al(belge, "a_id"),
            ["Tur"] = Json.Al(belge, "a_tur"),
            ["a_tur"] = Json.Al(belge, "a_tur"),
            ["Kod"] = Json.Al(belge, "a_kod"),
            ["BelgeNo"] = Json.Al(belge, "a_bno"),
            ["Tarih"] = Json.Al(belge, "a_tarih"),
            ["CariKodu"] = Json.Al(cari, "kod"),
            ["CariAdi"] = Json.Al(cari, "adi"),
            ["ToplamTutar"] = satirlar.Sum(x => (double?)Json.Al(x, "TutTop") ?? 0),
            ["KdvHaricTutar"] = satirlar.Sum(x => (double?)Json.Al(x, "Tutar") ?? 0),
            ["Kesin"] = Json.Esit(Json.Al(belge, "a_kesin"), "1")
        };
    }

    private JObject ListeSatiri(JObject belge)
    {
        var cari = store.Kayitlar("cari").OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, "id"), Json.Metin(Json.Al(belge, "a_cari_id"))));
        return new JObject
        {
            ["id"] = Json.Al(belge, "a_id"),
            ["tur"] = Json.Al(belge, "a_tur"),
            ["a_tur"] = Json.Al(belge, "a_tur"),
            ["kod"] = Json.Al(belge, "a_kod"),
            ["belge_no"] = Json.Al(belge, "a_bno"),
            ["tarih"] = Json.Al(belge, "a_tarih"),
            ["cari_kod"] = Json.Al(cari, "kod"),
            ["cari_adi"] = Json.Al(cari, "adi"),
            ["tutar_toplam"] = Json.Al(belge, "a_tuttop"),
            ["onay"] = Json.Esit(Json.Al(belge, "a_kesin"), "1"),
            ["aciklama"] = Json.Al(belge, "a_ack")
        };
    }
}
