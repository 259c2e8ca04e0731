using QUAVINEXModels.Models.Api;

namespace Client.Pages.FinansYonetimi.Kasa.Okc.OkcMobil;

/// <summary>
/// The small-screen list of the okc records: a search box, one card a record with open and delete
/// actions (handed to the page through OnItemClick) and a pager.
/// </summary>
public partial class OkcMobil : MobilListe<OkcModel>
{
    protected override string Rota => "okc/pagerlist";
}
