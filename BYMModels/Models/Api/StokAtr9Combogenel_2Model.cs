namespace BYMModels.Models.Api;

public class StokAtr9Combogenel_2Model
{
}
