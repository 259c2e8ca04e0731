using QUAVINEXModels.Models.BaseBussinesModels;

namespace QUAVINEXModels.Models.BaseBussinesModels.ResultModels;

/// <summary>
/// A database the user may enter, with its companies in firma; a company is a LoginResultModel too.
/// With a single company the answer carries its token and userFrm.
/// </summary>
public class LoginResultModel
{
    public int a_id { get; set; }
    public string a_adi { get; set; }
    public int a_userid { get; set; }
    public string a_gsm { get; set; }
    public bool a_2fa { get; set; }
    public string token { get; set; }
    public UserFrmModel userFrm { get; set; }
    public List<LoginResultModel> firma { get; set; }
}
