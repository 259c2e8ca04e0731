/*
 * Describes one image with raw bytes in data, an extension, a url, a string id, and int sira and
 * uretimid that read 0 when unset.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimResimModel
{
    public string aciklama { get; set; }
    public byte[] data { get; set; }
    public string extension { get; set; }
    public string id { get; set; }
    public int sira { get; set; }
    public int uretimid { get; set; }
    public string url { get; set; }
}
