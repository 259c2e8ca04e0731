// Stand-in for the ERP's backend API (not the real server): the document lists of the purchasing screens, drawn from the stored documents.
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// Documents (requests, quotes, orders, waybills, invoices) are stored as the screens send them:
/// the header's a_* values at the top, the lines in their arrays. Their list pages read a row shape
/// of their own (belge_no, islem_no, tarih, tutar_toplam, cari_adi...); this draws those rows from
/// the stored headers, keeping the stored values beside them.
/// </summary>
public class Belgeler
{
    /// <summary>List key -> the header keys it is read from, first found wins.</summary>
    private static readonly (string ad, string[] kaynak)[] Alanlar =
    {
        ("id", new[] { "a_id", "id" }),
        ("tur", new[] { "a_tur", "tur" }),
        ("tarih", new[] { "a_tarih", "tarih" }),
        ("belge_no", new[] { "a_bno", "bno", "belge_no" }),
        ("islem_no", new[] { "a_kod", "kod" }),
        ("kod", new[] { "a_kod", "kod" }),
        ("aciklama", new[] { "a_ack", "ack", "aciklama" }),
        ("iskonto_toplam", new[] { "a_isktop", "isktop" }),
        ("kdv_toplam", new[] { "a_kdvtop", "kdvtop" }),
        ("tutar_toplam", new[] { "a_tuttop", "tuttop", "a_geneltoplam" }),
        ("doviz_id", new[] { "a_did", "did" }),
        ("doviz_kur", new[] { "a_dkur", "dkur" }),
        ("doviz_tutar", new[] { "a_dtut", "dtut" }),
        ("cari_id", new[] { "a_cid", "a_cari_id", "cari_id", "cid" }),
        ("kayit_tarihi", new[] { "a_cdate" }),
        ("kayit_saati", new[] { "a_ctime" }),
        ("degistirilme_tarihi", new[] { "a_mdate" }),
        ("degistirilme_saati", new[] { "a_mtime" }),
        // The order list reads the same values under names of its own.
        ("Id", new[] { "a_id", "id" }),
        ("Tur", new[] { "a_tur", "tur" }),
        ("Tarih", new[] { "a_tarih", "tarih" }),
        ("BelgeNo", new[] { "a_bno", "bno" }),
        ("Kod", new[] { "a_kod", "kod" }),
        ("Aciklama", new[] { "a_ack", "ack" }),
        ("ToplamTutar", new[] { "a_tuttop", "tuttop" }),
        ("DovizKuru", new[] { "a_dkur", "dkur" }),
        ("DovizTutari", new[] { "a_dtut", "dtut" }),
    };

    private readonly Store store;
    private readonly Kayitlar kayitlar;

    public Belgeler(Store store, Kayitlar kayitlar)
    {
        this.store = store;
        this.kayitlar = kayitlar;
    }

