/*
 * Runs the keyboard and context-menu actions of the TalepGrid line grid on the TalepKayit page.
 * Each action that edits lines first commits any open grid edit with SaveChangesAsync and then
 * works on TalepDetDataSource directly. Value spreading and KDV conversions change line fields,
 * rerun KalemHesapla per line and finish with ToplamHesapla. The stock-card action maps the chosen
 * line to its sid and opens the Stok page in the tab layout.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Pages.SatinAlma.Talep
{
    public partial class TalepKayit : ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Moves editing on from the current row: to a row with a higher sira if one exists,
        /// otherwise it adds a new row through a simulated Insert key.
        /// </summary>
        private async Task CheckSiraNo()
        {
            // Grid updates stay suspended until the finally block, so EndUpdate still runs if
            // saving or inserting throws.
            TalepGrid?.BeginUpdate();
            try
            {
                // The sira is read before saving, while the edit model is still available; with no
                // edit model it is 0.
                var currentSira = ((TalepDetayModel)TalepGrid?.GetEditContext().Model)?.sira ?? 0;

                if (TalepGrid.IsEditingNewRow() || TalepGrid.IsEditing())
                    await TalepGrid.SaveChangesAsync();

                StateHasChanged();

                // Example: with lines at sira 1, 2 and 3, editing sira 2 differs from the max of
                // 3, so a higher row is edited; editing sira 3 matches the max and falls through
                // to the insert.
                if (currentSira != TalepDetDataSource.Max(l => l.sira))
                {
                    // The first match in source order is taken, which is not necessarily the row
                    // with the next sira.
                    var newRows = TalepDetDataSource.Where(item => item.sira > currentSira);
                    if (newRows.Any())
                    {
                        TalepGrid?.StartEditDataItemAsync(newRows.First());
                        return;
                    }
                    else await Grid_KeyUp(new KeyboardEventArgs() { Key = "Insert" }, TalepDetDataSource, TalepGrid, "sid", typeof(int?));
                    return;
                }
                await Grid_KeyUp(new KeyboardEventArgs() { Key = "Insert" }, TalepDetDataSource, TalepGrid, "sid", typeof(int?));
            }
            finally
            {
                TalepGrid?.EndUpdate();
            }
        }

        /// <summary>
        /// Spreads one field from the row at visibleIndex to every line, or adds or removes KDV on
        /// unit prices, depending on the deger key.
        /// </summary>
        async Task Grid_ContextMenu_DegeriYay(string deger, int visibleIndex)
        {
            if (TalepGrid.IsEditingNewRow() || TalepGrid.IsEditing())
                await TalepGrid.SaveChangesAsync();
            var model = TalepGrid?.GetDataItem(visibleIndex) as TalepDetayModel;
            if (model != null)
            {
                // Every line is recalculated, including the source row, and KalemHesapla runs even
                // when deger matches no case, as with kdvekle or kdvcikar.
                foreach (var item in TalepDetDataSource)
                {
                    switch (deger)
                    {
                        case "miktar": item.sbrmmik = model.sbrmmik; break;
                        case "brmfiy": item.sbrmfiy = model.sbrmfiy; break;
                        case "kdv": item.skdvo = model.skdvo; break;
                        case "isk":
                            item.sisko = model.sisko; item.sisko1 = model.sisko1; item.sisko2 = model.sisko2;
                            item.sisko3 = model.sisko3;
                            item.sisko4 = model.sisko4; item.sisko5 = model.sisko5;
                            break;
                        case "ack": item.sack = model.sack; break;
                        case "dbrmfiy": item.sdovtutharic = model.sdovtutharic; break;
                        case "dkur": item.sdovkur = model.sdovkur; break;
                    }
                    KalemHesapla(item);
                }
            }
            if (deger == "kdvekle" || deger == "kdvcikar")
            {
                if (deger == "kdvekle")
                {
                    // Only a multi-row selection narrows the scope; with one or no selected row,
                    // every line in the data source is converted.
                    if (TalepGrid?.SelectedDataItems.Count > 1)
                    {
                        TalepGrid?.SelectedDataItems.Cast<TalepDetayModel>().ToList().ForEach(item =>
                        {
                            var kdv = item.skdvo;
                            var miktar = item.sbrmfiy;
                            // Example: sbrmfiy 100 with skdvo 20 gives 100 / 100 * 20 = 20, so the
                            // new price is 120.
                            var tutar = (miktar / 100) * kdv;
                            var toplam = miktar + tutar;
                            item.sbrmfiy = toplam;
                            KalemHesapla(item);
                        });
                    }
                    else
                    {
                        foreach (var item in TalepDetDataSource)
                        {
                            var kdv = item.skdvo;
                            var miktar = item.sbrmfiy;
                            var tutar = (miktar / 100) * kdv;
                            var toplam = miktar + tutar;
                            item.sbrmfiy = toplam;
                            KalemHesapla(item);
                        }
                    }
                }
                else
                {
                    if (TalepGrid?.SelectedDataItems.Count > 1)
                    {
                        TalepGrid?.SelectedDataItems.Cast<TalepDetayModel>().ToList().ForEach(item =>
                        {
                            var kdv = item.skdvo;
                            var toplam = item.sbrmfiy;
                            // Example: sbrmfiy 120 with skdvo 20 gives a divisor of 1.2 and a new
                            // price of 100, the reverse of kdvekle.
                            var oran = 1 + (kdv / 100);
                            var tutar = toplam / oran;
                            item.sbrmfiy = tutar;
                            KalemHesapla(item);
                        });
                    }
                    else
                    {
                        foreach (var item in TalepDetDataSource)
                        {
                            var kdv = item.skdvo;
                            var toplam = item.sbrmfiy;
                            var oran = 1 + (kdv / 100);
                            var tutar = toplam / oran;
                            item.sbrmfiy = tutar;
                            KalemHesapla(item);
                        }
                    }
                }
            }
            // Document totals are recomputed once after all line changes.
            ToplamHesapla(null);
        }

        /// <summary>
        /// Opens the stock card of the selected line, or of the focused line when nothing is
        /// selected.
        /// </summary>
        private async Task Grid_ContextMenu_StokKartDuzenleClick()
        {
            var focusedRows = TalepGrid?.SelectedDataItems.Cast<TalepDetayModel>().Select(p1 => new { p1.a_id, p1.a_tur, p1.sira, p1.sirano }).ToList() ?? [];
            if (focusedRows.Count == 0)
            {
                var focusedItem = (TalepDetayModel)TalepGrid?.GetFocusedDataItem();
                // With no focused item, an empty TalepDetayModel gives key values that usually
                // match no line, so no page opens.
                focusedRows = new List<TalepDetayModel> { focusedItem ?? new TalepDetayModel() }
                    .Select(p1 => new { p1.a_id, p1.a_tur, p1.sira, p1.sirano }).ToList();
            }
            var selectedData = focusedRows.FirstOrDefault();
            if (selectedData == null)
                return;
            // The line is found again in the data source by sira, sirano and a_id so that its sid
            // can be read.
            var item =
               TalepDetDataSource.Where(item =>
                        item.sira == selectedData.sira
                        && item.sirano == selectedData.sirano
                        && item.a_id == selectedData.a_id)
                    .FirstOrDefault();

            if (item != null)
            {
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout != null)
                {
                    // The stock page receives the line's sid as its id parameter.
                    await tabLayout.OpenPage<Client.Pages.Stok.StokKart.Stok>(new (string, object)[]
                    {
                        ("id", item.sid)
                    });
                }
                return;
            }
        }
    }
}
