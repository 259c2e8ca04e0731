/*
 * Declares ExportOptions as a public class with no members, so an instance carries no settings.
 */
namespace QUAVINEXModels.Services;

public class ExportOptions
{
}
