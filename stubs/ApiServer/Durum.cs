// Stand-in for the ERP's backend API (not the real server): the DURUM words of the reply envelope, in one place.
using System.Collections.Concurrent;
using System.Reflection;

namespace ApiServer;

/// <summary>
/// The client compares DURUM with EnumsHelper.GetMessage(NUMARATOR.X), X differing from caller to
/// caller. The word for a member is taken from the models library when it has the enum and the
/// helper; otherwise the fallback words below are used.
/// </summary>
public static class Durum
{
    public const string BasariliYedek = "BASARILI";
    public const string SoruYedek = "SORU";
    public const string HataYedek = "HATA";

    private static readonly ConcurrentDictionary<string, string> onbellek = new();
    private static readonly Lazy<(Type numarator, MethodInfo getMessage)> modeller = new(ModelleriBul);

    public static string Basarili => Kelime("BASARILI", BasariliYedek);
    public static string Soru => Kelime("SORU", SoruYedek);
    public static string Hata => Kelime("HATA", HataYedek);
    /// <summary>The e-document receiver has several mailboxes; ICERIK lists them.</summary>
    public static string PostaKutusuSecimi => Kelime("TicarisicilikVKNTCKNSorgulama", "POSTA_KUTUSU_SECIMI");

    /// <summary>The success word the route's caller compares with (member name from the route table).</summary>
    public static string Basari(string uye) => string.IsNullOrEmpty(uye) ? Basarili : Kelime(uye, Basarili);

    private static string Kelime(string uye, string yedek)
    {
        return onbellek.GetOrAdd(uye, u =>
        {
            var (numarator, getMessage) = modeller.Value;
            if (numarator == null || getMessage == null)
                return yedek;
            try
            {
                if (!Enum.TryParse(numarator, u, false, out var deger))
                    return yedek;
                return getMessage.Invoke(null, [deger]) as string ?? yedek;
            }
            catch
            {
                return yedek;
            }
        });
    }

    private static (Type, MethodInfo) ModelleriBul()
    {
        try
        {
            var asm = Assembly.Load("QUAVINEXModels");
            var numarator = asm.GetType("QUAVINEXModels.Enums.NUMARATOR");
            var helper = asm.GetType("QUAVINEXModels.Utilities.EnumsHelper");
            if (numarator == null)
                return (null, null);
            var getMessage = helper?.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Where(m => m.Name == "GetMessage" && m.GetParameters().Length == 1)
                .Select(m => m.IsGenericMethodDefinition && m.GetGenericArguments().Length == 1 ? m.MakeGenericMethod(numarator) : m)
                .FirstOrDefault(m => m.GetParameters()[0].ParameterType == numarator || m.GetParameters()[0].ParameterType == typeof(Enum));
            return (numarator, getMessage);
        }
        catch
        {
            return (null, null);
        }
    }
}
