using QUAVINEXModels.Models.Api;

namespace Client.Pages.FinansYonetimi.CekSenet.CekSenetKartlariMobil;

/// <summary>
/// The small-screen list of the ceksenet records: a search box, one card a record with open and delete
/// actions (handed to the page through OnItemClick) and a pager.
/// </summary>
public partial class CekSenetKartlariMobil : MobilListe<CekSenetKartListModel>
{
    protected override string Rota => "ceksenet/kartpagerlist";
}
