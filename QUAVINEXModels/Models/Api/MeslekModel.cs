/*
 * Lookup entry with an integer id, kod and adi.
 */
namespace QUAVINEXModels.Models.Api;

public class MeslekModel
{
    public string adi { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
}
