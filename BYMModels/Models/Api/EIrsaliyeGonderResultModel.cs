namespace BYMModels.Models.Api;

public class EIrsaliyeGonderResultModel
{
}
