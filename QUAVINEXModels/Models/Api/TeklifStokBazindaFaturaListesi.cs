namespace QUAVINEXModels.Models.Api;

public class TeklifStokBazindaFaturaListesi
{
}
