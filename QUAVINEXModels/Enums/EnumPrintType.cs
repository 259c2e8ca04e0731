namespace QUAVINEXModels.Enums;

public static class EnumPrintType
{
    /// <summary>
    /// Report types a print dialog lists designs for.
    /// </summary>
    public enum tip
    {
        uretimIhtiyaclariRaporu = 32,
    }
}
