/*
 * Single-field result whose belge_id comes back as a string, not a number.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaCevirResponseModel
{
    public string belge_id { get; set; }
}
