// Stand-in for the ERP's backend API (not the real server): routes with their own rules (dashboard cards, record counts, filter lookups, Excel uploads, price lists).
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
    private static readonly string[] DovizliTutarAlanlari = { "a_dovizli_toplam", "dovizli_toplam", "a_dtoplam", "dtoplam", "a_doviz_tutar", "doviz_tutar", "a_dtutar" };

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
    /// dashboard/DashboardCards: the cards read only the currencies (DovizList), so they are the
    /// stored currencies with their rate; the other dashboard actions answer like a report.
    /// </summary>
    public Cevap DashboardKartlari(ApiRequest r)
    {
        if (!r.Rota.Action.Equals("DashboardCards", StringComparison.OrdinalIgnoreCase))
            return raporlar.Isle(r, r.Rota.Yol);
        return Cevap.Tamam(r, new JObject
        {
            ["DovizList"] = new JArray(store.Kayitlar("doviz").OfType<JObject>().Select(d => new JObject
            {
                ["Code"] = d["kod"],
                ["Name"] = d["adi"],
                ["ForexBuying"] = d["kur"],
                ["ForexSelling"] = d["kur"]
            }))
        });
    }

    /// <summary>
    /// kullanici/list, kullanici (GET) and kullanici/kart: the users the sign-in reads (table
    /// "kullanicilar"), shown as the user screens name them: a_id = a_userid, a_kod = kullanici_kodu,
    /// a_adi = kullanici_adi (the sign-in name), a_akpas = aktif ("Aktif"/"Pasif"), a_rolid = rol_id;
    /// a_sifre is written (sifre) but never answered.
    /// </summary>
    public Cevap Kullanicilar(ApiRequest r, string eylem)
    {
        var alanlar = new (string ekran, string tablo)[] { ("a_id", "a_userid"), ("a_kod", "kullanici_kodu"), ("a_adi", "kullanici_adi"), ("a_rolid", "rol_id") };
        JObject Ekran(JObject k)
        {
            var o = new JObject();
            foreach (var (ekran, tablo) in alanlar)
                o[ekran] = k[tablo]?.DeepClone();
            o["a_akpas"] = k.Value<bool?>("aktif") == false ? "Pasif" : "Aktif";
            return o;
        }
        var id = r.Param("id", "a_id");
        if (r.Verb == "GET")
        {
            var kullanicilar = store.Kayitlar(Auth.Kullanicilar).OfType<JObject>();
            if (eylem == "list")
                return Cevap.Tamam(r, new JArray(kullanicilar.Select(Ekran)));
            var k = kullanicilar.FirstOrDefault(x => Json.Esit(x["a_userid"], id));
            return Cevap.Tamam(r, k == null ? JValue.CreateNull() : Ekran(k));
        }
        if (eylem != "kart" || r.Govde is not JObject gelen)
            return null;
        var sonuc = store.Degistir(Auth.Kullanicilar, l =>
        {
            var gelenId = Json.Metin(gelen["a_id"]);
            var k = Json.Bos(gelenId) ? null : l.OfType<JObject>().FirstOrDefault(x => Json.Esit(x["a_userid"], gelenId));
            if (k == null)
            {
                if (r.Verb != "POST")
                    return null;
                k = new JObject { ["a_userid"] = Kayitlar.YeniId(l, "a_userid"), ["superuser"] = 0, ["a_2fa"] = false };
                if (l.OfType<JObject>().FirstOrDefault()?["userFrm"] is JObject frm)
                    k["userFrm"] = frm.DeepClone();
                l.Add(k);
            }
            foreach (var (ekran, tablo) in alanlar.Skip(1))
                if (gelen[ekran] != null)
                    k[tablo] = gelen[ekran].DeepClone();
            if (!Json.Bos(Json.Metin(gelen["a_sifre"])))
                k["sifre"] = gelen["a_sifre"].DeepClone();
            if (gelen["a_akpas"] != null)
                k["aktif"] = !string.Equals(Json.Metin(gelen["a_akpas"]), "Pasif", StringComparison.OrdinalIgnoreCase);
            if (k["userFrm"] is JObject f)
            {
                f["KullaniciAdi"] = k["kullanici_adi"]?.DeepClone();
                f["KullaniciKodu"] = k["kullanici_kodu"]?.DeepClone();
            }
            return k;
        });
        if (sonuc == null)
            return Cevap.Hata("kayitbulunamadi");
        return r.Verb == "POST" ? Cevap.Tamam(r, sonuc["a_userid"]) : Cevap.Tamam(r, true);
    }

    /// <summary>
    /// servisIslem/get and insert: a service record is keyed by its device (a_cid; "id" on get) and
    /// visit number (a_sira). Get answers that record; insert writes it over the stored one with the
    /// same key, else adds it, and answers its row id.
    /// </summary>
    public Cevap ServisKaydi(ApiRequest r, string eylem)
    {
        const string tablo = "servisIslem";
        bool Ayni(JObject k, string cid, string sira) => Json.Esit(Json.Al(k, "a_cid"), cid) && (Json.Bos(sira) || Json.Esit(Json.Al(k, "a_sira"), sira));
        if (eylem == "get")
        {
            var cid = r.Param("id", "cid");
            var sira = r.Param("sira");
            var kayit = store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(k => Ayni(k, cid, sira));
            return Cevap.Tamam(r, (JToken)kayit ?? JValue.CreateNull());
        }
        if (r.Govde is not JObject gelen)
            return Cevap.Hata("kayitbulunamadi");
        var id = store.Degistir(tablo, l =>
        {
            var varolan = l.OfType<JObject>().FirstOrDefault(k => Ayni(k, Json.Metin(Json.Al(gelen, "a_cid")), Json.Metin(Json.Al(gelen, "a_sira"))));
            if (varolan != null)
            {
                foreach (var p in gelen.Properties())
                    varolan[p.Name] = p.Value.DeepClone();
                return varolan["id"];
            }
            var yeni = (JObject)gelen.DeepClone();
            yeni["id"] = l.OfType<JObject>().Select(k => k.Value<int?>("id") ?? 0).DefaultIfEmpty(0).Max() + 1;
            l.Add(yeni);
            return yeni["id"];
        });
        return Cevap.Tamam(r, id);
    }

    /// <summary>
    /// The detail of a service record (its faults "servisIslem/ariza", staff work "servisIslem/personel"
    /// and parts "servisIslem/malzeme"): each row carries the record's device (a_cid) and visit
    /// number (a_sira). GET answers the rows of the device ("id" or "cid") and visit ("sira");
    /// DELETE removes the row with that a_id and a_sira (giriscikis: a fault entry).
    /// </summary>
    public Cevap ServisDetayi(ApiRequest r, string eylem)
    {
        var tablo = "servisIslem/" + (eylem == "giriscikis" ? "ariza" : eylem);
        var sira = r.Param("sira");
        if (r.Verb == "DELETE")
        {
            var id = r.Param("id");
            var silinen = store.Degistir(tablo, l =>
            {
                var k = l.OfType<JObject>().FirstOrDefault(o => Json.Esit(Json.Al(o, "a_id"), id) && Json.Esit(Json.Al(o, "a_sira"), sira));
                return k != null && l.Remove(k);
            });
            return Cevap.Tamam(r, silinen);
        }
        if (r.Verb != "GET")
            return null;
        var cid = r.Param("cid") ?? r.Param("id");
        return Cevap.Tamam(r, new JArray(store.Kayitlar(tablo).OfType<JObject>()
            .Where(o => Json.Esit(Json.Al(o, "a_cid"), cid) && (Json.Bos(sira) || Json.Esit(Json.Al(o, "a_sira"), sira)))));
    }

    /// <summary>
    /// Fiscal periods (table "peryot": firma, sira, adi, baslangic_tarih, bitis_tarih). list?firma=F:
    /// the company's periods; a company with none stored has the period its card names
    /// (mali_donem_baslangic, mali_donem_bitis) as period 1. PUT writes the posted period (by sira)
    /// of the posted company (firma; the signed-in one when it names none); POST adds one to it (an
    /// error if its sira is taken; the card's period is stored with it); DELETE?firma=F&amp;kod=S
    /// removes period S of company F.
    /// </summary>
    public Cevap Peryotlar(ApiRequest r, string eylem)
    {
        const string tablo = "peryot";
        bool Ayni(JObject k, string firma, string sira) => Json.Esit(Json.Al(k, "firma"), firma) && Json.Esit(Json.Al(k, "sira"), sira);
        if (eylem == "list" && r.Verb == "GET")
        {
            return Cevap.Tamam(r, new JArray(Donemler(store.Kayitlar(tablo), r.Param("firma"))));
        }
        if (eylem != "")
            return null;
        JToken Firma(JObject govde) => Json.Bos(Json.Metin(Json.Al(govde, "firma"))) ? r.FirmaId : Json.Al(govde, "firma").DeepClone();
        if (r.Verb == "POST" && r.Govde is JObject yeni)
        {
            var firma = Firma(yeni);
            var hata = store.Degistir(tablo, l =>
            {
                var donemler = Donemler(l, Json.Metin(firma));
                if (donemler.Any(o => Json.Esit(Json.Al(o, "sira"), Json.Metin(Json.Al(yeni, "sira")))))
                    return "donemzatenvar";
                foreach (var d in donemler.Where(d => d.Parent == null))
                    l.Add(d);
                var k = (JObject)yeni.DeepClone();
                k["firma"] = firma;
                l.Add(k);
                return null;
            });
            return hata == null ? Cevap.Tamam(r, true) : Cevap.Hata(hata);
        }
        if (r.Verb == "PUT" && r.Govde is JObject gelen)
        {
            var firma = Firma(gelen);
            store.Degistir(tablo, l =>
            {
                var k = l.OfType<JObject>().FirstOrDefault(o => Ayni(o, Json.Metin(firma), Json.Metin(Json.Al(gelen, "sira"))));
                if (k == null)
                    l.Add(k = new JObject());
                foreach (var p in gelen.Properties())
                    k[p.Name] = p.Value.DeepClone();
                k["firma"] = firma.DeepClone();
                return 0;
            });
            return Cevap.Tamam(r, true);
        }
        if (r.Verb == "DELETE")
        {
            var silinen = store.Degistir(tablo, l =>
            {
                var k = l.OfType<JObject>().FirstOrDefault(o => Ayni(o, r.Param("firma"), r.Param("kod")));
                return k != null && l.Remove(k);
            });
            return Cevap.Tamam(r, silinen);
        }
        return null;
    }

    /// <summary>
    /// The periods of company F in the table; a company with none stored has the period its card
    /// names (mali_donem_baslangic, mali_donem_bitis) as period 1 (not yet in the table).
    /// </summary>
    private List<JObject> Donemler(JArray tablo, string firma)
    {
        var liste = tablo.OfType<JObject>().Where(k => Json.Esit(Json.Al(k, "firma"), firma)).ToList();
        var kart = store.Kayitlar("firma").OfType<JObject>().FirstOrDefault(f => Json.Esit(Json.Al(f, "id"), firma));
        if (liste.Count == 0 && kart != null && Json.Tarih(Json.Al(kart, "mali_donem_baslangic")) is DateTime bas)
            liste.Add(new JObject { ["firma"] = Json.Al(kart, "id"), ["sira"] = 1, ["adi"] = bas.Year.ToString(), ["baslangic_tarih"] = Json.Al(kart, "mali_donem_baslangic"), ["bitis_tarih"] = Json.Al(kart, "mali_donem_bitis") });
        return liste;
    }

    /// <summary>
    /// Chart of accounts (table "muhasebe": a_id, a_kod, a_adi, firma). firma/hesap_plani (POST) makes
    /// the signed-in company's chart from the standard chart stored in "hesap_plani";
    /// firma/hesap_plani_kopya?firma=F (POST) copies company F's accounts to it; accounts the company
    /// already has (by a_kod) are kept. muhasebe/muhasebeKod lists the signed-in company's accounts
    /// (and those stored for no company).
    /// </summary>
    public Cevap HesapPlani(ApiRequest r, string eylem)
    {
        const string tablo = "muhasebe";
        var firma = r.FirmaId?.ToString();
        if (eylem == "muhasebekod")
            return Cevap.Tamam(r, new JArray(store.Kayitlar(tablo).OfType<JObject>()
                .Where(k => Json.Al(k, "firma") == null || Json.Esit(Json.Al(k, "firma"), firma))));
        var kaynakFirma = eylem == "hesap_plani_kopya" ? r.Param("firma") : null;
        if (eylem == "hesap_plani_kopya" && Json.Bos(kaynakFirma))
            return Cevap.Hata("firmaseciniz");
        var kaynak = kaynakFirma == null
            ? store.Kayitlar("hesap_plani").OfType<JObject>().ToList()
            : store.Kayitlar(tablo).OfType<JObject>().Where(k => Json.Esit(Json.Al(k, "firma"), kaynakFirma)).ToList();
        if (kaynak.Count == 0)
            return Cevap.Hata("hesapplanibulunamadi");
        store.Degistir(tablo, l =>
        {
            var varolan = l.OfType<JObject>().Where(k => Json.Esit(Json.Al(k, "firma"), firma)).Select(k => Json.Metin(Json.Al(k, "a_kod"))).ToHashSet();
            var id = l.OfType<JObject>().Select(k => (int?)Json.Al(k, "a_id") ?? 0).DefaultIfEmpty(0).Max();
            foreach (var hesap in kaynak.Where(k => varolan.Add(Json.Metin(Json.Al(k, "a_kod")))))
            {
                var yeni = (JObject)hesap.DeepClone();
                yeni["a_id"] = ++id;
                yeni["firma"] = r.FirmaId;
                l.Add(yeni);
            }
            return 0;
        });
        return Cevap.Tamam(r, true);
    }

    /// <summary>
    /// Report designs (table "rapor": adi, rapor_id, default_rapor, dosya as layout text, dosya_ad).
    /// rapor/list?id=R: the designs of report R; rapor?id=N: one design, its layout in base64 (as a
    /// byte column reads); rapor/defaultget: the default design of report R (raporid: its layout in
    /// base64, id: the design); rapor/default (PUT): writes the default design of report id.
    /// </summary>
    public Cevap RaporTasarimi(ApiRequest r, string eylem)
    {
        const string tablo = "rapor";
        JObject Base64(JObject k)
        {
            var kopya = (JObject)k.DeepClone();
            kopya["dosya"] = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes((string)k["dosya"] ?? ""));
            return kopya;
        }
        JObject Varsayilan(string raporId) => store.Kayitlar(tablo).OfType<JObject>()
            .FirstOrDefault(k => k.Value<bool?>("default_rapor") == true && (string)k["rapor_id"] == raporId);
        switch (eylem)
        {
            case "list":
                {
                    var raporId = r.Param("id", "raporid", "rapor_id");
                    var liste = store.Kayitlar(tablo).OfType<JObject>()
                        .Where(k => raporId == null || (string)k["rapor_id"] == raporId)
                        .Select(k => { var kopya = (JObject)k.DeepClone(); kopya.Remove("dosya"); return kopya; });
                    return Cevap.Tamam(r, new JArray(liste));
                }
            case "defaultget":
                {
                    var raporId = r.Param("raporid");
                    if (raporId != null)
                    {
                        var v = Varsayilan(raporId);
                        return v == null ? Cevap.Hata("raporbulunamadi") : Cevap.Tamam(r, Base64(v)["dosya"]);
                    }
                    var tasarim = Varsayilan(r.Param("id") ?? "");
                    return tasarim == null ? Cevap.Hata("raporbulunamadi") : Cevap.Tamam(r, tasarim.DeepClone());
                }
            case "default":
                {
                    var govde = r.Govde as JObject ?? new JObject();
                    var raporId = (string)govde["id"];
                    store.Degistir(tablo, l =>
                    {
                        var v = l.OfType<JObject>().FirstOrDefault(k => k.Value<bool?>("default_rapor") == true && (string)k["rapor_id"] == raporId);
                        if (v == null)
                        {
                            v = new JObject { ["id"] = l.Count == 0 ? 1 : l.OfType<JObject>().Max(x => x.Value<long?>("id") ?? 0) + 1, ["rapor_id"] = long.Parse(raporId ?? "0"), ["default_rapor"] = true, ["adi"] = "" };
                            l.Add(v);
                        }
                        v["dosya"] = govde["dosya"];
                        if (govde["dosya_ad"] != null && govde["dosya_ad"].Type != JTokenType.Null)
                            v["dosya_ad"] = govde["dosya_ad"];
                        return true;
                    });
                    return Cevap.Tamam(r, true);
                }
            default:
                {
                    var id = r.Param("id");
                    var k = store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(x => (string)x["id"] == id);
                    return k == null ? Cevap.Hata("raporbulunamadi") : Cevap.Tamam(r, Base64(k));
                }
        }
    }

    /// <summary>
    /// stok/fiyatlistesi: the price rows of one stock (stokId) out of every stored price list
    /// (fiyatlistesi records, their StokFiyatDetay rows).
    /// </summary>
    public Cevap StokFiyatlari(ApiRequest r)
    {
        var stokId = r.Param("stokId", "stok_id", "sid");
        var satirlar = new JArray();
        foreach (var liste in store.Kayitlar("fiyatlistesi").OfType<JObject>())
            foreach (var satir in (liste["StokFiyatDetay"] as JArray ?? new JArray()).OfType<JObject>())
                if (stokId == null || (string)satir["StokId"] == stokId)
                    satirlar.Add(satir.DeepClone());
        return Cevap.Tamam(r, satirlar);
    }

    /// <summary>
    /// fiyatlistesi/list: the stored price lists (fiyatlistesi records, their StokFiyatMaster) in
    /// the list's shape; a list is kept when its validity meets the asked date range, its branch is
    /// among islem_subesi and its state is the asked one (aktif_pasif 1 active, 2 passive, 0 all).
    /// </summary>
    public Cevap FiyatListeleri(ApiRequest r)
    {
        DateTime? Tarih(string ad) => Json.Tarih(r.Param(ad)) is DateTime t && t > DateTime.MinValue ? t : null;
        var bas = Tarih("baslangic_tarih");
        var bit = Tarih("bitis_tarih");
        var subeler = r.Params("islem_subesi").Where(x => !Json.Bos(x)).ToHashSet();
        var durum = r.Param("aktif_pasif");
        var sonuc = new JArray();
        foreach (var kayit in store.Kayitlar("fiyatlistesi").OfType<JObject>())
        {
            var m = kayit["StokFiyatMaster"] as JObject ?? kayit;
            var aktif = Json.Metin(m["durum"]) == "1";
            if ((durum == "1" && !aktif) || (durum == "2" && aktif)) continue;
            if (subeler.Count > 0 && !subeler.Contains(Json.Metin(m["sube_id"]) ?? "")) continue;
            var listeBas = Json.Tarih(m["baslangic_tarih"]);
            var listeBit = Json.Tarih(m["bitis_tarih"]);
            if (bit != null && listeBas != null && listeBas.Value.Date > bit.Value.Date) continue;
            if (bas != null && listeBit != null && listeBit.Value.Date < bas.Value.Date) continue;
            sonuc.Add(new JObject
            {
                ["id"] = m["id"] ?? kayit["id"],
                ["kod"] = m["fiyat_liste_kodu"],
                ["adi"] = m["fiyat_liste_adi"],
                ["not"] = m["liste_notu"],
                ["baslangic_tarih"] = m["baslangic_tarih"],
                ["bitis_tarih"] = m["bitis_tarih"],
                ["durum"] = aktif,
                ["hareket_grup"] = m["cari_hesap_grubu"],
                ["ak"] = m["acik_kapali"],
                ["cari_kodu"] = m["cari_kodu"],
                ["cari_adi"] = m["cari_adi"],
                ["kdv_dahil"] = m["kdv_DH"]
            });
        }
        return Cevap.Tamam(r, sonuc);
    }

    /// <summary>
    /// fiyatlistesi/copy: the posted list stored as a new price list; the ids it carries (its own,
    /// its master's and its rows') are those of the list it was copied from, so they are dropped.
    /// </summary>
    public Cevap FiyatListesiKopyala(ApiRequest r)
    {
        if (r.Govde is JObject govde)
        {
            govde.Remove("id");
            if (govde["StokFiyatMaster"] is JObject master)
                master["id"] = null;
            foreach (var satir in (govde["StokFiyatDetay"] as JArray ?? new JArray()).OfType<JObject>())
                satir["id"] = null;
        }
        return Cevap.Tamam(r, kayitlar.Ekle(r, "fiyatlistesi").FirstOrDefault());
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
        var dovizliTutar = DovizliTutarAlanlari.Select(x => Kayitlar.Anahtar(dizi, x)).FirstOrDefault(x => x != null);
        decimal Sayi(JObject o, string k) => k != null && decimal.TryParse(Json.Metin(Json.Al(o, k)), NumberStyles.Any, CultureInfo.InvariantCulture, out var n) ? n : 0;
        var sonuc = new JArray(liste.GroupBy(o => turAnahtar == null ? "" : Json.Metin(Json.Al(o, turAnahtar)) ?? "").Select(g => new JObject
        {
            ["belge_turu"] = turlar.FirstOrDefault(t => Json.Esit(t["Id"], g.Key))?.Value<string>("Adi") ?? g.Key,
            ["kayit_sayisi"] = g.Count(),
            ["kumulatif_toplam"] = g.Sum(o => Sayi(o, tutar)),
            ["kumulatif_toplam2"] = g.Sum(o => Sayi(o, dovizliTutar))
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

    /// <summary>List names of the account list rows (CariListModel) and the card values (CariModel) they show.</summary>
    private static readonly (string liste, string kart)[] CariListeAlanlari =
    {
        ("cari_kod", "kod"), ("cari_adi", "adi"), ("is_sehir", "fsehir"), ("vergi_dairesi", "vd"), ("vergi_numarasi", "vn"),
        ("hesap_turu", "htur"), ("hesap_grubu", "hgrp"), ("cep_telefon", "CepTel"), ("risk_limiti", "toprisklim"), ("alternatif_adi", "aadi")
    };

    /// <summary>
    /// cari/pagerlist: the account cards as list rows: each card with its values also under the list's
    /// names, and its balance from the stored account vouchers and transfers (debit minus credit).
    /// </summary>
    public Cevap CariListesi(ApiRequest r)
    {
        var satirlar = new JArray();
        foreach (var kart in store.Kayitlar("cari").OfType<JObject>())
        {
            var satir = (JObject)kart.DeepClone();
            foreach (var (liste, alan) in CariListeAlanlari)
                if (satir[liste] == null && satir[alan] != null)
                    satir[liste] = satir[alan].DeepClone();
            var (borc, alacak) = CariBorcAlacak(Json.Metin(kart["id"]));
            satir["borc_bakiye"] = borc;
            satir["alacak_bakiye"] = alacak;
            satir["bakiye"] = Math.Abs(borc - alacak);
            satir["bakiye_tur"] = borc > alacak ? "B" : borc < alacak ? "A" : "";
            satirlar.Add(satir);
        }
        // The lists' a_caritur asks for a kind of account (CARI_TURU: customer or supplier, 0 all) that no card keeps:
        // the card's caritur is real (1) or potential (2, as the CRM card makes them), so the kind bounds nothing.
        (r.Govde as JArray)?.OfType<JObject>().Where(f => Json.Esit(Json.Al(f, "FilterName"), "a_caritur")).ToList().ForEach(f => f.Remove());
        return kayitlar.Sayfali(r, satirlar, null);
    }

    /// <summary>
    /// carihesap/pagerlist: the debit/credit vouchers as list rows, each with the code and name of its
    /// account (cari_id), the name of its branch (sube_id) and its place "CARI" (made on the account
    /// voucher form, which the list opens them in).
    /// </summary>
    public Cevap CariIslemListesi(ApiRequest r)
    {
        var cariler = store.Kayitlar("cari").OfType<JObject>().ToList();
        var subeler = store.Kayitlar("sube").OfType<JObject>().ToList();
        var satirlar = new JArray();
        foreach (var fis in store.Kayitlar("carihesap").OfType<JObject>())
        {
            var satir = (JObject)fis.DeepClone();
            satir["yer"] ??= "CARI";
            var cari = cariler.FirstOrDefault(c => Json.Esit(c["id"], Json.Metin(fis["cari_id"])));
            if (cari != null)
            {
                satir["kod"] ??= cari["kod"]?.DeepClone();
                satir["adi"] ??= cari["adi"]?.DeepClone();
            }
            var sube = subeler.FirstOrDefault(s => Json.Esit(s["id"], Json.Metin(fis["sube_id"])));
            if (sube != null)
                satir["sube_adi"] ??= sube["adi"]?.DeepClone();
            satirlar.Add(satir);
        }
        return kayitlar.Sayfali(r, satirlar, null);
    }

    /// <summary>
    /// ceksenet/bordropagerlist: the cheque/note slips as list rows, each with its account's code and
    /// name (cari_kod, adi, cari_adi) from the stored account (cari_id).
    /// </summary>
    public Cevap BordroListesi(ApiRequest r)
    {
        var cariler = store.Kayitlar("cari").OfType<JObject>().ToList();
        var satirlar = new JArray();
        foreach (var bordro in store.Kayitlar("ceksenet/bordro").OfType<JObject>())
        {
            var satir = (JObject)bordro.DeepClone();
            var cari = cariler.FirstOrDefault(c => Json.Esit(c["id"], Json.Metin(bordro["cari_id"])));
            satir["cari_kod"] ??= cari?["kod"]?.DeepClone();
            satir["adi"] ??= cari?["adi"]?.DeepClone();
            satir["cari_adi"] ??= cari?["adi"]?.DeepClone();
            satirlar.Add(satir);
        }
        return kayitlar.Sayfali(r, satirlar, null);
    }

    /// <summary>
    /// carihesap/virmanpagerlist: the transfer slips as list rows, each with the totals of its lines'
    /// debit and credit (borc, alacak) and its type's name (tur_adi) from the type's maxid row.
    /// </summary>
    public Cevap VirmanListesi(ApiRequest r)
    {
        var turler = store.Kayitlar(Numaralar.MaxId).OfType<JObject>().ToList();
        var satirlar = new JArray();
        foreach (var fis in store.Kayitlar("carihesap/virman").OfType<JObject>())
        {
            var satir = (JObject)fis.DeepClone();
            var detay = (fis["detay"] as JArray ?? new JArray()).OfType<JObject>().ToList();
            satir["borc"] = detay.Sum(d => Sayi(d["borc"]));
            satir["alacak"] = detay.Sum(d => Sayi(d["alacak"]));
            satir["tur_adi"] ??= turler.FirstOrDefault(t => Json.Esit(t["Id"], Json.Metin(fis["tur"])))?["Adi"]?.DeepClone();
            satirlar.Add(satir);
        }
        return kayitlar.Sayfali(r, satirlar, null);
    }

    /// <summary>
    /// okc/zreport?tarih=D: takes the Z report of the date from every stored fiscal register ("okc"):
    /// one row a register and date in "okc/zreport" (taken again, the row is replaced). No register
    /// stored: an error.
    /// </summary>
    public Cevap OkcZRaporu(ApiRequest r)
    {
        var tarih = Json.Tarih(r.Param("tarih"));
        if (tarih == null)
            return Cevap.Hata("tarihseciniz", false);
        var kasalar = store.Kayitlar("okc").OfType<JObject>().ToList();
        if (kasalar.Count == 0)
            return Cevap.Hata("okcbulunamadi", false);
        var gun = tarih.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        store.Degistir("okc/zreport", l =>
        {
            foreach (var okc in kasalar)
            {
                var okcId = Json.Metin(Json.Al(okc, "a_id") ?? Json.Al(okc, "id"));
                foreach (var eski in l.OfType<JObject>().Where(z => Json.Esit(z["okc_id"], okcId) && Json.Esit(z["tarih"], gun)).ToList())
                    l.Remove(eski);
                l.Add(new JObject { ["id"] = Kayitlar.YeniId(l, "id"), ["okc_id"] = Json.Al(okc, "a_id") ?? Json.Al(okc, "id"), ["okc_kod"] = Json.Al(okc, "a_kod"), ["tarih"] = gun });
            }
            return 0;
        });
        return Cevap.Tamam(r, true);
    }

    /// <summary>
    /// personel/pagerlist: the employees as list rows, each with the names of its profession
    /// (a_meslekid in "meslek"), duty (a_gorevid in "gorev") and department (a_bolumid in "bolum").
    /// </summary>
    public Cevap PersonelListesi(ApiRequest r)
    {
        string Adi(string tablo, JToken id) => Json.Metin(store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(k => Json.Esit(k["id"], Json.Metin(id)))?["adi"]);
        var satirlar = new JArray();
        foreach (var kart in store.Kayitlar("personel").OfType<JObject>())
        {
            var satir = (JObject)kart.DeepClone();
            satir["meslek"] = Adi("meslek", kart["a_meslekid"]);
            satir["gorev"] = Adi("gorev", kart["a_gorevid"]);
            satir["bolum"] = Adi("bolum", kart["a_bolumid"]);
            satirlar.Add(satir);
        }
        return kayitlar.Sayfali(r, satirlar, null);
    }

    /// <summary>
    /// ebanka/entegrasyon: the settings of one bank of the e-banking list, kept under its ebankaid.
    /// GET id=N: the stored settings of bank N, or empty ones for it; POST: stores the posted
    /// settings in place of that bank's earlier ones.
    /// </summary>
    public Cevap EBankaEntegrasyon(ApiRequest r)
    {
        const string tablo = "ebanka/entegrasyon";
        if (r.Verb == "GET")
        {
            var id = r.Param("id", "ebankaid");
            if (!int.TryParse(id, out var ebankaId))
                return Cevap.Hata("bankaseciniz");
            var kayit = store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(k => Json.Esit(k["ebankaid"], id));
            return Cevap.Tamam(r, kayit ?? new JObject { ["ebankaid"] = ebankaId });
        }
        if (r.Govde is not JObject ayar || Json.Bos(Json.Metin(ayar["ebankaid"])))
            return Cevap.Hata("bankaseciniz");
        store.Degistir(tablo, l =>
        {
            foreach (var eski in l.OfType<JObject>().Where(k => Json.Esit(k["ebankaid"], Json.Metin(ayar["ebankaid"]))).ToList())
                l.Remove(eski);
            l.Add(ayar);
            return true;
        });
        return Cevap.Tamam(r, true);
    }

    /// <summary>
    /// ebanka/ziraatoauth2callback (POST code=C): the bank's sign-in came back with authorization code
    /// C; it is kept on the settings of the Ziraat Katılım e-banking entry (ebankaid 6, yetki_kodu),
    /// where the bank's statements are read with it. No code: refused.
    /// </summary>
    public Cevap EBankaZiraatOauth2(ApiRequest r)
    {
        const string tablo = "ebanka/entegrasyon";
        var kod = r.Param("code");
        if (Json.Bos(kod))
            return Cevap.Hata("yetkikodubulunamadi", false);
        store.Degistir(tablo, l =>
        {
            var ayar = l.OfType<JObject>().FirstOrDefault(k => Json.Esit(k["ebankaid"], "6"));
            if (ayar == null)
                l.Add(ayar = new JObject { ["ebankaid"] = 6 });
            ayar["yetki_kodu"] = kod;
            return true;
        });
        return Cevap.Tamam(r, true);
    }

    /// <summary>
    /// The debit and credit totals of an account over its hareket rows (<see cref="CariHareketleri"/>).
    /// </summary>
    public (decimal borc, decimal alacak) CariBorcAlacak(string cariId)
    {
        decimal borc = 0, alacak = 0;
        foreach (var h in CariHareketleri(cariId))
        {
            borc += Sayi(h["borc"]);
            alacak += Sayi(h["alacak"]);
        }
        return (borc, alacak);
    }

    private static decimal Sayi(JToken t) =>
        decimal.TryParse(Json.Metin(t), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0;

    /// <summary>
    /// The movements of an account: its debit/credit vouchers (carihesap: cari_id, tur 24 = borç
    /// dekontu, 23 = alacak dekontu, mebla) and the lines of the transfer slips (carihesap/virman:
    /// detay lines with the account id in kod, borc, alacak), in date order.
    /// </summary>
    private const string CariBorcDekontu = "24";

    public List<JObject> CariHareketleri(string cariId)
    {
        var sonuc = new List<JObject>();
        if (string.IsNullOrEmpty(cariId))
            return sonuc;
        foreach (var fis in store.Kayitlar("carihesap").OfType<JObject>())
        {
            if (!Json.Esit(Json.Al(fis, "cari_id"), cariId))
                continue;
            var tutar = Sayi(Json.Al(fis, "mebla"));
            var borcMu = Json.Metin(Json.Al(fis, "tur")) == CariBorcDekontu;
            sonuc.Add(new JObject
            {
                ["id"] = Json.Al(fis, "id"),
                ["tarih"] = Json.Al(fis, "tarih"),
                ["evrak_no"] = Json.Al(fis, "islem_no"),
                ["aciklama"] = Json.Al(fis, "aciklama"),
                ["islem"] = "CHFIS",
                ["tur"] = Json.Al(fis, "tur"),
                ["borc"] = borcMu ? tutar : 0,
                ["alacak"] = borcMu ? 0 : tutar
            });
        }
        foreach (var fis in store.Kayitlar("carihesap/virman").OfType<JObject>())
        {
            foreach (var satir in fis.Properties().Select(p => p.Value).OfType<JArray>().SelectMany(a => a.OfType<JObject>()))
            {
                if (!Json.Esit(Json.Al(satir, "kod") ?? Json.Al(satir, "cari_id"), cariId))
                    continue;
                sonuc.Add(new JObject
                {
                    ["id"] = Json.Al(fis, "id"),
                    ["tarih"] = Json.Al(fis, "tarih"),
                    ["evrak_no"] = Json.Al(fis, "kod") ?? Json.Al(fis, "belge_no"),
                    ["aciklama"] = Json.Al(satir, "aciklama") ?? Json.Al(fis, "aciklama"),
                    ["islem"] = "CISVIR",
                    ["tur"] = Json.Al(fis, "tur") ?? 83,
                    ["borc"] = Sayi(Json.Al(satir, "borc")),
                    ["alacak"] = Sayi(Json.Al(satir, "alacak"))
                });
            }
        }
        return sonuc.OrderBy(h => Json.Tarih(Json.Metin(h["tarih"])) ?? DateTime.MinValue).ToList();
    }

    /// <summary>Document names of the movements (the record-count module codes).</summary>
    internal static readonly Dictionary<string, string> CariIslemAdlari = new() { ["CHFIS"] = "Cari Hesap Dekontu", ["CISVIR"] = "Cari Virman Fişi" };

    /// <summary>
    /// The movements of an account with a running balance, between the request's date bounds
    /// (names with bas/ilk and bit/son), in the shape the card's movements grid reads: a_tur is the
    /// document type (an int), Islem_Yeri "CARI" marks an account voucher (opened on the voucher
    /// form by a_tur/a_id), other rows name their source document in a_yertur/a_yerid.
    /// </summary>
    private List<JObject> CariHareketSatirlari(ApiRequest r, string cariId)
    {
        DateTime? alt = null, ust = null;
        foreach (var (ad, degerler) in r.Parametreler)
        {
            var a = ad.ToLowerInvariant();
            if (!(a.Contains("tar") || a.Contains("date")) || Json.Tarih(degerler.FirstOrDefault()) is not DateTime t)
                continue;
            if (a.Contains("bas") || a.Contains("ilk") || a.Contains("start")) alt = t;
            else if (a.Contains("bit") || a.Contains("son") || a.Contains("end")) ust = t;
        }
        decimal bakiye = 0;
        var sonuc = new List<JObject>();
        foreach (var h in CariHareketleri(cariId))
        {
            var borc = Sayi(h["borc"]);
            var alacak = Sayi(h["alacak"]);
            bakiye += borc - alacak;
            var tarih = Json.Tarih(Json.Metin(h["tarih"]));
            if ((alt != null && tarih < alt.Value.Date) || (ust != null && tarih > ust.Value.Date.AddDays(1).AddTicks(-1)))
                continue;
            var islem = Json.Metin(h["islem"]);
            sonuc.Add(new JObject
            {
                ["a_id"] = h["id"],
                ["a_tur"] = h["tur"],
                ["Islem_Yeri"] = islem == "CHFIS" ? "CARI" : islem,
                ["a_yerid"] = h["id"],
                ["a_yertur"] = h["tur"],
                ["Tarih"] = h["tarih"],
                ["Belge_No"] = h["evrak_no"],
                ["Islem_Adi"] = CariIslemAdlari.TryGetValue(islem ?? "", out var ad) ? ad : islem,
                ["Islem_Turu"] = CariIslemAdlari.TryGetValue(islem ?? "", out var tur) ? tur : islem,
                ["Tutar"] = borc + alacak,
                ["Tur"] = borc > 0 ? "B" : "A",
                ["Aciklama"] = h["aciklama"],
                ["Borc"] = borc,
                ["Alacak"] = alacak,
                ["Bakiye"] = bakiye
            });
        }
        return sonuc;
    }

    /// <summary>
    /// cariadres (POST/PUT/DELETE): an account's shipping addresses, rows {a_id: the account, a_sira: the
    /// address number}. A new address (a_sira -1) takes the next address number of the table and is
    /// answered with it; an update replaces the row of its a_sira; a delete (id = a_sira) drops that row.
    /// </summary>
    public Cevap CariAdres(ApiRequest r)
    {
        const string tablo = "cariadres";
        if (r.Verb == "DELETE")
        {
            var silinecek = r.Param("id");
            var silinen = store.Degistir(tablo, l =>
            {
                var satirlar = l.OfType<JObject>().Where(x => Json.Esit(x["a_sira"], silinecek)).ToList();
                foreach (var x in satirlar)
                    l.Remove(x);
                return satirlar.Count;
            });
            return Cevap.Tamam(r, silinen > 0);
        }
        if (r.Govde is not JObject gelen)
            return Cevap.Hata("bilinmeyenislem");
        var adres = (JObject)gelen.DeepClone();
        adres.Remove("ApprovedQuestions");
        return store.Degistir(tablo, l =>
        {
            var sira = Json.Metin(adres["a_sira"]);
            if (r.Verb == "POST" || sira == "-1")
            {
                var yeni = l.OfType<JObject>().Select(x => int.TryParse(Json.Metin(x["a_sira"]), out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
                adres["a_sira"] = yeni;
                l.Add(adres);
                return Cevap.Tamam(r, yeni);
            }
            var varolan = l.OfType<JObject>().FirstOrDefault(x => Json.Esit(x["a_sira"], sira));
            if (varolan == null)
                return Cevap.Tamam(r, false);
            l[l.IndexOf(varolan)] = adres;
            return Cevap.Tamam(r, true);
        });
    }

    /// <summary>cariadres/list?cariID=N: the shipping addresses of account N (their a_id).</summary>
    public Cevap CariAdresListesi(ApiRequest r)
    {
        var cari = r.Param("cariID", "cariid");
        var satirlar = store.Kayitlar("cariadres").OfType<JObject>().Where(x => Json.Bos(cari) || Json.Esit(x["a_id"], cari));
        return Cevap.Tamam(r, new JArray(satirlar));
    }

    /// <summary>The card's lists (cari/X) and the keys the card is saved with (CariInsertModel).</summary>
    public static readonly Dictionary<string, string> CariKartListeleri = new()
    {
        ["bankahesaplari"] = "banka_hesaplari", ["calisanlar"] = "calisanlar", ["ozelgun"] = "ozel_gunler", ["gorusmeler"] = "gorusmeler"
    };

    /// <summary>
    /// cari/bankahesaplari, calisanlar, ozelgun, gorusmeler (id = the account): the list the stored card
    /// was saved with; null when the card holds none (the table's own rows answer then).
    /// </summary>
    public Cevap? CariKartListesi(ApiRequest r, string a) => KartListesi(r, "cari", r.Param("id"), CariKartListeleri[a]);

    /// <summary>The bank account card's lists (bankahesap/X) and the keys the card is saved with (BankaHesapModel).</summary>
    public static readonly Dictionary<string, string> BankaHesapKartListeleri = new()
    {
        ["bankahesaptako"] = "taksit_orani", ["bankahesapgeri"] = "geri_odeme"
    };

    /// <summary>
    /// bankahesap/bankahesaptako, bankahesapgeri (a_id = the account): the instalment rates and repayments
    /// the stored card was saved with; null when the card holds none.
    /// </summary>
    public Cevap? BankaHesapKartListesi(ApiRequest r, string a) => KartListesi(r, "bankahesap", r.Param("a_id"), BankaHesapKartListeleri[a]);

    private Cevap? KartListesi(ApiRequest r, string tablo, string id, string alan)
    {
        var kart = store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(k => Json.Esit(k["id"], id));
        return kart?[alan] is JArray liste ? Cevap.Tamam(r, liste) : null;
    }

    /// <summary>cari/hareketler: the account's movements (id = the account).</summary>
    public Cevap CariHareketListesi(ApiRequest r) =>
        Cevap.Tamam(r, new JArray(CariHareketSatirlari(r, r.Param("id", "cari_id", "cari"))));

    /// <summary>
    /// operasyon/timeline (POST): the planning calendar sends the operations it moved
    /// ({id, a_bastarih, a_bittarih, istasyon_id, a_durum}); they are written onto the operations its
    /// list (operasyon/timelinelist) reads, so the calendar shows them where they were put.
    /// </summary>
    public Cevap TimelineGuncelle(ApiRequest r)
    {
        var gelen = (r.Govde as JArray ?? new JArray(r.Govde)).OfType<JObject>().ToList();
        var n = store.Degistir("operasyon/timeline", l =>
        {
            var say = 0;
            foreach (var g in gelen)
            {
                var op = l.OfType<JObject>().FirstOrDefault(o => Json.Esit(Json.Al(o, "id"), Json.Metin(Json.Al(g, "id"))));
                if (op == null)
                    continue;
                op["baslama_tarihi"] = g["a_bastarih"]?.DeepClone();
                op["bitis_tarihi"] = g["a_bittarih"]?.DeepClone();
                op["istasyon_id"] = g["istasyon_id"]?.DeepClone();
                op["durum"] = g["a_durum"]?.DeepClone();
                say++;
            }
            return say;
        });
        return Cevap.Tamam(r, n == gelen.Count);
    }

    /// <summary>
    /// uretimemri/ihtiyacliste (POST, the work order ids) and rapor/uretim/ihtiyaclistesiraporu (GET, the ids as data): the material needs of those orders, one
    /// row a material line of their stored entries (uretimemri_detay), with the order it is for, the order's
    /// customer (cari_id) and the stock card's purchase VAT rate and price (a_alkdvor, a_afiyat).
    /// </summary>
    public Cevap UretimIhtiyaclari(ApiRequest r)
    {
        var idler = (r.Govde as JArray ?? new JArray()).Select(Json.Metin).Concat(r.Params("data")).ToHashSet();
        var stoklar = store.Kayitlar("stok").OfType<JObject>().ToList();
        var satirlar = new JArray();
        foreach (var emir in store.Kayitlar("uretimemri").OfType<JObject>().Where(e => idler.Contains(Json.Metin(Json.Al(e, "id")))))
        {
            foreach (var d in (emir["uretimemri_detay"] as JArray ?? new JArray()).OfType<JObject>())
            {
                var stok = stoklar.FirstOrDefault(k => Json.Esit(k["id"], Json.Metin(d["stok_id"])));
                satirlar.Add(new JObject
                {
                    ["stok_id"] = d["stok_id"]?.DeepClone(),
                    ["stok_kod"] = d["stok_kod"]?.DeepClone(),
                    ["stok_adi"] = d["stok_adi"]?.DeepClone(),
                    ["stok_birim"] = d["stok_birim"]?.DeepClone(),
                    ["miktar"] = d["miktar"]?.DeepClone() ?? 0,
                    ["ihtiyac_miktari"] = d["miktar"]?.DeepClone() ?? 0,
                    ["depo_id"] = d["ambar_id"]?.DeepClone(),
                    ["uretim_no"] = emir["uretim_no"]?.DeepClone(),
                    ["uretim_aciklama"] = emir["aciklama"]?.DeepClone(),
                    ["musteri_cari_id"] = (int)Sayi(Json.Al(emir, "cari_id")),
                    ["stok_alis_kdv"] = Sayi(Json.Al(stok, "a_alkdvor")),
                    ["stok_alis_fiyat"] = Sayi(Json.Al(stok, "a_afiyat"))
                });
            }
        }
        return Cevap.Tamam(r, satirlar);
    }
}
