/*
 * Holds a single int sira, which reads 0 when unset; UretimPaketlemeDetayModel keeps a list of
 * these in icerik.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimPaketlemeDetayIcerikModel
{
    public int sira { get; set; }
}
