/*
 * Request carrying a list of integer stok ids and one tur code.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaFiyatGuncelleRequest
{
    public List<int> stok { get; set; }
    public int tur { get; set; }
}
