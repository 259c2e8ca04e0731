/*
 * Pairs a TOKEN string with a UserFrmModel userFrm, both null until assigned.
 */
using QUAVINEXModels.Models.BaseBussinesModels;

namespace QUAVINEXModels.Models.BaseBussinesModels.ResultModels;

public class TokenResultModel
{
    public string TOKEN { get; set; }
    public UserFrmModel userFrm { get; set; }
}
