/*
 * Holds three int ids, dbId, firmaId and projectId, each of which reads 0 when unset.
 */
namespace QUAVINEXModels.Models.BaseBussinesModels.ResultModels;

public class TokenModel
{
    public int dbId { get; set; }
    public int firmaId { get; set; }
    public int projectId { get; set; }
}
