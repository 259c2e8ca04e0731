namespace QUAVINEXModels.Models.DTO.PersonnelModel;

public class SyvetoMembersDatum
{
    public string id { get; set; }
}
