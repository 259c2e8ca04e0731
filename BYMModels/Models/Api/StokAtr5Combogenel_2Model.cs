namespace BYMModels.Models.Api;

/// <summary>
/// One value of the stock's attribute 5 list: its position and its text.
/// </summary>
public class StokAtr5Combogenel_2Model
{
    public StokAtr5Combogenel_2Model()
    {
    }

    public StokAtr5Combogenel_2Model(int id, string adi)
    {
        this.id = id;
        this.adi = adi;
    }

    public int id { get; set; }
    public string adi { get; set; }
}
