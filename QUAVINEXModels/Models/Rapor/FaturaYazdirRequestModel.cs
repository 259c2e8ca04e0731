/*
 * Request naming one record by an int id, plus an int tur selector.
 */
namespace QUAVINEXModels.Models.Rapor;

public class FaturaYazdirRequestModel
{
    public int id { get; set; }
    public int tur { get; set; }
}
