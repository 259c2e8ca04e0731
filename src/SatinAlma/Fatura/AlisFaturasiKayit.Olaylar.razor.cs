/*
 * Handles the events of a document entry page built around a detail grid (FaturaGrid) bound to
 * FaturaDetDataSource and a header record AFat. The handlers re-price every line when a price list
 * is chosen, move editing to the next row after a cell edit, open a stock card on double-click,
 * and either save and approve the document or withdraw its approval. Every handler that reads the
 * lines first commits any row still being edited, so the list holds the user's latest values.
 * After a successful approval step, Save rebuilds the page through OnCreatingPage with the same
 * GUID and PageParameters, then refreshes the active tab.
 */
using BYMModels.Enums;
using BYMModels.Models.Api.FilterModels;
using BYMModels.Utilities;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Data;
using DevExpress.Office.Crypto;
using Microsoft.AspNetCore.Components;
using BYMModels.Models.Api;
using Client.Models;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using DevExpress.Printing.Core.Export;
using Microsoft.AspNetCore.Components.Web;
using DevExpress.Xpo.Helpers;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using DevExpress.XtraRichEdit.Model;
using BYMModels.Models.Api.Komisyon;

namespace Client.Pages.SatinAlma.Fatura
{
    public partial class AlisFaturasiKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Holds the last price-list choice; it is never null, because a selection with no model
        /// stores a fresh empty instance.
        /// </summary>
        FListemModel AFatFiyatListesi = new();

