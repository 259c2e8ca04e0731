/*
 * Carries a nullable resource_id plus resource_tur, target_company and target_database ints, each
 * of which reads 0 when unset.
 */
namespace QUAVINEXModels.Models.Api;

public class YedeklemeRequestModelWithTur
{
    public int? resource_id { get; set; }
    public int resource_tur { get; set; }
    public int target_company { get; set; }
    public int target_database { get; set; }
}
