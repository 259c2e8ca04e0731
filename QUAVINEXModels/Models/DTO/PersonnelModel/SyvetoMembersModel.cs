namespace QUAVINEXModels.Models.DTO.PersonnelModel;

public class SyvetoMembersModel
{
    public List<QUAVINEXModels.Models.DTO.PersonnelModel.SyvetoMembersDatum> data { get; set; }
}
