namespace BYMModels.Models.Api;

public class StokAtr7Combogenel_2Model
{
}
