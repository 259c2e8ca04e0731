/*
 * Holds one non-nullable int, oid, which defaults to 0.
 */
namespace QUAVINEXModels.Models.Api;

public class ApiKeyModel
{
    public int oid { get; set; }
}
