/*
 * Renders a grid cell's boolean value as a colored switch, green with one label when true and red
 * with another when false. The cell's row item and value build an element id, and a toggle is
 * forwarded to valueChanged together with the cell context.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Web;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Services;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class Cari_HareketBilgileri
    {
        private RenderFragment CheckBoxTemplate(GridDataColumnCellDisplayTemplateContext context)
        {
            return builder =>
            {
                // The cell value must be a boxed bool, because the direct cast leaves no fallback.
                bool isActive = (bool)context.Value;

                ColorHelper.Colorize colorDurum = isActive
                            ? new ColorHelper.Colorize()
                            {
                                TextColor = ColorHelper.Colors.White,
                                BgColor = ColorHelper.Colors.Green,
                                ButtonText = "Açık"
                            }
                            : new ColorHelper.Colorize()
                            {
                                TextColor = ColorHelper.Colors.White,
                                BgColor = ColorHelper.Colors.Red,
                                ButtonText = "Kapalı"
                            };

                // The id joins the value and the row's yetkiId, so true with yetkiId 5 gives
                // "True_5"; if the row item or that property is absent, the null-conditional chain
                // yields "" and the id becomes "True_".
                string radioId = $"{context.Value}_{context.DataItem?.GetType().GetProperty("yetkiId")?.GetValue(context.DataItem, null).ToString() ?? ""}";

                BuildRadioSwitch(
                    true,
                    builder,
                    isActive,
                    radioId,
                    "Aktif",
                    false,
                    async _ =>
                    {
                    },
                    EventCallback.Factory.Create<bool>(this, _ =>
                    {
                        // The task returned by valueChanged is discarded, so the callback finishes
                        // without waiting for it.
                        _ = valueChanged(_, context);
                    }),
                    false,
                    colorDurum.BgColor,
                    colorDurum.TextColor);
            };
        }
    }
}
