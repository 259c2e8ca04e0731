// Stand-in for the ERP's backend API (not the real server): turns each request into a reply from the store (dispatch and the routes with their own rules).
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// Answers each HTTP request by reading it into an ApiRequest, passing it to Isle and writing the
/// Cevap as JSON; any exception becomes an error reply, and when istekLogu is on, requests not
/// under bymgenel/ are logged to a table that keeps only the latest 1000 entries. Isle resolves the
/// route and the session first, and refuses requests without a session unless the path is open. It
/// then tries handlers in a fixed order: auth, finance and purchase/sales reports, api/bi/ paths,
/// e-commerce, sales, the controller/action switch, the special cases, numbering, reports and
/// confirmation questions, and finally the generic record handling in Kayitlar. The first handler
/// that gives a reply wins, so where a route is placed in this chain decides which handler answers
/// it.
/// </summary>
public class Sunucu
{
    public const string Menu = "menu";
    public const string MenuFavori = "menu_favori";
    public const string Ceviriler = "ceviriler";
    public const string IstekLoglari = "istek_loglari";
    public const string TopluIslemFisleri = "cari/topluislemfisi";

    private readonly Store store;
    private readonly RouteTable rotalar;
    private readonly Auth auth;
    private readonly Kayitlar kayitlar;
    private readonly Numaralar numaralar;
    private readonly Raporlar raporlar;
    private readonly Ozel ozel;
    private readonly StokEnvanter stokEnvanter;
    private readonly KasaHareketleri kasaHareketleri;
    private readonly EBelge eBelge;
    private readonly Belgeler belgeler;
    private readonly ETicaret eTicaret;
    private readonly Satis satis;
    private readonly Uretim uretim;
    private readonly FinansRaporlari finansRaporlari;
    private readonly AlisSatisRaporlari alisSatisRaporlari;
    private readonly bool istekLogu;

    public Sunucu(Store store, RouteTable rotalar, Auth auth, bool istekLogu)
    {
        this.store = store;
        this.rotalar = rotalar;
        this.auth = auth;
        this.istekLogu = istekLogu;
        kayitlar = new Kayitlar(store, rotalar);
        numaralar = new Numaralar(store, kayitlar);
        raporlar = new Raporlar();
        ozel = new Ozel(store, kayitlar, raporlar);
        stokEnvanter = new StokEnvanter(store);
        kasaHareketleri = new KasaHareketleri(store, kayitlar);
        eBelge = new EBelge(store, kayitlar);
        belgeler = new Belgeler(store, kayitlar);
        eTicaret = new ETicaret(store, kayitlar);
        satis = new Satis(store, kayitlar, numaralar);
        uretim = new Uretim(store, numaralar, stokEnvanter);
        finansRaporlari = new FinansRaporlari(store, ozel, stokEnvanter, numaralar);
        alisSatisRaporlari = new AlisSatisRaporlari(store, numaralar, satis, finansRaporlari);
    }

    public async Task Calistir(HttpContext ctx)
    {
        var yol = Uri.UnescapeDataString(ctx.Request.Path.Value ?? "").Trim('/');
        Cevap cevap;
        ApiRequest r = null;
        try
        {
            r = await ApiRequest.Oku(ctx, yol);
            cevap = Isle(r);
        }
        catch (Exception ex)
        {
            cevap = Cevap.Hata(ex.Message);
        }
        ctx.Response.StatusCode = cevap.Status;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        await ctx.Response.WriteAsync(cevap.Govde?.ToString(Formatting.None) ?? "null");
        if (istekLogu && r != null && !yol.StartsWith("bymgenel/", StringComparison.OrdinalIgnoreCase))
            Logla(r, cevap);
    }

