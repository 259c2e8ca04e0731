/*
 * Lookup entry pairing an integer id with kod and adi strings.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaTurModel
{
    public int id { get; set; }
    public string kod { get; set; }
    public string adi { get; set; }
}
