using Client.Components.General;
using Client.Components.Models;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.SatinAlma.Siparis
{
    /// <summary>
    /// The purchase order's state that the code-built markup and the other fragments use: the
    /// component references the markup captures, the pickers' sources, the document lock and
    /// approval flags and the totals, as the sales quote holds them.
    /// </summary>
    public partial class VerilenSiparislerYeni
    {
        protected Client.Components.General.MessageBox MessageBox;
        protected ToastProvider Toast;
        protected Client.Components.Grid.YGrid<AlinanSiparisDetayResultModel> SiparisGrid;
        protected GridView BagliBelgeGrid;
        protected Popup BelgeOlusturPopup;
        protected Popup FaturaKapatPopup;
        protected Client.Pages.SatisDagitim.Components.FaturaKapat FaturaKapat;
        protected Client.Pages.SatisDagitim.Components.KayitBilgisi KayitBilgisi;
        protected Client.Pages.SatisDagitim.Teklifler.StokBazliFaturaList StokBazliFaturaList;
        protected Client.Pages.SatisDagitim.Siparis.SiparisStokBazliList SiparisStokBazliList;
        protected Client.Pages.SatisDagitim.Components.StokHareketKayitlariPopup StokHareketKayitlariPopup;
        protected Client.Pages.SatisDagitim.Siparis.EkNotlar EkNotlar;
        protected Client.Pages.SatisDagitim.Siparis.TeklifBagla TeklifBagla;
        protected Client.Pages.SatisDagitim.Teklifler.RevizyonDialog RevizyonDialog;
        protected Client.Pages.SatisDagitim.Siparis.SiparisStokYeterlilik SiparisStokYeterlilik;

        private BymSelectBoxGridDataSource<CariModel, CariListModel, Cari> _cariDataSource;
        private BymSelectBoxGridDataSource<AmbarModel, Client.Pages.Stok.Depo.Depo> _ambarDataSource;
        private BymSelectBoxGridDataSource<PersonelModel, Client.Pages.FinansYonetimi.Personel.PersonelAra> _personelDataSource;

        /// <summary>
        /// Set from the numbering template id and sent as the order's numarator_id.
        /// </summary>
        protected int NumSablon = 0;
        protected int BelgeOlusturPopup_BelgeTur = 1;
        private bool _belgeOnay = false;
        private bool _belgeKilit = false;
        protected bool _belgeKullanimda = false;
        private EditContext editContext;
        private bool isFormValid = false;
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        private bool shouldPreventDefault;

        /// <summary>
        /// Approving an order also locks it; withdrawing the approval unlocks it unless the order
        /// is in use elsewhere.
        /// </summary>
        protected bool BelgeOnay
        {
            get => _belgeOnay;
            set
            {
                _belgeOnay = value;
                BelgeKilit = value;
            }
        }

        /// <summary>
        /// An order in use elsewhere always reads as locked.
        /// </summary>
        protected bool BelgeKilit
        {
            get => _belgeKullanimda || _belgeKilit;
            set
            {
                _belgeKilit = value;
                InvokeAsync(StateHasChanged);
            }
        }

        protected bool LoadingPanelVisible { get; set; } = false;
        protected double toplam { get; set; }
        protected double kiskontotoplam { get; set; }
        protected double giskontotoplam { get; set; }
        protected double aratoplam { get; set; }
        protected double kdvtoplami { get; set; }
        protected double doviztop { get; set; }
        protected double geneltoplam { get; set; }
    }
}
