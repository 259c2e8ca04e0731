namespace BYMModels.Models.Api;

public class StokAtr5Combogenel_2Model
{
}
