/*
 * Wraps a data list of SyvetoMembersDatum, null until assigned.
 */
namespace QUAVINEXModels.Models.DTO.PersonnelModel;

public class SyvetoMembersModel
{
    public List<SyvetoMembersDatum> data { get; set; }
}
