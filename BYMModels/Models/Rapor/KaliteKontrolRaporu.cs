namespace BYMModels.Models.Rapor;

public class KaliteKontrolRaporu
{
}
