/*
 * Empty class with no members; an instance carries no data.
 */
namespace QUAVINEXModels.Models.Api;

public class AyarModel
{
}
