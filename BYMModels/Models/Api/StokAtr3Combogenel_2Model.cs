namespace BYMModels.Models.Api;

public class StokAtr3Combogenel_2Model
{
}
