namespace QUAVINEXModels.Attributes;

public class ReportNameAttribute
{
}
