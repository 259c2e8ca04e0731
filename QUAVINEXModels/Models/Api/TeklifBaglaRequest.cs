/*
 * Names the target belge, cari, depo and sube by the int baglanacak_ ids. It carries the
 * TeklifBaglaList rows in list, which starts null.
 */
namespace QUAVINEXModels.Models.Api;

public class TeklifBaglaRequest
{
    public int baglanacak_belge_id { get; set; }
    public int baglanacak_belge_tur { get; set; }
    public int baglanacak_cari_id { get; set; }
    public int baglanacak_depo_id { get; set; }
    public int baglanacak_sube_id { get; set; }
    public List<TeklifBaglaList> list { get; set; }
}
