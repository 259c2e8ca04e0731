/*
 * Declares no members, so an instance carries no data.
 */
namespace QUAVINEXModels.Models.Api;

public class ParametreResultList
{
}
