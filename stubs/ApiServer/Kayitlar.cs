// Stand-in for the ERP's backend API (not the real server): generic read/insert/update/delete/list/pagerlist over a table's stored records.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public enum Islem { Oku, Tekil, Liste, Sayfali, Ekle, Guncelle, Sil, DetaySil, Bilgi, Detay }

/// <summary>
/// How a route maps to a table and an operation:
/// - root of a controller: GET reads (one record for an id, else the list), POST inserts, PUT updates, DELETE deletes;
/// - list-like actions (list, getlist, Xlist, ...): the records of the table, filtered by the request;
/// - pagerlist-like actions (Xpagerlist, Xlistpager, islempagerlist): posted Filtre array, skip/take, answer {data, totalCount};
/// - insert/update/delete/getbyid-like actions: that operation on the controller's table;
/// - any other action is a table of its own under "controller/action", with the same verb rules.
/// "X" prefixes choose the table controller/X when the route table knows such an action.
/// </summary>
public class Kayitlar
{
    private static readonly HashSet<string> ListeEylemleri = new(StringComparer.OrdinalIgnoreCase)
    { "list", "getlist", "liste", "listele", "filteredlist", "alllist", "listall", "getall", "all" };
    private static readonly HashSet<string> EkleEylemleri = new(StringComparer.OrdinalIgnoreCase)
    { "insert", "add", "ekle", "save", "kaydet", "create", "kayit" };
    private static readonly HashSet<string> GuncelleEylemleri = new(StringComparer.OrdinalIgnoreCase)
    { "update", "guncelle", "edit", "duzenle" };
    private static readonly HashSet<string> SilEylemleri = new(StringComparer.OrdinalIgnoreCase)
    { "delete", "sil", "remove" };
    private static readonly HashSet<string> TekilEylemleri = new(StringComparer.OrdinalIgnoreCase)
    { "get", "getbyid", "getid", "byid", "getfromkod", "getbykod", "fromkod", "info", "bilgiget", "detail", "getfromselectbox", "getir", "listid" };

    /// <summary>Names that are paging, protocol or culture, never a record filter.</summary>
    public static readonly HashSet<string> FiltreDisi = new(StringComparer.OrdinalIgnoreCase)
    {
        "skip", "take", "pagesize", "pageindex", "requireTotalCount", "requireGroupCount", "sort", "filter", "group", "totalSummary", "groupSummary",
        "ApprovedQuestions", "token", "culture", "fp", "dil", "lang", "_", "isMobile"
    };

    private static readonly string[] AramaAdlari = { "search_text", "searchtext", "search", "aranan", "arama", "text", "q", "searchValue" };

    private readonly Store store;
    private readonly RouteTable rotalar;

    public Kayitlar(Store store, RouteTable rotalar)
    {
        this.store = store;
        this.rotalar = rotalar;
    }

    public (string tablo, Islem islem, string ust) Coz(string controller, string eylem, string verb)
    {
        // A GET whose answer is stored under the route itself (an outside shop's page, pobol/orderslist) reads that record.
        if (verb == "GET" && !string.IsNullOrEmpty(eylem) && store.Var(controller + "/" + eylem))
            return (controller + "/" + eylem, Islem.Oku, controller);
        var (tablo, islem, ust) = CozIc(controller, eylem, verb);
        // "X/kart" is the card of X's own records when X has a root (sube/kart, firma/kart, kullanici/kart).
        if (tablo.EndsWith("/kart", StringComparison.OrdinalIgnoreCase) && rotalar.KokVar(tablo[..^5]))
            tablo = tablo[..^5];
        // The role screens (rol) edit the roles the sign-in reads.
        if (tablo.Equals("rol", StringComparison.OrdinalIgnoreCase))
            tablo = Auth.Roller;
        // The agenda (nots/ajanda) reads and writes the notes' own records, which nots deletes by id.
        if (tablo.Equals("nots/ajanda", StringComparison.OrdinalIgnoreCase))
            tablo = "nots";
        return (tablo, islem, string.Equals(tablo, ust, StringComparison.OrdinalIgnoreCase) ? null : ust);
    }

