namespace Client.Helper;

/// <summary>
/// The output types a report component offers (its ExportTypes keys).
/// </summary>
public enum PrintPageType
{
    PDF = 1,
    Excel = 2
}
