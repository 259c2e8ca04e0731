namespace BYMModels.Models.Api;

public class StokAtr8Combogenel_2Model
{
}
