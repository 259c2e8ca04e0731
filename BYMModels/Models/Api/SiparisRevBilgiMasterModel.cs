namespace BYMModels.Models.Api;

public class SiparisRevBilgiMasterModel
{
}
