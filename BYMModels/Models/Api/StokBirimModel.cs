namespace BYMModels.Models.Api;

/// <summary>
/// The unit of a stock card: its name and its pointer (the unit's position among the card's units).
/// </summary>
public class StokBirimModel
{
    public string adi { get; set; }
    public string pntr { get; set; }
}
