/*
 * Declares YetkiGrupModel with no members.
 */
namespace QUAVINEXModels.Models.Api;

public class YetkiGrupModel
{
}
