namespace BYMModels.Models.Api;

/// <summary>
/// One value of the stock's attribute 6 list: its position and its text.
/// </summary>
public class StokAtr6Combogenel_2Model
{
    public StokAtr6Combogenel_2Model()
    {
    }

    public StokAtr6Combogenel_2Model(int id, string adi)
    {
        this.id = id;
        this.adi = adi;
    }

    public int id { get; set; }
    public string adi { get; set; }
}
