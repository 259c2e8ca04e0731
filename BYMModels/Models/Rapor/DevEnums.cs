namespace BYMModels.Models.Rapor;

public class DevEnums
{
}
