/*
 * Defines a paketleme entry with adi, barkod, birim and id, and implements IBYMApiModel so it fits
 * wherever that interface is required.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Api;

public class UretimPaketlemeTanimlariModel : IBYMApiModel
{
    public string adi { get; set; }
    public string barkod { get; set; }
    public string birim { get; set; }
    public int id { get; set; }
}
