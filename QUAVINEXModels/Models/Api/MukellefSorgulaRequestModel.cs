/*
 * Query request with tcvkn, etiket and documentType strings and an integer uygulama code.
 */
namespace QUAVINEXModels.Models.Api;

public class MukellefSorgulaRequestModel
{
    public string documentType { get; set; }
    public string etiket { get; set; }
    public string tcvkn { get; set; }
    public int uygulama { get; set; }
}
