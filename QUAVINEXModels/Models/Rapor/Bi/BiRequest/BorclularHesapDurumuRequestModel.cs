/*
 * Has the same members as AlacaklilarHesapDurumRaporuRequestModel in a separate type: five id
 * lists that start null, plus the HesapDurumu and Tolerans ints.
 */
namespace QUAVINEXModels.Models.Rapor.Bi.BiRequest;

public class BorclularHesapDurumuRequestModel
{
    public List<int> Cariler { get; set; }
    public int HesapDurumu { get; set; }
    public List<int> HesapGrubu { get; set; }
    public List<int> HesapTuru { get; set; }
    public List<int> Personeller { get; set; }
    public List<int> Subeler { get; set; }
    public int Tolerans { get; set; }
}
