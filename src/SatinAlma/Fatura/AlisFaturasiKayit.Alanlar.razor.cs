/*
 * Keeps the state and a few handlers for an invoice-editing component: injected services, per-tab
 * identifiers, detail grid sources and settings, and the master model AFat with its party,
 * warehouse, branch, currency and e-document lookups. Warehouse selection goes through
 * AmbarDegisti, which refuses warehouses whose cikis value is zero before copying the id onto
 * AFat. NumaratorAl asks the numbering endpoint for a document number using the invoice type and
 * the ids currently held in AFatCari, AFatSube and AFatAmbar, so those should be chosen first. It
 * then writes the number into AFat and revalidates the form through OnEditContextFieldChanged.
 */
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using DevExpress.CodeParser;
using DevExpress.XtraReports.Native.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using QUAVINEXModels.Enums;
using System.Threading.Tasks;
using System.Collections.Generic;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels;
using System.Reflection.Metadata;
using DevExpress.Data.TreeList;
using System.Net;
using System.Net.Http;
using Client.Models.Results;
using DevExpress.Blazor.Popup.Internal;
using QUAVINEXModels.Models.Results;
using DevExpress.CodeParser.Diagnostics.Input;
using static System.Runtime.InteropServices.JavaScript.JSType;
using DevExpress.XtraRichEdit.Commands;
using System.Diagnostics.Eventing.Reader;
using DevExpress.CodeParser.CodeStyle;
using System.ComponentModel.Design;
using QUAVINEXModels.Interfaces;
using DevExpress.CodeParser.CSharp.Formatting;
using QUAVINEXModels.Models;

namespace Client.Pages.SatinAlma.Fatura
{
    public partial class AlisFaturasiKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Each identifier is generated once, when the component instance is constructed, and keeps
        /// that value for the life of the instance.
        /// </summary>
        protected string TabGuid_Fatura = Extensions.GenerateGuid();
        protected string TabGuid_Detay = Extensions.GenerateGuid();
        protected string TabGuid_EDonusum = Extensions.GenerateGuid();
        protected string TabGuid_Tahsilat = Extensions.GenerateGuid();
        protected string TabGuid_Irsaliye = Extensions.GenerateGuid();
        protected string TabGuid_FaturaCari = Extensions.GenerateGuid();

        protected List<AlisFaturasiDetayModel> FaturaDetDataSource = new List<AlisFaturasiDetayModel>();
        protected List<ReceteDetModel> TahsilatDataSource = new List<ReceteDetModel>();
        protected List<ReceteDetModel> IrsaliyeDataSource = new List<ReceteDetModel>();
        /// <summary>
        /// Expression-bodied, so every read builds a new GridConfig. It holds the
        /// PageSelectBox_PopupSelectFunctions list by reference, so functions added to that list
        /// later are present in any config built afterwards.
        /// </summary>
        GridConfig FaturaGridConfig => new GridConfig()
        {
            Id = "grid-alis-faturasi",
            Height ="34vh",
            EnablePaging = false,
            EnableSorting = false,
            ShowCommandColumn = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            EditNewColumnName = "skod",
            SelectBoxPageFunctions = PageSelectBox_PopupSelectFunctions,
            Page = this,
            InsertKey = false,
            SelectionMode = GridSelectionMode.Multiple,
        };
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        protected FaturaBilgiMasterModel AFat = new FaturaBilgiMasterModel();
        protected List<AlisFaturasiDetayModel> AFatSilinenler = new List<AlisFaturasiDetayModel>();
        protected CariModel AFatCari = new CariModel();
        protected AmbarModel AFatAmbar = new AmbarModel();
        protected SubeModel AFatSube = new SubeModel();
        protected MaxIdModel MaxId = new MaxIdModel();
        protected DovizResultModel Doviz = new DovizResultModel();
        protected List<DovizResultModel> DovizList = new List<DovizResultModel>();
        protected PersonelModel Personel = new PersonelModel();
        protected FaturaTurModel FaturaTur = new FaturaTurModel();
        protected EBelgeListModel EBelgeList { get; set; } = new EBelgeListModel();
        protected EBelgeModel EBelge { get; set; } = new EBelgeModel();
        protected List<XsltPayloadList> _XsltList { get; set; } = new List<XsltPayloadList>();
        protected List<XsltPayloadList> XsltList { get; set; } = new List<XsltPayloadList>();
        protected List<TevkifatModel> TevkifatList { get; set; } = new List<TevkifatModel>();
        protected List<EBelgeTeslimSartiModel> EBelgeTeslimSartiList { get; set; } = new List<EBelgeTeslimSartiModel>();
        protected List<EBelgeTeslimSekliModel> EBelgeTeslimSekliList { get; set; } = new List<EBelgeTeslimSekliModel>();
        protected List<EBelgeKapTurModel> EBelgeKapTurList { get; set; } = new List<EBelgeKapTurModel>();
        protected List<EBelgeTasimaAracTurModel> EBelgeTasimaAracTurList { get; set; } = new List<EBelgeTasimaAracTurModel>();
        protected List<EBelgeStopajModel> EBelgeStopajList { get; set; } = new List<EBelgeStopajModel>();
        protected TevkifatModel Tevkifat { get; set; } = new TevkifatModel();
        protected FListemModel AFatFiyatListesi = new FListemModel();
        protected CariAdresModel CariAdres = new CariAdresModel();
        protected List<AzureMuafiyetModel> MuafiyetList = new List<AzureMuafiyetModel>();
        protected FirmaModel Firma = new FirmaModel();
        protected List<int> InvalidTabs { get; set; } = new List<int>();

