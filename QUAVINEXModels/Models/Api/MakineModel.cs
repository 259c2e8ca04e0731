/*
 * IBYMApiModel record with a nullable id and adi.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Api;

public class MakineModel : IBYMApiModel
{
    public int? id { get; set; }
    public string adi { get; set; }
}