    private (string tablo, Islem islem, string ust) CozIc(string controller, string eylem, string verb)
    {
        Islem VerbIslemi() => verb switch { "POST" => Islem.Ekle, "PUT" => Islem.Guncelle, "DELETE" => Islem.Sil, _ => Islem.Oku };
        if (string.IsNullOrEmpty(eylem))
            return (controller, VerbIslemi(), null);

        var i = eylem.LastIndexOf('/');
        if (i > 0)
        {
            var bas = eylem.Substring(0, i);
            var son = eylem.Substring(i + 1);
            return CozIc(controller + "/" + bas, son, verb);
        }
        var e = eylem.ToLowerInvariant();
        if (e.EndsWith("pagerlist") || e.EndsWith("listpager") || e == "pager")
        {
            var on = e.EndsWith("pagerlist") ? eylem[..^"pagerlist".Length] : e.EndsWith("listpager") ? eylem[..^"listpager".Length] : "";
            return (AltTablo(controller, on), Islem.Sayfali, controller);
        }
        if (ListeEylemleri.Contains(e))
            return (controller, Islem.Liste, null);
        // listfromtur, listbysube: the controller's records, filtered by the field the request names.
        if (verb == "GET" && (e.StartsWith("listfrom") || e.StartsWith("listby")) && rotalar.KokVar(controller))
            return (controller, Islem.Liste, null);
        if (EkleEylemleri.Contains(e))
            return (controller, Islem.Ekle, null);
        if (GuncelleEylemleri.Contains(e))
            return (controller, Islem.Guncelle, null);
        if (SilEylemleri.Contains(e))
            return (controller, Islem.Sil, null);
        if (e == "deletedet" || e == "detsil" || e == "deletedetay" || (e.Contains("satir") && (verb == "DELETE" || e.EndsWith("sil"))))
            return (controller, Islem.DetaySil, null);
        if (e.EndsWith("bilgi"))
            return (AltTablo(controller, eylem[..^5]), Islem.Bilgi, controller);
        if (e == "defaultget")
            return (controller, Islem.Tekil, null);
        if (e == "default" && verb == "PUT")
            return (controller, Islem.Guncelle, null);
        if (e.EndsWith("detay") && verb == "GET")
            return (AltTablo(controller, eylem[..^5]), Islem.Detay, controller);
        if (TekilEylemleri.Contains(e))
            return (controller, Islem.Tekil, null);
        foreach (var (ekler, isl) in verb == "GET" ? [] : new[] { (new[] { "ekle", "insert", "kaydet", "save", "add" }, Islem.Ekle), (new[] { "guncelle", "update" }, Islem.Guncelle) })
        {
            var ek = ekler.FirstOrDefault(x => e.EndsWith(x) && e.Length > x.Length);
            if (ek != null)
                return (AltTablo(controller, eylem[..^ek.Length]), isl, controller);
        }
        if (e.EndsWith("list") && e.Length > 4)
        {
            var on = eylem[..^4];
            if (on.StartsWith("get", StringComparison.OrdinalIgnoreCase)) on = on[3..];
            return (AltTablo(controller, on), Islem.Liste, controller);
        }
        if (verb != "GET" && (e.StartsWith("delete") || e.EndsWith("sil")))
        {
            var on = e.StartsWith("delete") ? eylem[6..] : eylem[..^3];
            return (AltTablo(controller, on), Islem.Sil, controller);
        }
        // A PUT-only action (uretimemri/durum, plan, operasyondet) changes the controller's record,
        // unless the action lists rows of its own (firma/belgeonay with belgeonay/list).
        if (verb == "PUT" && !rotalar.Verbler(controller + "/" + eylem).Contains("POST") && rotalar.KokVar(controller) && !rotalar.YolVar(controller + "/" + eylem + "/list"))
            return (controller, Islem.Guncelle, null);
        return (controller + "/" + eylem, VerbIslemi(), controller);
    }

    private string AltTablo(string controller, string on)
    {
        on = on.Trim('_', '/');
        if (string.IsNullOrEmpty(on))
            return controller;
        if (rotalar.YolVar(controller + "/" + on) || store.Var(controller + "/" + on))
            return controller + "/" + on;
        // depotransfer -> depotransferfisi: the one action of the controller that takes inserts and starts so.
        var adaylar = rotalar.EklenenEylemler(controller).Where(x => x.StartsWith(on, StringComparison.OrdinalIgnoreCase)).ToList();
        if (adaylar.Count == 1 && rotalar.Verbler(controller + "/" + adaylar[0]).Contains("GET"))
            return controller + "/" + adaylar[0];
        return controller;
    }

    public Cevap Isle(ApiRequest r, string tablo, Islem islem, string ust)
    {
        var sekil = r.Rota.Sekil;
        switch (islem)
        {
            case Islem.Sayfali when sekil == "list" && string.IsNullOrEmpty(r.Param("skip")) && string.IsNullOrEmpty(r.Param("take")):
                // A pagerlist whose caller reads ICERIK as a list (the CRM definitions and boards) gets the envelope.
                return Cevap.Tamam(r, Listele(r, tablo, ust));
            case Islem.Sayfali:
                return Sayfali(r, tablo, ust);
            case Islem.Liste:
                return Cevap.Tamam(r, Listele(r, tablo, ust));
            case Islem.Tekil:
                if (sekil == "list")
                    return Cevap.Tamam(r, Listele(r, tablo, ust));
                return Cevap.Tamam(r, TekilBul(r, tablo, ust));
            case Islem.Oku:
                {
                    if (sekil == "list")
                        return Cevap.Tamam(r, Listele(r, tablo, ust));
                    if (sekil == "number")
                        return Cevap.Tamam(r, Listele(r, tablo, ust).Count);
                    if (sekil == "bool")
                        return Cevap.Tamam(r, Listele(r, tablo, ust).Count > 0);
                    if (sekil == "object" || IdVar(r))
                        return Cevap.Tamam(r, TekilBul(r, tablo, ust));
                    if (sekil == "string")
                        return Cevap.Tamam(r, Json.Metin(TekilBul(r, tablo, ust)));
                    return Cevap.Tamam(r, Listele(r, tablo, ust));
                }
            case Islem.Ekle when sekil == "list" && ust != null:
                // A posted request that asks for rows (integrations, lookups): the rows stored under the route.
                return Cevap.Tamam(r, Listele(r, tablo, ust));
            case Islem.Ekle:
                {
                    var eklenen = Ekle(r, tablo);
                    return Cevap.Tamam(r, Yanit(eklenen, sekil, true));
                }
            case Islem.Guncelle:
                {
                    // Only a root PUT or an update action adds a record it does not find.
                    var ekleyebilir = string.IsNullOrEmpty(r.Rota.Action) || GuncelleEylemleri.Contains(r.Rota.Action) || r.Rota.Action.Equals("default", StringComparison.OrdinalIgnoreCase)
                        || rotalar.YolVar(r.Rota.Controller + "/" + r.Rota.Action + "/list");
                    var guncellenen = Guncelle(r, tablo, ekleyebilir);
                    return Cevap.Tamam(r, Yanit(guncellenen, sekil, false));
                }
            case Islem.Sil:
                {
                    var n = Sil(r, tablo);
                    return Cevap.Tamam(r, sekil == "number" ? n : n > 0);
                }
            case Islem.Bilgi:
                return Cevap.Tamam(r, Bilgi(r, tablo));
            case Islem.Detay:
                return Cevap.Tamam(r, Detay(r, tablo));
            case Islem.DetaySil:
                {
                    var n = DetaySil(r, tablo);
                    return Cevap.Tamam(r, sekil == "number" ? n : n > 0);
                }
        }
        return null;
    }

