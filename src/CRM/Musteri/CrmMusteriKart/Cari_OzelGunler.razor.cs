/*
 * Shows and edits a customer's special days without writing them to the server. On init it builds
 * a fixed three-column grid. It fetches the customer's rows only when the parent passed no list
 * and the customer has an id, and it always ends init with a non-null list that it reports upward.
 * Grid saves then add to or change that same list and report it again, so the list object is
 * shared with the parent card.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    /// <summary>
    /// CRM müşteri kartının özel günler sekmesi: satırlar kartla birlikte kaydedilir (DataSourceChanged ile karta geri verilir).
    /// </summary>
    public partial class Cari_OzelGunler : ComponentBase
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private ApiService Api { get; set; }

        [Parameter] public CariModel Cari { get; set; }
        [Parameter] public CrmMusteriKart Page { get; set; }
        [Parameter] public List<CariOzelgunModel> DataSource { get; set; }
        [Parameter] public EventCallback<List<CariOzelgunModel>> DataSourceChanged { get; set; }

        /// <summary>
        /// Starts true, which makes the grid config built in OnInitializedAsync use InlineEditForm
        /// rather than Form.
        /// </summary>
        private bool BelgeKilit { get; set; } = true;
        protected YGrid<CariOzelgunModel> grid;
        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        private GridConfig GridConfig { get; set; }

        protected override async Task OnInitializedAsync()
        {

            // Built once at init, so EditMode reflects BelgeKilit only as it was at that moment.
            GridConfig = new GridConfig
            {
                Id = "grid-cari-ozelgunler",
                Height = "20vh",
                EnablePaging = false,
                EnableSorting = false,
                EnableVirtualScrolling = true,
                ShowCommandColumn = true,
                ShowSelectionColumn = true,
                InsertKey = true,
                SelectionMode = GridSelectionMode.Cell,
                EditMode = BelgeKilit ? GridEditMode.InlineEditForm : GridEditMode.Form,
            };

            var builder = new GridColumnsBuilder();
            int index = 0;
            // The row number is hidden and not editable; new rows get it from
            // OnGridCustomizeEditModel.
            builder.AddIntColumn(Localizer["sira"], nameof(CariOzelgunModel.sira), index++).Hidden().DisplayOnly();
            builder.AddTextColumn(Localizer["aciklama"], nameof(CariOzelgunModel.aciklama), index++).MinWidth(120).Width("auto");
            builder.AddDateColumn(Localizer["tarih"], nameof(CariOzelgunModel.tarih), index++).MinWidth(80).Width("auto");
            GridColumns = builder.Build();

            // A list handed in by the parent is kept as is, so rows already edited on the card are
            // not replaced by the server copy.
            if (DataSource == null && Cari?.id != null)
            {
                var result = Api.Send<List<CariOzelgunModel>>(EndPoints.CariOzelGunGet, ("id", Cari.id.ToString()));
                // Success needs both HTTP 200 and a DURUM equal to the Success message; on any
                // failure DataSource stays null and the block below gives an empty list.
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    DataSource = result.Response.ICERIK ?? new List<CariOzelgunModel>();
                    await DataSourceChanged.InvokeAsync(DataSource);
                }
            }
            // Guarantees a non-null list, because the grid handlers below call Count, Max and Add
            // on it.
            if (DataSource == null)
            {
                DataSource = new List<CariOzelgunModel>();
                await DataSourceChanged.InvokeAsync(DataSource);
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The card's loader is closed only once, after this tab has first rendered.
            if (firstRender)
                Page?.CloseLoader();
            await base.OnAfterRenderAsync(firstRender);
        }

        private void OnGridCustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {
            if (e.IsNew && e.EditModel is CariOzelgunModel yeni)
            {
                // Uses the highest sira, not the count, so numbers stay unique even with gaps,
                // e.g. existing 1, 2, 5 give 6; an empty list gives 1.
                yeni.sira = DataSource.Count == 0 ? 1 : DataSource.Max(l => l.sira) + 1;
                yeni.tarih = DateTime.Today;
            }
        }

        private async Task OnGridEditModelSaving(GridEditModelSavingEventArgs e)
        {
            var model = (CariOzelgunModel)e.EditModel;
            // A blank or whitespace-only description cancels the save, so nothing is added or
            // changed.
            if (string.IsNullOrWhiteSpace(model.aciklama))
            {
                e.Cancel = true;
                return;
            }
            // New rows are appended to the shared list; edits copy only aciklama and tarih onto
            // the existing row, so its sira is kept.
            if (e.IsNew)
                DataSource.Add(model);
            else if (e.DataItem is CariOzelgunModel eski)
            {
                eski.aciklama = model.aciklama;
                eski.tarih = model.tarih;
            }
            // Reports the list after every accepted save so the card holds the current rows.
            await DataSourceChanged.InvokeAsync(DataSource);
        }
    }
}
