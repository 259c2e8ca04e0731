/*
 * Loads one revision of an order when its tab page is created and renders the detail grid's cells.
 * The page's id, type and revision number are read from the tab parameters, and the revision
 * header is fetched first. Detail lines are requested only if that header call succeeds.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using DevExpress.XtraReports;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Web;
using BYMModels.Utilities;
using Client.Components.Resources;
using BYMModels.Models.Api;
using BYMModels.Enums;
using BYMModels.Models.Parameters;
using Client.Models.Results;
using System.Net;
using BYMModels.Models.Settings;
using BYMModels.Models.Results;
using BYMModels.Models.Bases;
using BYMModels.Models.Api.Base;

namespace Client.Pages.SatisDagitim.Siparis
{
    public partial class SiparisRevizyonDetay : ComponentBase, ITabLayoutPage, IDisposable
    {
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // A missing or non-numeric parameter leaves the value at 0, because TryParse fails and
            // writes its default.
            int.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out var _id);
            int.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out var _tur);
            int.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "revizyon_no").Value?.ToString(), out var _revizyon_no);
            tur = _tur;
            id = _id;
            // A revision number of 0, including an absent one, is treated as revision 1.
            revizyon_no = _revizyon_no == 0 ? 1 : _revizyon_no;
            var responseData = Api.Send<SiparisRevBilgiModel>(EndPoints.GetSiparisRevizyonBilgi, new List<SiparisRevBilgiRequestModel>() { new SiparisRevBilgiRequestModel() { rev_no = revizyon_no, siparis_id = id, siparis_tur = tur } });
            // Success needs both an HTTP 200 status and a DURUM field equal to the success
            // message. Anything else goes to the error toast.
            if (responseData.Status == HttpStatusCode.OK && responseData.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
            {
                // If the API returns no order, an empty master model is used so that Siparis is
                // never null here.
                this.Siparis = responseData.Response?.ICERIK.siparisList.FirstOrDefault() ?? new SiparisRevBilgiMasterModel();
                var detResponse = Api.Send<List<AlinanSiparisDetayResultModel>>(EndPoints.GetSiparisRevizyonDetay, new { Id = id, Tur = tur, RevizyonNo = revizyon_no });
                SiparisDetDataSource = detResponse.Response?.ICERIK ?? [];
                // Each line's KalemHesapla call is queued through InvokeAsync without being
                // awaited. The StateHasChanged below can therefore run before those calls finish.
                SiparisDetDataSource.ForEach(item => InvokeAsync(() => KalemHesapla(item)));
                StateHasChanged();
            }
            else
            {
                // The server's own message is shown when there is one; otherwise a localized
                // fallback is shown.
                Toast?.ShowError(responseData.Response?.MESAJ ?? Localizer["revizyonlargetirilirkenbirhataolustu"]);
            }
        }

        private RenderFragment SiparisDetCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            // Columns the grid aligns right get justify-content-end, which pushes the text in the
            // inner flex span to the right edge.
            var alignment = SiparisGrid?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";
            // Sequence numbers 0–5 are fixed literals so that Blazor's diffing can match elements
            // between renders.
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
            builder.AddAttribute(2, "tabindex", "-1");
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100 " + alignment);
            builder.AddContent(5, context.DisplayText);
            builder.CloseElement();
            builder.CloseElement();
        };

    }
}
