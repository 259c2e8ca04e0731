/*
 * Raw bytes in data alongside the onizleme_url and orjinal_url strings. stok_id is non-nullable,
 * while sira may be null.
 */
namespace QUAVINEXModels.Models.Api;

public class StokResimModel
{
    public byte[] data { get; set; }
    public int id { get; set; }
    public string onizleme_url { get; set; }
    public string orjinal_url { get; set; }
    public int? sira { get; set; }
    public int stok_id { get; set; }
}
