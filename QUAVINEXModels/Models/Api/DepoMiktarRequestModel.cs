/*
 * A request of two ints; each reads 0 when not set.
 */
namespace QUAVINEXModels.Models.Api;

public class DepoMiktarRequestModel
{
    public int depoId { get; set; }
    public int stokId { get; set; }
}
