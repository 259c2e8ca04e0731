namespace QUAVINEXModels.Models.Api;

public class FiltreStringDegerListesi
{
}
