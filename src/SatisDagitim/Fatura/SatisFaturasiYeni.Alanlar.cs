/*
 * Holds the state of the sales invoice page that its other partial parts share: injected services,
 * references to the child popups, the invoice header and its lines, lookup lists for currency,
 * withholding and e-document options, approval and usage flags, and the running totals. The only
 * logic here is the BelgeOnay setter. Most fields start as empty objects or lists rather than
 * null, so a read before any data loads gets an empty value instead of a null reference.
 */
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.SatisDagitim.Components;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.SatisDagitim.Fatura
{
    /// <summary>
    /// The sales invoice's state that the other fragments use: the services, the component
    /// references, the invoice and its lookups, the e-document lists, the lock and approval flags
    /// and the totals, as the purchase invoice holds them.
    /// </summary>
    public partial class SatisFaturasiYeni
    {
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }

        /// <summary>
        /// These component references have no initializer and stay null until assigned; calls such
        /// as FiyatListesiPopup.SetStokFiyat, DovizBilgisiPopup.OpenPopup or KayitBilgisi.Init need
        /// the matching reference to be set first.
        /// </summary>
        protected Client.Components.General.MessageBox MessageBox;
        protected FiyatListesiPopup FiyatListesiPopup;
        protected DovizBilgisiPopup DovizBilgisiPopup;
        protected DepoSubeBazindaStokMiktariPopup DepoSubeBazindaStokMiktariPopup;
        protected StokHareketKayitlariPopup StokHareketKayitlariPopup;
        protected FaturaIrsaliyeBag FaturaIrsaliyeBag;
        protected KayitBilgisi KayitBilgisi;
        protected Client.Pages.SatisDagitim.Siparis.EkNotlar EkNotlar;
        protected FaturaKapat FaturaKapat;

        /// <summary>
        /// Title and Id are plain settable properties; the list page uses its own Id, distinct from
        /// this one.
        /// </summary>
        public string Title { get; set; } = "Satış Faturası Yeni Kayıt";
        public string Id { get; set; } = "satisdagitim_fatura_satisfaturasipage";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        /// <summary>
        /// The footer fragment has no initializer, so it is null until something assigns it.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Handed to the grid's select-box popups; OnPopupItemSelected runs and then clears them.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        /// <summary>
        /// Grid rows of the invoice; payment rows and delivery note rows are separate lists that
        /// share the ReceteDetModel row type.
        /// </summary>
        protected List<SatisFaturasiDetayModel> FaturaDetDataSource = new List<SatisFaturasiDetayModel>();
        protected List<ReceteDetModel> TahsilatDataSource = new List<ReceteDetModel>();
        protected List<ReceteDetModel> IrsaliyeDataSource = new List<ReceteDetModel>();

        /// <summary>
        /// SFat is the same model type as the rows of the invoice list page, whose a_id and a_tur
        /// that page passes here when it opens an invoice.
        /// </summary>
        protected FaturaBilgiMasterModel SFat = new FaturaBilgiMasterModel();
        /// <summary>
        /// It has the same row type as FaturaDetDataSource, so an item can be moved from the grid
        /// list into this one without conversion.
        /// </summary>
        protected List<SatisFaturasiDetayModel> SFatSilinenler = new List<SatisFaturasiDetayModel>();
        protected CariModel SFatCari = new CariModel();
        protected AmbarModel SFatAmbar = new AmbarModel();
        protected SubeModel SFatSube = new SubeModel();
        protected MaxIdModel MaxId = new MaxIdModel();
        /// <summary>
        /// Doviz has the same type that DovizBilgisiPopup returns first in its onSubmit tuple, and
        /// DovizList holds the full list of that type.
        /// </summary>
        protected DovizResultModel Doviz = new DovizResultModel();
        protected List<DovizResultModel> DovizList = new List<DovizResultModel>();
        protected PersonelModel Personel = new PersonelModel();
        protected FaturaTurModel FaturaTur = new FaturaTurModel();
        protected EBelgeListModel EBelgeList { get; set; } = new EBelgeListModel();
        protected EBelgeModel EBelge { get; set; } = new EBelgeModel();
        /// <summary>
        /// _XsltList and XsltList are two separate lists with the same element type, and both start
        /// empty.
        /// </summary>
        protected List<XsltPayloadList> _XsltList { get; set; } = new List<XsltPayloadList>();
        protected List<XsltPayloadList> XsltList { get; set; } = new List<XsltPayloadList>();
        protected List<TevkifatModel> TevkifatList { get; set; } = new List<TevkifatModel>();
        protected List<EBelgeTeslimSartiModel> EBelgeTeslimSartiList { get; set; } = new List<EBelgeTeslimSartiModel>();
        protected List<EBelgeTeslimSekliModel> EBelgeTeslimSekliList { get; set; } = new List<EBelgeTeslimSekliModel>();
        protected List<EBelgeKapTurModel> EBelgeKapTurList { get; set; } = new List<EBelgeKapTurModel>();
        protected List<EBelgeTasimaAracTurModel> EBelgeTasimaAracTurList { get; set; } = new List<EBelgeTasimaAracTurModel>();
        protected List<EBelgeStopajModel> EBelgeStopajList { get; set; } = new List<EBelgeStopajModel>();
        /// <summary>
        /// Tevkifat holds a single entry, while TevkifatList and TevkifatSelected hold lists of the
        /// same type.
        /// </summary>
        protected TevkifatModel Tevkifat { get; set; } = new TevkifatModel();
        protected List<TevkifatModel> TevkifatSelected { get; set; } = new List<TevkifatModel>();
        protected List<AzureMuafiyetModel> MuafiyetList = new List<AzureMuafiyetModel>();
        protected FirmaModel Firma = new FirmaModel();

        /// <summary>
        /// KBS and BRF_BASAMAK both start at 2 and BASAMAK at 14; all three are plain mutable ints
        /// that any part can change later.
        /// </summary>
        protected int KBS = 2;
        protected int BRF_BASAMAK = 2;
        /// <summary>
        /// Reads the digit count from a numeric format string: "N14" becomes "14", giving 14.
        /// </summary>
        protected int BASAMAK = Convert.ToInt32("N14".Replace("N", ""));

        protected bool LoadingPanelVisible { get; set; }
        /// <summary>
        /// NumSablon starts at 0, and LastFocusedSira takes the int default 0.
        /// </summary>
        protected int NumSablon = 0;
        protected int LastFocusedSira;
        /// <summary>
        /// Setting _belgeOnay directly skips the BelgeKilit update that the BelgeOnay setter
        /// performs, so writes that must keep the lock in step go through the property.
        /// </summary>
        bool _belgeOnay = false;
        protected bool _belgeKullanimda = false;
        protected bool keyPressedInitalized = false;
        /// <summary>
        /// Approving or unapproving a document also locks or unlocks it.
        /// </summary>
        protected bool BelgeOnay { get { return _belgeOnay; } set { _belgeOnay = value; BelgeKilit = value; } }
        /// <summary>
        /// EBelgeDurum, EFaturaDurum and BelgeKapat start false, the bool default.
        /// </summary>
        protected bool EBelgeDurum { get; set; }
        protected bool EFaturaDurum { get; set; }
        protected bool BelgeKapat { get; set; }
        /// <summary>
        /// isFormValid starts true and shouldPreventDefault starts false.
        /// </summary>
        bool isFormValid = true;
        private bool shouldPreventDefault = false;

        /// <summary>
        /// Invoice totals as doubles, each starting at 0, so a new invoice with no lines reads as
        /// zero everywhere.
        /// </summary>
        protected double kiskontotoplam { get; set; } = 0;
        protected double kdvtoplami { get; set; } = 0;
        protected double geneltoplam { get; set; } = 0;
        protected double aratoplam { get; set; } = 0;
        protected double otvtoplami { get; set; } = 0;
        protected double oivtoplami { get; set; } = 0;
        protected double toplam { get; set; } = 0;
        protected double giskontotoplam { get; set; } = 0;
        protected double doviztop { get; set; } = 0;
        protected double tevkifattutari { get; set; } = 0;
        protected double genelvergitoplam { get; set; } = 0;
        protected double stopajtoplami { get; set; } = 0;
    }
}
