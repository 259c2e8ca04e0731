namespace QUAVINEXModels.Models.Api;

public class StokAnalizModel
{

    public class BarkodModel
    {
    }

    public class DepoDurumu
    {
    }

    public class FaturaHareket
    {
    }

    public class FiyatDegisim
    {
    }

    public class FiyatListesi
    {
    }

    public class Maliyetler
    {
    }

    public class OzelFiyat
    {
    }

    public class SiparisHareket
    {
    }

    public class SubeBazliDepoDurumu
    {
    }

    public class TeklifHareket
    {
    }

    public class UretimHareket
    {
    }
}
