/*
 * Holds one process-wide data protector that encrypts strings and turns a protected value back
 * into a UserSession. Initialize must run before Protect or UnProtect, since both use the static
 * protector it creates.
 */
using BYMModels.Enums;
using BYMModels.Models.Results;
using BYMModels.Utilities;
using Client.Providers.Models;
using Microsoft.AspNetCore.DataProtection;
using System.Text.Json;

namespace Client.Providers
{
    public static class DataProtectionHelper
    {
        private static IDataProtector _protector;

        public static void Initialize(IDataProtectionProvider provider, string purpose = "BYM_SESSION_PURPOSE_KEY_2025")
        {
            // Only the first call creates the protector, and later calls keep it even when they
            // pass another purpose.
            if (_protector == null)
            {
                _protector = provider.CreateProtector(purpose);
            }
        }
        public static string Protect(string input)
        {
            return _protector.Protect(input);
        }
        public static ResultsModel<UserSession> UnProtect(string protectedValue)
        {
            try
            {
                // The unprotected text is expected to be a JSON string literal whose content is
                // the session JSON, so it is deserialized twice. A wrong key or bad JSON returns a
                // HATA result with the exception message instead of throwing.
                var result = _protector.Unprotect(protectedValue);
                string resultjson = JsonSerializer.Deserialize<string>(result);
                UserSession item = JsonSerializer.Deserialize<UserSession>(resultjson);
                return new ResultsModel<UserSession>()
                {
                    DURUM = EnumsHelper.GetMessage(NUMARATOR.BASARILI),
                    ICERIK = item,
                };
            }
            catch (Exception ex)
            {
                return new ResultsModel<UserSession>()
                {
                    DURUM = EnumsHelper.GetMessage(NUMARATOR.HATA),
                    MESAJ = ex.Message,
                };
            }
        }
    }
}
