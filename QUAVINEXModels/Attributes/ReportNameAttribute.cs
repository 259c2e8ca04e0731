namespace QUAVINEXModels.Attributes;

/// <summary>
/// On a report model: the number of the report its designs are stored under.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class ReportNameAttribute : Attribute
{
    public ReportNameAttribute(int raporId)
    {
        RaporId = raporId;
    }

    public int RaporId { get; }
}
