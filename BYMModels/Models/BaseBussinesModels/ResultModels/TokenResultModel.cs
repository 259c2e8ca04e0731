using BYMModels.Models.BaseBussinesModels;

namespace BYMModels.Models.BaseBussinesModels.ResultModels;

public class TokenResultModel
{
    public string TOKEN { get; set; }
    public UserFrmModel userFrm { get; set; }
}
