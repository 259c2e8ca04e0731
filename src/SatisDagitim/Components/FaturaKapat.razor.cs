/*
 * Manages the payments that close one invoice: it lists the existing collection or payment rows,
 * lets the user add one through a popup form, deletes rows, and opens the bank or cash document
 * behind a row. Init must run first, because it sets the invoice id and type and fills the row
 * list and EvrakTurList on a background task. CreateNew, Submit, Delete and the form handlers all
 * work on that state. The handlers keep tutar, doviz_kur and doviz_tutar consistent. Successful
 * inserts and deletes call Init again to reload the grid.
 */
using System.ComponentModel.DataAnnotations;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using Client.Components.General;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Models;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components;
using Starterkit._keenthemes.libs;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Client.Models;
using Client.Providers;
using QUAVINEXModels.Enums;
using Client.Pages.FinansYonetimi.Banka;
using Client.Pages.FinansYonetimi.Kasa;
using System.Net.Http.Json;
using System.Text.Json;
using DevExpress.Blazor.Internal;
using System.Linq;
using QUAVINEXModels.Models.Api;
using Client.Components.InputGroups;
using Client.Components.Models;

namespace Client.Pages.SatisDagitim.Components
{
    public partial class FaturaKapat : ComponentBase
    {
        #region Insert Component
        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        #endregion

        #region Injected Services
        [Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private EnumService EnumService { get; set; }
        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private IKTTheme KTTheme { get; set; }
        #endregion

        #region Components
        protected Client.Components.General.GridView Grid { get; set; }
        protected Client.Components.General.ToastProvider Toast { get; set; }
        protected Client.Components.General.MessageBox MessageBox { get; set; }
        protected Client.Components.General.Popup Popup { get; set; }
        protected BankaHesapIslemi BankaHesapIslemi { get; set; }
        protected KasaIslemi KasaIslemi { get; set; }

        #endregion

        #region Parameters
        public bool LoadingPanelVisible { get; set; } = true;
        public int id { get; set; }
        public int tur { get; set; }
        #endregion
        #region Variables

        /// <summary>
        /// Grid rows for the current invoice. Init replaces this list with a new empty one before
        /// each reload, so a failed request leaves the grid empty.
        /// </summary>
        protected List<FaturaKapatModel> data { get; set; } = new();
        /// <summary>
        /// The row being edited in the popup. CreateNew sets it, and it stays null until then, so
        /// every handler below checks for null first.
        /// </summary>
        protected FaturaKapatModel item { get; set; }
        /// <summary>
        /// Document types offered in the form, keyed by type code. Init fills it from the sign in
        /// fatura_artieksi, and it stays empty until that background work finishes.
        /// </summary>
        protected Dictionary<int, string> EvrakTurList = new();
        /// <summary>
        /// Installment rates for the selected bank account, filled by BankaTaksitOraniGetir.
        /// </summary>
        protected List<BankaTakorModel> bankaTaksitOrani { get; set; } = new();
        /// <summary>
        /// Header texts that AciklamaOlustur joins into the description. Only the five-argument
        /// Init overload sets bno, maxid_adi and cari_adi.
        /// </summary>
        public string bno { get; set; }
        public string maxid_adi { get; set; }
        public string cari_adi { get; set; }
        public string referans_adi { get; set; }
        /// <summary>
        /// Direction sign for the invoice: -1 selects the incoming set of document types, and any
        /// other value, including null, selects the outgoing set.
        /// </summary>
        protected int? fatura_artieksi { get; set; }    
        #endregion

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// The loading panel is shown synchronously, before the background work starts.
        /// </summary>
        public void Init(int id, int tur)
        {
            LoadingPanelVisible = true;
            StateHasChanged();
            this.id = id;
            this.tur = tur;
            data = new List<FaturaKapatModel>();
            // Both requests run on a thread-pool thread and run one after the other. Changes to
            // the UI go back through InvokeAsync so that rendering happens on the component's
            // dispatcher.
            Task.Run(() =>
            {
                var response = Api.Send<List<FaturaKapatModel>>(EndPoints.FaturaKapatGet, ("fid", id.ToString()), ("ftur", tur.ToString()));
                if (response.Status == System.Net.HttpStatusCode.OK)
                {
                    // The list is replaced only when the API reports OK and returns content.
                    // Otherwise the empty list set above stays.
                    if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK) && response.Response.ICERIK != null)
                    {
                        data = response.Response.ICERIK;
                        InvokeAsync(StateHasChanged);
                    }
                }
                // This request supplies the sign value. For tur 33 and 34 the code below overrides
                // the returned value with -1 and 1.
                var fatura = Api.Send<MaxIdModel>(EndPoints.GetMaxId, ("id", tur.ToString()), ("fp", "P"));
                if (fatura.Status == System.Net.HttpStatusCode.OK)
                {
                    if (fatura.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                    {
                        if(fatura.Response.ICERIK != null)
                        {
                            fatura_artieksi = fatura.Response.ICERIK.Deger;
                            if (tur == 33)
                            {
                                fatura_artieksi = -1;
                            }
                            else if(tur == 34) 
                            {
                                fatura_artieksi = 1;
                            }

                            // Example: with tur 33 the sign is -1, so the list holds codes 27, 29
                            // and 65. With tur 34 it holds 28, 30 and 74.
                            if (fatura_artieksi == -1)
                            {
                                EvrakTurList = new()
                                {
                                    { 27, Localizer["alinanhavale"] },
                                    { 29, Localizer["kasatahsilatfisi"]},
                                    { 65,Localizer["kredikartisatis"]}
                                };
                            }
                            else
                            {
                                EvrakTurList = new()
                                {
                                    { 28, Localizer["gonderilenhavale"] },
                                    { 30, Localizer["kasatediyefisi"]},
                                    { 74, Localizer["kredikartialisbankadanodeme"]}
                                };
                            }
                        }
                    }
                }
                // Runs whatever the outcome of either request, so the loading panel never stays
                // visible after a failure.
                InvokeAsync(() =>
                {
                    LoadingPanelVisible = false;
                    StateHasChanged();
                });
            });
        }

