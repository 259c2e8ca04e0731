namespace QUAVINEXModels.Models.Api;

public class Cari_FaturaSevkBilgileri
{
}
