namespace BYMModels.Models.Api;

public class ReceteModel
{
}
