using QUAVINEXModels.Models.Api;

namespace Client.Pages.FinansYonetimi.Banka.BankaKartiMobil;

/// <summary>
/// The small-screen list of the banka records: a search box, one card a record with open and delete
/// actions (handed to the page through OnItemClick) and a pager.
/// </summary>
public partial class BankaKartiMobil : MobilListe<BankaKartModel>
{
    protected override string Rota => "banka/pagerlist";
}