    private static JToken Yanit(List<JObject> kayitlar, string sekil, bool ekleme)
    {
        var ilk = kayitlar.FirstOrDefault();
        JToken Id() => ilk == null ? JValue.CreateNull() : ilk[Json.IdAnahtari(ilk) ?? "id"] ?? JValue.CreateNull();
        return sekil switch
        {
            "bool" => ilk != null,
            "number" => Id(),
            "string" => Json.Metin(Id()),
            "object" => (JToken)ilk ?? JValue.CreateNull(),
            "list" => new JArray(kayitlar),
            _ => ekleme ? Id() : ilk != null
        };
    }

    private static bool IdVar(ApiRequest r) => !string.IsNullOrEmpty(r.Param("id", "a_id"));

    public JArray Listele(ApiRequest r, string tablo, string ust)
    {
        var kayitlar = store.Kayitlar(tablo);
        var sonuc = Filtrele(kayitlar, r.Parametreler, ust);
        if (r.Govde is JArray filtreler && filtreler.All(x => x is JObject o && o.GetValue("FilterName", StringComparison.OrdinalIgnoreCase) != null))
            sonuc = FiltreUygula(sonuc, filtreler);
        return new JArray(sonuc);
    }

    private JToken TekilBul(ApiRequest r, string tablo, string ust)
    {
        var kayitlar = store.Kayitlar(tablo);
        var id = r.Param("id", "a_id");
        if (string.IsNullOrEmpty(id))
        {
            // One value under a name the records do not carry (a wrapper like GetRequestModel<int?>(x)) is the id.
            var digerleri = r.Parametreler.Where(p => !FiltreDisi.Contains(p.Key) && p.Value.Any(v => !string.IsNullOrEmpty(v))).ToList();
            if (digerleri.Count == 1 && Anahtar(kayitlar, digerleri[0].Key) == null && kayitlar.Count > 0)
                id = digerleri[0].Value.First(v => !string.IsNullOrEmpty(v));
        }
        if (!string.IsNullOrEmpty(id))
        {
            var anahtar = Json.IdAnahtari(kayitlar);
            var bulunan = kayitlar.OfType<JObject>().FirstOrDefault(o => Json.Esit(Json.Al(o, anahtar), id));
            if (bulunan != null)
                return bulunan;
            if (ust != null)
            {
                var p = new Dictionary<string, List<string>>(r.Parametreler, StringComparer.OrdinalIgnoreCase);
                return Filtrele(kayitlar, p, ust, sadeceUstId: true).FirstOrDefault() ?? (JToken)JValue.CreateNull();
            }
            return JValue.CreateNull();
        }
        var liste = Filtrele(kayitlar, r.Parametreler, ust);
        return liste.FirstOrDefault() ?? (JToken)JValue.CreateNull();
    }

