/*
 * Holds page, parentid and perpage ints for a members request; all read 0 unless set.
 */
namespace QUAVINEXModels.Models.DTO.PersonnelModel;

public class SyvetoMembersRequestGetModel
{
    public int page { get; set; }
    public int parentid { get; set; }
    public int perpage { get; set; }
}
