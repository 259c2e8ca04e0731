using QUAVINEXModels.Models.Api;

namespace Client.Pages.FinansYonetimi.Banka.BankaHesapMobil;

/// <summary>
/// The small-screen list of the bankahesap records: a search box, one card a record with open and delete
/// actions (handed to the page through OnItemClick) and a pager.
/// </summary>
public partial class BankaHesapMobil : MobilListe<BankaHesapModel>
{
    protected override string Rota => "bankahesap/pagerlist";
}
