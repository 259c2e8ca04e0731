/*
 * Carries master_user and secenek ints and a kod string for a two-factor login request.
 */
namespace QUAVINEXModels.Models.BaseBussinesModels.ResultModels;

public class Login2FARequestModel
{
    public int master_user { get; set; }
    public int secenek { get; set; }
    public string kod { get; set; }
}
