namespace QUAVINEXModels.Models.Api;

public class FiltreDegerListesi
{
}
