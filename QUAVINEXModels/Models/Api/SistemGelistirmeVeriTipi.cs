namespace QUAVINEXModels.Models.Api;

public enum SistemGelistirmeVeriTipi
{
    Baslik,
    EvetHayir,
    TamSayi,
    Tarih,
    VirgulluSayi,
    Yazi,
}
