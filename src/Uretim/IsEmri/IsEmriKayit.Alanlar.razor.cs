/*
 * Holds the injected services, tab-page identity, data lists and handlers behind a production
 * order record page. KilitKontrol and KilitDelete check and release a document lock through the
 * API. The detail, product, planning and routing lists are the row sources that the warehouse
 * handlers update. Each warehouse handler asks the user first, then commits pending edits in its
 * grid before writing the chosen warehouse id to every row of its list.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Base;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        public string Title { get; set; } = "Üretim Kayıt";
        public string Id { get; set; } = "uretim_isemri_isemirkayit";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.SaveCancel;
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }

        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get;set; }
		[Inject] private AuthStateMonitorService AuthMonitor { get; set; }
		[Inject] private ParametreService parametreler { get; set; }
		[Inject] private NavigationManager Navigation { get; set; }
		[Inject] private ShortcutManager ShortcutManager { get; set; }
		[Inject] private ApiService Api { get; set; }
		[Inject] private LoadingManager LoadingManager { get; set; }
		[Inject] IKTTheme KTTheme { get; set; }
		public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        protected int MesaiBaslangicSaati = 8; // Default 08:00

        /// <summary>
        /// Returns true only when the call answers OK, DURUM equals the success message and ICERIK
        /// is non-null with a_id above zero. Any other outcome yields false, including a non-OK
        /// status, another DURUM value or a missing record.
        /// </summary>
        protected virtual async Task<bool> KilitKontrol(long tur, long id)
        {
            await Task.Delay(1);
            var result = Api.Send<BelgeKilitModel>(EndPoints.KilitGet, new("tur", tur.ToString()), new("id", id.ToString()));
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    if (result.Response?.ICERIK != null && result.Response.ICERIK.a_id > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing in preview mode. Otherwise it asks the lock delete endpoint to remove the
        /// lock tagged with this component's GUID.
        /// </summary>
        protected virtual async Task KilitDelete()
        {
            if (!PreviewMode)
            {
                await Task.Delay(1);
                var result = Api.Send<bool>(EndPoints.KilitDelete, ("tag", GUID.ToString()));
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                    { }
                }
            }
        }
        /// <summary>
        /// Initialised to an empty model so that bindings have a non-null object before any data is
        /// loaded.
        /// </summary>
        protected virtual UretimEmriModel ModelObject { get; set; } = new();

        /// <summary>
        /// Both rates start at 0 rather than null, so code that reads them sees zero until real
        /// rates are assigned.
        /// </summary>
        private (double? USD, double? EURO) dovizKurlar = (0, 0); // (USD, EURO)

        protected virtual int GenelOperasyonDurum { get; set; } = 1;

        /// <summary>
        /// Each backslash makes the next letter literal, so only hh, mm and ss act as specifiers. A
        /// value of 03:05:09 renders as "03 Saat 05 Dakika 09 Saniye".
        /// </summary>
        private string timeFormat = "hh \\S\\a\\a\\t mm \\D\\a\\k\\i\\k\\a ss \\S\\a\\n\\i\\y\\e";  // Direkt kullanım için

        protected List<UretimEmriDetayModel> UretimDetayDataSource = new();
        protected List<UretimEmriMamulModel> UretimMamulDataSource = new();

        protected List<UretimEmriPlanlamaDetayModel> UretimDetayPlanlamaDataSource = new();
        protected List<UretimEmriPlanlamaMamulModel> UretimMamulPlanlamaDataSource = new();

        protected List<UretimEmriRotaYonetimiModel> RotaYonetimiDataSource = new();
        
        /// <summary>
        /// On Yes, edits still open in grid2 are saved first so that in-progress values don't
        /// override the new warehouse. A non-DxGrid grid2 skips the save. Every detail row then
        /// gets the selected id, or 0 when the selection is empty.
        /// </summary>
        protected virtual async Task FireAmbarSelecting(SelectBoxSelectingEventArgs<AmbarModel> model)
        {
            var respond = await MessageBox?.ShowQuestion("Satırların seçilen ambara bağlanmasını istiyor musunuz?", "Soru");
            if (respond == DialogResult.Yes)
            {
                await ((grid2 as DxGrid)?.SaveChangesAsync() ?? Task.CompletedTask);
                UretimDetayDataSource.ForEach(l => { l.ambar_id = model.Model?.id ?? 0; });
                StateHasChanged();
            }
        }
        /// <summary>
        /// Same flow as FireAmbarSelecting, but it saves grid and writes the warehouse id to the
        /// product rows.
        /// </summary>
        protected virtual async Task UretimAmbarSelecting(SelectBoxSelectingEventArgs<AmbarModel> model)
        {
            var respond = await MessageBox?.ShowQuestion("Satırların seçilen ambara bağlanmasını istiyor musunuz?", "Soru");
            if (respond == DialogResult.Yes)
            {
                await ((grid as DxGrid)?.SaveChangesAsync() ?? Task.CompletedTask);
                UretimMamulDataSource.ForEach(l => { l.ambar_id = model.Model?.id ?? 0; });
                StateHasChanged();
            }
        }




        public string FilterValue { get; set; } = "Kullanımda";


        /// <summary>
        /// These keys are generated once for each component instance, so each instance has its own
        /// set of tab identifiers.
        /// </summary>
        protected string TabGuid_Fis = Extensions.GenerateGuid();
        protected string TabGuid_Detaylar = Extensions.GenerateGuid();
        protected string TabGuid_Detaylar2 = Extensions.GenerateGuid();

        protected string TabGuid_UretimFisleri = Extensions.GenerateGuid();
        protected string TabGuid_IsEmirleri = Extensions.GenerateGuid();
        protected List<FaturaBilgiMasterModel> UretimERPFisleri = new();
    }
}