        protected int KBS = 2;
        protected int BRF_BASAMAK = 2;
        /// <summary>
        /// Strips the N from the format text, so "N14" becomes "14" and the field holds 14.
        /// </summary>
        protected int BASAMAK = Convert.ToInt32("N14".Replace("N", ""));
        protected int GenelIskontoTur { get; set; } = 1;
        protected List<ZorunluAlanlarModel> ZorunluAlanlarData { get; set; } = new List<ZorunluAlanlarModel>();
        public string Title { get; set; } = "Alış Faturası Yeni Kayıt";
        public string Id { get; set; } = "satinalma_fatura_alisfaturasipage";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.BelgeAciklamasi;
        private List<GridColumnConfig> FaturaGridColumns { get; set; } = new();
        /// <summary>
        /// Re-renders first, then marks a_bno as changed on the edit context and runs full
        /// validation. Without this, messages for the document number would not refresh when the
        /// number is set from code instead of typed.
        /// </summary>
        private void OnEditContextFieldChanged()
        {
            StateHasChanged();
            editContext.NotifyFieldChanged(FieldIdentifier.Create(() => AFat.a_bno));
            editContext.Validate();
        }
        /// <summary>
        /// Handles a warehouse pick and keeps AFatAmbar and AFat.a_ambar_id in step.
        /// </summary>
        private void AmbarDegisti(AmbarModel ambar)
        {
            // A null argument makes ambar?.id null, which is not equal to 0, so null also enters
            // this branch and ends up storing an empty AmbarModel. An ambar whose id is 0 is
            // ignored entirely, and the previous selection stays.
            if (ambar?.id != 0)
            {
                if (ambar is not null)
                {
                    // A warehouse with cikis of 0 is refused: the error toast is shown, a_ambar_id
                    // is reset to its default, AFatAmbar is replaced with an empty model, and the
                    // method returns before the id can be copied.
                    if (ambar.cikis == 0)
                    {
                        Toast?.ShowError(Localizer["depocikis"]);
                        AFat.a_ambar_id = default;
                        AFatAmbar = new AmbarModel();
                        return;
                    }
                }
              
                AFatAmbar = ambar ?? new AmbarModel();
                AFat.a_ambar_id = AFatAmbar.id;
            }
        }
        /// <summary>
        /// Requests the next document number. It sends the invoice type with fp set to "p" and the
        /// current party, branch and warehouse ids, so an unset selection sends the id of an empty
        /// model.
        /// </summary>
        private async Task NumaratorAl()
        {
            var NoSonucu = Api.Send<NumaratorGetModel>(EndPoints.NumaratorGetNo, ("tur", AFat.a_tur.ToString()), ("fp", "p"), ("cari", AFatCari.id.ToString()), ("sube", AFatSube.id.ToString()), ("depo", AFatAmbar.id.ToString()));
            // The number is taken only when the call returns OK and DURUM equals the ISLENDI
            // message. Any other status or state leaves AFat, NumSablon and FaturaKapat unchanged.
            if (NoSonucu.Status == HttpStatusCode.OK )
            {
                if (NoSonucu.Response?.DURUM == NUMARATOR.ISLENDI.GetMessage())
                {
                    // Missing response content falls back to an empty number and a template id of
                    // 0, rather than leaving the previous values in place.
                    AFat.a_bno = NoSonucu.Response?.ICERIK?.numara ?? "";
                    NumSablon = NoSonucu.Response?.ICERIK?.id ?? 0;
                    // Copies the new number into FaturaKapat as well when that object exists, so
                    // both hold the same value.
                    if (FaturaKapat is not null)
                    {
                        FaturaKapat.bno = AFat.a_bno;
                    }
                   
                    // Runs the re-render and revalidation through InvokeAsync, so they execute on
                    // the component's renderer context after the fields above have been set.
                    await InvokeAsync(() => OnEditContextFieldChanged());
                }
            }
            
        }
    }
}
