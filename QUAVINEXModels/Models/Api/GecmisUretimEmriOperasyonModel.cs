/*
 * Declares no members, so an instance holds no data of its own.
 */
namespace QUAVINEXModels.Models.Api;

public class GecmisUretimEmriOperasyonModel
{
}
