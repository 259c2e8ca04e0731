/*
 * An int id beside a separate string oid, plus kod and adi.
 */
namespace QUAVINEXModels.Models.Api;

public class SubeModel
{
    public string adi { get; set; }
    public int id { get; set; }
    public string kod { get; set; }
    public string oid { get; set; }
}
