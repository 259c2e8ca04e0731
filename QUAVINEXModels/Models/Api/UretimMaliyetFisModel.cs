/*
 * Declares UretimMaliyetFisModel with no members, so its instances carry no data.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimMaliyetFisModel
{
}
