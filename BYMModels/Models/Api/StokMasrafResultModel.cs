namespace BYMModels.Models.Api;

public class StokMasrafResultModel
{
}
