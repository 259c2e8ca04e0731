/*
 * An empty class with no properties or behaviour.
 */
namespace QUAVINEXModels.Models.Api;

public class TeklifBilgiDetayModel
{
}
