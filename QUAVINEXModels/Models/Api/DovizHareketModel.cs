/*
 * Two non-nullable doubles, alacak and borc; each reads 0 when absent.
 */
namespace QUAVINEXModels.Models.Api;

public class DovizHareketModel
{
    public double alacak { get; set; }
    public double borc { get; set; }
}
