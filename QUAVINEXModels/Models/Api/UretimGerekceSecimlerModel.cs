/*
 * Pairs an aciklama with a nullable short aktif; UretimGerekceModel.secimler holds a list of
 * these.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimGerekceSecimlerModel
{
    public string aciklama { get; set; }
    public short? aktif { get; set; }
}
