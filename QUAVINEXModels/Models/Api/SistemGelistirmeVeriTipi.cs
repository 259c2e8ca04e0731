namespace QUAVINEXModels.Models.Api;

public enum SistemGelistirmeVeriTipi
{
}
