namespace BYMModels.Models.Api;

public class StokAtr4Combogenel_2Model
{
}
