/*
 * Reads two sets of settings from the API once and keeps them as code-to-value dictionaries. Typed
 * getters answer from those dictionaries and use a fixed default when a code is absent. Every
 * public getter either calls CheckParams itself or goes through GetValue, which does, so the first
 * getter call triggers the load. Clear drops both dictionaries, and the next call loads them
 * again. The number-format getters turn a stored digit count into a .NET numeric format string.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Utilities;
using System.Net;

namespace Client.Services
{
    public class ParametreService
    {
        public ParametreService(ApiService apiService)
        {
            Api = apiService;
        }
        public ApiService Api { get; private set; }
        /// <summary>
        /// Stays null until a load succeeds. A failed or rejected response leaves it null, so the
        /// next getter call asks the API again.
        /// </summary>
        private Dictionary<string, string> Params { get; set; }
        /// <summary>
        /// Loaded from a separate endpoint, and read only by ERPAktarBelgeToplamKontrolu.
        /// </summary>
        private Dictionary<string, string> EParams { get; set; }

        public string GetValue(string kod)
        {
            CheckParams();
            if (Params?.TryGetValue(kod, out var value) is true)
                return value;
            return null;
        }

        private void CheckParams()
        {
            if (Params == null && Api != null)
            {
                // Api.Send returns its result directly, so the first getter call waits until the
                // response arrives.
                var paramsModel = Api.Send<List<ParametreModel>>(EndPoints.ParamtreGetList, null);
                if (paramsModel.Status == HttpStatusCode.OK)
                {
                    // Data is stored only when the status is OK and DURUM equals the message text
                    // for NUMARATOR.DONDURULDU; otherwise nothing is stored.
                    if (paramsModel.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.DONDURULDU))
                    {
                        var list = paramsModel.Response?.ICERIK ?? new List<ParametreModel>();
                        // Rows without parametre_id are skipped. Two rows with the same id make
                        // ToDictionary throw, which leaves Params null.
                        Params = list.Where(p => p.parametre_id != null).ToDictionary(p => p.parametre_id, p => p.deger);
                    }
                }
            }
            if (EParams == null && Api != null)
            {
                var paramsModel = Api.Send<List<EBelgeParametreModel>>(EndPoints.EDevletParametreList, null);
                if (paramsModel.Status == HttpStatusCode.OK)
                {
                    if (paramsModel.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.DONDURULDU))
                    {
                        var list = paramsModel.Response?.ICERIK ?? new List<EBelgeParametreModel>();
                        EParams = list.Where(p => p.parametre_id != null).ToDictionary(p => p.parametre_id, p => p.deger);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a whole-number value into a format string; for example, a stored "3" becomes "N3".
        /// A value that is not an int, such as "C2", comes back unchanged. It returns null for an
        /// absent code or a stored null, so each caller can apply its own default.
        /// </summary>
        private string GetHane(string kod)
        {
            if (Params?.TryGetValue(kod, out var value) is true)
            {
                if (int.TryParse(value, out _))
                    return "N" + value;
                return value;
            }
            return null;
        }

        public string GetMamulMiktarHane()
        {
            CheckParams();
            var hane = GetHane("153");
            if (hane != null) return hane;
            return "N2";
        }

        public string GetSarfMiktarHane()
        {
            CheckParams();
            var hane = GetHane("154");
            if (hane != null) return hane;
            return "N2";
        }

        public string GetKurusHane()
        {
            CheckParams();
            var hane = GetHane("155");
            if (hane != null) return hane;
            return "N2";
        }

        public int GetFaturaSubeSecimi()
        {
            CheckParams();
            if (Params?.TryGetValue("078", out var value) is true)
                return Convert.ToInt32(value);
            return 0;
        }

        public string GetSatisFaturasiBnoTekrarKontrol()
        {
            CheckParams();
            if (Params?.TryGetValue("050", out var value) is true)
                return value ?? "Hayır";
            return "Hayır";
        }

        public int GetMaliDonemKontrolu()
        {
            CheckParams();
            if (Params?.TryGetValue("117", out var value) is true)
                return Convert.ToInt32(value);
            return 0;
        }

        public int GetFaturaStokMiktarKontrolu()
        {
            CheckParams();
            if (Params?.TryGetValue("118", out var value) is true)
                return Convert.ToInt32(value);
            // Unlike most integer getters here, this one returns 1 when the code is absent.
            return 1;
        }

        public int GetSatisFaturasiBirimFiyat0Kontrolu()
        {
            CheckParams();
            if (Params?.TryGetValue("120", out var value) is true)
                return Convert.ToInt32(value);
            return 1;
        }

        public string GetCariRiskLimitineCekSenetDahilMi()
        {
            CheckParams();
            if (Params?.TryGetValue("057", out var value) is true)
                return value ?? "Hayır";
            return "Hayır";
        }

        public int GetSatisDipFiyatKontrolu()
        {
            CheckParams();
            if (Params?.TryGetValue("096", out var value) is true)
                return Convert.ToInt32(value);
            return 0;
        }

        public string GetFaturaParaBirimi()
        {
            var str = GetValue("161");
            if (str != null)
                return str;
            return "0";
        }

        public string GetKdvYuvarlamaFarki()
        {
            var str = GetValue("027");
            if (str != null)
                return str;
            return "1";
        }

        public string GetFaturaSatirAciklamasi()
        {
            var str = GetValue("144");
            if (str != null)
                return str;
            return "0";
        }

        public string GetSiparisParaBirimi()
        {
            var str = GetValue("159");
            if (str != null)
                return str;
            return "0";
        }

        public string GetSiparisSatirAciklamasi()
        {
            var str = GetValue("146");
            if (str != null)
                return str;
            return "0";
        }

        public string GetIrsaliyeParaBirimi()
        {
            CheckParams();
            var hane = GetValue("160");
            if (hane != null) return hane;
            // Defaults to "0", like the other currency parameters.
            return "0";
        }

        public string GetIrsaliyeSatirAciklamasi()
        {
            var str = GetValue("145");
            if (str != null)
                return str;
            return "0";
        }

        public string GetTeklifParaBirimi()
        {
            var str = GetValue("158");
            if (str != null)
                return str;
            return "0";
        }

        public string GetTeklifSatirAciklamasi()
        {
            var str = GetValue("147");
            if (str != null)
                return str;
            return "0";
        }

        public string GetBirimFiyatKurusHassasiyet()
        {
            CheckParams();
            var hane = GetHane("059");
            if (hane != null) return hane;
            return "N14";
        }

        public int GetFaturaVadeTarihHesaplamasi()
        {
            CheckParams();
            // The empty-string check returns the default 0 for an empty value, where
            // Convert.ToInt32 would throw.
            if (Params?.TryGetValue("100", out var value) is true && !string.IsNullOrEmpty(value))
                return Convert.ToInt32(value);
            return 0;
        }

        public int GetCekGirisiBankaZorunlulugu()
        {
            CheckParams();
            if (Params?.TryGetValue("103", out var value) is true)
                return Convert.ToInt32(value);
            return 0;
        }

        public bool GetStokKullaniciYetkiGrubu()
        {
            CheckParams();
            // Returns true only for exactly "1"; any other text, including "true", gives false.
            if (Params?.TryGetValue("104", out var value) is true && !string.IsNullOrEmpty(value) && value == "1")
                return true;
            return false;
        }

        /// <summary>
        /// Both settings sets are fetched again on the next getter call.
        /// </summary>
        public void Clear()
        {
            Params = null;
            EParams = null;
        }

        public int ERPAktarBelgeToplamKontrolu()
        {
            CheckParams();
            // Reads code "15" from the second settings set, not from Params.
            if (EParams?.TryGetValue("15", out var value) is true)
                return Convert.ToInt32(value);
            return 0;
        }

    }
}
