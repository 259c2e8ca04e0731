/*
 * Holds the data side of the Kasa Ekstre report page: the request model that the filters edit, the
 * sort options, the report id and the print handler. OnCreatingPage seeds the model with the
 * current year's range, the first sort option and a cash-box id, and OnParametersSet later keeps
 * model.KasaId in line with the kasaId parameter. ClickedPrintButton sends the model to the report
 * endpoint; on a successful response with content it opens the result in a RaporAc tab and closes
 * this page.
 */
using BYMModels.Enums;
using BYMModels.Models.Rapor;
using BYMModels.Utilities;
using static Client.Comps.RaporSelectComponent;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Pages.Rapor;
using Client.Pages.SatisDagitim.Fatura.Raporlar;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Net;

namespace Client.Pages.FinansYonetimi.Kasa.Raporlar
{
    public partial class KasaEkstreRapor : ITabLayoutPage
    {
        #region Component References & Parameters
        /// <summary>
        /// Ana grid görünüm bileşenine referans
        /// </summary>
        private GridView grid { get; set; }

        /// <summary>
        /// Sütun ayarları popup bileşenine referans
        /// </summary>
        private Popup HeaderColumnSettingPopup { get; set; }
        /// <summary>
        /// Rapor bileşenine referans
        /// </summary>
        private RaporComponent? raporComponent { get; set; }
        /// <summary>
        /// Parametre olarak gönderilen kasa Id'si
        /// </summary>
        [Parameter]
        public int? kasaId { get; set; } = null;
        #endregion

        #region Model & Data Collections
        /// <summary>
        /// Request object shared with the filter inputs, which write into it directly, and sent
        /// as-is by ClickedPrintButton.
        /// </summary>
        private KasaEkstreRaporuRequest model { get; set; } = new KasaEkstreRaporuRequest();
        /// <summary>
        /// Sıralama filtrelerinin listelendiği koleksiyon
        /// </summary>
        private Dictionary<int?, string> Filtre_Siralama { get; set; } = new Dictionary<int?, string>();
        /// <summary>
        /// Rapor Id'si
        /// </summary>
        public int reportId { get; set; } = 69;

        /// <summary>
        /// Export türleri
        /// </summary>
        private Dictionary<int, string> exportTypes = new Dictionary<int, string>
        {
            { 1, "PDF" },
            { 2, "Excel" },
        };
        #endregion

        #region Page Creation
        /// <summary>
        /// Sayfa oluşturulduğunda çağrılır, sayfa parametrelerini ve KasaId'yi ayarlar
        /// </summary>
        
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // Defaults the range to the whole current calendar year, from the first day of January
            // through the last day of December.
            model.BasTarih = new DateTime(DateTime.Now.Year, 1, 1);
            model.BitTarih = new DateTime(DateTime.Now.Year, 12, 31);
            model.Siralama = 1;
            // A kasaId in PageParameters takes precedence, but it is applied only when the stored
            // object is an int; any other type leaves model.KasaId at its default and kasaId
            // unchanged. Without that key the kasaId parameter is used, and 1 is the final
            // fallback.
            if (PageParameters != null && PageParameters.ContainsKey("kasaId"))
            {
                object value = PageParameters["kasaId"];
                if (value is int kasaIdValue)
                {
                    model.KasaId = kasaIdValue;
                    kasaId = kasaIdValue;
                }
            }
            else if (kasaId.HasValue)
            {
                model.KasaId = kasaId.Value;
            }
            else
            {
                model.KasaId = 1;
            }
        }
        #endregion

        #region Lifecycle Methods
        /// <summary>
        /// On the first render the captured RaporComponent exists, so its output type is set to 1
        /// and a re-render is requested to show it; later renders skip this step.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                if (raporComponent != null)
                {
                    raporComponent.ciktitipi = 1;
                }
                StateHasChanged();
            }
            base.OnAfterRender(firstRender);
        }
        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            // Only a non-null parameter updates the model; a null kasaId leaves whatever
            // OnCreatingPage chose.
            if (kasaId.HasValue)
            {
                // Parameter'dan gelen değer farklıysa model'i güncelle
                if (model.KasaId != kasaId.Value)
                {
                    model.KasaId = kasaId.Value;
                }
            }
        }
        #endregion



        #region Event Handlers
        /// <summary>
        /// Yazdır butonuna tıklandığında çağrılır, sunucudan raporu alır ve görüntüleme sayfasına yönlendirir
        /// </summary>
        protected virtual async Task ClickedPrintButton()
        {
            await LoadingManager.Show();
            ReportSelectPopupResult? rapor = raporComponent.rapor;


            // Api.Send returns its result directly rather than as a Task, so the request completes
            // between the loading indicator's Show and Hide.
            Client.Models.Results.RequestResultModel<KasaEkstreRaporu?> result = Api.Send<KasaEkstreRaporu?>(EndPoints.KasaEkstreRaporuGet, model);
            await LoadingManager.Hide();

            // Continues only when the HTTP status is OK, DURUM equals the success message for
            // NUMARATOR.islemBasarili, and ICERIK is present; any other outcome falls through to
            // the end of the method without opening a page.
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == BYMModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.islemBasarili))
                {
                    if (result.Response.ICERIK != null)
                    {
                        var selectResult = rapor;
                        var reportType = typeof(KasaEkstreRaporu);
                        // Tab layout'ı bul
                        if (raporComponent.ciktitipi == 1)
                        {
                            // Reached only for output type 1; for any other output type the method
                            // returns after the checks without opening a page.
                            TabPageLayout layout = TabPageManager.GetTabLayout();
                            if (layout != null)
                            {
                                // The single report object is wrapped in a list as the RaporAc
                                // data source, and it travels with the selected report template,
                                // the result type and RaporComponent's open-in-browser flag.
                                var reportData = new List<KasaEkstreRaporu> { result.Response.ICERIK };
                                await layout.OpenPage<RaporAc>(
                                 ("DataSource", reportData),
                                 ("SelectResult", selectResult),
                                 ("Type", reportType),
                                 ("OpenInNewTab", raporComponent.tarayicidaac)
                             );
                                // This page closes once the viewer page has opened, so the filter
                                // values are not kept.
                                await layout.ClosePage(this, true);
                            }
                        }
                        return;
                    }
                }
            }

            // Hata durumunda bile loading'i kapat
            await LoadingManager.Hide();
        }
        #endregion
    }
}
