/*
 * Describes one status definition with aciklama, a nullable aktif flag, id and tur, and implements
 * IBYMApiModel so it can be passed where that interface is expected.
 */
using QUAVINEXModels.Interfaces;

namespace QUAVINEXModels.Models.Api;

public class UretimEmriStatuModel : IBYMApiModel
{
    public string aciklama { get; set; }
    public bool? aktif { get; set; }
    public int id { get; set; }
    public int tur { get; set; }
}