    /// <summary>
    /// Keeps records matching every request value that names one of their keys (also with or
    /// without an "a_" prefix); comma lists match any item; empty and zero values are no filter.
    /// Date bounds (names with bas/ilk/start/from and tar/date; bit/son/end/to) bound the
    /// records' date keys; a search text matches any value. On a sub-table, "id" is the parent's id.
    /// </summary>
    public List<JObject> Filtrele(JArray kayitlar, Dictionary<string, List<string>> p, string ust, bool sadeceUstId = false)
    {
        IEnumerable<JObject> sonuc = kayitlar.OfType<JObject>();
        var ornek = kayitlar.OfType<JObject>().FirstOrDefault();
        if (ornek == null)
            return new List<JObject>();
        DateTime? alt = null, ustSinir = null;
        foreach (var (ad, degerler) in p)
        {
            if (FiltreDisi.Contains(ad))
                continue;
            var deger = degerler.FirstOrDefault(d => !Json.Bos(d));
            if (deger == null)
                continue;
            if (AramaAdlari.Contains(ad, StringComparer.OrdinalIgnoreCase))
            {
                sonuc = sonuc.Where(o => Iceriyor(o, deger));
                continue;
            }
            if (TarihSiniri(ad) is int yon && Json.Tarih(deger) is DateTime t)
            {
                if (yon < 0) alt = t; else ustSinir = t;
                continue;
            }
            string anahtar;
            if (ust != null && ad.Equals("id", StringComparison.OrdinalIgnoreCase))
                anahtar = UstAnahtari(kayitlar, ust);
            else if (sadeceUstId)
                continue;
            else
                anahtar = Anahtar(kayitlar, ad);
            if (anahtar == null && (ad.Equals("yil", StringComparison.OrdinalIgnoreCase) || ad.Equals("year", StringComparison.OrdinalIgnoreCase)) && int.TryParse(deger, out var yil))
            {
                // A year the rows do not carry as a key bounds their date.
                sonuc = sonuc.Where(o => TarihAraliginda(o, new DateTime(yil, 1, 1), new DateTime(yil, 12, 31)));
                continue;
            }
            if (anahtar == null)
                continue;
            var secenekler = degerler.Where(d => !Json.Bos(d)).SelectMany(d => d.Split(',')).Select(d => d.Trim()).ToList();
            sonuc = sonuc.Where(o => secenekler.Any(s => Json.Esit(Json.Al(o, anahtar), s)));
        }
        if (alt != null || ustSinir != null)
            sonuc = sonuc.Where(o => TarihAraliginda(o, alt, ustSinir));
        return sonuc.ToList();
    }

    private static int? TarihSiniri(string ad)
    {
        var a = ad.ToLowerInvariant();
        var tarih = a.Contains("tar") || a.Contains("date") || a.Contains("zaman");
        if (!tarih && a is not ("bas" or "bit" or "start" or "end" or "from" or "to" or "ilk" or "son"))
            return null;
        if (a.Contains("bas") || a.Contains("ilk") || a.Contains("start") || a.Contains("begin") || a.Contains("from") || a.Contains("min"))
            return -1;
        if (a.Contains("bit") || a.Contains("son") || a.Contains("end") || a.Contains("finish") || a.Contains("to") || a.Contains("max"))
            return 1;
        return null;
    }

    public static bool TarihAnahtari(string ad)
    {
        var a = ad.ToLowerInvariant();
        return a.Contains("tarih") || a.Contains("date") || a.EndsWith("_tar") || a.EndsWith("tar") || a == "tarih";
    }

    public static bool TarihAraliginda(JObject o, DateTime? alt, DateTime? ust)
    {
        var alanlar = o.Properties().Where(p => TarihAnahtari(p.Name)).Select(p => Json.Tarih(p.Value)).Where(d => d != null).ToList();
        if (alanlar.Count == 0)
            return true;
        var d = alanlar[0].Value;
        if (alt != null && d < alt.Value)
            return false;
        if (ust != null)
        {
            var sinir = ust.Value.TimeOfDay == TimeSpan.Zero ? ust.Value.AddDays(1) : ust.Value.AddTicks(1);
            if (d >= sinir)
                return false;
        }
        return true;
    }

    private static bool Iceriyor(JObject o, string aranan) =>
        o.Properties().Any(p => p.Value is JValue v && Json.Metin(v) is string s && s.Contains(aranan, StringComparison.CurrentCultureIgnoreCase));

    public static string Anahtar(JArray kayitlar, string ad)
    {
        var tekil = ad.EndsWith("ler", StringComparison.OrdinalIgnoreCase) || ad.EndsWith("lar", StringComparison.OrdinalIgnoreCase) ? ad[..^3] : null;
        var adaylar = new[]
        {
            ad, "a_" + ad, ad.StartsWith("a_", StringComparison.OrdinalIgnoreCase) ? ad[2..] : null,
            tekil, tekil == null ? null : tekil + "Id", tekil == null ? null : tekil + "_id", tekil == null ? null : "a_" + tekil + "_id"
        };
        foreach (var aday in adaylar)
        {
            if (aday == null) continue;
            foreach (var o in kayitlar.OfType<JObject>())
            {
                var p = o.Properties().FirstOrDefault(x => x.Name.Equals(aday, StringComparison.OrdinalIgnoreCase));
                if (p != null) return p.Name;
            }
        }
        return null;
    }

    /// <summary>The key of a sub-table's rows that holds the parent's id (stok/resim: stok_id, a_stok_id, stokid, master_id...).</summary>
    private static string UstAnahtari(JArray kayitlar, string ust)
    {
        var son = ust.Split('/').Last();
        foreach (var aday in new[] { son + "_id", "a_" + son + "_id", son + "id", "a_" + son + "id", "master_id", "mas_id", "ust_id", "parent_id", "a_mas_id" })
        {
            var k = Anahtar(kayitlar, aday);
            if (k != null) return k;
        }
        return null;
    }

