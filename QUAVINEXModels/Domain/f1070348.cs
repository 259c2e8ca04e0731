/*
 * Empty class with no members; an instance carries no data.
 */
namespace QUAVINEXModels.Domain;

public class f1070348
{
}
