/*
 * Holds only a non-nullable a_sira, which reads 0 when unset.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaBilgiDetayModel
{
    public int a_sira { get; set; }
}
