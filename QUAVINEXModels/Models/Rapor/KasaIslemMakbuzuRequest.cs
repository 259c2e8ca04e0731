/*
 * Request that picks one record by Id, with a Tur int; both default to zero.
 */
namespace QUAVINEXModels.Models.Rapor;

public class KasaIslemMakbuzuRequest
{
    public int Id { get; set; }
    public int Tur { get; set; }
}
