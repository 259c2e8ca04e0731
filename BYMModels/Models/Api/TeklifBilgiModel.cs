namespace BYMModels.Models.Api;

public class TeklifBilgiModel
{
    public List<TeklifDetayMasterModel> teklifList { get; set; }
}
