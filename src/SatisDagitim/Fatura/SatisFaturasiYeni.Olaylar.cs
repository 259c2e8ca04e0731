/*
 * Checks whether the customer's tax number belongs to an e-invoice taxpayer, and inserts, deletes
 * and renumbers invoice detail rows in the grid. Visible rows live in FaturaDetDataSource. Rows
 * that match existing invoice lines are moved to SFatSilinenler on delete rather than dropped, so
 * their sira values still count when a new row's sira is chosen. Pending grid edits are saved
 * before rows change, and totals are recalculated with ToplamHesapla afterwards.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Resources;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.SatisDagitim.Fatura;

public partial class SatisFaturasiYeni : ComponentBase
{
    #region Components
    protected ToastProvider Toast;

    #region YGridler
    protected YGrid<SatisFaturasiDetayModel> FaturaGrid;
    #endregion
    #region GridViewler
    protected GridView TahsilatGrid;
    protected GridView IrsaliyeGrid;
    #endregion
    public bool Grid_HeaderDeleteButton { get; set; }
    protected bool BelgeKilit {  get; set; }
    #region Utilityler
    [Inject] IStringLocalizer<Resource> Localizer { get; set; }
    #endregion
    #region Servisler
    [Inject] private ApiService Api { get; set; }
    #endregion
    #endregion

    #region Metotlar

    #region MukellefSorgulama
    /// <summary>
    /// Runs the query on a worker thread and applies every state change through InvokeAsync. The
    /// answer sets SFatCari.efat (1 for e-invoice, 0 for e-archive) and narrows XsltList to
    /// templates of that type. When inputguncelle is false, the chosen template is left as it is
    /// and the follow-up updates are skipped.
    /// </summary>
    protected virtual async Task MukellefSorgula(bool inputguncelle = true)
    {
        await Task.Run(async () =>
        {
            // A null or empty tax number skips the query and marks the customer as e-archive
            // without touching the template list.
            if (SFat.a_fvno != null && !string.IsNullOrEmpty(SFat.a_fvno))
            {
                var mukSorgu = Api.Send<bool>(EndPoints.GetMukellefSorgula, ("vkntc", SFat.a_fvno));
                // Only a successful query (DURUM equal to the EFATURA message) answering true marks
                // the customer as an e-invoice taxpayer. Any other answer, status or a failed call
                // falls through to e-archive.
                if (mukSorgu.Status == System.Net.HttpStatusCode.OK && mukSorgu.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.EFATURA) && mukSorgu.Response.ICERIK == true)
                {
                    await InvokeAsync(() =>
                    {
                        SFatCari.efat = 1;

                        XsltList = _XsltList.Where(l => l.documentType == "EFATURA").ToList();
                        if (inputguncelle)
                        {
                            // Picks the list's default template if there is one, "GENERAL" if the
                            // list is empty, otherwise the first entry. For example, A with B as
                            // default picks B, and A and C with no default picks A.
                            EBelge.xslt = XsltList.Count > 0 && XsltList.Any(l => l.isDefault)
                                ? XsltList.First(l => l.isDefault).xsltId
                                : !XsltList.Any()
                                    ? "GENERAL"
                                    : XsltList?.First().xsltId;
                        }
                        StateHasChanged();
                    });
                }
                else
                {
                    await InvokeAsync(() =>
                    {
                        SFatCari.efat = 0;

                        XsltList = _XsltList.Where(l => l.documentType == "EARSIV").ToList();
                        if (inputguncelle)
                        {
                            EBelge.xslt = XsltList.Count > 0 && XsltList.Any(l => l.isDefault)
                                ? XsltList.First(l => l.isDefault).xsltId
                                : !XsltList.Any()
                                    ? "GENERAL"
                                    : XsltList?.First().xsltId;
                        }
                        StateHasChanged();
                    });
                }
            }
            else
            {
                await InvokeAsync(() =>
                {
                    SFatCari.efat = 0;
                });
            }
            if (inputguncelle)
            {
                // These run one after another only after efat and the template are set, so each
                // sees the new values.
                await InvokeAsync(EFaturaInputGuncelle);
                await InvokeAsync(() =>
                {
                    ToplamHesapla();
                });
                await InvokeAsync(TurKontrol);
            }
            await InvokeAsync(StateHasChanged);
        });
    }
    #endregion

    #region Grid_ContextMenu_ArayaSatirEkle
    /// <summary>
    /// Adds an empty row after index. Its sira is one above the highest sira among current and
    /// deleted rows, so it never reuses a deleted row's sira. For example, current 1, 2, 5 with
    /// deleted 7 gives 8.
    /// </summary>
    protected virtual async Task Grid_ContextMenu_ArayaSatirEkle(int index)
    {
        if (FaturaGrid is not null)
            await FaturaGrid.SaveChangesAsync();
        FaturaDetDataSource.Insert(index + 1, new SatisFaturasiDetayModel
        {
            sira = FaturaDetDataSource.Concat(SFatSilinenler).Max(l => l.sira) + 1
        });

        FaturaSiraDuzelt();
        FaturaGrid?.Reload();
        StateHasChanged();
    }
    #endregion

    #region DeleteFat
    /// <summary>
    /// Does nothing when the document is locked. A row matching an invoice line by a_sira is
    /// removed only if its nonzero itur equals a_tur or its sid is 0. The row is then kept in
    /// SFatSilinenler and the rest are renumbered; otherwise an error toast is shown and the row
    /// stays. Unmatched rows are dropped without renumbering.
    /// </summary>
    protected virtual async void DeleteFatDet(int index)
    {
        if (BelgeKilit)
            return;

        if (FaturaGrid?.IsEditing() ?? false)
        {
            await FaturaGrid.SaveChangesAsync();
        }
        // Stops quietly if the grid is absent or index resolves to no detail row.
        if (FaturaGrid?.GetDataItem(index) is not SatisFaturasiDetayModel item)
        {
            return;
        }
        if (SFat.faturaSatirlari.Where(f => f.a_sira == item.sira).ToList().Any())
        {
            bool iskualikontrol = false;
            if (item.itur != 0 && SFat.a_tur != null && SFat.a_tur == item.itur)
            {
                iskualikontrol = true;
            }
            else if (item.sid == 0)
            {
                iskualikontrol = true;
            }
            else
            {
                iskualikontrol = false;
            }
            if (iskualikontrol)
            {
                SFatSilinenler.Add(item);
                FaturaDetDataSource.Remove(item);
                FaturaSiraDuzelt();
            }
            else
            {
                Toast?.ShowError(Localizer["bagliirsaliyesatirlarisilinemez"]);
            }
        }
        else
        {
            FaturaDetDataSource.Remove(item);
        }

        // Clears the selection, including the removed item.
        FaturaGrid.DeselectDataItem(item);
        await FaturaGrid.DeselectAllAsync();
        ToplamHesapla();
    }

    /// <summary>
    /// Applies the same rules to a row object already in hand, without touching the grid selection.
    /// </summary>
    protected virtual async void DeleteFatDet(SatisFaturasiDetayModel item)
    {
        if (BelgeKilit)
            return;

        if (FaturaGrid?.IsEditing() ?? false)
        {
            await FaturaGrid.SaveChangesAsync();
        }
        if (SFat.faturaSatirlari.Where(f => f.a_sira == item.sira).ToList().Any())
        {
            bool iskualikontrol = false;
            if (item.itur != 0 && SFat.a_tur != null && SFat.a_tur == item.itur)
            {
                iskualikontrol = true;
            }
            else if (item.sid == 0)
            {
                iskualikontrol = true;
            }
            else
            {
                iskualikontrol = false;
            }
            if (iskualikontrol)
            {
                SFatSilinenler.Add(item);
                FaturaDetDataSource.Remove(item);
                FaturaSiraDuzelt();
            }
            else
            {
                Toast?.ShowError(Localizer["bagliirsaliyesatirlarisilinemez"]);
            }
        }
        else
        {
            FaturaDetDataSource.Remove(item);
        }
        ToplamHesapla();
    }
    #endregion

    #region SelectedChanged
    /// <summary>
    /// Shows the header delete button only if a selected item's sira is still in
    /// FaturaDetDataSource, so rows that were already removed don't count.
    /// </summary>
    protected virtual void Grid_SelectedDataItemsChanged(IReadOnlyList<object> list)
    {
        var items = list.Cast<SatisFaturasiDetayModel>().ToList();
        items = [.. items.Where(l => FaturaDetDataSource.Select(a => a.sira).Contains(l.sira))];
        if (items.Count > 0)
        {
            Grid_HeaderDeleteButton = true;
        }
        else
        {
            Grid_HeaderDeleteButton = false;
        }
        StateHasChanged();
    }
    #endregion

    /// <summary>
    /// Numbers the rows 1 to n in list order, and a row passed in gets n+1. For example, three rows
    /// plus row gives 1, 2, 3 and 4.
    /// </summary>
    protected virtual void FaturaSiraDuzelt(SatisFaturasiDetayModel row = null)
    {
        int i = 1;
        foreach (var item in FaturaDetDataSource)
        {
            item.sirano = i++;
        }
        if (row != null)
        {
            row.sirano = i++;
        }
    }

    protected virtual void DeleteTahsilatDet(int index)
    {
        // Removes the payment row found at index in the payment grid.
        TahsilatDataSource.Remove((ReceteDetModel)TahsilatGrid?.GetDataItem(index));
    }

    protected virtual void DeleteIrsaliyeDet(int index)
    {
        // Removes the delivery-note row found at index in the delivery-note grid.
        IrsaliyeDataSource.Remove((ReceteDetModel)IrsaliyeGrid?.GetDataItem(index));
    }
    #endregion
}
