/*
 * Loads the orders linked to an invoice and lists them in a grid inside a popup, then opens a
 * chosen order in a new tab. Init fetches the list by invoice id and type, stores it as DataSource
 * and shows the popup only when the reply is OK and has content; otherwise nothing changes.
 * Double-clicking a row reads it back through Grid.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Siparis;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using System.Net;
using static Client.Components.General.Popup;

namespace Client.Pages.SatisDagitim.Components
{
    public partial class FaturaSiparisBag
    {
        protected Popup? Popup { get; set; }  // Popup bileşeni için referans
        protected List<FaturaSiparisBaglaList> DataSource { get; set; } = [];
        protected GridView? Grid { get; set; }

        public void Init(int id, int tur)
        {
            // Send returns the result directly, so Init waits for the list before going on.
            var data = Api.Send<List<FaturaSiparisBaglaList>>(EndPoints.FaturaBagliSiparisList, new (string, string)[] { ("fatid", id.ToString()), ("fattur", tur.ToString()) });
            if (data.Status == HttpStatusCode.OK)
            {
                if (data.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Ok) && data.Response.ICERIK is not null)
                {
                    this.DataSource = data.Response.ICERIK;
                    // Queues a re-render so the grid shows the new rows; it is not awaited.
                    InvokeAsync(StateHasChanged);
                    Popup?.Show();
                }
            }
        }

        protected async Task Grid_RowDoubleClick(GridRowClickEventArgs e)
        {
            var visibleIndex = e.VisibleIndex; // VisibleIndex ile eriş
            var seciliItem = Grid?.GetDataItem(visibleIndex) as FaturaSiparisBaglaList;
            // The popup closes even when no usable row was hit.
            Popup?.Close();
            // Rows with a zero id or type open nothing.
            if (seciliItem is not null && seciliItem.id != 0 && seciliItem.tur != 0)
            {
                var layout = TabPageManager.GetTabLayout();
                // Without a tab layout, no page opens.
                if (layout is not null)
                    await layout.OpenPage<AlinanSiparislerYeni>(("id", seciliItem.id), ("tur", seciliItem.tur));
            }
        }

    }
}