    /// <summary>
    /// Applies a posted Filtre list: FilterName "search_text" (or empty) searches every value;
    /// FilterValue2 given: a range (dates or numbers) on the named key, or on the record's date when
    /// the name is a date word it lacks; otherwise equality, a comma list matching any item. A name
    /// the records lack is no filter. Empty values are skipped.
    /// </summary>
    public static List<JObject> FiltreUygula(List<JObject> kayitlar, JArray filtreler)
    {
        IEnumerable<JObject> sonuc = kayitlar;
        var dizi = new JArray(kayitlar);
        foreach (var f in filtreler.OfType<JObject>())
        {
            var ad = (string)Json.Al(f, "FilterName") ?? "";
            var d1 = Json.Metin(Json.Al(f, "FilterValue1"));
            var d2 = Json.Metin(Json.Al(f, "FilterValue2"));
            if (string.IsNullOrWhiteSpace(d1) && string.IsNullOrWhiteSpace(d2))
                continue;
            if (ad == "" || AramaAdlari.Contains(ad, StringComparer.OrdinalIgnoreCase))
            {
                sonuc = sonuc.Where(o => Iceriyor(o, d1 ?? ""));
                continue;
            }
            var anahtar = Anahtar(dizi, ad);
            if (!string.IsNullOrWhiteSpace(d2))
            {
                var t1 = Json.Tarih(d1);
                var t2 = Json.Tarih(d2);
                if (t1 != null || t2 != null)
                {
                    if (anahtar == null && !TarihAnahtari(ad))
                        continue;
                    sonuc = sonuc.Where(o =>
                    {
                        if (anahtar == null)
                            return TarihAraliginda(o, t1, t2);
                        var d = Json.Tarih(Json.Al(o, anahtar));
                        return d == null || ((t1 == null || d >= t1) && (t2 == null || d < (t2.Value.TimeOfDay == TimeSpan.Zero ? t2.Value.AddDays(1) : t2.Value.AddTicks(1))));
                    });
                    continue;
                }
                if (anahtar == null)
                    continue;
                decimal.TryParse(d1, NumberStyles.Any, CultureInfo.InvariantCulture, out var n1);
                var varN2 = decimal.TryParse(d2, NumberStyles.Any, CultureInfo.InvariantCulture, out var n2);
                sonuc = sonuc.Where(o => decimal.TryParse(Json.Metin(Json.Al(o, anahtar)), NumberStyles.Any, CultureInfo.InvariantCulture, out var n) && (string.IsNullOrWhiteSpace(d1) || n >= n1) && (!varN2 || n <= n2));
                continue;
            }
            if (anahtar == null)
                continue;
            var secenekler = d1.Split(',').Select(x => x.Trim()).Where(x => x != "").ToList();
            var tip = Json.Al(f, "FilterType")?.Type == JTokenType.Integer ? (int)Json.Al(f, "FilterType") : 0;
            sonuc = sonuc.Where(o =>
            {
                var v = Json.Al(o, anahtar);
                if (secenekler.Any(s => Json.Esit(v, s)))
                    return true;
                return tip == 0 && v?.Type == JTokenType.String && secenekler.Count == 1 && Json.Tarih(secenekler[0]) == null
                    && ((string)v).Contains(secenekler[0], StringComparison.CurrentCultureIgnoreCase);
            });
        }
        return sonuc.ToList();
    }

    private Cevap Sayfali(ApiRequest r, string tablo, string ust) => Sayfali(r, store.Kayitlar(tablo), ust);

    /// <summary>The pagerlist answer over the given rows (a table's records or rows made from them).</summary>
    public Cevap Sayfali(ApiRequest r, JArray kayitlar, string ust)
    {
        var p = new Dictionary<string, List<string>>(r.Parametreler, StringComparer.OrdinalIgnoreCase);
        var liste = Filtrele(kayitlar, p, ust);
        var filtreler = r.Govde as JArray ?? (r.Govde as JObject)?.Properties().Select(x => x.Value).OfType<JArray>().FirstOrDefault();
        if (filtreler != null)
            liste = FiltreUygula(liste, filtreler);
        if (!string.IsNullOrEmpty(r.Param("filter")))
        {
            try
            {
                var dx = Json.Parse(r.Param("filter"));
                liste = liste.Where(o => DxKosul(o, dx)).ToList();
            }
            catch
            {
            }
        }
        if (!string.IsNullOrEmpty(r.Param("sort")))
        {
            try
            {
                IOrderedEnumerable<JObject> sirali = null;
                foreach (var s in Json.Parse(r.Param("sort")).OfType<JObject>())
                {
                    var alan = Anahtar(new JArray(liste), (string)Json.Al(s, "selector") ?? "") ?? (string)Json.Al(s, "selector");
                    var ters = Json.Al(s, "desc")?.Type == JTokenType.Boolean && (bool)Json.Al(s, "desc");
                    Func<JObject, object> anahtar = o => SiralamaDegeri(Json.Al(o, alan));
                    sirali = sirali == null
                        ? (ters ? liste.OrderByDescending(anahtar, SiralamaKarsilastirici.Ornek) : liste.OrderBy(anahtar, SiralamaKarsilastirici.Ornek))
                        : (ters ? sirali.ThenByDescending(anahtar, SiralamaKarsilastirici.Ornek) : sirali.ThenBy(anahtar, SiralamaKarsilastirici.Ornek));
                }
                if (sirali != null)
                    liste = sirali.ToList();
            }
            catch
            {
            }
        }
        var toplam = liste.Count;
        int.TryParse(r.Param("skip"), out var atla);
        IEnumerable<JObject> sayfa = liste.Skip(Math.Max(0, atla));
        if (int.TryParse(r.Param("take"), out var al) && al > 0)
            sayfa = sayfa.Take(al);
        return Cevap.Ham(new JObject { ["data"] = new JArray(sayfa), ["totalCount"] = toplam });
    }

