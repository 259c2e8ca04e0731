/*
 * Blazor component that lists a customer's Cari movements between two dates. HareketGetir sends
 * the Cari id and the date range to the CariGetSatilanAlinanList endpoint and puts the returned
 * rows in DataSource, which the page shows. After the first render it closes the parent
 * CrmMusteriKart page's loader.
 */
using Client.Components.General;
using Client.Components.Resources;
using Client.Models.Results;
using Client.Pages.CRM.Musteri.CrmMusteriKart;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class CrmMusteriKart_Satilan_Alinan : ComponentBase
    {
        [Inject] IStringLocalizer<Resource> Localizer {  get; set; }
        [Inject] Client.Services.ApiService Api { get; set; }
        /// <summary>
        /// Toast has no [Inject] or [Parameter] attribute, and RaporGoster calls it with ?., so
        /// nothing is shown while it is null.
        /// </summary>
        ToastProvider Toast {  get; set; }

        [Parameter] public QUAVINEXModels.Models.Api.CariModel Cari { get; set; }
        [Parameter] public CrmMusteriKart Page { get; set; }

        /// <summary>
        /// The default start is the first day of the current month.
        /// </summary>
        DateTime DateHareket1 { get; set; } = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        DateTime DateHareket2 { get; set; } = DateTime.Now.GetDate();

        List<QUAVINEXModels.Models.Api.CariSatilanAlinanListModel> DataSource { get; set; } = [];

        protected void HareketGetir()
        {
            // No request is made when Cari is null or its id is 0.
            if (Cari is not null && Cari?.id != 0)
            {
                RequestResultModel<List<QUAVINEXModels.Models.Api.CariSatilanAlinanListModel>> req;
                // The start bound is sent as midnight and the end bound as the last second of its day,
                // so any time part of the chosen dates is dropped.
                req = Api.Send<List<QUAVINEXModels.Models.Api.CariSatilanAlinanListModel>>(Utilities.EndPoints.CariGetSatilanAlinanList,
                        ("cariId", Cari?.id.ToString()),
                        ("baslangicTarih", DateHareket1.ToString("yyyy-MM-dd 00:00:00")),
                        ("bitisTarih", DateHareket2.ToString("yyyy-MM-dd 23:59:59"))
                    );
                // DataSource changes only when the status is OK and DURUM equals the
                // NUMARATOR.BILGI message. Otherwise the earlier rows stay.
                if (req.Status == System.Net.HttpStatusCode.OK)
                {
                    if (req.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BILGI))
                    {
                        // A null ICERIK clears the list instead of storing null.
                        DataSource = req.Response.ICERIK ?? [];
                        StateHasChanged();
                    }
                }
            }
        }

        GridView grid;

        protected void RaporGoster()
        {
            Toast?.ShowInfo("Çok Yakında...");
        }

        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            // The loader is closed only once, on the first render. Page must be set, or this line
            // throws.
            if (firstRender) Page.CloseLoader();
            return base.OnAfterRenderAsync(firstRender);
        }
    }
}
