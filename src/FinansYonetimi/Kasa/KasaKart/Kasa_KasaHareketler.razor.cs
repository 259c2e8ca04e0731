/*
 * Shows the cash movements of one Kasa in a read-only grid and opens the source document or
 * operation when a row is double-clicked. OnInitialized builds the column list once.
 * GetKasaHareket sends the bound Kasa's id and the filter values to the API on a background task,
 * then switches back to the renderer to replace the data source, recompute the debit, credit and
 * balance totals, and toggle the loading panel. HareketRowDoubleClick picks a target from the
 * row's yer_tur: either one of the two embedded operation components, or a document page opened in
 * the tab layout with the row's yer_id.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Finans;
using QUAVINEXModels.Utilities;

using Client.Components;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Banka;
using Client.Pages.SatinAlma.Fatura;
using Client.Pages.SatinAlma.Siparis;
using Client.Pages.SatisDagitim.Fatura;
using Client.Pages.SatisDagitim.Siparis;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Collections.Generic;
using Client.Components.InputGroups;

namespace Client.Pages.FinansYonetimi.Kasa.KasaKart
{
    public partial class Kasa_KasaHareketler
    {
        #region Import

        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; } // Shortcutlar
        [Inject] ApiService Api { get; set; }

        [Inject] LoadingManager LoadingManager { get; set; }

        [Inject] IKTTheme KTTheme { get; set; } // Themeler
        #endregion
        #region Parameters
        /// <summary>
        /// GetKasaHareket only queries the API when this is non-null and its id is not zero;
        /// otherwise the grid and totals keep their previous values.
        /// </summary>
        [Parameter] public KasaModel Kasa { get; set; }
        [Parameter] public ITabLayoutPage page { get; set; } = default;
        [Parameter] public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = default; // Sayfa Aç Seçili/Çoklu Tetikleme
        #endregion

        #region Components
        protected BankaHesapIslemi BankaHesapIslemi { get; set; }
        protected KasaIslemi KasaIslemi { get; set; }
        /// <summary>
        /// GetKasaHareket reports failures through this with null-conditional calls, so while it is
        /// unset those error messages are not shown.
        /// </summary>
        protected ToastProvider Toast { get; set; }
        #endregion

        #region Razor

        protected YGrid<KasaHareketResultModel> grid { get; set; }
        #endregion
        #region DataSource

        /// <summary>
        /// Replaced as a whole on every successful load, and set to an empty list when the response
        /// has no ICERIK, so it is not null after a load.
        /// </summary>
        protected List<KasaHareketResultModel> KasaHareketDataSource = new();
        #endregion
        #region  Filter Değerleri
        /// <summary>
        /// Sent to the API as its bool string in the devir parameter.
        /// </summary>
        protected virtual bool KasaHareketFilter_DevirCheckbox { get; set; } = false;
        /// <summary>
        /// Both dates default to the current moment, but only the yyyy-MM-dd part is sent, so the
        /// default range covers today only.
        /// </summary>
        protected virtual DateTime KasaHareketFilter_BaslangicTarihi { get; set; } = DateTime.Now;
        protected virtual DateTime KasaHareketFilter_BitisTarihi { get; set; } = DateTime.Now;
        /// <summary>
        /// Sent as its integer string; the default is -1.
        /// </summary>
        protected virtual int KasaHareketFilter_IslemTur { get; set; } = -1;
        #endregion
        #region 
        /// <summary>
        /// The totals are recomputed only on a successful load, and a failed load leaves the
        /// previous values in place.
        /// </summary>
        protected double KasaHareketBorc { get; set; } = 0;
        protected double KasaHareketAlacak { get; set; } = 0;
        /// <summary>
        /// Holds the absolute value of debit minus credit, and KasaHareketBakiyeTur records which
        /// side it is on.
        /// </summary>
        protected double KasaHareketBakiye { get; set; } = 0;
        protected string KasaHareketBakiyeTur { get; set; } = "";
        #endregion
        #region Grid Configs
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        /// <summary>
        /// Expression-bodied, so each access creates a new GridConfig instance.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = "grid-kasa-hareket",
            Height = "50vh",
            EnablePaging = false,
            EnableVirtualScrolling = true,
            ShowSelectionColumn = false,
            ShowCommandColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.MultipleRow,
        };
        /// <summary>
        /// Each read-only column takes its index from the counter i in the order it is added, so
        /// moving a line changes the index of that column and of every column after it.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int i = 0;

            // Sütunları ekle
            builder.AddOpenDocumentCommandColumn(0);
            builder.AddReadOnlyColumn(Localizer["islemyeri"], "islem_yeri", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["islemturu"], "islem_turu", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["tarih"], "tarih", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["belgeno"], "belge_no", i++).Width("auto").MinWidth(100);
            // The amount and balance columns use the N2 format, while the debit and credit columns
            // are only right-aligned.
            builder.AddReadOnlyColumn(Localizer["tutar"], "tutar", i++).Width("auto").MinWidth(100).AlignRight().Format("N2");
            builder.AddReadOnlyColumn(Localizer["aciklama"], "aciklama", i++).Width("auto").MinWidth(200);
            builder.AddReadOnlyColumn(Localizer["dovizborc"], "borc", i++).Width("auto").MinWidth(100).AlignRight();
            builder.AddReadOnlyColumn(Localizer["dovizalacak"], "alacak", i++).Width("auto").MinWidth(100).AlignRight();
            builder.AddReadOnlyColumn(Localizer["dovizbakiye"], "bakiye", i++).Width("auto").MinWidth(100).AlignRight().Format("N2");
            builder.AddReadOnlyColumn(Localizer["tur"], "tur", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["kasakodu"], "kasa_kodu", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["kasaadi"], "kasa_adi", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["yertur"], "yer_tur", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["yerid"], "yer_id", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["refid"], "ref_id", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["evrakid"], "tur_adi", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["ekleyenkullanici"], "kayit_kullanici", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["eklemetarihi"], "kayit_tarihi", i++).Width("auto").MinWidth(100);
            // Time-of-day columns are formatted as HH:mm:ss. The date columns beside them have no
            // explicit format.
            builder.AddReadOnlyColumn(Localizer["eklemesaati"], "kayit_saati", i++).Width("auto").MinWidth(100).Format("HH:mm:ss");
            builder.AddReadOnlyColumn(Localizer["degistirenkullanici"], "degistiren_kullanici", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["degistirmetarihi"], "degistirilme_tarihi", i++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["degistirmesaati"], "degistirilme_saati", i++).Width("auto").MinWidth(100).Format("HH:mm:ss");

            // Replaces the whole column list rather than appending to it.
            GridColumns = builder.Build();
        }
        #endregion
        #region StateHasChanged UI

        protected bool LoadingPanelVisible { get; set; }

        #endregion

        protected override void OnInitialized()
        {
            // Runs before the base call, so the columns exist before the first render.
            InitializeColumnConfigs();
            base.OnInitialized();
        }

        protected virtual async Task GetKasaHareket()
        {
            // Without a saved Kasa id there is nothing to query, so the method returns without
            // touching the loading panel.
            if (Kasa != null && Kasa.id != 0)
            {
                // The panel is shown and rendered before the request starts, so it is visible
                // while the request runs.
                LoadingPanelVisible = true;
                StateHasChanged();
                // Api.Send is called synchronously inside Task.Run. The InvokeAsync call inside is
                // not awaited, so the returned task can complete before the data source and totals
                // are assigned.
                await Task.Run(() =>
                {
                    // Every filter is sent as a string pair, and the dates use yyyy-MM-dd so the
                    // time part is dropped.
                    var result = Api.Send<List<KasaHareketResultModel>>(EndPoints.GetKasaHareket, new[] { ("id", Kasa.id.ToString()), ("devir", KasaHareketFilter_DevirCheckbox.ToString()), ("baslangicTarihi", KasaHareketFilter_BaslangicTarihi.ToString("yyyy-MM-dd")), ("bitisTarihi", KasaHareketFilter_BitisTarihi.ToString("yyyy-MM-dd")), ("IslemTur", KasaHareketFilter_IslemTur.ToString()) });
                    // Field updates and StateHasChanged run through InvokeAsync, the component's
                    // render dispatcher, not on the background task.
                    InvokeAsync(() =>
                    {

                        // A load succeeds only if the HTTP status is OK and DURUM equals the
                        // message for NUMARATOR.Basariyla_Tamamlandi; every other case shows an
                        // error toast.
                        if (result.Status == System.Net.HttpStatusCode.OK)
                        {
                            if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basariyla_Tamamlandi))
                            {
                                KasaHareketDataSource = result.Response.ICERIK ?? new();
                                // Example: borc values 100 and 50 with one alacak of 200 give Borc
                                // 150 and Alacak 200, so Bakiye is -50. The negative branch then
                                // stores 50 with type "A".
                                KasaHareketBorc = KasaHareketDataSource.Sum(l => l.borc);
                                KasaHareketAlacak = KasaHareketDataSource.Sum(l => l.alacak);
                                KasaHareketBakiye = KasaHareketBorc - KasaHareketAlacak;
                                // Zero leaves the type empty, a positive result is marked "B", and
                                // a negative result is flipped to positive and marked "A".
                                if (KasaHareketBakiye == 0)
                                {
                                    KasaHareketBakiyeTur = "";
                                }
                                else if (KasaHareketBakiye > 0)
                                {
                                    KasaHareketBakiyeTur = "B";
                                }
                                else if (KasaHareketBakiye < 0)
                                {
                                    KasaHareketBakiye *= -1;
                                    KasaHareketBakiyeTur = "A";
                                }
                            }
                            else
                            {
                                // When the response has no MESAJ, a fixed fallback string is shown
                                // as is, without going through Localizer.
                                Toast?.ShowError(result.Response?.MESAJ ?? "birhatailikarsilastimlutfenlutedahasonradendeneyiniz");
                            }
                        }
                        else
                        {
                            Toast?.ShowError(result.Response?.MESAJ ?? "birhatailikarsilastimlutfenlutedahasonradendeneyiniz");
                        }

                        // This runs after both the success path and the error paths inside the
                        // dispatched callback.
                        LoadingPanelVisible = false;
                        StateHasChanged();
                    });
                });
            }
        }

        /// <summary>
        /// A null row is ignored. The row's yer_tur selects the target and its yer_id identifies
        /// the record to open.
        /// </summary>
        protected virtual async Task HareketRowDoubleClick(KasaHareketResultModel item)
        {
            if (item == null)
            {
                return;
            }
            int yerTur = item.yer_tur;
            int yerId = item.yer_id;
            // The case ranges do not overlap, so their order does not change which branch is
            // taken.
            switch (yerTur)
            {
                // These yer_tur values are handed to the embedded BankaHesapIslemi component
                // through Init, not opened as a tab.
                case var val when (val >= 25 && val <= 28) || (val >= 65 && val <= 66) || val == 73:
                    await BankaHesapIslemi?.Init(yerTur, yerId);
                    break;

                // These values go to the embedded KasaIslemi component in the same way.
                case var val when (val >= 29 && val <= 30) || (val >= 114 && val <= 115):
                    await KasaIslemi?.Init(yerTur, yerId);
                    break;

                case 33:
                    // Each page case opens a tab only when GetTabLayout returns a layout;
                    // otherwise the double-click does nothing.
                    var siparis = TabPageManager.GetTabLayout();
                    if (siparis != null)
                    {
                        // The page receives the row's yer_id as id and yer_tur as tur, passed by
                        // property name through nameof. The three cases below use the same
                        // pattern.
                        await siparis.OpenPage<AlinanSiparislerYeni>((nameof(AlinanSiparislerYeni.id), yerId), (nameof(AlinanSiparislerYeni.tur), yerTur));
                    }
                    break;

                case 34:
                    var satisSiparis = TabPageManager.GetTabLayout();
                    if (satisSiparis != null)
                    {
                        await satisSiparis.OpenPage<VerilenSiparislerYeni>((nameof(VerilenSiparislerYeni.id), yerId), (nameof(VerilenSiparislerYeni.tur), yerTur));
                    }
                    break;

                // Values 10 to 16 and 75 open a SatisFaturasiYeni page.
                case var val when (val >= 10 && val <= 16) || val == 75:
                    var satisFatura = TabPageManager.GetTabLayout();
                    if (satisFatura != null)
                    {
                        await satisFatura.OpenPage<SatisFaturasiYeni>((nameof(SatisFaturasiYeni.id), yerId), (nameof(SatisFaturasiYeni.tur), yerTur));
                    }
                    break;

                // Values 17 to 22, 54 and 87 open an AlisFaturasiKayit page.
                case var val when (val >= 17 && val <= 22) || val == 54 || val == 87:
                    var alisFatura = TabPageManager.GetTabLayout();
                    if (alisFatura != null)
                    {
                        await alisFatura.OpenPage<AlisFaturasiKayit>((nameof(AlisFaturasiKayit.id), yerId), (nameof(AlisFaturasiKayit.tur), yerTur));
                    }
                    break;

                // Any yer_tur not listed above, such as 23, leaves the double-click without
                // effect.
                default:
                    break;
            }
        }
    }

}
