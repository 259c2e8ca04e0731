/*
 * Declares an empty class with no members, so instances carry no data.
 */
namespace QUAVINEXModels.Models.Api;

public class ConfigModel
{
}
