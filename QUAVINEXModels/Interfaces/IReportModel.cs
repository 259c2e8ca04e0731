namespace QUAVINEXModels.Interfaces;

/// <summary>
/// Marks a model that reports are designed on. Program registers the assembly of its implementers
/// as trusted for report deserialization.
/// </summary>
public interface IReportModel
{
}
