/*
 * Three nullable integers: a_akpas, a_hazsuresi and a_maxsatis.
 */
namespace QUAVINEXModels.Models.Api;

public class JetStokBagModel
{
    public int? a_akpas { get; set; }
    public int? a_hazsuresi { get; set; }
    public int? a_maxsatis { get; set; }
}
