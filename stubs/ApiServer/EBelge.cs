// Stand-in for the ERP's backend API (not the real server): the e-document routes. The integrator (the
// outside e-document provider) is played by the store: sent documents are kept in "edevlet/belge",
// receivers' mailboxes are the rows of "edevlet/postakutusu", incoming e-invoices the rows of
// "edevlet/gelenefatura"; documents are drawn from the stored waybills and invoices.
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public class EBelge
{
    public const string Belgeler = "edevlet/belge";
    public const string PostaKutulari = "edevlet/postakutusu";
    public const string GelenFaturalar = "edevlet/gelenefatura";
    private const string Irsaliyeler = "irsaliye";
    private const string Faturalar = "fatura";

    private readonly Store store;
    private readonly Kayitlar kayitlar;

    public EBelge(Store store, Kayitlar kayitlar)
    {
        this.store = store;
        this.kayitlar = kayitlar;
    }

    public Cevap Isle(ApiRequest r, string a)
    {
        switch (a)
        {
            case "eirsaliyegonderlist":
                return IrsaliyeListesi(r);
            case "irsaliyegonder":
            case "faturagonder":
                return Gonder(r, a == "irsaliyegonder" ? Irsaliyeler : null);
            case "faturagoruntule":
                return Goruntule(r);
            case "gelenefaturalist":
                return GelenFaturaListesi(r);
            case "erpaktar" when r.Verb == "GET":
                return ErpAktarGetir(r);
            case "erpaktar":
                return ErpAktar(r);
        }
        return null;
    }

    /// <summary>
    /// The stored e-waybills (waybills whose e-document part, ebelgeDetay, is of kind 3) as the e-waybill list
    /// shows them, each with the uuid of its sent e-document; a waybill with no currency (a_did) is in the local one, id 0.
    /// </summary>
    private Cevap IrsaliyeListesi(ApiRequest r)
    {
        var gonderilen = store.Kayitlar(Belgeler).OfType<JObject>().ToList();
        var satirlar = new JArray();
        foreach (var k in store.Kayitlar(Irsaliyeler).OfType<JObject>())
        {
            var id = Json.Metin(Json.Al(k, "a_id"));
            var tur = Json.Metin(Json.Al(k, "a_tur"));
            var belge = gonderilen.LastOrDefault(b => Json.Metin(b["fatid"]) == id && Json.Metin(b["fattur"]) == tur);
            var sevk = Json.Al(k, "irsaliyeDetay") as JObject ?? new JObject();
            var ebelge = Json.Al(k, "ebelgeDetay") as JObject ?? new JObject();
            if (!Json.Esit(Json.Al(ebelge, "ebelge"), "3"))
                continue;
            satirlar.Add(new JObject
            {
                ["a_id"] = id,
                ["a_tur"] = tur,
                ["a_bno"] = Json.Al(k, "a_bno"),
                ["a_fcari"] = Json.Al(k, "a_fcari"),
                ["a_fvno"] = Json.Al(k, "a_fvno"),
                ["a_tarih"] = Json.Al(k, "a_tarih"),
                ["a_tuttop"] = Toplam(k),
                ["a_kid"] = belge?["uuid"],
                ["irsno"] = Json.Metin(Json.Al(k, "a_irsaliye")) ?? Json.Metin(Json.Al(k, "a_bno")),
                ["Plaka"] = Json.Al(sevk, "a_pplaka"),
                ["Sevk_Tarih"] = Json.Metin(Json.Al(sevk, "a_gontar")) ?? Json.Metin(Json.Al(k, "a_irsaliyetar")) ?? Json.Metin(Json.Al(k, "a_tarih")),
                ["Senaryo"] = TanimAlani("ebelge_senaryo", Json.Al(ebelge, "ebelge_senaryo"), "adi"),
                ["Para_Birimi"] = TanimAlani("doviz", Json.Metin(Json.Al(k, "a_did")) ?? "0", "kod"),
            });
        }
        var filtrelenmis = kayitlar.Filtrele(satirlar, r.Parametreler, null);
        return Cevap.Tamam(r, new JArray(filtrelenmis));
    }

    /// <summary>A value of the type table's record (e-document scenario, currency) a document names by its id.</summary>
    private JToken TanimAlani(string tablo, JToken id, string alan) =>
        store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(o => Json.Esit(Json.Al(o, "id"), Json.Metin(id)))?[alan];

    private static double Toplam(JObject k)
    {
        if (double.TryParse(Json.Metin(Json.Al(k, "a_tuttop")), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var t))
            return t;
        // A line's amount, or its quantity times its price as the waybill screen saves them (s_miktar, s_fiyat).
        return Math.Round(Satirlar(k).Sum(s => (Json.Metin(Json.Al(s, "s_tutar")) ?? Json.Metin(Json.Al(s, "a_tutar"))) is { } tutar
            ? Satis.Sayi(tutar) : Satis.Sayi(Json.Al(s, "s_miktar")) * Satis.Sayi(Json.Al(s, "s_fiyat"))), 2);
    }

    /// <summary>The e-document scenarios and types (ebelge/list), as stored under their own tables.</summary>
    public Cevap Listeler(ApiRequest r) => Cevap.Tamam(r, new JObject
    {
        ["ebelge_senaryo_list"] = new JArray(store.Kayitlar("ebelge_senaryo").Select(x => x.DeepClone())),
        ["ebelge_tip_list"] = new JArray(store.Kayitlar("ebelge_tip").Select(x => x.DeepClone()))
    });

    private static IEnumerable<JObject> Satirlar(JObject k) =>
        k.Properties().Where(p => p.Value is JArray a && a.Count > 0 && a.All(x => x is JObject)).SelectMany(p => ((JArray)p.Value).OfType<JObject>());

    /// <summary>
    /// Sends (or previews) the stored document named by fatid/fattur. A receiver with more than one
    /// mailbox and no address chosen gets the mailbox question; a sent document is kept with a new uuid.
    /// </summary>
    private Cevap Gonder(ApiRequest r, string tablo)
    {
        var istek = r.Govde as JObject ?? new JObject();
        var fatid = Json.Metin(Json.Al(istek, "fatid")) ?? r.Param("fatid");
        var fattur = Json.Metin(Json.Al(istek, "fattur")) ?? r.Param("fattur");
        var kaynakTablo = tablo ?? (Json.Metin(Json.Al(istek, "documentType"))?.Contains("IRSALIYE", StringComparison.OrdinalIgnoreCase) == true ? Irsaliyeler : Faturalar);
        var kayit = store.Kayitlar(kaynakTablo).OfType<JObject>().FirstOrDefault(o => Json.Metin(Json.Al(o, "a_id")) == fatid && (fattur == null || Json.Metin(Json.Al(o, "a_tur")) == fattur))
            ?? store.Kayitlar(kaynakTablo).OfType<JObject>().FirstOrDefault(o => Json.Metin(Json.Al(o, "a_id")) == fatid);
        if (kayit == null)
            return Cevap.Hata("kayitbulunamadi");

        var html = Html(kayit, kaynakTablo == Irsaliyeler ? "e-İrsaliye" : "e-Fatura");
        if (Json.Al(istek, "onizleme")?.Value<bool>() == true)
            return Cevap.Tamam(r, html);

        var alici = Json.Metin(Json.Al(istek, "aliciTcVkn")) ?? Json.Metin(Json.Al(kayit, "a_fvno"));
        var adres = Json.Metin(Json.Al(istek, "aliciAdresi"));
        var kutular = store.Kayitlar(PostaKutulari).OfType<JObject>().Where(o => !string.IsNullOrEmpty(alici) && Json.Metin(Json.Al(o, "identifier")) == alici).ToList();
        if (kutular.Count > 1 && string.IsNullOrEmpty(adres))
            return Cevap.Zarf(Durum.PostaKutusuSecimi, "postakutususecimi", new JArray(kutular).ToString(Newtonsoft.Json.Formatting.None));
        if (string.IsNullOrEmpty(adres) && kutular.Count == 1)
            adres = Json.Metin(kutular[0]["alias"]);

        var uuid = Guid.NewGuid().ToString();
        store.Degistir(Belgeler, l =>
        {
            l.Add(new JObject
            {
                ["id"] = Kayitlar.YeniId(l, "id"),
                ["uuid"] = uuid,
                ["fatid"] = fatid,
                ["fattur"] = Json.Metin(Json.Al(kayit, "a_tur")),
                ["documentType"] = Json.Al(istek, "documentType"),
                ["belge_no"] = Json.Al(kayit, "a_bno"),
                ["alici"] = alici,
                ["aliciAdresi"] = adres,
                ["seri"] = Json.Al(istek, "seriKodu") ?? Json.Al(istek, "seriNumarasi"),
                ["tarih"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"),
                ["html"] = html
            });
            return 0;
        });
        return Cevap.Tamam(r, uuid);
    }

    private static string Html(JObject k, string baslik)
    {
        string E(JToken t) => WebUtility.HtmlEncode(Json.Metin(t) ?? "");
        var sb = new StringBuilder();
        sb.Append("<div class='ebelge'><h3>").Append(baslik).Append("</h3><table>");
        foreach (var ad in new[] { "a_bno", "a_tarih", "a_fcari", "a_fvno", "a_fvda", "a_fadres1", "a_ack" })
            if (Json.Al(k, ad) is JToken t && !Json.Bos(Json.Metin(t)))
                sb.Append("<tr><th>").Append(ad).Append("</th><td>").Append(E(t)).Append("</td></tr>");
        sb.Append("</table>");
        var satirlar = Satirlar(k).ToList();
        if (satirlar.Count > 0)
        {
            var adlar = satirlar.SelectMany(s => s.Properties().Where(p => p.Value is JValue && !Json.Bos(Json.Metin(p.Value))).Select(p => p.Name)).Distinct().ToList();
            sb.Append("<table class='satirlar'><tr>");
            foreach (var ad in adlar) sb.Append("<th>").Append(ad).Append("</th>");
            sb.Append("</tr>");
            foreach (var s in satirlar)
            {
                sb.Append("<tr>");
                foreach (var ad in adlar) sb.Append("<td>").Append(E(s[ad])).Append("</td>");
                sb.Append("</tr>");
            }
            sb.Append("</table>");
        }
        sb.Append("</div>");
        return sb.ToString();
    }

    /// <summary>A stored document by uuid (sent ones and incoming e-invoices): HTML as drawn, XML of its values, PDF as the HTML in base64.</summary>
    private Cevap Goruntule(ApiRequest r)
    {
        var uuid = r.Param("uuid");
        var belge = store.Kayitlar(Belgeler).OfType<JObject>().FirstOrDefault(o => Json.Metin(o["uuid"]) == uuid);
        string html;
        JObject kaynak = belge;
        if (belge != null)
            html = Json.Metin(belge["html"]);
        else
        {
            kaynak = store.Kayitlar(GelenFaturalar).OfType<JObject>().FirstOrDefault(o => Json.Metin(Json.Al(o, "uuid")) == uuid);
            if (kaynak == null)
                return Cevap.Hata("belgebulunamadi");
            html = Html(kaynak, "e-Fatura");
        }
        var tur = (r.Param("contentType") ?? "HTML").ToUpperInvariant();
        if (tur == "XML")
        {
            var x = new StringBuilder("<Belge>");
            foreach (var p in kaynak.Properties().Where(p => p.Value is JValue && p.Name != "html"))
                x.Append('<').Append(p.Name).Append('>').Append(WebUtility.HtmlEncode(Json.Metin(p.Value) ?? "")).Append("</").Append(p.Name).Append('>');
            return Cevap.Tamam(r, x.Append("</Belge>").ToString());
        }
        if (tur == "PDF")
            return Cevap.Tamam(r, Convert.ToBase64String(Encoding.UTF8.GetBytes(html)));
        return Cevap.Tamam(r, html);
    }

    /// <summary>The incoming e-invoices as their list shows them: number, uuid, date, the seller's name (its account) and the total of the invoice's lines.</summary>
    private Cevap GelenFaturaListesi(ApiRequest r)
    {
        var satirlar = new JArray(store.Kayitlar(GelenFaturalar).OfType<JObject>().Select(g => new JObject
        {
            ["documentId"] = Json.Al(g, "documentId"),
            ["documentUuid"] = Json.Al(g, "uuid"),
            ["issueDate"] = Json.Al(g, "tarih"),
            ["sourceTitle"] = Json.Al(store.Kayitlar("cari").OfType<JObject>().FirstOrDefault(c => Json.Esit(Json.Al(c, "id"), Json.Metin(Json.Al(g, "cari")))), "adi"),
            ["payableAmount"] = ((Json.Al(g, "invoice") as JObject)?["satirlar"] as JArray ?? new JArray()).OfType<JObject>()
                .Sum(s => (double?)Json.Al(s, "SatirTutari") + (double?)Json.Al(s, "vergiTutari") ?? 0)
        }));
        return Cevap.Tamam(r, new JArray(kayitlar.Filtrele(satirlar, r.Parametreler, null)));
    }

    /// <summary>The incoming e-invoice named by uuid (or documentId) as the ERP import screen reads it, with the account's waybills not tied to an invoice.</summary>
    private Cevap ErpAktarGetir(ApiRequest r)
    {
        var uuid = r.Param("uuid");
        var docId = r.Param("documentId");
        var gelen = store.Kayitlar(GelenFaturalar).OfType<JObject>()
            .FirstOrDefault(o => (!string.IsNullOrEmpty(uuid) && Json.Metin(Json.Al(o, "uuid")) == uuid) || (!string.IsNullOrEmpty(docId) && Json.Metin(Json.Al(o, "documentId")) == docId));
        if (gelen == null)
            return Cevap.Hata("belgebulunamadi");
        var model = (JObject)gelen.DeepClone();
        var cari = Json.Metin(Json.Al(model, "cari"));
        var bagli = store.Kayitlar(Faturalar).OfType<JObject>().Select(f => Json.Metin(Json.Al(f, "irsaliye_id"))).Where(x => x != null).ToHashSet();
        model["irsaliye_listesi"] = new JArray(store.Kayitlar(Irsaliyeler).OfType<JObject>()
            .Where(i => (cari == null || Json.Metin(Json.Al(i, "a_cari_id")) == cari) && !bagli.Contains(Json.Metin(Json.Al(i, "a_id"))))
            .Select(i => new JObject
            {
                ["id"] = Json.Al(i, "a_id"),
                ["tur"] = Json.Al(i, "a_tur"),
                ["islem_no"] = Json.Al(i, "a_kod"),
                ["cari_id"] = Json.Al(i, "a_cari_id"),
                ["belge_no"] = Json.Al(i, "a_bno"),
                ["tarih"] = Json.Al(i, "a_tarih"),
                ["aciklama"] = Json.Al(i, "a_ack")
            }));
        return Cevap.Tamam(r, model);
    }

    /// <summary>Turns the posted incoming e-invoice into an ERP invoice record and marks the e-invoice as taken in.</summary>
    private Cevap ErpAktar(ApiRequest r)
    {
        if (r.Govde is not JObject istek)
            return Cevap.Hata("eksikbilgi");
        var detay = Json.Al(istek, "detay") as JArray ?? new JArray();
        var bno = Json.Metin(Json.Al(istek, "bno"));
        var fatura = new JObject
        {
            ["a_tur"] = Json.Al(istek, "tur"),
            ["a_bno"] = bno,
            ["a_ack"] = Json.Al(istek, "aciklama"),
            ["a_cari_id"] = Json.Al(istek, "cari"),
            ["a_ambar_id"] = Json.Al(istek, "depo"),
            ["a_sube_id"] = Json.Al(istek, "sube"),
            ["a_did"] = Json.Al(istek, "did"),
            ["a_dkur"] = Json.Al(istek, "dkur"),
            ["a_vadetarihi"] = Json.Al(istek, "vade_tarih"),
            ["a_tarih"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"),
            ["a_proje"] = Json.Al(istek, "proje"),
            ["a_onay"] = Json.Al(istek, "onay"),
            ["kdv_dahil"] = Json.Al(istek, "kdvdh"),
            ["irsaliye_id"] = Json.Al(istek, "irsaliye_id"),
            ["irsaliye_tur"] = Json.Al(istek, "irsaliye_tur"),
            ["faturaDetay"] = detay.DeepClone()
        };
        store.Degistir(Faturalar, l =>
        {
            fatura["a_id"] = Kayitlar.YeniId(l, "a_id");
            l.Add(fatura);
            return 0;
        });
        store.Degistir(GelenFaturalar, l =>
        {
            foreach (var g in l.OfType<JObject>().Where(o => bno != null && Json.Metin(Json.Al(o, "bno")) == bno))
                g["erp_fatura_id"] = fatura["a_id"];
            return 0;
        });
        return Cevap.Tamam(r, true);
    }
}
