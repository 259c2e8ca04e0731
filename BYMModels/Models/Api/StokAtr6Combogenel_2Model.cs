namespace BYMModels.Models.Api;

public class StokAtr6Combogenel_2Model
{
}
