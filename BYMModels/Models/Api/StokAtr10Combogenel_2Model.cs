namespace BYMModels.Models.Api;

/// <summary>
/// One value of the stock's attribute 10 list: its position and its text.
/// </summary>
public class StokAtr10Combogenel_2Model
{
    public StokAtr10Combogenel_2Model()
    {
    }

    public StokAtr10Combogenel_2Model(int id, string adi)
    {
        this.id = id;
        this.adi = adi;
    }

    public int id { get; set; }
    public string adi { get; set; }
}
