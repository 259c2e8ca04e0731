/*
 * A result record whose fields are all strings, including a_kid, FaturaRef and Xslt, so nothing in
 * it is parsed or typed.
 */
namespace QUAVINEXModels.Models.Api;

public class EFaturaGonderResultModel
{
    public string a_kid { get; set; }
    public string Belge_Numarasi { get; set; }
    public string FaturaRef { get; set; }
    public string GonderimSekli { get; set; }
    public string Senaryo { get; set; }
    public string Tip { get; set; }
    public string Vergi_No { get; set; }
    public string Xslt { get; set; }
}