        async Task CariEkBilgiSelecting(SelectBoxSelectingEventArgs<FListemModel> flistem)
        {
            AFatFiyatListesi = flistem.Model ?? new();

            // Only asks the question when lines exist, so a choice made on an empty document is
            // stored without prompting.
            if (FaturaDetDataSource.Count > 0)
            {
                var result = await MessageBox?.ShowQuestion("Satırlara seçilen fiyat bilgisi uygulansın mı?", "Soru");

                if (result == DialogResult.Yes)
                {
                    if (FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing())
                        await FaturaGrid?.SaveChangesAsync();

                    foreach (var item in FaturaDetDataSource)
                    {
                        // Each line costs one server call. Price-list, branch, type and date come
                        // from the AFat header and customer values from AFatCari, with "AL" fixed.
                        // The date is sent as dd.MM.yyyy, or as null when a_tarih is null.
                        var result2 = Api.Send<FaturaKalemFiyatGetirModel>(EndPoints.GetBelgeKalemFiyat,
                            ("sid", item.sid.ToString()),
                            ("skod", item.skod.ToString()),
                            ("alSat", "AL"),
                            ("tur", AFat.a_tur.ToString()),
                            ("flistId", AFat.a_fl_id.ToString()),
                            ("cariId", AFatCari.id.ToString()),
                            ("cariKod", AFatCari.kod),
                            ("subeId", AFat.a_sube_id.ToString()),
                            ("islTarih", AFat.a_tarih?.ToString("dd.MM.yyyy")));

                        // A failed call on any line stops the whole loop. Lines before it keep
                        // their new prices, and the StateHasChanged below is skipped.
                        if (result2.Response == null || result2.Response.ICERIK == null)
                        {
                            Toast?.ShowError(Localizer?["stokkalemfiyatbilgisigetirilirkenbirhataolustu"]);
                            return;
                        }

                        // Copies the price and six discounts in order: RET_Isk1 goes into sisko,
                        // up to RET_Isk6 into sisko5.
                        item.sbrmfiy = result2.Response.ICERIK.RET_Fiyat;
                        item.sisko = result2.Response.ICERIK.RET_Isk1;
                        item.sisko1 = result2.Response.ICERIK.RET_Isk2;
                        item.sisko2 = result2.Response.ICERIK.RET_Isk3;
                        item.sisko3 = result2.Response.ICERIK.RET_Isk4;
                        item.sisko4 = result2.Response.ICERIK.RET_Isk5;
                        item.sisko5 = result2.Response.ICERIK.RET_Isk6;

                        // Runs after all seven fields are set, so the line is recalculated from
                        // the new price and discounts.
                        KalemHesapla(item);
                    };

                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// After a cell edit, commits the row and moves editing to the next row by sira, or starts
        /// a new row when the edited row is the last.
        /// </summary>
        async Task GridCellEdit(GridCellEditEventArgs<AlisFaturasiDetayModel> e)
        {
            // Batches grid updates. The finally block makes sure EndUpdate runs even if saving or
            // moving the editor throws.
            FaturaGrid?.BeginUpdate();

            try
            {
                // Reads sira before SaveChangesAsync ends the edit context; it is 0 when nothing
                // is being edited.
                int currentSira = (FaturaGrid?.GetEditContext().Model as AlisFaturasiDetayModel)?.sira ?? 0;

                if (FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing())
                    await FaturaGrid?.SaveChangesAsync();

                StateHasChanged();

                // With sira values 1, 2, 3, editing row 2 moves to row 3, the first row in list
                // order with a greater sira. Editing row 3 equals the maximum, so a new row is
                // started instead.
                if (currentSira != FaturaDetDataSource.Max(i => i.sira))
                {
                    var sonrakiSatirlar = FaturaDetDataSource.Where(l => l.sira > currentSira);

                    if (sonrakiSatirlar.Any())
                        FaturaGrid?.StartEditDataItemAsync(sonrakiSatirlar.First());
                    else
                        await Grid_KeyUp(new KeyboardEventArgs { Key = "Insert" }, FaturaDetDataSource, FaturaGrid, "sid", typeof(int?));
                }
                else
                    await Grid_KeyUp(new KeyboardEventArgs { Key = "Insert" }, FaturaDetDataSource, FaturaGrid, "sid", typeof(int?));
            }
            finally
            {
                FaturaGrid?.EndUpdate();
            }
        }

        async Task GridCellDoubleClick(GridCellEditEventArgs<AlisFaturasiDetayModel> e)
        {
            // Prefers the first selected row and falls back to the focused row. A row without a
            // positive sid opens nothing.
            var selectedRecord = FaturaGrid?.GetSelectedDatas<AlisFaturasiDetayModel>()?.FirstOrDefault() ?? FaturaGrid?.GetFocusedDataItem() as AlisFaturasiDetayModel;

            if (selectedRecord != null && ((selectedRecord?.sid ?? 0) > 0))
            {
                var tabLayout = TabPageManager.GetTabLayout();

                if (tabLayout != null)
                {
                    await tabLayout.OpenPage<Pages.Stok.StokKart.Stok>(("id", selectedRecord.sid));
                }
            }
        }

        AlisFaturasi AFatOnayIstatistik = new AlisFaturasi();
        /// <summary>
        /// Picks the branch in Save: when true, Save calls FaturaOnayIptal; when false, it saves
        /// the document and then calls FaturaOnay.
        /// </summary>
        bool BelgeOnay;

        async Task Save()
        {
            if (FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing())
                await FaturaGrid.SaveChangesAsync();

            // Task.Delay(1) yields so the loading panel can render before the long work starts.
            LoadingPanelVisible = true;
            StateHasChanged();
            await Task.Delay(1);

            // After FaturaSiraDuzelt runs, lines with no sid are dropped. For example, three rows
            // where one is blank and has no stock leave two rows to save.
            FaturaSiraDuzelt(null);
            FaturaDetDataSource = FaturaDetDataSource.Where(x => x.sid.HasValue).ToList();

            if (BelgeOnay)
            {
                #region Fatura Onay

                // Gives the API helper this page's MessageBox so SendWithQuestion can ask the user
                // before sending.
                Api.MessageBox = MessageBox;

                var result = await Api.SendWithQuestion<bool>(EndPoints.FaturaOnayIptal,
                    ("id", AFat.a_id.ToString()),
                    ("tur", AFat.a_tur.ToString()));

                // Success needs both HTTP OK and DURUM equal to the Basarili message; even then,
                // an ICERIK of false is reported as an error.
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    if (result.Response.ICERIK == false)
                    {
                        Toast?.ShowError(Localizer?["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                    }
                    else
                    {
                        Toast?.ShowSuccess(Localizer?["islembasariylagerceklestirildi"]);

                        var tabLayout = TabPageManager.GetTabLayout();
                        if (tabLayout != null)
                        {
                            // Removes "lock" before adding it so the parameters never hold two
                            // entries. The page reopens locked only when the document already has
                            // an id.
                            PageParameters.Remove("lock");

                            if (AFat.a_id != 0)
                                PageParameters.Add("lock", true);

                            // Rebuilds the page in place with the same GUID, parameters and
                            // parent, then refreshes the active tab so it shows the server state.
                            await OnCreatingPage(new TabLayoutCreatingPageEventArgs(tabLayout)
                            {
                                GUID = GUID,
                                Parameters = PageParameters,
                                Parent = Parent
                            });

                            StateHasChanged();

                            if (tabLayout.GetActivePage() is ITabLayoutPage tabPage)
                            {
                                await tabLayout.RefreshPage(tabPage);
                            }
                        }
                    }
                }
                else
                {
                    // Shows the server's MESAJ when there is one, otherwise a generic failure
                    // text.
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer?["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                }

                #endregion
            }
            else
            {
                PageParameters.Remove("lock");

                // The lock decision uses a_id as it is before FaturaKaydet runs, and it is not
                // checked again after the save.
                if (AFat.a_id != 0)
                    PageParameters.Add("lock", true);

                // Approval is requested only when FaturaKaydet(false) reports success; otherwise
                // Save just hides the panel.
                if (await FaturaKaydet(false))
                {
                    #region Fatura Onay

                    Api.MessageBox = MessageBox;

                    var result = await Api.SendWithQuestion<bool>(EndPoints.FaturaOnay, ("id", AFat.a_id.ToString()), ("tur", AFat.a_tur.ToString()));

                    if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        if (result.Response.ICERIK == false)
                        {
                            Toast?.ShowError(Localizer?["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                        }
                        else
                        {
                            Toast?.ShowSuccess(Localizer?["islembasariylagerceklestirildi"]);

                            var tabLayout = TabPageManager.GetTabLayout();
                            if (tabLayout != null)
                            {
                                await OnCreatingPage(new TabLayoutCreatingPageEventArgs(tabLayout)
                                {
                                    GUID = GUID,
                                    Parameters = PageParameters,
                                    Parent = Parent
                                });

                                StateHasChanged();

                                if (tabLayout.GetActivePage() is ITabLayoutPage tabPage)
                                {
                                    await tabLayout.RefreshPage(tabPage);
                                }
                            }
                        }
                    }
                    else
                    {
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer?["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                    }

                    #endregion
                }
            }

            // Hides the panel after either branch, whether the server calls succeeded or not.
            LoadingPanelVisible = false;
            StateHasChanged();
        }
    }
}
