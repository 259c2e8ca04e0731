namespace QUAVINEXModels.Enums;

/// <summary>
/// Record types (a_tur) of the trade documents.
/// </summary>
public enum IslemTurleri
{
    AlinanTeklif = 38,
}
