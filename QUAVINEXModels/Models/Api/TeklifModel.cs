/*
 * Unlike TalepModel, this has only a header, teklifBaslik, and no line list.
 */
namespace QUAVINEXModels.Models.Api;

public class TeklifModel
{
    public int numarator_id { get; set; }
    public bool onaylı { get; set; }
    public TeklifBilgiMasterModel teklifBaslik { get; set; }
}
