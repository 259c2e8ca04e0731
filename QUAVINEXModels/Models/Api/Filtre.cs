/*
 * Filter entry with a FilterActive flag, FilterName, an integer FilterType and two string
 * operands, FilterValue1 and FilterValue2.
 */
namespace QUAVINEXModels.Models.Api;

public class Filtre
{
    public bool FilterActive { get; set; }
    public string FilterName { get; set; }
    public int FilterType { get; set; }
    public string FilterValue1 { get; set; }
    public string FilterValue2 { get; set; }
}
