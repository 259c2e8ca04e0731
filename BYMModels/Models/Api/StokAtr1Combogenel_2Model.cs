namespace BYMModels.Models.Api;

public class StokAtr1Combogenel_2Model
{
}