    private void Logla(ApiRequest r, Cevap c)
    {
        try
        {
            store.Degistir(IstekLoglari, l =>
            {
                l.Add(new JObject
                {
                    ["id"] = Kayitlar.YeniId(l, "id"),
                    ["tarih"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss"),
                    ["user_id"] = r.KullaniciId,
                    ["yontem"] = r.Verb,
                    ["yol"] = r.Yol,
                    ["parametreler"] = JObject.FromObject(r.Parametreler.ToDictionary(x => x.Key, x => string.Join(",", x.Value))),
                    ["durum_kodu"] = c.Status,
                    ["durum"] = (c.Govde as JObject)?["DURUM"],
                    ["ip"] = r.IstemciIp
                });
                while (l.Count > 1000) l.RemoveAt(0);
                return 0;
            });
        }
        catch
        {
        }
    }

    public Cevap Isle(ApiRequest r)
    {
        r.Rota = rotalar.Bul(r.Yol, r.Verb);
        var c = r.Rota.Controller.ToLowerInvariant();
        var a = (r.Rota.Action ?? "").ToLowerInvariant();

        var oturum = auth.Oturum(r.Token);
        if (oturum != null)
        {
            r.KullaniciId = oturum.Value<int?>("userid");
            r.FirmaId = oturum.Value<int?>("firmaid");
            r.DbId = oturum.Value<int?>("dbid");
        }
        // The Excel template download of the client's own controller asks without a token.
        var acik = Auth.AcikYollar.Contains(r.Rota.Yol) || Auth.AcikYollar.Contains(r.Yol)
            || (r.Verb == "GET" && r.Rota.Yol.Equals("excelimport", StringComparison.OrdinalIgnoreCase));
        if (!acik && oturum == null)
            return Cevap.Yetkisiz();

        if (c == "auth" || c == "forgot-password")
            return auth.Isle(r) ?? Cevap.Hata("bilinmeyenislem");

        if (finansRaporlari.Isle(r) is Cevap finansRaporu)
            return finansRaporu;
        if (alisSatisRaporlari.Isle(r) is Cevap alisSatisRaporu)
            return alisSatisRaporu;

        if (r.Yol.StartsWith("api/bi/", StringComparison.OrdinalIgnoreCase))
            return raporlar.Isle(r, r.Yol);

        if (eTicaret.Isle(r) is Cevap aktarim)
            return aktarim;

        if (satis.Isle(r, c, a) is Cevap satisCevabi)
            return satisCevabi;

        switch (c)
        {
            case "dashboard" when a == "":
                return Dashboard(r);
            case "dashboard" when a == "authlog":
                return GirisLoglari(r);
            case "dashboard":
                return ozel.DashboardKartlari(r);
            case "rapor" when (a is "list" or "defaultget" or "default") || (a == "" && r.Verb == "GET"):
                return ozel.RaporTasarimi(r, a);
            case "kullanici" when a is "list" or "kart" or "":
                return ozel.Kullanicilar(r, a) ?? Cevap.Hata("bilinmeyenislem");
            case "servisislem" when a is "get" or "insert":
                return ozel.ServisKaydi(r, a);
            case "servisislem" when a is "ariza" or "personel" or "malzeme" or "giriscikis":
                return ozel.ServisDetayi(r, a);
            case "peryot" when a is "list" or "":
                return ozel.Peryotlar(r, a);
            case "firma" when a is "hesap_plani" or "hesap_plani_kopya":
            case "muhasebe" when a == "muhasebekod":
                return ozel.HesapPlani(r, a);
            case "stok" when a == "fiyatlistesi":
                return ozel.StokFiyatlari(r);
            case "fiyatlistesi" when a == "list":
                return ozel.FiyatListeleri(r);
            case "fiyatlistesi" when a == "copy":
                return ozel.FiyatListesiKopyala(r);
            case "cari" when a == "pagerlist":
                return ozel.CariListesi(r);
            case "carihesap" when a == "pagerlist":
                return ozel.CariIslemListesi(r);
            case "carihesap" when a == "virmanpagerlist":
                return ozel.VirmanListesi(r);
            case "ceksenet" when a == "bordropagerlist":
                return ozel.BordroListesi(r);
            case "cari" when a == "caritopluıslemfisilist":
                // The bulk transaction slips are their own table, not the accounts.
                return Cevap.Tamam(r, kayitlar.Listele(r, TopluIslemFisleri, null));
            case "cariadres" when a == "" && r.Verb is "POST" or "PUT" or "DELETE":
                return ozel.CariAdres(r);
            case "cariadres" when a == "list":
                return ozel.CariAdresListesi(r);
            case "cari" when a == "hareketler":
                return ozel.CariHareketListesi(r);
            case "cari" when Ozel.CariKartListeleri.ContainsKey(a) && ozel.CariKartListesi(r, a) is { } kartListesi:
                return kartListesi;
            case "bankahesap" when Ozel.BankaHesapKartListeleri.ContainsKey(a) && ozel.BankaHesapKartListesi(r, a) is { } bankaListesi:
                return bankaListesi;
            case "personel" when a == "pagerlist":
                return ozel.PersonelListesi(r);
            case "ebanka" when a == "entegrasyon":
                return ozel.EBankaEntegrasyon(r);
            case "ebanka" when a == "ziraatoauth2callback":
                return ozel.EBankaZiraatOauth2(r);
            case "siparis" when a == "list":
                return uretim.SiparisListesi(r);
            case "uretimemri" when a == "resim" && r.Verb == "GET":
                return uretim.Dokumanlar(r);
            case "stok" when a is "mamullist" or "yarimamullist":
                return uretim.StokListesi(r);
            case "uretimemri" when a == "urunagaci":
                return uretim.UrunAgaci(r);
            case "uretimemri" when a == "insertfromsiparis":
                return uretim.SiparistenUretim(r);
            case "uretimprosesform" when a == "list":
                return uretim.ProsesFormListesi(r);
            case "uretimemri" when a == "ihtiyacliste":
            case "rapor/uretim" when a == "ihtiyaclistesiraporu":
                return ozel.UretimIhtiyaclari(r);
            case "rapor/uretim" when uretim.Rapor(r, a) is { } uretimRaporu:
                return uretimRaporu;
            case "operasyon" when a == "timeline" && r.Verb == "POST":
                return ozel.TimelineGuncelle(r);
            case "okc" when a == "zreport":
                return ozel.OkcZRaporu(r);
            case "kasa" or "kasa/kasaislem" or "rapor/kasa" or "yedekleme" when kasaHareketleri.Isle(r, c, a) is { } kasaCevabi:
                return kasaCevabi;
            case "rapor/stok" when a == "envanterikitariharasi":
                return stokEnvanter.Isle(r);
            case "edevlet" when eBelge.Isle(r, a) is Cevap eBelgeCevabi:
                return eBelgeCevabi;
            case "ebelge" when a == "list":
                return eBelge.Listeler(r);
            case "stok" when a == "devirlihareketstok":
                return stokEnvanter.Hareketler(r);
            case "stok" when a == "analiz":
                return stokEnvanter.Analiz(r);
            case "fatura" when a == "kalemfiyatgetir":
                return belgeler.KalemFiyat(r);
            case "talep" or "teklif" or "siparis" when a.EndsWith("listpager"):
                return belgeler.Sayfali(r, c);
            case "stokislem" when a is "girisislemlistpager" or "cikisislemlistpager":
                return kayitlar.Sayfali(r, stokEnvanter.Fisler(a == "girisislemlistpager"), null);
            case "bymgenel" when a == "kayitsayisi":
                return ozel.KayitSayisi(r);
            case "excelimport" when a is "import" or "status":
                return ozel.Excel(r, a);
            case var _ when a == "filtrelistesi":
                return ozel.FiltreListesi(r, r.Rota.Controller);
            case "bymgenel" when a == "gettranslations":
                return CeviriGetir(r);
            case "bymgenel" when a == "inserttranslations":
                return CeviriEkle(r);
            case "menufav":
                return MenuFavoriDegistir(r);
            case "tour":
                return Tur(r, a);
            case "grid":
                return Grid(r);
            case "belgekilit":
                return BelgeKilit(r, a);
            case "log" when a == "list":
            case "requestlog":
            case "requestlogs":
                return Cevap.Tamam(r, new JArray(kayitlar.Filtrele(store.Kayitlar(IstekLoglari), r.Parametreler, null)));
        }

        if (c == "uretimemri" && a == "islem")
        {
            // Updates the posted work orders and answers the CheckSession values of those it stored.
            var guncellenen = kayitlar.Guncelle(r, "uretimemri");
            return Cevap.Tamam(r, new JArray(guncellenen.Select(x => Json.Al(x, "CheckSession")).Where(x => x != null && x.Type != JTokenType.Null)));
        }
        if (c == "fatura" && a == "alisfaturasionaydevir")
        {
            // fonaydurum 1 approves the purchase invoice, 0 takes the approval back.
            var id = r.Param("fid", "id");
            var onay = r.Param("fonaydurum") == "1";
            var kayit = store.Degistir("fatura", l =>
            {
                var k = l.OfType<JObject>().FirstOrDefault(o => Json.Esit(Json.Al(o, Json.IdAnahtari(o) ?? "a_id"), id));
                if (k == null) return null;
                var alan = k.Properties().FirstOrDefault(p => (p.Name.StartsWith("a_onay", StringComparison.OrdinalIgnoreCase) || p.Name.StartsWith("onay", StringComparison.OrdinalIgnoreCase)) && !p.Name.Contains("iptal", StringComparison.OrdinalIgnoreCase))?.Name ?? "a_onay";
                k[alan] = onay;
                return (JObject)k.DeepClone();
            });
            return kayit == null ? Cevap.Hata("kayitbulunamadi") : Cevap.Tamam(r, kayit);
        }

        if (c == "abone" && a == "" && r.Verb == "DELETE")
        {
            // A subscription made from a sales order (belge_id, belge_tur) stays while that order is approved.
            var abone = store.Kayitlar("abone").OfType<JObject>().FirstOrDefault(o => Json.Esit(Json.Al(o, "id"), r.Param("id")));
            var siparis = abone == null || Json.Bos(Json.Metin(Json.Al(abone, "belge_id"))) ? null
                : store.Kayitlar("siparis").OfType<JObject>().FirstOrDefault(o => Json.Esit(Json.Al(o, Json.IdAnahtari(o) ?? "a_id"), Json.Metin(Json.Al(abone, "belge_id"))));
            var onay = siparis == null ? null : Json.Al(siparis, "a_onay") ?? Json.Al(siparis, "onay");
            if (Json.Metin(Json.Al(siparis, "a_kesin")) == "1" || (onay?.Type == JTokenType.Boolean && (bool)onay) || Json.Metin(onay) == "1")
                return Cevap.Hata("Bağlı alınan sipariş onaylı olduğu için abonelik kartı silinemez.", false);
        }

        var numara = numaralar.Isle(r, c, a);
        if (numara != null)
            return numara;

        if (Raporlar.RaporMu(c, a))
            return raporlar.Isle(r, r.Rota.Yol);

        var soru = Soru(r, c, a);
        if (soru != null)
            return soru;

        var (tablo, islem, ust) = kayitlar.Coz(r.Rota.Controller, r.Rota.Action, r.Verb);
        return kayitlar.Isle(r, tablo, islem, ust) ?? Cevap.Hata("bilinmeyenislem");
    }

    #region dashboard, menu

    /// <summary>
    /// The menu tree of the store with each node's yetki from the user's role (a role lists the
    /// menu ids it may open, "*" for all), favori from the user's favourites, and lisans false:
    /// the licence answer always refuses.
    /// </summary>
    private Cevap Dashboard(ApiRequest r)
    {
        var k = auth.Kullanici(r.KullaniciId ?? 0);
        if (k == null)
            return Cevap.Yetkisiz();
        var rol = store.Kayitlar(Auth.Roller).OfType<JObject>().FirstOrDefault(x => Json.Esit(x["id"], Json.Metin(k["rol_id"])));
        var izinli = (rol?["menuler"] as JArray)?.Select(x => Json.Metin(x)).ToHashSet() ?? new HashSet<string>();
        var favoriler = store.Kayitlar(MenuFavori).OfType<JObject>().Where(x => Json.Esit(x["user_id"], r.KullaniciId.ToString())).Select(x => Json.Metin(x["menu_id"])).ToHashSet();

        JObject Dugum(JObject m)
        {
            var id = Json.Metin(m["id"]);
            var d = new JObject
            {
                ["id"] = m["id"],
                ["ad"] = m["ad"],
                ["ikon"] = m["ikon"],
                ["reflection_name"] = m["reflection_name"] ?? "",
                ["sira"] = m["sira"] ?? 0,
                ["ust_menu_id"] = m["ust_menu_id"],
                ["lisans"] = false,
                ["yetki"] = izinli.Contains("*") || izinli.Contains(id),
                ["favori"] = favoriler.Contains(id)
            };
            var alt = (m["SubMenus"] as JArray)?.OfType<JObject>().OrderBy(x => x.Value<int?>("sira") ?? 0).Select(Dugum).ToList();
            d["SubMenus"] = alt == null ? JValue.CreateNull() : new JArray(alt);
            return d;
        }

        var agac = new JArray(store.Kayitlar(Menu).OfType<JObject>().OrderBy(x => x.Value<int?>("sira") ?? 0).Select(Dugum));
        var firma = auth.Firmalar().FirstOrDefault(f => Json.Esit(f["a_id"], r.FirmaId?.ToString()));
        return Cevap.Tamam(r, new JObject
        {
            ["superuser"] = k["superuser"] ?? 0,
            ["kullanici_adi"] = k["kullanici_adi"],
            ["e_posta"] = k["e_posta"],
            ["firma_adi"] = firma?["a_adi"],
            ["rol_id"] = k["rol_id"],
            ["menu_yetki"] = agac,
            ["user_yetki"] = new JArray((rol?["yetkiler"] as JArray ?? new JArray()).Select(x => new JObject { ["adi"] = x }))
        });
    }

    private Cevap GirisLoglari(ApiRequest r)
    {
        var loglar = store.Kayitlar(Auth.GirisLoglari).OfType<JObject>().Where(x => Json.Esit(x["user_id"], r.KullaniciId?.ToString()));
        var firmalar = auth.Firmalar().ToList();
        string FirmaAdi(JObject l) => firmalar.FirstOrDefault(f => Json.Esit(f["a_id"], Json.Metin(l["firma_id"])))?.Value<string>("a_adi");
        var sonuc = new JArray(loglar.Reverse().Select(l => new JObject
        {
            ["id"] = l["id"],
            ["loginDate"] = l["tarih"],
            ["loginIP"] = l["ip"],
            ["loginCompName"] = FirmaAdi(l),
            ["userAgent"] = l["tarayici"]
        }));
        return Cevap.Tamam(r, sonuc);
    }

    private Cevap MenuFavoriDegistir(ApiRequest r)
    {
        var menuId = r.Param("menuid", "menu_id", "id");
        if (string.IsNullOrEmpty(menuId))
            return Cevap.Hata("menubulunamadi", false);
        var eklendi = store.Degistir(MenuFavori, l =>
        {
            var var = l.OfType<JObject>().FirstOrDefault(x => Json.Esit(x["user_id"], r.KullaniciId.ToString()) && Json.Esit(x["menu_id"], menuId));
            if (var != null)
            {
                var.Remove();
                return false;
            }
            l.Add(new JObject { ["id"] = Kayitlar.YeniId(l, "id"), ["user_id"] = r.KullaniciId, ["menu_id"] = int.TryParse(menuId, out var n) ? n : menuId });
            return true;
        });
        return Cevap.Tamam(r, true, eklendi ? "favorilereeklendi" : "favorilerdencikarildi");
    }

    private Cevap Tur(ApiRequest r, string a)
    {
        var kod = r.Param("tourCode", "tourcode", "kod", "code") ?? "";
        const string tablo = "tour";
        if (a == "markasseen")
        {
            store.Degistir(tablo, l =>
            {
                if (!l.OfType<JObject>().Any(x => Json.Esit(x["user_id"], r.KullaniciId.ToString()) && (string)x["tourCode"] == kod))
                    l.Add(new JObject { ["id"] = Kayitlar.YeniId(l, "id"), ["user_id"] = r.KullaniciId, ["tourCode"] = kod, ["tarih"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss") });
                return 0;
            });
            return Cevap.Tamam(r, true);
        }
        var gordu = store.Kayitlar(tablo).OfType<JObject>().Any(x => Json.Esit(x["user_id"], r.KullaniciId.ToString()) && (string)x["tourCode"] == kod);
        return Cevap.Tamam(r, gordu);
    }

    #endregion

    #region translations, grid layouts, locks

    /// <summary>Rows {key, value, culture}: those of the asked culture first, then the keys added without one.</summary>
    private Cevap CeviriGetir(ApiRequest r)
    {
        var kultur = r.Param("culture") ?? r.Dil ?? "";
        var hepsi = store.Kayitlar(Ceviriler).OfType<JObject>().ToList();
        var sonuc = hepsi.Where(x => string.Equals((string)x["culture"], kultur, StringComparison.OrdinalIgnoreCase))
            .Concat(hepsi.Where(x => string.IsNullOrEmpty((string)x["culture"])))
            .Select(x => new JObject { ["key"] = x["key"], ["value"] = x["value"], ["culture"] = x["culture"] });
        return Cevap.Tamam(r, new JArray(sonuc));
    }

    private Cevap CeviriEkle(ApiRequest r)
    {
        var anahtar = r.Param("key");
        if (string.IsNullOrEmpty(anahtar))
            return Cevap.Hata("anahtarbos", false);
        var kultur = r.Param("culture");
        var deger = r.Param("value");
        var eklendi = store.Degistir(Ceviriler, l =>
        {
            var var = l.OfType<JObject>().FirstOrDefault(x => string.Equals((string)x["key"], anahtar, StringComparison.OrdinalIgnoreCase)
                && string.Equals((string)x["culture"] ?? "", kultur ?? "", StringComparison.OrdinalIgnoreCase));
            if (var != null)
            {
                if (deger != null) var["value"] = deger;
                return false;
            }
            l.Add(new JObject { ["id"] = Kayitlar.YeniId(l, "id"), ["key"] = anahtar, ["value"] = deger, ["culture"] = kultur });
            return true;
        });
        return Cevap.Tamam(r, eklendi);
    }

    private Cevap Grid(ApiRequest r)
    {
        const string tablo = "grid";
        var sayfa = r.Param("page") ?? "";
        var ad = r.Param("gridName") ?? "";
        bool Eslesir(JObject x) => Json.Esit(x["user_id"], r.KullaniciId.ToString()) && (string)x["page"] == sayfa && (string)x["gridName"] == ad;
        if (r.Verb == "GET")
            return Cevap.Tamam(r, store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(Eslesir)?["data"] ?? JValue.CreateNull());
        if (r.Verb == "DELETE")
            return Cevap.Tamam(r, store.Degistir(tablo, l => { var v = l.OfType<JObject>().FirstOrDefault(Eslesir); v?.Remove(); return v != null; }));
        var veri = r.Param("data");
        store.Degistir(tablo, l =>
        {
            var v = l.OfType<JObject>().FirstOrDefault(Eslesir);
            if (v == null)
                l.Add(new JObject { ["id"] = Kayitlar.YeniId(l, "id"), ["user_id"] = r.KullaniciId, ["page"] = sayfa, ["gridName"] = ad, ["data"] = veri });
            else
                v["data"] = veri;
            return 0;
        });
        return Cevap.Tamam(r, true);
    }

    /// <summary>
    /// Document locks, stored as they come ({a_form, a_tur, a_id, a_sira, a_tag} or {tur, id, frm_adi,
    /// ...}) with their own kilit_id (also their tag when they come without one), the user and the time.
    /// A document locked by another user is refused.
    /// </summary>
    private Cevap BelgeKilit(ApiRequest r, string a)
    {
        const string tablo = "belgekilit";
        static string Belge(JObject x) => Json.Metin(Json.Al(x, "a_id") ?? Json.Al(x, "id"));
        static string Tur(JObject x) => Json.Metin(Json.Al(x, "a_tur") ?? Json.Al(x, "tur"));
        var belge = r.Param("a_id", "id");
        var tur = r.Param("a_tur", "tur");
        bool Eslesir(JObject x) => (belge == null || Belge(x) == belge) && (tur == null || Tur(x) == tur);

        switch (a)
        {
            case "kilitget":
                return Cevap.Tamam(r, store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(Eslesir) ?? (JToken)JValue.CreateNull());
            case "kilitgetlist":
                return Cevap.Tamam(r, store.Kayitlar(tablo));
            case "kilitinsert":
                {
                    var gelen = (r.Govde as JObject)?.DeepClone() as JObject ?? new JObject();
                    belge = Belge(gelen);
                    tur = Tur(gelen);
                    var sonuc = store.Degistir(tablo, l =>
                    {
                        var mevcut = l.OfType<JObject>().FirstOrDefault(Eslesir);
                        if (mevcut != null && !Json.Esit(mevcut["user_id"], r.KullaniciId.ToString()))
                            return null;
                        if (mevcut != null)
                            return mevcut;
                        gelen["kilit_id"] = Kayitlar.YeniId(l, "kilit_id");
                        // The client sends no tag (a_tag ""); the lock screen removes a chosen lock by its tag.
                        if (string.IsNullOrEmpty(Json.Metin(Json.Al(gelen, "a_tag") ?? Json.Al(gelen, "tag"))))
                            gelen["a_tag"] = Json.Metin(gelen["kilit_id"]);
                        gelen["user_id"] = r.KullaniciId;
                        gelen["kullanici_adi"] = auth.Kullanici(r.KullaniciId ?? 0)?["kullanici_adi"];
                        gelen["tarih"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
                        l.Add(gelen);
                        return gelen;
                    });
                    if (sonuc == null)
                    {
                        var sahibi = store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(Eslesir);
                        return Cevap.Hata($"belgekilitli: {sahibi?["kullanici_adi"]}", 0);
                    }
                    return Cevap.Tamam(r, sonuc["kilit_id"]);
                }
            case "kilitdelete":
                {
                    var tag = r.Param("tag", "a_tag") ?? "";
                    var n = store.Degistir(tablo, l =>
                    {
                        var sil = l.OfType<JObject>().Where(x => Json.Metin(Json.Al(x, "a_tag") ?? Json.Al(x, "tag")) == tag || Json.Esit(x["kilit_id"], tag)).ToList();
                        sil.ForEach(x => x.Remove());
                        return sil.Count;
                    });
                    return Cevap.Tamam(r, n > 0);
                }
            case "deleteall":
                {
                    var n = store.Degistir(tablo, l => { var c = l.Count; l.Clear(); return c; });
                    return Cevap.Tamam(r, n > 0);
                }
            default:
                {
                    if (r.Verb != "DELETE")
                        return Cevap.Tamam(r, new JArray(store.Kayitlar(tablo).OfType<JObject>().Where(Eslesir)));
                    var form = r.Param("form", "a_form");
                    var n = store.Degistir(tablo, l =>
                    {
                        var sil = l.OfType<JObject>().Where(x => Eslesir(x) && (form == null || Json.Metin(Json.Al(x, "a_form") ?? Json.Al(x, "frm_adi")) == form || Json.Al(x, "a_form") == null && Json.Al(x, "frm_adi") == null)).ToList();
                        sil.ForEach(x => x.Remove());
                        return sil.Count;
                    });
                    return Cevap.Tamam(r, n > 0);
                }
        }
    }

    #endregion

    #region questions

    /// <summary>
    /// The routes whose callers follow the question protocol (SendWithQuestion) ask before acting
    /// and act once the question comes back in ApprovedQuestions:
    /// - approve / cancel approval of a document: names the stored document;
    /// - invoice insert: another stored invoice of the same type with the same document number;
    /// - company insert/update: another stored company with the same tax number (fvn), code or name.
    /// </summary>
    private Cevap Soru(ApiRequest r, string c, string a)
    {
        var onaylanan = r.OnaylananSorular();
        if (a.EndsWith("onay") || a.EndsWith("onayiptal"))
        {
            var iptal = a.EndsWith("iptal");
            var id = r.Param("id", "a_id");
            // A waybill is approved on the invoice's route (fatura/faturaonay) with its type: the waybill of that id and type.
            var tablo = c == "fatura" && satis.Bul(Satis.Irsaliyeler, id, r.Param("tur")) != null ? Satis.Irsaliyeler : c;
            var kayit = store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(o => Json.Esit(Json.Al(o, Json.IdAnahtari(o) ?? "id"), id));
            if (kayit == null)
                return Cevap.Hata("kayitbulunamadi", false);
            var no = Json.Metin(Json.Al(kayit, "a_bno") ?? Json.Al(kayit, "a_belge_no") ?? Json.Al(kayit, "belge_no") ?? Json.Al(kayit, "a_evrak_no") ?? Json.Al(kayit, "a_no") ?? Json.Al(kayit, "a_kod")) ?? id;
            var soru = iptal ? $"{no} numaralı belgenin onayı kaldırılacak. Devam edilsin mi?" : $"{no} numaralı belge onaylanacak. Devam edilsin mi?";
            if (!onaylanan.Contains(soru))
                return Cevap.Soru(soru, false);
            store.Degistir(tablo, l =>
            {
                var k = l.OfType<JObject>().First(o => Json.Esit(Json.Al(o, Json.IdAnahtari(o) ?? "id"), id));
                var alan = k.Properties().FirstOrDefault(p => (p.Name.StartsWith("a_onay", StringComparison.OrdinalIgnoreCase) || p.Name.StartsWith("onay", StringComparison.OrdinalIgnoreCase)) && !p.Name.Contains("iptal", StringComparison.OrdinalIgnoreCase))?.Name ?? "a_onay";
                k[alan] = !iptal;
                return 0;
            });
            return Cevap.Tamam(r, true);
        }
        if ((c == "fatura" && a == "faturaekle") || (c == "firma" && a == "" && (r.Verb == "POST" || r.Verb == "PUT")))
        {
            if (r.Govde is not JObject govde)
                return null;
            var yeni = Kayitlar.Duzle(govde);
            var tablo = c;
            var kayitlar = store.Kayitlar(tablo).OfType<JObject>().ToList();
            var anahtar = Json.IdAnahtari(yeni);
            var id = anahtar == null ? null : Json.Metin(yeni[anahtar]);
            var alanlar = c == "fatura" ? new[] { "a_bno", "a_belge_no", "belge_no", "a_fatura_no" } : new[] { "fvn", "a_vergi_no", "vergi_no", "kod", "adi" };
            foreach (var alan in alanlar)
            {
                var deger = Json.Metin(Json.Al(yeni, alan));
                if (Json.Bos(deger))
                    continue;
                var tur = Json.Metin(Json.Al(yeni, "a_tur"));
                var ayni = kayitlar.FirstOrDefault(o => Json.Esit(Json.Al(o, alan), deger) && (Json.Bos(id) || !Json.Esit(Json.Al(o, anahtar ?? "id"), id))
                    && (c != "fatura" || Json.Esit(Json.Al(o, "a_tur"), tur)));
                if (ayni == null)
                    continue;
                var soru = c == "fatura"
                    ? $"{deger} belge numarası ile kayıtlı başka bir fatura var. Yine de kaydedilsin mi?"
                    : $"{deger} ile kayıtlı başka bir firma var. Yine de kaydedilsin mi?";
                if (!onaylanan.Contains(soru))
                    return Cevap.Soru(soru, 0);
            }
        }
        return null;
    }

    #endregion
}