    private static object SiralamaDegeri(JToken t)
    {
        var m = Json.Metin(t);
        if (m == null) return null;
        if (t?.Type is JTokenType.Integer or JTokenType.Float) return Convert.ToDecimal(((JValue)t).Value, CultureInfo.InvariantCulture);
        if (Json.Tarih(m) is DateTime d) return d;
        return m;
    }

    private sealed class SiralamaKarsilastirici : IComparer<object>
    {
        public static readonly SiralamaKarsilastirici Ornek = new();
        public int Compare(object x, object y)
        {
            if (x == null) return y == null ? 0 : -1;
            if (y == null) return 1;
            if (x.GetType() == y.GetType() && x is IComparable c) return c.CompareTo(y);
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }
    }

    /// <summary>A DevExtreme filter: ["alan", "contains", "x"], or conditions joined with "and"/"or", or ["!", kosul].</summary>
    private static bool DxKosul(JObject o, JToken f)
    {
        if (f is not JArray a || a.Count == 0)
            return true;
        if (a.Count == 2 && (string)a[0] == "!")
            return !DxKosul(o, a[1]);
        if (a.Count >= 2 && a[0].Type == JTokenType.String && a[1].Type == JTokenType.String && a[1].ToString() is not ("and" or "or"))
        {
            var alan = (string)a[0];
            var op = ((string)a[1]).ToLowerInvariant();
            var deger = a.Count > 2 ? Json.Metin(a[2]) ?? "" : "";
            var k = o.Properties().FirstOrDefault(p => p.Name.Equals(alan, StringComparison.OrdinalIgnoreCase))?.Value;
            if (k == null)
                return true;
            var m = Json.Metin(k) ?? "";
            int Karsilastir()
            {
                if (decimal.TryParse(m, NumberStyles.Any, CultureInfo.InvariantCulture, out var x) && decimal.TryParse(deger, NumberStyles.Any, CultureInfo.InvariantCulture, out var y)) return x.CompareTo(y);
                if (Json.Tarih(m) is DateTime dx && Json.Tarih(deger) is DateTime dy) return dx.CompareTo(dy);
                return string.Compare(m, deger, StringComparison.CurrentCultureIgnoreCase);
            }
            return op switch
            {
                "contains" => m.Contains(deger, StringComparison.CurrentCultureIgnoreCase),
                "notcontains" => !m.Contains(deger, StringComparison.CurrentCultureIgnoreCase),
                "startswith" => m.StartsWith(deger, StringComparison.CurrentCultureIgnoreCase),
                "endswith" => m.EndsWith(deger, StringComparison.CurrentCultureIgnoreCase),
                "=" => Json.Esit(k, deger),
                "<>" => !Json.Esit(k, deger),
                ">" => Karsilastir() > 0,
                ">=" => Karsilastir() >= 0,
                "<" => Karsilastir() < 0,
                "<=" => Karsilastir() <= 0,
                _ => true
            };
        }
        bool? sonuc = null;
        var baglac = "and";
        foreach (var e in a)
        {
            if (e.Type == JTokenType.String) { baglac = ((string)e).ToLowerInvariant(); continue; }
            var b = DxKosul(o, e);
            sonuc = sonuc == null ? b : baglac == "or" ? sonuc.Value || b : sonuc.Value && b;
        }
        return sonuc ?? true;
    }

    private static IEnumerable<JObject> GelenKayitlar(ApiRequest r)
    {
        if (r.Govde is JObject o)
            return new[] { Duzle(o) };
        if (r.Govde is JArray a && a.All(x => x is JObject))
            return a.OfType<JObject>().Select(Duzle);
        var k = new JObject();
        foreach (var (ad, degerler) in r.Parametreler)
            if (!FiltreDisi.Contains(ad) && degerler.Count > 0)
                k[ad] = degerler.Count == 1 ? degerler[0] : new JArray(degerler);
        return new[] { k };
    }

    private static readonly string[] BaslikAdlari = { "baslik", "master", "header", "mas" };

    /// <summary>
    /// A document comes as {xBaslik/xMaster: header, xSatir/xDetay: [lines], other values} (or as one
    /// object with only lists or nulls beside it): it is
    /// stored as it came, with the header's values also copied to the top, so lists show headers,
    /// the record keeps its lines and callers that read the nested shape back get it.
    /// </summary>
    public static JObject Duzle(JObject gelen)
    {
        var nesneler = gelen.Properties().Where(p => p.Value is JObject).ToList();
        var baslik = nesneler.FirstOrDefault(p => BaslikAdlari.Any(b => p.Name.EndsWith(b, StringComparison.OrdinalIgnoreCase)))
            ?? (nesneler.Count == 1 && gelen.Properties().Any(p => p.Value is JArray) ? nesneler[0] : null)
            // A record wrapped with its (empty or null) lists, e.g. {cari: {...}, banka_hesaplari: null}.
            ?? (nesneler.Count == 1 && gelen.Properties().All(p => p.Value is JObject or JArray || p.Value.Type == JTokenType.Null) ? nesneler[0] : null);
        if (baslik == null)
            return gelen;
        var duz = (JObject)gelen.DeepClone();
        // A record with an id of its own (a company with its e-document settings' e_firma.a_id) keeps it as its key.
        var kendiId = Json.IdAnahtari(gelen) != null;
        foreach (var p in ((JObject)baslik.Value).Properties())
            if (duz.Property(p.Name, StringComparison.OrdinalIgnoreCase) == null && !(kendiId && p.Name.Equals("a_id", StringComparison.OrdinalIgnoreCase)))
                duz[p.Name] = p.Value.DeepClone();
        duz["_baslik"] = baslik.Name;
        return duz;
    }

