/*
 * Declares a type with no members, so an instance carries no data and serializes as an empty
 * object.
 */
namespace QUAVINEXModels.Models.Api;

public class ProjeResultModel
{
}
