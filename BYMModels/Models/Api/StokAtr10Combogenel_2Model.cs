namespace BYMModels.Models.Api;

public class StokAtr10Combogenel_2Model
{
}
