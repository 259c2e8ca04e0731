// Stand-in for the ERP's backend API (not the real server): sign-in, company choice, tokens, 2FA and password reset against the stored users.
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// Tables: kullanicilar (users with their password, role and userFrm), veritabanlari (databases, each
/// offering the companies the company card stores in firma: id, adi), roller, oturumlar (every token
/// issued), giris_loglari (sign-ins), iki_adim_kodlari and sifre_kodlari (codes sent for 2FA and for password reset).
/// </summary>
public class Auth
{
    public const string Kullanicilar = "kullanicilar";
    public const string Veritabanlari = "veritabanlari";
    public const string Roller = "roller";
    public const string Oturumlar = "oturumlar";
    public const string GirisLoglari = "giris_loglari";
    public const string IkiAdimKodlari = "iki_adim_kodlari";
    public const string SifreKodlari = "sifre_kodlari";

    private static readonly string[] KullaniciAdlari = { "kullanici_adi", "kullaniciadi", "kadi", "username", "user", "userName", "e_posta", "eposta", "email", "mail" };
    private static readonly string[] SifreAdlari = { "sifre", "parola", "password", "pass" };

    private readonly Store store;
    private readonly SymmetricSecurityKey anahtar;
    private readonly TimeSpan omur;

    public Auth(Store store, string jwtAnahtari, int dakika)
    {
        this.store = store;
        var bytes = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(jwtAnahtari) ? "stand-in-api-anahtari" : jwtAnahtari);
        if (bytes.Length < 32)
            bytes = SHA256.HashData(bytes);
        anahtar = new SymmetricSecurityKey(bytes);
        omur = TimeSpan.FromMinutes(dakika > 0 ? dakika : 720);
    }

    public static readonly HashSet<string> AcikYollar = new(StringComparer.OrdinalIgnoreCase)
    {
        "auth/login", "auth/company", "auth/searchcompany", "auth/createtoken", "auth/checktoken", "auth/userid", "auth/2fa",
        "forgot-password/reset-password-mail", "forgot-password/verify-code", "forgot-password/set-new-password",
        "bymgenel/gettranslations", "bymgenel/inserttranslations"
    };

    /// <summary>The live session of a token this server issued, or null.</summary>
    public JObject Oturum(string token)
    {
        if (string.IsNullOrEmpty(token))
            return null;
        var handler = new JwtSecurityTokenHandler();
        try
        {
            handler.ValidateToken(token, new TokenValidationParameters
            {
                IssuerSigningKey = anahtar,
                ValidateIssuer = false,
                ValidateAudience = false,
                ValidateLifetime = true,
                ClockSkew = TimeSpan.Zero
            }, out _);
        }
        catch
        {
            return null;
        }
        var o = store.Kayitlar(Oturumlar).OfType<JObject>().FirstOrDefault(x => (string)x["token"] == token);
        if (o == null || o.Value<bool?>("aktif") != true || o.Value<bool?>("iki_adim_bekliyor") == true)
            return null;
        return o;
    }

    public JObject Kullanici(int id) => store.Kayitlar(Kullanicilar).OfType<JObject>().FirstOrDefault(x => x.Value<int?>("a_userid") == id);

    private JObject KullaniciBul(ApiRequest r)
    {
        var ad = r.Param(KullaniciAdlari);
        var sifre = r.Param(SifreAdlari);
        if (string.IsNullOrEmpty(ad) || sifre == null)
            return null;
        return store.Kayitlar(Kullanicilar).OfType<JObject>().FirstOrDefault(k =>
            (string.Equals((string)k["kullanici_adi"], ad, StringComparison.OrdinalIgnoreCase) || string.Equals((string)k["e_posta"], ad, StringComparison.OrdinalIgnoreCase))
            && (string)k["sifre"] == sifre);
    }

    /// <summary>The stored companies (the company card's firma records) as the pickers read them.</summary>
    public IEnumerable<JObject> Firmalar() =>
        store.Kayitlar("firma").OfType<JObject>().Select(f => new JObject { ["a_id"] = Json.Al(f, "id"), ["a_adi"] = Json.Al(f, "adi") });

    private List<JObject> KullaniciVeritabanlari(JObject kullanici)
    {
        var izinli = (kullanici["firmalar"] as JArray)?.Select(x => Json.Metin(x)).ToHashSet();
        var liste = new List<JObject>();
        foreach (var vt in store.Kayitlar(Veritabanlari).OfType<JObject>())
        {
            var firmalar = new JArray(Firmalar()
                .Where(f => izinli == null || izinli.Contains(vt.Value<int>("a_id") + ":" + f.Value<int>("a_id"))));
            if (firmalar.Count > 0)
                liste.Add(new JObject { ["a_id"] = vt["a_id"], ["a_adi"] = vt["a_adi"], ["firma"] = firmalar });
        }
        return liste;
    }

    /// <summary>
    /// One LoginResultModel a database. When the user has exactly one company, the entry carries a
    /// token for it (and its userFrm); otherwise the client picks and asks changefirmatoken/createtoken.
    /// </summary>
    private JArray GirisListesi(JObject kullanici, ApiRequest r, bool ikiAdimBekliyor)
    {
        var vtler = KullaniciVeritabanlari(kullanici);
        var tek = vtler.Count == 1 && ((JArray)vtler[0]["firma"]).Count == 1;
        var sonuc = new JArray();
        foreach (var vt in vtler)
        {
            var giris = new JObject
            {
                ["a_id"] = vt["a_id"],
                ["a_adi"] = vt["a_adi"],
                ["firma"] = vt["firma"],
                ["token"] = JValue.CreateNull(),
                ["userFrm"] = JValue.CreateNull(),
                ["a_gsm"] = kullanici["a_gsm"],
                ["a_userid"] = kullanici["a_userid"],
                ["a_2fa"] = kullanici["a_2fa"] ?? false
            };
            if (tek)
            {
                var firma = (JObject)((JArray)vt["firma"])[0];
                giris["token"] = TokenVer(kullanici, vt.Value<int>("a_id"), firma.Value<int>("a_id"), r, ikiAdimBekliyor);
                giris["userFrm"] = UserFrm(kullanici, vt.Value<int>("a_id"), firma.Value<int>("a_id"));
            }
            sonuc.Add(giris);
        }
        return sonuc;
    }

    private JObject UserFrm(JObject kullanici, int dbId, int firmaId)
    {
        var frm = (kullanici["userFrm"] as JObject)?.DeepClone() as JObject ?? new JObject();
        frm["KullaniciAdi"] ??= kullanici["kullanici_adi"];
        frm["KullaniciKodu"] ??= kullanici["kullanici_kodu"];
        frm["FirmaId"] = firmaId;
        frm["DbId"] = dbId;
        return frm;
    }

    private string TokenVer(JObject kullanici, int dbId, int firmaId, ApiRequest r, bool ikiAdimBekliyor)
    {
        var jti = Guid.NewGuid().ToString("N");
        var simdi = DateTime.UtcNow;
        var jwt = new JwtSecurityToken(
            issuer: "apiserver",
            audience: "client",
            claims: new[]
            {
                new Claim("userid", kullanici.Value<int>("a_userid").ToString()),
                new Claim("username", (string)kullanici["kullanici_adi"] ?? ""),
                new Claim("dbid", dbId.ToString()),
                new Claim("firmaid", firmaId.ToString()),
                new Claim(JwtRegisteredClaimNames.Jti, jti)
            },
            notBefore: simdi.AddSeconds(-1),
            expires: simdi.Add(omur),
            signingCredentials: new SigningCredentials(anahtar, SecurityAlgorithms.HmacSha256));
        var token = new JwtSecurityTokenHandler().WriteToken(jwt);
        store.Degistir(Oturumlar, l =>
        {
            l.Add(new JObject
            {
                ["id"] = jti,
                ["token"] = token,
                ["userid"] = kullanici["a_userid"],
                ["dbid"] = dbId,
                ["firmaid"] = firmaId,
                ["baslangic"] = simdi.ToString("yyyy-MM-ddTHH:mm:ss"),
                ["bitis"] = simdi.Add(omur).ToString("yyyy-MM-ddTHH:mm:ss"),
                ["aktif"] = true,
                ["iki_adim_bekliyor"] = ikiAdimBekliyor,
                ["ip"] = r.IstemciIp,
                ["tarayici"] = r.IstemciTarayici
            });
            return 0;
        });
        store.Degistir(GirisLoglari, l =>
        {
            l.Add(new JObject
            {
                ["id"] = l.Count == 0 ? 1 : l.OfType<JObject>().Max(x => x.Value<int?>("id") ?? 0) + 1,
                ["user_id"] = kullanici["a_userid"],
                ["kullanici_adi"] = kullanici["kullanici_adi"],
                ["db_id"] = dbId,
                ["firma_id"] = firmaId,
                ["tarih"] = simdi.ToString("yyyy-MM-ddTHH:mm:ss"),
                ["ip"] = r.IstemciIp,
                ["tarayici"] = r.IstemciTarayici
            });
            return 0;
        });
        return token;
    }

    private static (int dbId, int firmaId) SecilenFirma(ApiRequest r)
    {
        int.TryParse(r.Param("dbId", "vtId", "db_id"), out var db);
        int.TryParse(r.Param("firmaId", "frmId", "firma_id", "compId"), out var firma);
        return (db, firma);
    }

    private bool FirmaIzinli(JObject kullanici, int dbId, int firmaId) =>
        KullaniciVeritabanlari(kullanici).Any(v => v.Value<int>("a_id") == dbId && ((JArray)v["firma"]).Any(f => f.Value<int>("a_id") == firmaId));

    public Cevap Isle(ApiRequest r)
    {
        var eylem = (r.Rota.Action ?? "").ToLowerInvariant();
        if (r.Rota.Controller.Equals("forgot-password", StringComparison.OrdinalIgnoreCase))
            return SifreIslemi(r, eylem);

        switch (eylem)
        {
            case "login":
                {
                    var k = KullaniciBul(r);
                    if (k == null)
                        return Cevap.Hata("kullaniciadiveyasifrehatali", new JArray());
                    if (k.Value<bool?>("aktif") == false)
                        return Cevap.Hata("kullanicipasif", new JArray());
                    var liste = GirisListesi(k, r, k.Value<bool?>("a_2fa") == true);
                    if (liste.Count == 0)
                        return Cevap.Hata("yetkilifirmabulunamadi", liste);
                    return Cevap.Tamam(r, liste);
                }
            case "company":
            case "searchcompany":
                {
                    var vtId = r.Param("a_id", "dbId", "id");
                    var aranan = r.Param("search", "text", "filter", "aranan", "a_adi");
                    var liste = new JArray();
                    foreach (var vt in store.Kayitlar(Veritabanlari).OfType<JObject>())
                    {
                        if (eylem == "company" && vtId != null && !Json.Esit(vt["a_id"], vtId))
                            continue;
                        foreach (var f in Firmalar())
                        {
                            if (eylem == "searchcompany" && !string.IsNullOrEmpty(aranan) && ((string)f["a_adi"] ?? "").IndexOf(aranan, StringComparison.CurrentCultureIgnoreCase) < 0)
                                continue;
                            liste.Add(new JObject { ["a_id"] = f["a_id"], ["a_adi"] = f["a_adi"], ["db_id"] = vt["a_id"] });
                        }
                    }
                    return Cevap.Tamam(r, liste);
                }
            case "checktoken":
                {
                    var t = r.Param("token") ?? r.Token;
                    return Cevap.Tamam(r, Oturum(t) != null);
                }
            case "userid":
                {
                    var o = Oturum(r.Param("token") ?? r.Token);
                    if (o == null)
                        return Cevap.Yetkisiz();
                    return Cevap.Tamam(r, Json.Metin(o["userid"]));
                }
            case "singout":
                {
                    var t = r.Token;
                    var bulundu = store.Degistir(Oturumlar, l =>
                    {
                        var o = l.OfType<JObject>().FirstOrDefault(x => (string)x["token"] == t);
                        if (o == null) return false;
                        o["aktif"] = false;
                        o["cikis"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
                        return true;
                    });
                    return Cevap.Tamam(r, bulundu);
                }
            case "changefirma":
                {
                    var o = Oturum(r.Token);
                    var k = o == null ? null : Kullanici(o.Value<int>("userid"));
                    if (k == null)
                        return Cevap.Yetkisiz();
                    return Cevap.Tamam(r, GirisListesi(k, r, false));
                }
            case "changefirmatoken":
            case "createtoken":
                {
                    var o = Oturum(r.Token);
                    var k = o == null ? KullaniciBul(r) : Kullanici(o.Value<int>("userid"));
                    if (k == null)
                        return o == null && eylem == "changefirmatoken" ? Cevap.Yetkisiz() : Cevap.Hata("kullaniciadiveyasifrehatali");
                    var (db, firma) = SecilenFirma(r);
                    if (!FirmaIzinli(k, db, firma))
                        return Cevap.Hata("firmayayetkinizbulunmamaktadir");
                    var ikiAdim = o == null && k.Value<bool?>("a_2fa") == true;
                    var token = TokenVer(k, db, firma, r, ikiAdim);
                    return Cevap.Tamam(r, new JObject { ["TOKEN"] = token, ["userFrm"] = UserFrm(k, db, firma) });
                }
            case "2fa":
                return IkiAdim(r);
        }
        return null;
    }

    /// <summary>
    /// Without kod: makes a six-digit code for the user (master_user) and the chosen way (secenek),
    /// stored in iki_adim_kodlari as the message that would go out. With kod: checks it and, when it
    /// matches and is under five minutes old, makes the user's waiting tokens live.
    /// </summary>
    private Cevap IkiAdim(ApiRequest r)
    {
        if (!int.TryParse(r.Param("master_user"), out var userId) || Kullanici(userId) is not JObject k)
            return Cevap.Hata("kullanicibulunamadi", false);
        var secenek = r.Param("secenek") ?? "0";
        var kod = r.Param("kod");
        if (string.IsNullOrEmpty(kod))
        {
            if (secenek == "2" && string.IsNullOrEmpty((string)k["a_gsm"]))
                return Cevap.Hata("kayitligsmbulunamadi", false);
            var yeni = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
            store.Degistir(IkiAdimKodlari, l =>
            {
                l.Add(new JObject
                {
                    ["id"] = l.Count + 1,
                    ["user_id"] = userId,
                    ["secenek"] = secenek,
                    ["alici"] = secenek == "2" ? k["a_gsm"] : k["e_posta"],
                    ["kod"] = yeni,
                    ["tarih"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss"),
                    ["kullanildi"] = false
                });
                return 0;
            });
            return Cevap.Tamam(r, true);
        }
        var dogru = store.Degistir(IkiAdimKodlari, l =>
        {
            var son = l.OfType<JObject>().LastOrDefault(x => x.Value<int>("user_id") == userId && x.Value<bool?>("kullanildi") != true);
            if (son == null || (string)son["kod"] != kod || Json.Tarih(son["tarih"]) is not DateTime t || DateTime.UtcNow - t > TimeSpan.FromMinutes(5))
                return false;
            son["kullanildi"] = true;
            return true;
        });
        if (!dogru)
            return Cevap.Hata("dogrulamakoduhatali", false);
        store.Degistir(Oturumlar, l =>
        {
            foreach (var o in l.OfType<JObject>().Where(x => x.Value<int>("userid") == userId && x.Value<bool?>("iki_adim_bekliyor") == true))
                o["iki_adim_bekliyor"] = false;
            return 0;
        });
        return Cevap.Tamam(r, true);
    }

    private Cevap SifreIslemi(ApiRequest r, string eylem)
    {
        var eposta = r.Param("email", "e_posta", "eposta", "mail", "kullanici_adi", "username");
        JObject KullaniciEposta() => store.Kayitlar(Kullanicilar).OfType<JObject>().FirstOrDefault(x =>
            string.Equals((string)x["e_posta"], eposta, StringComparison.OrdinalIgnoreCase) || string.Equals((string)x["kullanici_adi"], eposta, StringComparison.OrdinalIgnoreCase));
        var yeniSifre = r.Param("newPassword", "new_password", "yeni_sifre", "yenisifre", "password", "sifre");
        var kod = r.Param("code", "kod", "verifyCode");
        bool KodGecerli(JObject k) => store.Kayitlar(SifreKodlari).OfType<JObject>().LastOrDefault(x => x.Value<int>("user_id") == k.Value<int>("a_userid")) is JObject s
            && (string)s["kod"] == kod && s.Value<bool?>("kullanildi") != true && Json.Tarih(s["tarih"]) is DateTime t && DateTime.UtcNow - t < TimeSpan.FromMinutes(15);

        switch (eylem)
        {
            case "reset-password-mail":
                {
                    var k = KullaniciEposta();
                    if (k == null)
                        return Cevap.Hata("kullanicibulunamadi", false);
                    var yeni = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
                    store.Degistir(SifreKodlari, l =>
                    {
                        l.Add(new JObject { ["id"] = l.Count + 1, ["user_id"] = k["a_userid"], ["alici"] = k["e_posta"], ["kod"] = yeni, ["tarih"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss"), ["kullanildi"] = false });
                        return 0;
                    });
                    return Cevap.Tamam(r, true);
                }
            case "verify-code":
                {
                    var k = KullaniciEposta();
                    return k != null && KodGecerli(k) ? Cevap.Tamam(r, true) : Cevap.Hata("dogrulamakoduhatali", false);
                }
            case "set-new-password":
                {
                    var k = KullaniciEposta();
                    if (k == null || !KodGecerli(k))
                        return Cevap.Hata("dogrulamakoduhatali", false);
                    if (string.IsNullOrEmpty(yeniSifre))
                        return Cevap.Hata("sifrebosolamaz", false);
                    SifreYaz(k.Value<int>("a_userid"), yeniSifre);
                    store.Degistir(SifreKodlari, l =>
                    {
                        foreach (var s in l.OfType<JObject>().Where(x => x.Value<int>("user_id") == k.Value<int>("a_userid"))) s["kullanildi"] = true;
                        return 0;
                    });
                    return Cevap.Tamam(r, true);
                }
            case "password-renewal":
                {
                    var o = Oturum(r.Token);
                    var k = o == null ? null : Kullanici(o.Value<int>("userid"));
                    if (k == null)
                        return Cevap.Yetkisiz();
                    var eski = r.Param("oldPassword", "old_password", "eski_sifre", "eskisifre", "currentPassword");
                    yeniSifre = r.Param("newPassword", "new_password", "yeni_sifre", "yenisifre");
                    if (eski != (string)k["sifre"])
                        return Cevap.Hata("mevcutsifrehatali", false);
                    if (string.IsNullOrEmpty(yeniSifre))
                        return Cevap.Hata("sifrebosolamaz", false);
                    SifreYaz(k.Value<int>("a_userid"), yeniSifre);
                    return Cevap.Tamam(r, true);
                }
        }
        return null;
    }

    private void SifreYaz(int userId, string sifre) => store.Degistir(Kullanicilar, l =>
    {
        var k = l.OfType<JObject>().First(x => x.Value<int>("a_userid") == userId);
        k["sifre"] = sifre;
        return 0;
    });
}
