/*
 * Extension methods on ApiService that wrap single server calls for code numbers, lookup lists,
 * document flags and document locks. Each method sends one request through service.Send, with its
 * parameters as name/value pairs or as a request object. A call counts as successful only when the
 * HTTP status is OK and the response's DURUM equals the message of NUMARATOR.FATURA. On success
 * the ICERIK payload, or a part of it, is returned. On any other outcome callers get an empty
 * string, an empty list or false, so they cannot tell which step failed. Numeric overloads convert
 * their argument to text and delegate to the string version.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Database;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Models.Results;
using Client.Services;

namespace Client.Utilities
{
    /// <summary>
    /// FlagYolla is the only method here that returns a task; the others return their result
    /// straight from the Send call.
    /// </summary>
    public static class ApiManager
    {
        /// <summary>
        /// Requests the invoice code for type tur from GetFaturaKod. An empty result covers four
        /// cases: no service, a non-OK status, a different DURUM, or a null payload. A real empty
        /// code therefore looks the same as a failure.
        /// </summary>
        public static string GetFaturaKod(this ApiService service, string tur)
        {
            if (service is null)
                return string.Empty;

            // A null tur throws NullReferenceException at tur.ToString() before any request is
            // sent.
            var request = service.Send<string>(EndPoints.GetFaturaKod, ("tur", tur.ToString()));
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                // Both checks are needed, because an OK transport status alone does not mean the
                // server accepted the request. The ?. lets a missing response body fall through to
                // the empty result.
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? "";
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// double.ToString follows the current culture, so 1.5 is sent as "1,5" under a culture
        /// with a comma decimal separator, and 3.0 is sent as "3".
        /// </summary>
        public static string GetFaturaKod(this ApiService service, double tur)
            => GetFaturaKod(service, tur.ToString());
        /// <summary>
        /// Integer overloads send plain digits (42 becomes "42") and reuse the string version's
        /// checks.
        /// </summary>
        public static string GetFaturaKod(this ApiService service, long tur)
            => GetFaturaKod(service, tur.ToString());
        public static string GetFaturaKod(this ApiService service, int tur)
            => GetFaturaKod(service, tur.ToString());

        /// <summary>
        /// Works like GetFaturaKod but also passes the branch value as "sube" to GetFaturaBelgeNo.
        /// Both tur and sube are converted with ToString, so neither may be null.
        /// </summary>
        public static string GetFaturaBno(this ApiService service, string tur, string sube)
        {
            if (service is null)
                return string.Empty;

            var request = service.Send<string>(EndPoints.GetFaturaBelgeNo, ("tur", tur.ToString()), ("sube", sube.ToString()));
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? "";
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// List lookups return a new empty list on every failure path, so callers can enumerate the
        /// result without a null check. On success the payload list object itself is returned.
        /// </summary>
        public static List<SubeModel> GetSubeList(this ApiService service)
        {
            if (service is null)
                return [];

            var request = service.Send<List<SubeModel>>(EndPoints.SubeGetList);
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    // The ?? [] covers a successful status whose payload is null.
                    return request.Response.ICERIK ?? [];
                }
            }
            return [];
        }
        /// <summary>
        /// Fetches the KasaModel list from KasaGetList with no parameters, using the same success
        /// checks.
        /// </summary>
        public static List<KasaModel> GetKasaList(this ApiService service)
        {
            if (service is null)
                return [];

            var request = service.Send<List<KasaModel>>(EndPoints.KasaGetList);
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? [];
                }
            }
            return [];
        }
        /// <summary>
        /// Returns MaxIdModel entries from NumaratorMaxIdList. An empty list means either no
        /// entries or a failed call.
        /// </summary>
        public static List<MaxIdModel> GetMaxIdName(this ApiService service)
        {
            if (service is null)
                return [];

            var request = service.Send<List<MaxIdModel>>(EndPoints.NumaratorMaxIdList);
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? [];
                }
            }
            return [];
        }
        /// <summary>
        /// Returns DovizResultModel entries from DovizGetInfos under the same rules.
        /// </summary>
        public static List<DovizResultModel> GetDovizList(this ApiService service)
        {
            if (service is null)
                return [];

            var request = service.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? [];
                }
            }
            return [];
        }
        /// <summary>
        /// Returns AmbarModel entries from AmbarGetList under the same rules.
        /// </summary>
        public static List<AmbarModel> GetAmbarList(this ApiService service)
        {
            if (service is null)
                return [];

            var request = service.Send<List<AmbarModel>>(EndPoints.AmbarGetList);
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? [];
                }
            }
            return [];
        }
        /// <summary>
        /// Returns CariModel entries from CariGetList under the same rules.
        /// </summary>
        public static List<CariModel> GetCariList(this ApiService service)
        {
            if (service is null)
                return [];

            var request = service.Send<List<CariModel>>(EndPoints.CariGetList);
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? [];
                }
            }
            return [];
        }
        /// <summary>
        /// Returns FaturaTurModel entries from FaturaTurList under the same rules.
        /// </summary>
        public static List<FaturaTurModel> GetFaturaTurList(this ApiService service)
        {
            if (service is null)
                return [];

            var request = service.Send<List<FaturaTurModel>>(EndPoints.FaturaTurList);
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? [];
                }
            }
            return [];
        }
        /// <summary>
        /// Returns PersonelModel entries from PersonelGetList under the same rules.
        /// </summary>
        public static List<PersonelModel> GetPersonelList(this ApiService service)
        {
            if (service is null)
                return [];

            var request = service.Send<List<PersonelModel>>(EndPoints.PersonelGetList);
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? [];
                }
            }
            return [];
        }


        /// <summary>
        /// Sends tur under the parameter name "id" to GetPeriyotZmxKod, the endpoint
        /// GetPeriyotZmxLastKod also calls, but without an addZero parameter.
        /// </summary>
        public static string GetBankaIslemKod(this ApiService service, string tur)
        {
            if (service is null)
                return string.Empty;

            var request = service.Send<string>(EndPoints.GetPeriyotZmxKod, ("id", tur.ToString()));
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? "";
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// The numeric overloads below convert with ToString and delegate, so the culture rule for
        /// doubles shown above applies here too.
        /// </summary>
        public static string GetBankaIslemKod(this ApiService service, double tur)
            => GetBankaIslemKod(service, tur.ToString());
        public static string GetBankaIslemKod(this ApiService service, long tur)
            => GetBankaIslemKod(service, tur.ToString());
        public static string GetBankaIslemKod(this ApiService service, int tur)
            => GetBankaIslemKod(service, tur.ToString());

        /// <summary>
        /// Passes table name, field name and code as tabloAd, tabloAlan and kod. Unlike most
        /// methods here, the arguments are not passed through ToString, so a null argument reaches
        /// Send as null instead of throwing first.
        /// </summary>
        public static string GetKodUret(this ApiService service, string tabloAd, string tabloAlan, string kod)
        {
            if (service is null)
                return string.Empty;

            var request = service.Send<string>(EndPoints.GetKodUret, ("tabloAd", tabloAd), ("tabloAlan", tabloAlan), ("kod", kod));
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? "";
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// addZero is sent as bool.ToString(), which gives "True" or "False". With the default
        /// value the server receives addZero=True.
        /// </summary>
        public static string GetFirmaZmxLastKod(this ApiService service, int id, bool addZero = true)
        {
            if (service is null)
                return string.Empty;

            var request = service.Send<string>(EndPoints.GetFirmaZmxKod, ("id", id.ToString()), ("addZero", addZero.ToString()));
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? "";
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Uses the same call shape as GetFirmaZmxLastKod, sent to GetPeriyotZmxKod.
        /// </summary>
        public static string GetPeriyotZmxLastKod(this ApiService service, int id, bool addZero = true)
        {
            if (service is null)
                return string.Empty;

            var request = service.Send<string>(EndPoints.GetPeriyotZmxKod, ("id", id.ToString()), ("addZero", addZero.ToString()));
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? "";
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// The result stays a string, so callers must parse it themselves and handle the empty
        /// string returned on failure.
        /// </summary>
        public static string GetMaxSayiTablo(this ApiService service, string tabloAd, string tabloAlan)
        {
            if (service is null)
                return string.Empty;

            var request = service.Send<string>(EndPoints.GetMaxSayi, ("tabloAd", tabloAd.ToString()), ("tabloAlan", tabloAlan.ToString()));
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response.ICERIK ?? "";
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// When cari, sube or depo is null it is sent as an empty string, so the endpoint always
        /// receives all five parameters. For example, Numarator("1", "F") sends cari="", sube=""
        /// and depo="". Only the numara field of the NumaratorGetModel payload is returned.
        /// </summary>
        public static string Numarator(this ApiService service, string tur, string fp, string cari = null, string sube = null, string depo = null)
        {
            if (service is null)
                return string.Empty;

            var request = service.Send<NumaratorGetModel>(EndPoints.NumaratorGetNo, ("tur", tur.ToString()), ("fp", fp.ToString()), ("cari", (cari ?? "").ToString()), ("sube", (sube ?? "").ToString()), ("depo", (depo ?? "").ToString()));
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return request.Response?.ICERIK?.numara ?? "";
                }
            }
            return string.Empty;
        }



        /// <summary>
        /// Posts an EbelgeFlagRequest built from the four arguments to EBelgeFlag, and returns true
        /// only when both success checks pass. The only awaited work is the 10 ms delay, so the
        /// task completes once the following Send returns.
        /// </summary>
        public static async Task<bool> FlagYolla(this ApiService service, string uuid, string docType, string flagTur, string flagValue)
        {
            await Task.Delay(10);
            var request = service.Send<string>(EndPoints.EBelgeFlag, new EbelgeFlagRequest()
            {
                documentUuid = uuid,
                documentType = docType,
                flagType = flagTur,
                flagValue = flagValue
            });
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Inserts a lock record through KilitInsert from form name, type, id and sequence, where
        /// sira defaults to 0. The integer payload is not read, so the result depends only on the
        /// status and DURUM checks.
        /// </summary>
        public static bool BelgeKilitle(this ApiService service, string ad, int tur, int id, string tag, int sira = 0)
        {
            if (service is null)
                return false;

            var req = new BelgeKilitModel() { a_form = ad, a_tur = tur, a_id = id, a_sira = sira, a_tag=""};
            var request = service.Send<int>(EndPoints.KilitInsert,req);
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Removes a lock by id, type and form through KilitDeleteFromIdTur. The anonymous object
        /// only turns id and tur into strings for the query parameters.
        /// </summary>
        public static bool BelgeKilitKaldir(this ApiService service, string ad, int tur, int id)
        {
            if (service is null)
                return false;
            var g = new { id = id.ToString(), tur = tur.ToString(), form = ad };
            var request = service.Send<bool>(EndPoints.KilitDeleteFromIdTur, ("id", g.id), ("tur", g.tur), ("form", g.form));
            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                // The bool payload is not read, so true reflects the status and DURUM checks
                // rather than the server's own result value.
                if (request.Response?.DURUM == NUMARATOR.FATURA.GetMessage())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
