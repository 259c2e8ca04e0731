namespace QUAVINEXModels.Rapor.Service;

/// <summary>
/// Numbers of the production reports (ReportName of their models).
/// </summary>
public enum TableNumarator
{
    UretimFisi = 30,
    UretimOperasyonFisi = 31,
}
