/*
 * Links a nullable urun_id to a StokModel and a nullable integer guncel.
 */
namespace QUAVINEXModels.Models.Api;

public class JetStokListModel
{
    public int? urun_id { get; set; }
    public StokModel stok { get; set; }
    public int? guncel { get; set; }
}
