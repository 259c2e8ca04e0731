/*
 * Defines UretimEmriDurumEnum with a single member, Planlanacak, whose value is 0.
 */
namespace QUAVINEXModels.Models.Api;

public enum UretimEmriDurumEnum
{
    /// <summary>
    /// Being the only member and worth 0, this is also what default(UretimEmriDurumEnum) gives, so
    /// an unset durum in UretimEmriPlanlamaMamulModel reads as Planlanacak.
    /// </summary>
    Planlanacak,
}
