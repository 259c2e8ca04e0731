/*
 * Taksit oran row. Its fields match BankaGeriOdemeModel and are non-nullable numbers.
 */
namespace QUAVINEXModels.Models.Api;

public class BankaTakorModel
{
    public int a_taksay { get; set; }
    public double a_oran { get; set; }
    public double a_puan { get; set; }
    public double a_kes { get; set; }
    public int a_gun { get; set; }
}
