/*
 * Empty class with no members; an instance carries no data.
 */
namespace QUAVINEXModels.DTO.Uretim.Recete;

public class ReceteDTO
{
}
