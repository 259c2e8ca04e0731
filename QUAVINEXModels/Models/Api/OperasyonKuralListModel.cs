/*
 * List row in which bagli_operasyonlar is one string, not a list, and id is also a string.
 */
namespace QUAVINEXModels.Models.Api;

public class OperasyonKuralListModel
{
    public string id { get; set; }
    public string kod { get; set; }
    public string aciklama { get; set; }
    public string bagli_operasyonlar { get; set; }
}
