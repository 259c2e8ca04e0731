namespace BYMModels.Models.Rapor;

public class KasaEkstreRaporu
{
}
