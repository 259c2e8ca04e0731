/*
 * Holds the state of the partial ReceteKayit Blazor component: framework-injected services, the
 * edited ReceteModel, three list-backed grid sources, a currency tuple and the public title, id
 * and footer settings; nothing here runs logic, so these are only starting values.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using DevExpress.XtraPrinting.Export.Pdf;
using System.Net.Mail;

namespace Client.Pages.Uretim.Recete
{
    public partial class ReceteKayit : ComponentBase, ITabLayoutPage, IDisposable
    {

        /// <summary>
        /// Blazor fills these [Inject] properties after construction and before initialization, so
        /// they are null inside a constructor.
        /// </summary>
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }
        protected int MaliyetTuru { get; set; } = 1;

        /// <summary>
        /// Starts as a new instance so bindings never see null before data loads.
        /// </summary>
        protected virtual ReceteModel ModelObject { get; set; } = new ReceteModel();
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        /// <summary>
        /// Each list starts empty, so grids bound before loading show zero rows.
        /// </summary>
        protected List<ReceteDetModel> ReceteDetDataSource = new List<ReceteDetModel>();
        protected List<ReceteMamulModel> ReceteMamulDataSource = new List<ReceteMamulModel>();
        protected List<ReceteRotaYonetimiModel> RotaYonetimiDataSource = new List<ReceteRotaYonetimiModel>();
        (double? EURO, double? TL) dovizKurlar = (EURO: 0, TL: 0);
        public string FilterValue { get; set; } = "Kullanımda";
        /// <summary>
        /// Each of the three tab keys is generated once per component instance, at field
        /// initialization.
        /// </summary>
        protected string TabGuid_Recete = Extensions.GenerateGuid(), TabGuid_Parametre = Extensions.GenerateGuid(), TabGuid_RotaOperasyon = Extensions.GenerateGuid();
        public String Title { get; set; } = "Reçete Kayıt";
        public String Id { get; set; } = "uretim_recete_kayit";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.SiparisEkrani;
    }
}
