// Stand-in for the ERP's backend API (not the real server): a reply (HTTP status and JSON body), mostly the {DURUM, MESAJ, ICERIK} envelope.
using Newtonsoft.Json.Linq;

namespace ApiServer;

public class Cevap
{
    public int Status { get; init; } = 200;
    public JToken Govde { get; init; }

    public static Cevap Zarf(string durum, string mesaj, JToken icerik) => new()
    {
        Govde = new JObject { ["DURUM"] = durum, ["MESAJ"] = mesaj, ["ICERIK"] = icerik ?? JValue.CreateNull() }
    };

    public static Cevap Tamam(ApiRequest r, JToken icerik, string mesaj = "") => Zarf(Durum.Basari(r.Rota?.DurumUye), mesaj, icerik);
    public static Cevap Hata(string mesaj, JToken icerik = null) => Zarf(Durum.Hata, mesaj, icerik);
    public static Cevap Soru(string soru, JToken icerik = null) => Zarf(Durum.Soru, soru, icerik);
    public static Cevap Yetkisiz() => new() { Status = 401, Govde = new JObject { ["DURUM"] = Durum.Hata, ["MESAJ"] = "yetkisiz", ["ICERIK"] = JValue.CreateNull() } };
    public static Cevap Ham(JToken govde) => new() { Govde = govde };
}
