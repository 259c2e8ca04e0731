/*
 * Three strings: a gridName, its page, and a data value stored as text.
 */
namespace QUAVINEXModels.Models.Api;

public class GridSetModel
{
    public string data { get; set; }
    public string gridName { get; set; }
    public string page { get; set; }
}
