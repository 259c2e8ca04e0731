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
            if (Json.Metin(satir["cari_id"]) is string cid && cariler.FirstOrDefault(c => Json.Esit(Json.Al(c, Json.IdAnahtari(c) ?? "id"), cid)) is JObject cari)
            {
                satir["cari_kod"] = Json.Al(cari, "kod") ?? Json.Al(cari, "a_kod");
                satir["cari_adi"] = Json.Al(cari, "adi") ?? Json.Al(cari, "a_adi") ?? Json.Al(cari, "unvan");
            }
            if (Json.Metin(satir["doviz_id"]) is string did && dovizler.FirstOrDefault(d => Json.Esit(Json.Al(d, "id"), did)) is JObject doviz)
                satir["doviz_adi"] = Json.Al(doviz, "adi");
            satirlar.Add(satir);
        }
        return satirlar;
    }

    /// <summary>A list page (listpager) of the document table: its rows filtered, sorted and paged.</summary>
    public Cevap Sayfali(ApiRequest r, string tablo) => kayitlar.Sayfali(r, Satirlar(tablo), null);
}
