/*
 * Muafiyet record holding a non-nullable int id and an aciklama.
 */
namespace QUAVINEXModels.Models.Api;

public class AzureMuafiyetModel
{
    public int id { get; set; }
    public string aciklama { get; set; }
}
