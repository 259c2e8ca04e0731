/*
 * Declares the fields that the page's handlers share. Irsaliye is the header that editContext
 * validates. IrsaliyeDetDataSource holds the lines that KalemHesapla and ToplamHesapla compute
 * into the total properties, and IrsaliyeSilinenler holds the stored lines removed from the grid.
 * The picker models IrsaliyeCari, IrsaliyeAmbar and IrsaliyeSube feed the numbering request and
 * the line defaults. Component references such as IrsaliyeGrid, Toast and MessageBox stay null
 * until the markup renders, so the handlers reach them through null checks. BelgeOnay and
 * BelgeKilit carry the lock that the key and grid handlers test before changing anything.
 */
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.SatinAlma.İrsaliye
{
    /// <summary>
    /// The purchase waybill's state that the code-built markup and the other fragments use: the
    /// services, the document and its pickers' models, the component references the markup
    /// captures, the lock and approval flags and the totals, as the sales waybill holds them.
    /// </summary>
    public partial class AlisIrsaliyesiYeni
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }

        public string Title { get; set; } = "Alış İrsaliyesi Yeni Kayıt";
        public string Id { get; set; } = "satinalma_irsaliye_alisirsaliyesipage";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.ExternalButtons;
        /// <summary>
        /// FaturaGridConfig hands this same list to the grid as SelectBoxPageFunctions.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = [];

        /// <summary>
        /// Each tab gets its own generated id when the page instance is created.
        /// </summary>
        protected string TabGuid_Irsaliye = Extensions.GenerateGuid();
        protected string TabGuid_Detay = Extensions.GenerateGuid();
        protected string TabGuid_EDonusum = Extensions.GenerateGuid();
        protected string TabGuid_Tahsilat = Extensions.GenerateGuid();
        protected string TabGuid_IrsaliyeCari = Extensions.GenerateGuid();
        protected string TabGuid_Arac = Extensions.GenerateGuid();

        protected FaturaBilgiMasterModel Irsaliye = new FaturaBilgiMasterModel();
        protected List<AlisIrsaliyesiDetayModel> IrsaliyeDetDataSource = new List<AlisIrsaliyesiDetayModel>();
        /// <summary>
        /// Grid_ContextMenu_SecilenleriSil adds a line here only when it has a stock id and the
        /// waybill's a_id is nonzero.
        /// </summary>
        protected List<AlisIrsaliyesiDetayModel> IrsaliyeSilinenler = new List<AlisIrsaliyesiDetayModel>();
        protected List<ReceteDetModel> TahsilatDataSource = new List<ReceteDetModel>();
        protected CariModel IrsaliyeCari = new CariModel();
        protected AmbarModel IrsaliyeAmbar = new AmbarModel();
        protected SubeModel IrsaliyeSube = new SubeModel();
        protected FaturaTurModel IrsaliyeFaturaTur = new FaturaTurModel();
        protected FListemModel IrsaliyeFiyatListesi = new FListemModel();
        /// <summary>
        /// Replaced by the GetMaxId result for the waybill's type when OnCreatingPage receives one.
        /// </summary>
        protected MaxIdModel MaxId = new MaxIdModel();
        protected FirmaModel Firma = new FirmaModel();
        protected PersonelModel Personel = new PersonelModel();
        protected DovizResultModel Doviz = new DovizResultModel();
        protected List<DovizResultModel> DovizList = new List<DovizResultModel>();
        protected EBelgeModel EBelge = new EBelgeModel();
        protected bool EBelgeDurum { get; set; }
        protected EBelgeListModel EBelgeList = new EBelgeListModel();
        protected List<XsltPayloadList> XsltList = new List<XsltPayloadList>();
        protected List<int> InvalidTabs { get; set; } = new();
        /// <summary>
        /// Starts at 1, which matches the percentage case of GenelIskontoUygula.
        /// </summary>
        protected int GenelIskontoTur { get; set; } = 1;
        /// <summary>
        /// BelgeNoGetir sets this to the numbering template id, or to 0 when the template has none.
        /// </summary>
        protected int NumSablon { get; set; } = 0;
        /// <summary>
        /// In KalemHesapla, KBS is the place count given to Kurus for amounts, BASAMAK is the count
        /// for the unit price and BRF_BASAMAK is the count for the foreign-currency unit price. The
        /// computed grid columns are formatted with KBS. All three start at 2.
        /// </summary>
        private int KBS = 2, BRF_BASAMAK = 2, BASAMAK = 2;

        protected YGrid<AlisIrsaliyesiDetayModel> IrsaliyeGrid;
        protected GridView TahsilatGrid;
        protected ToastProvider Toast;
        protected Client.Components.General.MessageBox MessageBox;
        protected Client.Pages.SatisDagitim.İrsaliye.SiparisBagla SiparisBagla;
        protected Client.Pages.SatisDagitim.Components.KayitBilgisi KayitBilgisi;
        protected Client.Pages.SatisDagitim.Siparis.EkNotlar EkNotlar;

        private QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari> _cariDataSource;
        private QuavinexSelectBoxGridDataSource<AmbarModel, Client.Pages.Stok.Depo.Depo> _ambarDataSource;
        private QuavinexSelectBoxGridDataSource<PersonelModel, Client.Pages.FinansYonetimi.Personel.PersonelAra> _personelDataSource;

        /// <summary>
        /// Rebuilt in OnCreatingPage when a stored waybill replaces Irsaliye, so that validation
        /// follows the loaded object.
        /// </summary>
        private EditContext editContext;
        private bool isFormValid = true;
        private bool shouldPreventDefault;
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        protected bool _belgeKullanimda = false;
        private bool _belgeOnay = false;
        private bool _belgeKilit = false;

        /// <summary>
        /// Approving a waybill also locks it; withdrawing the approval unlocks it unless the
        /// waybill is in use elsewhere.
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
        /// A waybill in use elsewhere always reads as locked.
        /// </summary>
        protected bool BelgeKilit
        {
            get => _belgeKullanimda || _belgeKilit;
            set
            {
                _belgeKilit = value;
                // Every lock change queues a re-render through InvokeAsync, even when it comes
                // from a non-render context; the returned task is not awaited.
                InvokeAsync(StateHasChanged);
            }
        }

        protected bool LoadingPanelVisible { get; set; }

        /// <summary>
        /// Only ToplamHesapla writes these totals, from the lines' computed fields. It always sets
        /// genelvergitoplam to 0.
        /// </summary>
        protected double toplam { get; set; }
        protected double kiskontotoplam { get; set; }
        protected double giskontotoplam { get; set; }
        protected double aratoplam { get; set; }
        protected double kdvtoplami { get; set; }
        protected double otvtoplami { get; set; }
        protected double oivtoplami { get; set; }
        protected double stopajtoplami { get; set; }
        protected double tevkifattutari { get; set; }
        protected double genelvergitoplam { get; set; }
        protected double geneltoplam { get; set; }
        protected double doviztop { get; set; }

        /// <summary>
        /// A fresh config is built on each read, so it carries PageSelectBox_PopupSelectFunctions
        /// as it is at that moment. EditNewColumnName points at sid, the stock code picker column
        /// added in OnInitialized.
        /// </summary>
        private GridConfig FaturaGridConfig => new()
        {
            Id = "grid-alis-irsaliyesi",
            Height = "34vh",
            EnablePaging = false,
            EnableSorting = false,
            ShowCommandColumn = true,
            EditNewColumnName = "sid",
            SelectBoxPageFunctions = PageSelectBox_PopupSelectFunctions,
            Page = this,
            InsertKey = false
        };
        /// <summary>
        /// Filled once by OnInitialized.
        /// </summary>
        private List<GridColumnConfig> FaturaGridColumns { get; set; } = new();
    }
}