    /// <summary>The record's new id also goes into its nested header, which callers may read back as sent.</summary>
    private static void BaslikIdYaz(JObject kayit, string anahtar, JToken id)
    {
        if (Json.Metin(kayit["_baslik"]) is string ad && kayit[ad] is JObject baslik)
        {
            var p = baslik.Properties().FirstOrDefault(x => x.Name.Equals(anahtar, StringComparison.OrdinalIgnoreCase));
            if (p != null) p.Value = id.DeepClone();
        }
    }

    private static IEnumerable<JArray> SatirDizileri(JObject kayit) =>
        kayit.Properties().Select(p => p.Value).OfType<JArray>().Where(a => a.Count > 0 && a.All(x => x is JObject));

    /// <summary>Gives the lines of a document ids of their own (the highest line id of the table plus one).</summary>
    private static void SatirIdleri(JArray tablo, JObject kayit)
    {
        var enBuyuk = tablo.OfType<JObject>().SelectMany(SatirDizileri).SelectMany(a => a.OfType<JObject>())
            .Select(x => int.TryParse(Json.Metin(Json.Al(x, Json.IdAnahtari(x) ?? "id")), out var n) ? n : 0).DefaultIfEmpty(0).Max();
        foreach (var satir in SatirDizileri(kayit).SelectMany(a => a.OfType<JObject>()))
        {
            var k = Json.IdAnahtari(satir);
            if (k == null || Json.Bos(Json.Metin(satir[k])))
                satir[k ?? "id"] = ++enBuyuk;
        }
    }

    /// <summary>
    /// Xbilgi: the stored documents named by the request (ids in the query or in the posted request
    /// objects, any key ending in "id"), answered as {controllerList: [...]} as the callers read it.
    /// </summary>
    private JObject Bilgi(ApiRequest r, string tablo)
    {
        var idler = new List<string>();
        idler.AddRange(r.Params("id").Concat(r.Params("a_id")));
        var istekler = r.Govde is JArray a ? a.OfType<JObject>() : r.Govde is JObject o ? new[] { o } : Enumerable.Empty<JObject>();
        foreach (var i in istekler)
            foreach (var p in i.Properties().Where(p => p.Name.EndsWith("id", StringComparison.OrdinalIgnoreCase) && p.Value is JValue))
                idler.Add(Json.Metin(p.Value));
        if (idler.Count == 0)
            foreach (var (pad, d) in r.Parametreler.Where(x => x.Key.EndsWith("id", StringComparison.OrdinalIgnoreCase)))
                idler.AddRange(d);
        idler = idler.Where(x => !Json.Bos(x)).Distinct().ToList();
        var kayitlar = store.Kayitlar(tablo);
        var anahtar = Json.IdAnahtari(kayitlar);
        var bulunan = kayitlar.OfType<JObject>().Where(x => idler.Any(i => Json.Esit(Json.Al(x, anahtar), i)));
        var ad = tablo.Split('/').Last();
        return new JObject { [ad + "List"] = new JArray(bulunan) };
    }

    /// <summary>Xdetay: the lines of the stored document named by id (its line arrays), else the rows of controller/Xdetay for it.</summary>
    private JArray Detay(ApiRequest r, string tablo)
    {
        var id = r.Param("id", "a_id") ?? r.Parametreler.Where(x => x.Key.EndsWith("id", StringComparison.OrdinalIgnoreCase)).SelectMany(x => x.Value).FirstOrDefault(x => !Json.Bos(x));
        var kayitlar = store.Kayitlar(tablo);
        var anahtar = Json.IdAnahtari(kayitlar);
        var belge = id == null ? null : kayitlar.OfType<JObject>().FirstOrDefault(x => Json.Esit(Json.Al(x, anahtar), id));
        if (belge != null)
            return new JArray(SatirDizileri(belge).SelectMany(a => a.OfType<JObject>()));
        return Listele(r, r.Rota.Yol, tablo);
    }

    public List<JObject> Ekle(ApiRequest r, string tablo)
    {
        var gelen = GelenKayitlar(r).Select(x => (JObject)x.DeepClone()).ToList();
        return store.Degistir(tablo, l =>
        {
            var sonuc = new List<JObject>();
            foreach (var k in gelen)
            {
                k.Remove("ApprovedQuestions");
                var anahtar = Json.IdAnahtari(l, k);
                var id = Json.Al(k, anahtar);
                var varolan = Json.Bos(Json.Metin(id)) ? null : l.OfType<JObject>().FirstOrDefault(o => Json.Esit(Json.Al(o, anahtar), Json.Metin(id)));
                if (varolan != null)
                {
                    Birlestir(varolan, k);
                    sonuc.Add(varolan);
                    continue;
                }
                if (Json.Bos(Json.Metin(id)))
                {
                    var gercekAd = k.Properties().FirstOrDefault(p => p.Name.Equals(anahtar, StringComparison.OrdinalIgnoreCase))?.Name ?? anahtar;
                    k[gercekAd] = YeniId(l, anahtar);
                    BaslikIdYaz(k, anahtar, k[gercekAd]);
                }
                SatirIdleri(l, k);
                l.Add(k);
                sonuc.Add(k);
            }
            return sonuc;
        });
    }

