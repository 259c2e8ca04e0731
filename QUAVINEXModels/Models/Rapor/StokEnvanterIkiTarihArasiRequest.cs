namespace QUAVINEXModels.Models.Rapor;

public class StokEnvanterIkiTarihArasiRequest
{
    public List<int> depo { get; set; }
    public List<int> islem_subesi { get; set; }
    public List<int> ozelkod1 { get; set; }
    public List<int> ozelkod10 { get; set; }
    public List<int> ozelkod11 { get; set; }
    public List<int> ozelkod12 { get; set; }
    public List<int> ozelkod13 { get; set; }
    public List<int> ozelkod14 { get; set; }
    public List<int> ozelkod15 { get; set; }
    public List<int> ozelkod16 { get; set; }
    public List<int> ozelkod17 { get; set; }
    public List<int> ozelkod18 { get; set; }
    public List<int> ozelkod19 { get; set; }
    public List<int> ozelkod2 { get; set; }
    public List<int> ozelkod20 { get; set; }
    public List<int> ozelkod3 { get; set; }
    public List<int> ozelkod4 { get; set; }
    public List<int> ozelkod5 { get; set; }
    public List<int> ozelkod6 { get; set; }
    public List<int> ozelkod7 { get; set; }
    public List<int> ozelkod8 { get; set; }
    public List<int> ozelkod9 { get; set; }
}