    /// <summary>The list rows of a document table (talep, teklif, siparis, irsaliye, fatura).</summary>
    public JArray Satirlar(string tablo)
    {
        var cariler = store.Kayitlar("cari").OfType<JObject>().ToList();
        var dovizler = store.Kayitlar("doviz").OfType<JObject>().ToList();
        var satirlar = new JArray();
        foreach (var belge in store.Kayitlar(tablo).OfType<JObject>())
        {
            var satir = new JObject();
            foreach (var p in belge.Properties().Where(p => p.Value is not JArray && p.Value is not JObject))
                satir[p.Name] = p.Value.DeepClone();
            foreach (var (ad, kaynak) in Alanlar)
            {
                var deger = kaynak.Select(k => Json.Al(belge, k)).FirstOrDefault(v => v != null && v.Type != JTokenType.Null);
                if (deger != null)
                    satir[ad] = deger.DeepClone();
            }
            // An approved (a_kesin 1 or onay true) document is shown as approved.
            var kesin = Json.Metin(Json.Al(belge, "a_kesin"));
            var onay = Json.Al(belge, "onay") ?? Json.Al(belge, "onaylı") ?? Json.Al(belge, "a_onay");
            satir["onay"] = kesin == "1" || (onay?.Type == JTokenType.Boolean && (bool)onay) || Json.Metin(onay) == "1";
            satir["Kesin"] = satir["onay"];
            if (Json.Metin(satir["cari_id"]) is string cid && cariler.FirstOrDefault(c => Json.Esit(Json.Al(c, Json.IdAnahtari(c) ?? "id"), cid)) is JObject cari)
            {
                satir["cari_kod"] = Json.Al(cari, "kod") ?? Json.Al(cari, "a_kod");
                satir["cari_adi"] = Json.Al(cari, "adi") ?? Json.Al(cari, "a_adi") ?? Json.Al(cari, "unvan");
                satir["CariKodu"] = satir["cari_kod"];
                satir["CariAdi"] = satir["cari_adi"];
            }
            if (Json.Metin(satir["doviz_id"]) is string did && dovizler.FirstOrDefault(d => Json.Esit(Json.Al(d, "id"), did)) is JObject doviz)
                satir["doviz_adi"] = Json.Al(doviz, "adi");
            satirlar.Add(satir);
        }
        return satirlar;
    }

    /// <summary>A list page (listpager) of the document table: its rows filtered, sorted and paged.</summary>
    public Cevap Sayfali(ApiRequest r, string tablo) => kayitlar.Sayfali(r, Satirlar(tablo), null);

    /// <summary>
    /// fatura/kalemfiyatgetir: the price a document line starts with, from the stock card named by
    /// sid (or skod): the purchase price for "AL", the sale price otherwise; the card's currency
    /// (none: the local one at rate 1), its unit and its sale discount as the first discount.
    /// </summary>
    public Cevap KalemFiyat(ApiRequest r)
    {
        var sid = r.Param("sid");
        var skod = r.Param("skod");
        var stok = store.Kayitlar("stok").OfType<JObject>().FirstOrDefault(s =>
            (!Json.Bos(sid) && Json.Esit(Json.Al(s, "id"), sid)) || (Json.Bos(sid) && !string.IsNullOrEmpty(skod) && Json.Esit(Json.Al(s, "kod"), skod)));
        if (stok == null)
            return Cevap.Tamam(r, JValue.CreateNull());
        var alis = string.Equals(r.Param("alSat"), "AL", StringComparison.OrdinalIgnoreCase);
        double Sayi(params string[] adlar) => adlar.Select(a => Json.Al(stok, a)).Where(v => v != null && v.Type is JTokenType.Integer or JTokenType.Float)
            .Select(v => (double)v).FirstOrDefault();
        var did = (int)Sayi(alis ? "a_adoviz" : "a_sdoviz", "a_doviz");
        var kur = did == 0 ? 1 : store.Kayitlar("doviz").OfType<JObject>().Where(d => Json.Esit(Json.Al(d, "id"), did.ToString()))
            .Select(d => Json.Al(d, "kur")).Where(v => v != null && v.Type is JTokenType.Integer or JTokenType.Float).Select(v => (double)v).FirstOrDefault();
        return Cevap.Tamam(r, new JObject
        {
            ["RET_Fiyat"] = Sayi(alis ? "a_afiyat" : "a_sfiyat"),
            ["RET_DovizID"] = did,
            ["RET_DovizKur"] = kur == 0 ? 1 : kur,
            ["RET_Isk1"] = alis ? 0 : Sayi("a_sisk"),
            ["RET_Isk2"] = 0, ["RET_Isk3"] = 0, ["RET_Isk4"] = 0, ["RET_Isk5"] = 0, ["RET_Isk6"] = 0,
            ["sabirim"] = Json.Al(stok, "a_birim"),
            ["sbrmcarp"] = 1,
            ["stur"] = Json.Al(stok, "a_tur")
        });
    }
}
