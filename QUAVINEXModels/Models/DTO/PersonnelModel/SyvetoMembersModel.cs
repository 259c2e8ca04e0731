namespace QUAVINEXModels.Models.DTO.PersonnelModel;

public class SyvetoMembersModel
{
}
