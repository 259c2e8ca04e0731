namespace QUAVINEXModels.Models.Api;

public enum OzelKodTurleri
{
}
