/*
 * Minimal lookup entry with an integer id and adi.
 */
namespace QUAVINEXModels.Models.Api;

public class GrupModel
{
    public string adi { get; set; }
    public int id { get; set; }
}
