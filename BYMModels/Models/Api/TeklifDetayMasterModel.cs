namespace BYMModels.Models.Api;

public class TeklifDetayMasterModel
{
}
