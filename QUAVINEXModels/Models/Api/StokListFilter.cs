/*
 * An empty class with no properties, so it carries no filter values.
 */
namespace QUAVINEXModels.Models.Api;

public class StokListFilter
{
}
