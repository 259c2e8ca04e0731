// Stand-in for the ERP's backend API (not the real server): what a request carries (query, form or JSON body, token).
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public class ApiRequest
{
    public string Yol { get; init; } = "";
    public string Verb { get; init; } = "GET";
    public Rota Rota { get; set; }
    /// <summary>Query, form and the JSON body's top-level plain values; the first value of a name wins.</summary>
    public Dictionary<string, List<string>> Parametreler { get; } = new(StringComparer.OrdinalIgnoreCase);
    public JToken Govde { get; set; }
    public string Token { get; set; }
    public int? KullaniciId { get; set; }
    public int? FirmaId { get; set; }
    public int? DbId { get; set; }
    public IFormFileCollection Dosyalar { get; set; }
    public string IstemciIp { get; set; }
    public string IstemciTarayici { get; set; }
    public string Dil { get; set; }

    public string Param(string ad) => Parametreler.TryGetValue(ad, out var l) && l.Count > 0 ? l[0] : null;
    public List<string> Params(string ad) => Parametreler.TryGetValue(ad, out var l) ? l : new List<string>();

    public string Param(params string[] adlar)
    {
        foreach (var ad in adlar)
        {
            var v = Param(ad);
            if (!string.IsNullOrEmpty(v))
                return v;
        }
        return null;
    }

    /// <summary>ApprovedQuestions of the question protocol: a JSON string array, as a parameter or a body property.</summary>
    public List<string> OnaylananSorular()
    {
        var l = new List<string>();
        void ekle(string s)
        {
            if (string.IsNullOrEmpty(s)) return;
            try { l.AddRange(JArray.Parse(s).Select(x => x.ToString())); } catch { l.Add(s); }
        }
        foreach (var v in Params("ApprovedQuestions")) ekle(v);
        if (Govde is JArray a)
            foreach (var o in a.OfType<JObject>()) ekle(o.GetValue("ApprovedQuestions", StringComparison.OrdinalIgnoreCase)?.ToString());
        return l;
    }

    public void Ekle(string ad, string deger)
    {
        if (!Parametreler.TryGetValue(ad, out var l))
            Parametreler[ad] = l = new List<string>();
        l.Add(deger);
    }

    public static async Task<ApiRequest> Oku(HttpContext ctx, string yol)
    {
        var r = new ApiRequest { Yol = yol.Trim('/'), Verb = ctx.Request.Method.ToUpperInvariant() };
        foreach (var q in ctx.Request.Query)
            foreach (var v in q.Value)
                r.Ekle(q.Key, v);

        var auth = ctx.Request.Headers.Authorization.ToString();
        if (auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            r.Token = auth.Substring(7).Trim();

        r.IstemciIp = ctx.Request.Headers["X-Request-Ip"].ToString() is { Length: > 0 } ip ? ip : ctx.Connection.RemoteIpAddress?.ToString();
        r.IstemciTarayici = ctx.Request.Headers["X-Request-UserAgent"].ToString();
        r.Dil = ctx.Request.Headers.AcceptLanguage.ToString().Split(',').FirstOrDefault()?.Trim();

        if (ctx.Request.HasFormContentType)
        {
            var form = await ctx.Request.ReadFormAsync();
            foreach (var f in form)
                foreach (var v in f.Value)
                    r.Ekle(f.Key, v);
            r.Dosyalar = form.Files;
        }
        else if (ctx.Request.ContentLength is > 0 || ctx.Request.Headers.TransferEncoding.Count > 0)
        {
            using var okuyucu = new StreamReader(ctx.Request.Body);
            var metin = await okuyucu.ReadToEndAsync();
            if (!string.IsNullOrWhiteSpace(metin))
            {
                try
                {
                    r.Govde = Json.Parse(metin);
                }
                catch
                {
                    r.Govde = new JValue(metin);
                }
                if (r.Govde is JObject o)
                    foreach (var p in o.Properties())
                    {
                        if (p.Value is JValue jv && jv.Type != JTokenType.Null)
                            r.Ekle(p.Name, Json.Metin(jv));
                        else if (p.Value is JArray dizi)
                            foreach (var e in dizi.OfType<JValue>())
                                r.Ekle(p.Name, Json.Metin(e));
                    }
            }
        }
        return r;
    }
}
