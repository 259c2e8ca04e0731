namespace BYMModels.Models.Api;

public class StokAtr2Combogenel_2Model
{
}
