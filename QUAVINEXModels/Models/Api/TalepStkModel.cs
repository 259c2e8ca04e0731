/*
 * A row keyed by a nullable b_stkkart_id. The ten b_ozelkod strings are declared in string-sort
 * order (1, 10, 2 … 9). Binding goes by name, so the order matters only when reading the source.
 */
namespace QUAVINEXModels.Models.Api;

public class TalepStkModel
{
    public string b_ad { get; set; }
    public string b_altgrup { get; set; }
    public string b_anagrup { get; set; }
    public string b_barkod { get; set; }
    public int? b_isk_tipi { get; set; }
    public string b_ozelkod1 { get; set; }
    public string b_ozelkod10 { get; set; }
    public string b_ozelkod2 { get; set; }
    public string b_ozelkod3 { get; set; }
    public string b_ozelkod4 { get; set; }
    public string b_ozelkod5 { get; set; }
    public string b_ozelkod6 { get; set; }
    public string b_ozelkod7 { get; set; }
    public string b_ozelkod8 { get; set; }
    public string b_ozelkod9 { get; set; }
    public int? b_stkkart_id { get; set; }
}
