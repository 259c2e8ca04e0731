/*
 * Declares no members, so each element of FiyatGuncelleModel.barkod_list carries no data.
 */
namespace QUAVINEXModels.Models.Api;

public class FiyatGuncellemeBarkodList
{
}
