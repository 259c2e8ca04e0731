/*
 * Outcome shape: a durum flag plus a message string.
 */
namespace QUAVINEXModels.Models.Api;

public class JestStokToR1ResponseModel
{
    public bool durum { get; set; }
    public string message { get; set; }
}
