/*
 * Carries two string lists, ID and UserDetailID, both null until assigned; nothing in the class
 * keeps their lengths equal.
 */
namespace QUAVINEXModels.Models.Api.TurpakModel;

public class TurpakSetTransactionsRequestModel
{
    public List<string> ID { get; set; }
    public List<string> UserDetailID { get; set; }
}
