/*
 * Holds one field of a proses form: alan_id, its string deger, a master string and a
 * ProsesFormTanimlariAlanModel tanim that is null until set.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimProsesFormAlanModel
{
    public int alan_id { get; set; }
    public string deger { get; set; }
    public string master { get; set; }
    public ProsesFormTanimlariAlanModel tanim { get; set; }
}
