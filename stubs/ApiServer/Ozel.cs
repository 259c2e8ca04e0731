// Stand-in for the ERP's backend API (not the real server): routes with their own rules (dashboard cards, record counts, filter lookups, Excel uploads).
using System.Globalization;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public class Ozel
{
    /// <summary>Record-count module codes of the client (KayitSayisi.Init) and the tables they count.</summary>
    private static readonly Dictionary<string, string> KayitSayisiTablolari = new(StringComparer.OrdinalIgnoreCase)
    {
        ["SIPFIS"] = "siparis", ["TEKLIF"] = "teklif", ["TALEP"] = "talep", ["CISVIR"] = "carihesap/virman",
        ["FATURA"] = "fatura", ["KHFIS"] = "kasa/kasaislem", ["CHFIS"] = "carihesap", ["STKFIS"] = "stokislem"
    };

    /// <summary>Lookup lists a filter panel may ask for (adi -> table).</summary>
    private static readonly (string adi, string tablo)[] Aramalar =
    {
        ("tur", Numaralar.MaxId), ("sube", "sube"), ("ambar", "ambar"), ("depo", "ambar"), ("doviz", "doviz"), ("banka", "banka"),
        ("kasa", "kasa"), ("personel", "personel"), ("proje", "proje"), ("cari", "cari"), ("stokgrup", "stokgrup")
    };

    private static readonly string[] TutarAlanlari = { "a_geneltoplam", "geneltoplam", "a_genel_toplam", "a_toplam", "toplam", "a_tutar", "tutar", "a_mebla", "mebla" };
    private static readonly string[] TutarAlanlari2 = { "a_dovizli_toplam", "dovizli_toplam", "a_dtoplam", "dtoplam", "a_doviz_tutar", "doviz_tutar", "a_dtutar" };

    private readonly Store store;
    private readonly Kayitlar kayitlar;
    private readonly Raporlar raporlar;

    public Ozel(Store store, Kayitlar kayitlar, Raporlar raporlar)
    {
        this.store = store;
        this.kayitlar = kayitlar;
        this.raporlar = raporlar;
    }

    /// <summary>
    /// dashboard/DashboardCards and the other dashboard actions: the object stored under the route
    /// (filtered by the request's dates like a report); the currency cards (DovizList) come from the
    /// stored currencies when the stored object has none.
    /// </summary>
    public Cevap DashboardKartlari(ApiRequest r)
    {
        var cevap = raporlar.Isle(r, r.Rota.Yol);
        if (!r.Rota.Action.Equals("DashboardCards", StringComparison.OrdinalIgnoreCase))
            return cevap;
        var zarf = (JObject)cevap.Govde;
        var icerik = zarf["ICERIK"] as JObject ?? new JObject();
        if (icerik["DovizList"] == null)
        {
            icerik["DovizList"] = new JArray(store.Kayitlar("doviz").OfType<JObject>().Select(d => new JObject
            {
                ["Code"] = d["kod"],
                ["Name"] = d["adi"],
                ["ForexBuying"] = d["kur"],
                ["ForexSelling"] = d["kur"]
            }));
        }
        zarf["ICERIK"] = icerik;
        return cevap;
    }

    /// <summary>bymgenel/KayitSayisi: per document type of the module's table, the count and the sums of the posted filters' rows.</summary>
    public Cevap KayitSayisi(ApiRequest r)
    {
        var tur = r.Param("tur") ?? "";
        if (!KayitSayisiTablolari.TryGetValue(tur, out var tablo))
            tablo = tur.ToLowerInvariant();
        var liste = kayitlar.Filtrele(store.Kayitlar(tablo), new Dictionary<string, List<string>>(), null);
        var filtreMetni = r.Param("filters");
        if (!string.IsNullOrEmpty(filtreMetni))
        {
            try
            {
                if (Json.Parse(filtreMetni) is JArray f)
                    liste = Kayitlar.FiltreUygula(liste, f);
            }
            catch
            {
            }
        }
        var turlar = store.Kayitlar(Numaralar.MaxId).OfType<JObject>().ToList();
        var dizi = new JArray(liste);
        var turAnahtar = new[] { "a_tur", "tur", "belge_tur" }.Select(x => Kayitlar.Anahtar(dizi, x)).FirstOrDefault(x => x != null);
        var tutar = TutarAlanlari.Select(x => Kayitlar.Anahtar(dizi, x)).FirstOrDefault(x => x != null);
        var tutar2 = TutarAlanlari2.Select(x => Kayitlar.Anahtar(dizi, x)).FirstOrDefault(x => x != null);
        decimal Sayi(JObject o, string k) => k != null && decimal.TryParse(Json.Metin(Json.Al(o, k)), NumberStyles.Any, CultureInfo.InvariantCulture, out var n) ? n : 0;
        var sonuc = new JArray(liste.GroupBy(o => turAnahtar == null ? "" : Json.Metin(Json.Al(o, turAnahtar)) ?? "").Select(g => new JObject
        {
            ["belge_turu"] = turlar.FirstOrDefault(t => Json.Esit(t["Id"], g.Key))?.Value<string>("Adi") ?? g.Key,
            ["kayit_sayisi"] = g.Count(),
            ["kumulatif_toplam"] = g.Sum(o => Sayi(o, tutar)),
            ["kumulatif_toplam2"] = g.Sum(o => Sayi(o, tutar2))
        }));
        return Cevap.Tamam(r, sonuc);
    }

    /// <summary>
    /// X/filtrelistesi: the lookup lists of the filter panel ({adi, degerleri}) from the stored
    /// tables; okc's asks for each of its columns' distinct values instead.
    /// </summary>
    public Cevap FiltreListesi(ApiRequest r, string controller)
    {
        var sonuc = new JArray();
        if (controller.Equals("okc", StringComparison.OrdinalIgnoreCase))
        {
            var okc = store.Kayitlar("okc").OfType<JObject>().ToList();
            foreach (var alan in okc.SelectMany(o => o.Properties()).Where(p => p.Value is JValue).Select(p => p.Name).Distinct())
                sonuc.Add(new JObject { ["adi"] = alan, ["degerleri"] = new JArray(okc.Select(o => Json.Metin(o[alan])).Where(x => x != null).Distinct()) });
            return Cevap.Tamam(r, sonuc);
        }
        foreach (var (adi, tablo) in Aramalar)
            if (store.Var(tablo))
                sonuc.Add(new JObject { ["adi"] = adi, ["degerleri"] = store.Kayitlar(tablo) });
        return Cevap.Tamam(r, sonuc);
    }

    /// <summary>
    /// excelimport: import (multipart upload, type, scheme) keeps the file in the data folder and
    /// a job row, answering its jobId; status answers the job row; root GET/POST/PUT/list keep the
    /// templates (ExcelImportMasterModel) in table excelimport.
    /// </summary>
    public Cevap Excel(ApiRequest r, string a)
    {
        const string isler = "excelimport_isler";
        if (a == "import")
        {
            var dosya = r.Dosyalar?.FirstOrDefault();
            if (dosya == null)
                return Cevap.Hata("dosyabulunamadi");
            var jobId = Guid.NewGuid().ToString();
            var klasor = Path.Combine(store.Klasor, "excel_yuklemeleri");
            Directory.CreateDirectory(klasor);
            var yol = Path.Combine(klasor, jobId + Path.GetExtension(dosya.FileName));
            using (var fs = File.Create(yol))
                dosya.CopyTo(fs);
            store.Degistir(isler, l =>
            {
                l.Add(new JObject
                {
                    ["id"] = Kayitlar.YeniId(l, "id"),
                    ["jobId"] = jobId,
                    ["type"] = r.Param("type"),
                    ["scheme"] = r.Param("scheme"),
                    ["dosya_adi"] = dosya.FileName,
                    ["boyut"] = dosya.Length,
                    ["user_id"] = r.KullaniciId,
                    ["tarih"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss"),
                    ["durum"] = "TAMAMLANDI",
                    ["tamamlandi"] = true
                });
                return 0;
            });
            return Cevap.Tamam(r, jobId);
        }
        if (a == "status")
        {
            var jobId = r.Param("jobId", "id");
            var is_ = store.Kayitlar(isler).OfType<JObject>().FirstOrDefault(x => (string)x["jobId"] == jobId);
            return is_ == null ? Cevap.Hata("islembulunamadi") : Cevap.Tamam(r, is_);
        }
        return null;
    }
}
