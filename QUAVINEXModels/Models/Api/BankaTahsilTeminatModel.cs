namespace QUAVINEXModels.Models.Api;

public class BankaTahsilTeminatModel
{
}
