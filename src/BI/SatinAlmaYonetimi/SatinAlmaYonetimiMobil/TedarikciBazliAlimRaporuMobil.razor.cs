/*
 * Adds two settable string identifiers with default values, one for a grid and one for a page.
 */
namespace Client.Pages.BI.SatinAlmaYonetimi.SatinAlmaYonetimiMobil
{
    public partial class TedarikciBazliAlimRaporuMobil
    {
        public string gridId { get; set; } = "tedarikci-bazli-alim-mobil";
        public string pageId { get; set; } = "rapor_tedarikcibazlialim_mobil";
    }
}