    public static int YeniId(JArray l, string anahtar) =>
        l.OfType<JObject>().Select(o => int.TryParse(Json.Metin(Json.Al(o, anahtar)), out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1;

    private static void Birlestir(JObject hedef, JObject kaynak)
    {
        foreach (var p in kaynak.Properties())
        {
            // The exact name first; another casing only where the sender does not carry that name itself (baslik/Baslik).
            var var = hedef.Property(p.Name, StringComparison.Ordinal)
                ?? hedef.Properties().FirstOrDefault(x => x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase) && kaynak.Property(x.Name, StringComparison.Ordinal) == null);
            // A list sent as null (a card updated without its tabs' lists) leaves the stored list.
            if (var?.Value is JArray && p.Value.Type == JTokenType.Null)
                continue;
            if (var != null) var.Value = p.Value.DeepClone();
            else hedef[p.Name] = p.Value.DeepClone();
        }
    }

    public List<JObject> Guncelle(ApiRequest r, string tablo, bool ekleyebilir = true)
    {
        var gelen = GelenKayitlar(r).Select(x => (JObject)x.DeepClone()).ToList();
        return store.Degistir(tablo, l =>
        {
            var sonuc = new List<JObject>();
            foreach (var k in gelen)
            {
                k.Remove("ApprovedQuestions");
                var anahtar = Json.IdAnahtari(l, k);
                var id = Json.Metin(Json.Al(k, anahtar)) ?? r.Param("id", "a_id");
                var varolan = id == null ? null : l.OfType<JObject>().FirstOrDefault(o => Json.Esit(Json.Al(o, anahtar), id));
                if (varolan == null)
                {
                    if (!ekleyebilir)
                        continue;
                    if (Json.Bos(id))
                    {
                        var gercekAd = k.Properties().FirstOrDefault(p => p.Name.Equals(anahtar, StringComparison.OrdinalIgnoreCase))?.Name ?? anahtar;
                        k[gercekAd] = YeniId(l, anahtar);
                        BaslikIdYaz(k, anahtar, k[gercekAd]);
                    }
                    SatirIdleri(l, k);
                    l.Add(k);
                    sonuc.Add(k);
                    continue;
                }
                SatirIdleri(l, k);
                Birlestir(varolan, k);
                sonuc.Add(varolan);
            }
            return sonuc;
        });
    }

    private static List<string> SilinecekIdler(ApiRequest r)
    {
        var idler = new List<string>();
        foreach (var ad in new[] { "id", "a_id", "ids", "idler", "idList" })
            idler.AddRange(r.Params(ad).SelectMany(x => x.Split(',')).Select(x => x.Trim()).Where(x => x != ""));
        switch (r.Govde)
        {
            case JValue v when v.Type != JTokenType.Null:
                idler.Add(Json.Metin(v));
                break;
            case JArray a:
                foreach (var e in a)
                    if (e is JValue ev) idler.Add(Json.Metin(ev));
                    else if (e is JObject eo && Json.IdAnahtari(eo) is string k) idler.Add(Json.Metin(eo[k]));
                break;
            case JObject o when Json.IdAnahtari(o) is string k2:
                idler.Add(Json.Metin(o[k2]));
                break;
        }
        return idler.Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();
    }

    public int Sil(ApiRequest r, string tablo)
    {
        var idler = SilinecekIdler(r);
        return store.Degistir(tablo, l =>
        {
            List<JObject> silinecek;
            if (idler.Count > 0)
            {
                var anahtar = Json.IdAnahtari(l);
                silinecek = l.OfType<JObject>().Where(o => idler.Any(i => Json.Esit(Json.Al(o, anahtar), i))).ToList();
            }
            else
            {
                var eslesen = Filtrele(l, r.Parametreler, null);
                var anahtarli = r.Parametreler.Keys.Any(k => !FiltreDisi.Contains(k) && Anahtar(l, k) != null);
                silinecek = anahtarli ? eslesen : new List<JObject>();
            }
            foreach (var o in silinecek)
                o.Remove();
            return silinecek.Count;
        });
    }

    /// <summary>Removes a document line: an object with the given id inside any record's line arrays.</summary>
    public int DetaySil(ApiRequest r, string tablo)
    {
        var idler = SilinecekIdler(r);
        return store.Degistir(tablo, l =>
        {
            var silinen = 0;
            foreach (var kayit in l.OfType<JObject>())
                foreach (var dizi in kayit.Properties().Select(p => p.Value).OfType<JArray>())
                    foreach (var satir in dizi.OfType<JObject>().ToList())
                        if (Json.IdAnahtari(satir) is string k && idler.Any(i => Json.Esit(satir[k], i)))
                        {
                            satir.Remove();
                            silinen++;
                        }
            return silinen;
        });
    }
}
