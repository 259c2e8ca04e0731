namespace QUAVINEXModels.Models.Api;

/// <summary>
/// Declares an empty class with no members, so instances carry no data.
/// </summary>
public class ExcelImportStatusModel
{
}
