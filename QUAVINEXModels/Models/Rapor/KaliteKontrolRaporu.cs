namespace QUAVINEXModels.Models.Rapor;

public class KaliteKontrolRaporu
{
}
