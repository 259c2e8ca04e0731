/*
 * IBYMApiModel record with an integer a_id and the a_kod, a_adi and a_tur strings.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Api;

public class MuhasebeModel : IBYMApiModel
{
    public string a_adi { get; set; }
    public int a_id { get; set; }
    public string a_kod { get; set; }
    public string a_tur { get; set; }
}
