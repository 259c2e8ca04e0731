/*
 * Bundles a Cek list and a Senet list; both start null until assigned.
 */
namespace QUAVINEXModels.Models.Api;

public class CekSenetModel
{
    public List<Cek> CekList { get; set; }
    public List<Senet> SenetList { get; set; }
}
