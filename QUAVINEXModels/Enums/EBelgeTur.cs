namespace QUAVINEXModels.Enums;

public enum EBelgeTur
{
    EARSIV = 0,
    EFATURA = 1,
}

/// <summary>
/// Document types of the e-document service; the name is sent as the document type.
/// </summary>
public enum EBELGETUR
{
    EFATURA = 1,
    EIRSALIYE = 2,
}
