/*
 * Handles the toolbar and row context-menu actions of a work order list page, and renders cell
 * templates for a route grid. Every handler reads the grid's current selection. It then either
 * opens another tab page through the layout returned by TabPageManager, or passes an
 * OPERASYON_BUTTONS value to UretimEmriDurumChange. GridDelete checks the selected rows, asks for
 * confirmation, sends one delete request per row, reports how many succeeded and reloads the list.
 * Each cell template draws two nested spans, and only when the row is an
 * UretimEmriRotaListResultModel; for any other row it draws nothing.
 */
using QUAVINEXModels;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Helper;
using Client.Models.Results;
using Client.Pages.Uretim.Listeler;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriYonetim : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Returns silently when there is no tab layout. The id falls back to 0 when nothing is
        /// selected or the first selected item is not an UretimEmriListModel. IsEmriKopya is always
        /// opened with "tur" set to "1".
        /// </summary>
        private async Task RowButtonClick()
        {
            var pageLayout = TabPageManager.GetTabLayout();
            if (pageLayout is null)
                return;

            var id = (grid?.SelectedDataItems?.FirstOrDefault() as UretimEmriListModel)?.id ?? 0;

            await pageLayout.OpenPage<IsEmriKopya>(
                ("id", id),
                ("tur", "1")
            );
        }
        /// <summary>
        /// These five handlers take the row at the right-clicked visible index. The statu argument,
        /// however, comes from the grid's currently selected item, so it is null when no row is
        /// selected.
        /// </summary>
        private async Task EditClick(RowContextMenuItemTemplateContext context) => await UretimEmriDurumChange(OPERASYON_BUTTONS.KAPAT, grid?.GetDataItem(context.VisibleIndex), ((UretimEmriListModel)grid?.SelectedDataItem)?.statu);
        private async Task DeleteClick(RowContextMenuItemTemplateContext context) => await UretimEmriDurumChange(OPERASYON_BUTTONS.SIL, grid?.GetDataItem(context.VisibleIndex), ((UretimEmriListModel)grid?.SelectedDataItem)?.statu);
        private async Task ReOpenClick(RowContextMenuItemTemplateContext context) => await UretimEmriDurumChange(OPERASYON_BUTTONS.TEKRAR_AC, grid?.GetDataItem(context.VisibleIndex), ((UretimEmriListModel)grid?.SelectedDataItem)?.statu);
        private async Task PauseClick(RowContextMenuItemTemplateContext context) => await UretimEmriDurumChange(OPERASYON_BUTTONS.DURDUR, grid?.GetDataItem(context.VisibleIndex), ((UretimEmriListModel)grid?.SelectedDataItem)?.statu);
        private async Task StartClick(RowContextMenuItemTemplateContext context) => await UretimEmriDurumChange(OPERASYON_BUTTONS.BASLAT, grid?.GetDataItem(context.VisibleIndex), ((UretimEmriListModel)grid?.SelectedDataItem)?.statu);

        /// <summary>
        /// Uses the same id fallback as RowButtonClick, so with no selection IsEmriKayit receives
        /// id 0.
        /// </summary>
        private async Task Create()
        {
            var pageLayout = TabPageManager.GetTabLayout();
            if (pageLayout is null)
                return;

            var id = (grid?.SelectedDataItems?.FirstOrDefault() as UretimEmriListModel)?.id ?? 0;
            await pageLayout.OpenPage<IsEmriKayit>(
                ("id", id)
            );
        }

        /// <summary>
        /// Unlike Create and RowButtonClick, this stops unless an UretimEmriListModel is selected.
        /// The modal opens in Update mode with a bool result type, and the awaited result is not
        /// used here.
        /// </summary>
        private async Task ButtonHesapla()
        {
            var pageLayout = TabPageManager.GetTabLayout();
            if (pageLayout is null)
                return;

            var item = (grid?.SelectedDataItems?.FirstOrDefault() as UretimEmriListModel);
            if (item is null)
                return;

            await pageLayout.OpenButtonPage<UretimEmriHesaplaModal, bool>(
                    "Hesapla",
                    AppFormEventType.Update,

                    ("uretimemriid", item.id),
                    ("aciklama", item.aciklama),
                    ("makinegrubu", item.makinegrubu),
                    ("makinedurumu", item.makinedurumu),

                    ("siparistarihi", item.siparistarihi?.LocalDateTime),
                    ("istenentarih", item.istenentarih),
                    ("uretimtarihi", item.uretimtarihi),
                    ("uretimemritipid", item.uretimemritipid),
                    ("uretimemritipadi", item.uretimemritipadi),

                    ("islemadi", ""),
                    ("operasyon", ""),
                    ("stokkodu", item.stokkodu),
                    ("stokadi", item.stokadi),
                    ("olcubirimi", item.olcubirimi),
                    ("miktar", item.miktar),
                    ("gerceklesenmiktar", item.gerceklesenmiktar)
                );
        }

        /// <summary>
        /// Collects the ids of every selected row. The list is empty when the grid is null or
        /// nothing is selected, and IhtiyacListesi still opens with it.
        /// </summary>
        private async Task GridFormViewClick()
        {
            var pageLayout = TabPageManager.GetTabLayout();
            if (pageLayout is null)
                return;

            var list = grid?.GetSelectedDatas<UretimEmriListModel>()?.Select(l => l.id)?.ToList() ?? [];

            await pageLayout.OpenPage<IhtiyacListesi>(
                    ("id", list)
                );
        }

        /// <summary>
        /// Toolbar overload: the row comes from GetDataItem with no index rather than from a
        /// context-menu index.
        /// </summary>
        private Task UretimEmriDurumChange(OPERASYON_BUTTONS? buttonDurum) =>
            UretimEmriDurumChange(buttonDurum, grid?.GetDataItem(), ((UretimEmriListModel)grid?.SelectedDataItem)?.statu);

        private async Task GridDelete()
        {
            var list = grid?.GetSelectedDatas<UretimEmriListModel>();
            // The error is shown only for a null result. An empty selection passes on to the
            // confirmation question.
            if (list is null)
            {
                Toast?.ShowError("Satır seçiniz.");
                return;
            }


            // Validation runs over all rows before anything is deleted. A single row with durum 2
            // or 4 aborts the whole operation, so no row is removed.
            foreach (var l in list)
            {
                if (l.durum == 2)
                {
                    Toast?.ShowError(Localizer["secilenemirlerdedurumutamamlandiolanemirlervarsilmeislemiyapilamaz"]);
                    return;
                }

                if (l.durum == 4)
                {
                    Toast?.ShowError(Localizer["secilenemirlerdedurumubasladiolanemirlervarsilmeislemiyapilamaz"]);
                    return;
                }
            }

            // Deletion goes ahead only on a Yes answer; any other answer leaves the list
            // untouched.
            var answer = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");

            if (answer == DialogResult.Yes)
            {
                int sayac = 0;
                foreach (var l in list)
                {
                    // Requests are sent one at a time and without awaiting. A row counts as failed
                    // when the HTTP status is not OK or the returned content is null or false. The
                    // loop keeps going after a failure, so the remaining rows are still attempted.
                    var silindi = Api.Send<bool>(EndPoints.UretimEmriDelete, ("id", l.id.ToString()));
                    if (silindi.Status != System.Net.HttpStatusCode.OK || !(silindi.Response?.ICERIK ?? false))
                    {
                        sayac += 1;
                    }

                }

                // Example with 5 rows: if all 5 fail, the generic failure message appears; if 2
                // fail, the text reads "2 … 3 …"; if none fail, the success toast appears. With an
                // empty list, sayac and Count are both 0, so the failure branch is taken.
                if (sayac == list.Count)
                {
                    Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfendahasonratekrardeneyiniz"]);
                }
                else if (sayac != 0)
                    Toast?.ShowError($"{sayac} {Localizer["adedindeisleminizgerceklestirilemedi"]} {list.Count - sayac} {Localizer["adedindeislembasariylagerceklestirildi"]}.");
                else
                    Toast?.ShowSuccess(Localizer["isleminizbasariylagerceklestirildi"]);

                // Runs after every confirmed attempt, even a total failure, so the grid reflects
                // the rows that were actually removed.
                await RefreshList();
            }
        }
    }
    #region Template
    public partial class IsEmriYonetim : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Joins the machine names with ", ", so an empty collection gives blank text. The sequence
        /// numbers 0–4 are fixed so the renderer can match elements between renders.
        /// </summary>
        private RenderFragment GridMakinalar(object context) => builder =>
        {
            if (context is GridDataColumnCellDisplayTemplateContext template &&
                template.DataItem is UretimEmriRotaListResultModel model)
            {
                builder.OpenElement(0, "span");
                builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
                {
                    builder.OpenElement(2, "span");
                    builder.AddAttribute(3, "class", "align-items-center d-flex h-100 w-100");
                    {
                        builder.AddContent(4, string.Join(", ", model.makineler.Select(l => l.makine_adi)));
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
        };
        /// <summary>
        /// Same layout as GridMakinalar, but lists the operator names of the route row.
        /// </summary>
        private RenderFragment GridOperators(object context) => builder =>
        {
            if (context is GridDataColumnCellDisplayTemplateContext template &&
                template.DataItem is UretimEmriRotaListResultModel model)
            {
                builder.OpenElement(0, "span");
                builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
                {
                    builder.OpenElement(2, "span");
                    builder.AddAttribute(3, "class", "align-items-center d-flex h-100 w-100");
                    {
                        builder.AddContent(4, string.Join(", ", model.operatorler.Select(l => l.operator_adi)));
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
        };
        private RenderFragment GridButtonText(object context) => builder =>
        {
            if (context is GridDataColumnCellDisplayTemplateContext template &&
                template.DataItem is UretimEmriRotaListResultModel model)
            {
                builder.OpenElement(0, "span");
                builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
                {
                    builder.OpenElement(2, "span");
                    builder.AddAttribute(3, "class", "align-items-center d-flex h-100 w-100");
                    {
                        // A null durum is replaced by the combo box's DefaultValue before the
                        // cast, so the cell always shows some button text.
                        builder.AddContent(4, QuavinexIstasyonDurumComboBox<int>._GetButtonText((OPERASYON_BUTTONS)(model.durum ?? QuavinexIstasyonDurumComboBox<int>.DefaultValue)));
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
        };
        private RenderFragment GridOprsIslemliNedeni(object context) => builder =>
        {
            if (context is GridDataColumnCellDisplayTemplateContext template &&
                template.DataItem is UretimEmriRotaListResultModel model)
            {
                builder.OpenElement(0, "span");
                builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
                {
                    builder.OpenElement(2, "span");
                    builder.AddAttribute(3, "class", "align-items-center d-flex h-100 w-100");
                    {
                        // Same fallback as GridButtonText, using the islem value, the short-typed
                        // combo box and OPERASYON_ISLEMLERI.
                        builder.AddContent(4, QuavinexIstasyonIslemComboBox<short>._GetButtonText((OPERASYON_ISLEMLERI)(model.islem ?? QuavinexIstasyonIslemComboBox<short>.DefaultValue)));
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
        };
    }
    #endregion
}