        /// <summary>
        /// Stores the header texts first, then runs the normal load.
        /// </summary>
        public void Init(int id, int tur,string bno, string maxidadi,string cariadi)
        {
            this.bno = bno;
            this.maxid_adi = maxidadi;
            this.cari_adi = cariadi;
            Init(id, tur);
        }

        private void CreateNew()
        {
            // The payment must belong to a saved invoice. While id or tur is still 0, nothing is
            // created.
            if (tur == 0 || id == 0)
            {
                Toast?.ShowError(Localizer["kaydedilmemisbelgeyetahsilatgirilemez"]);
                return;
            }
            // The cast assumes the registered provider is CustomAuthStateProvider. The user's
            // branch and bank become the form defaults.
            var user = ((CustomAuthStateProvider)authProvider).UserFrm;
            item = new FaturaKapatModel();
            item.fatura_tur = tur;
            item.fatura_id = id;
            // Takes the first code the dictionary enumerates. Code 27 is the fallback when the
            // list is still empty, for example before Init's background task has filled it.
            item.evrak_tur =  EvrakTurList.Any() ? EvrakTurList.FirstOrDefault().Key : 27;
            item.tarih = DateTime.Now.GetDate();
            // The form starts in the base currency with rate 1 and zero amounts. TutarChanged and
            // the currency handlers adjust these values later.
            item.doviz_id = 0;
            item.doviz_kur = 1;
            item.doviz_tutar = 0;
            item.tutar = 0;
            item.sube = user?.SubeId ?? 0;
            item.referans_id = user?.BankaId;
            item.cekim_turu = "Tek";
            item.cekim_taksit = 0;
            Popup?.Show();
        }
        /// <summary>
        /// Opens the document behind a grid row. Rows that have no evrak_id or evrak_tur are
        /// ignored.
        /// </summary>
        protected async Task Edit(int index)
        {
            var data = Grid?.GetDataItem(index) as FaturaKapatModel;
            if (data != null)
            {
                var id = data.evrak_id;
                var tur = data.evrak_tur;
                if (id != null && tur != null)
                {
                    await DekontAc(id.Value, tur.Value);
                }

            }
        }
        /// <summary>
        /// After the user confirms, the row is identified by the component's current id and tur
        /// together with the row's sira. The grid reloads only when the API returns OK with a true
        /// result.
        /// </summary>
        protected async Task Delete(int index)
        {
            var dataItem = Grid?.GetDataItem(index) as FaturaKapatModel;
            if (dataItem != null)
            {
                Client.Components.Utilities.DialogResult result;
                result = await MessageBox?.ShowQuestion(Localizer["tahsilatisilmekistediginizeeminsiniz"], "Soru")!;
                if (result == Client.Components.Utilities.DialogResult.Yes)
                {
                    var send = Api.Send<bool>(EndPoints.FaturaKapatDelete, ("id", id.ToString()), ("tur", tur.ToString()), ("sira", dataItem.sira.ToString()));
                    if (send.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (send.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                        {
                            if (send.Response.ICERIK)
                            {
                                Toast?.ShowSuccess(Localizer["tahsilatsilindi"]);
                                // A short pause before Init clears and reloads the grid.
                                await Task.Delay(5);
                                Init(id, tur);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// On success it shows a toast, closes the popup and reloads. Any other outcome, including
        /// a non-OK HTTP status, shows the server's MESAJ, or a localized fallback when there is
        /// none.
        /// </summary>
        private void Submit()
        {
            if (item != null)
            {
                var send = Api.Send<int>(EndPoints.FaturaKapatInsert, item);
                if (send.Status == System.Net.HttpStatusCode.OK)
                {
                    if (send.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                    {
                        Toast?.ShowSuccess(Localizer["tahsilateklendi"]);
                        Popup?.Close();
                        Init(id, tur);
                        return;
                    }
                }
                Toast?.ShowError(send.Response?.MESAJ ?? Localizer["tahsilateklenirkenbirhataolustu"]);
            }
        }
        protected async Task Gird_RowDoubleClick(GridRowClickEventArgs e)
        {
            var index = e.VisibleIndex;
            await Edit(index);
        }

        /// <summary>
        /// Codes 27, 28, 65 and 74 open the bank account dialog. Codes 29 and 30 open the cash
        /// dialog. Any other code does nothing.
        /// </summary>
        protected async Task DekontAc(int id, int tur)
        {
            if (tur == 27 || tur == 28 || tur == 65 || tur == 74)
            {
                await BankaHesapIslemi?.Init(tur, id);
            }
            else if (tur == 29 || tur == 30)
            {
                await KasaIslemi?.Init(tur, id);
            }
        }
        /// <summary>
        /// Resets referans_id to the user's bank for bank types and to the user's cash box for cash
        /// types.
        /// </summary>
        private void EvrakTur_ValueChanged()
        {
            // Nothing happens when there is no item or no selected type. Codes not listed below
            // keep their current referans_id.
            if (item != null && item.evrak_tur != null)
            {
                var user = ((CustomAuthStateProvider)authProvider).UserFrm;
                if (item.evrak_tur == 27 || item.evrak_tur == 28)
                {
                    item.referans_id = user?.BankaId;
                }
                else if (item.evrak_tur == 29 || item.evrak_tur == 30)
                {
                    item.referans_id = user?.KasaId;
                }
                else if (item.evrak_tur == 65 || item.evrak_tur == 74)
                {
                    item.referans_id = user?.BankaId;
                }

            }
        }
        /// <summary>
        /// Loads installment rates for the bank account in referans_id on a background thread, and
        /// presets cekim_taksit to the installment count of the first rate returned.
        /// </summary>
        protected void BankaTaksitOraniGetir()
        {
            Task.Run(() =>
            {
                if (item != null)
                {
                    var response = Api.Send<List<BankaTakorModel>>(EndPoints.GetBankaTakor, ("a_id", item.referans_id.ToString()));
                    if (response.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                        {
                            // A null content is treated as an empty list, so cekim_taksit keeps
                            // its previous value.
                            bankaTaksitOrani = response.Response.ICERIK ?? new();
                            if (bankaTaksitOrani.Count > 0)
                            {
                                item.cekim_taksit = bankaTaksitOrani.First().a_taksay;
                            }
                            InvokeAsync(StateHasChanged);
                            return;
                        }
                    }
                    Toast?.ShowError(response.Response?.MESAJ ?? Localizer["bankataksitoranieklenirkenbirhataolustu"]);
                }
            });
        }

        /// <summary>
        /// Takes the selected currency's rate, or 1 when no model is given, and derives the foreign
        /// amount from the local amount. Example: tutar 100 with rate 25 gives doviz_tutar 4.
        /// </summary>
        protected void DovizSelectboxSelected(SelectBoxSelectingEventArgs<DovizResultModel> e)
        {
            if (item != null)
            {
                item.doviz_kur = e.Model?.mbsatis ?? 1;
                item.doviz_tutar = (item.tutar ?? 0) / item.doviz_kur;
            }
        }

        /// <summary>
        /// A rate of zero or less is reset to 1. After that, the local amount is recomputed as rate
        /// times foreign amount. Example: rate 0 with doviz_tutar 50 becomes rate 1 and tutar 50.
        /// </summary>
        protected void DovizKurChanged()
        {
            if (item != null)
            {
                if (item.doviz_kur <= 0)
                {
                    item.doviz_kur = 1;
                }
                item.tutar = item.doviz_kur * item.doviz_tutar;
                StateHasChanged();
            }
        }
        /// <summary>
        /// A foreign amount of zero or less is reset to 1. The local amount is then recomputed from
        /// the current rate.
        /// </summary>
        protected void DovizTutarChanged()
        {
            if (item != null)
            {
                if (item.doviz_tutar <= 0)
                {
                    item.doviz_tutar = 1;
                }
                item.tutar = item.doviz_tutar * item.doviz_kur;
                StateHasChanged();
            }
        }
        /// <summary>
        /// A null amount, or one of zero or less, becomes 1. The foreign amount is then derived
        /// from it. Example: tutar 0 with rate 20 becomes tutar 1 and doviz_tutar 0.05.
        /// </summary>
        protected void TutarChanged()
        {
            if (item != null)
            {
                item.tutar ??= 1;
                if (item.tutar <= 0)
                {
                    item.tutar = 1;
                }
                // The ?? 0 covers a null result of the division, which happens when doviz_kur is
                // null.
                item.doviz_tutar = (item.tutar / item.doviz_kur) ?? 0;
                StateHasChanged();
            }
        }        
        /// <summary>
        /// Builds the description from the header texts, separated by two spaces, and adds a phrase
        /// for codes 27, 29 and 65 only. Null header texts are joined as empty strings. Example:
        /// bno "15" with the other texts empty and code 30 gives "Bel.No:15" followed by six
        /// spaces.
        /// </summary>
        protected void AciklamaOlustur()
        {
            if(item!=null)
            {
                var aciklama = "Bel.No:" + bno;
                aciklama += "  " + maxid_adi;
                aciklama += "  " + cari_adi;
                aciklama += "  " + referans_adi;
                if (item.evrak_tur != null)
                {
                    switch (item.evrak_tur)
                    {
                        case 27:
                            aciklama += "  " + Localizer["alinanhavaletahsilat"];
                            break;
                        case 29:
                            aciklama += "  " + Localizer["kasatahsilati"];
                            break;
                        case 65:
                            aciklama += "  " + Localizer["kredikartiiletahsilat"];
                            break;
                        default:
                            break;
                    }
                }
                // This overwrites any description the user has already typed.
                item.aciklama = aciklama;
            }

        }
    }
}
