namespace QUAVINEXModels.Enums;

/// <summary>
/// Order record types (a_tur): orders received from customers and orders given to suppliers.
/// </summary>
public enum SIPARISTUR
{
    SatisSiparisi = 33,
    AlimSiparisi = 34,
}
