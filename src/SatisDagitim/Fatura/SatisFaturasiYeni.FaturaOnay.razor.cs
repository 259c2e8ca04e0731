/*
 * Confirms a sales invoice or revokes its confirmation, and handles keyboard shortcuts in the
 * invoice's detail grid. FaturaOnayIslem first commits any pending grid edit, shows the loading
 * panel, renumbers the rows and drops rows with no stock id. If BelgeOnay is set it calls the
 * revoke endpoint; otherwise it saves the invoice and then calls the confirm endpoint. On success
 * it rebuilds the page through OnCreatingPage and refreshes the active tab. The two key handlers
 * read the row in the grid's edit context and act on specific keys.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Enums.IrsaliyeFatura;
using QUAVINEXModels.Enums.IrsaliyeFatura.FaturaSablonu;
using QUAVINEXModels.Enums.ReportViewer;
using QUAVINEXModels.General;
using QUAVINEXModels.General.Siparis;
using QUAVINEXModels.Helpers;
using QUAVINEXModels.IrsaliyeBelgeleri.Fatura;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Request;
using QUAVINEXModels.Rules;
using QUAVINEXModels.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System.Net;
using System.Transactions;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.SatisDagitim.Fatura;

public partial class SatisFaturasiYeni : ComponentBase, ITabLayoutPage, IDisposable
{
    protected virtual async Task FaturaOnayIslem()
    {
        // Commits the row being edited so it is part of the data that is filtered and saved below.
        if (FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing())
            await FaturaGrid.SaveChangesAsync();

        LoadingPanelVisible = true;
        StateHasChanged();

        // Yields once so the loading panel can render before the synchronous renumbering and
        // filtering run.
        await Task.Delay(1);
        FaturaSiraDuzelt();

        // Replaces the list and keeps only rows that have a stock id, so blank or unfinished rows
        // are neither saved nor sent.
        FaturaDetDataSource = FaturaDetDataSource.Where(x => x.sid != null).ToList();
        // When BelgeOnay is true the document is already confirmed, so this branch revokes the
        // confirmation instead of confirming it.
        if (BelgeOnay)
        {
            Api.MessageBox = MessageBox;
            var result = await Api
                .SendWithQuestion<bool>(EndPoints.FaturaOnayIptal,
                ("id", SFat.a_id.ToString()),("tur",SFat.a_tur.ToString()));
        
            // A call counts as handled only with HTTP 200 and a DURUM equal to the message for
            // NUMARATOR.Bir. Inside that case, a false ICERIK still means the server did not
            // perform the operation.
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Bir))
            {
                if (!result.Response.ICERIK)
                {
                    Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                }
                else
                {
                    Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);

                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        // Removing the key before the conditional Add keeps at most one "lock"
                        // entry. The lock is set only for an invoice that has an id.
                        PageParameters.Remove("lock");
                        if (SFat.a_id != 0)
                        {
                            PageParameters.Add("lock", true);
                        }
                        // Sonrasinda da her seyi guncelliyelim
                        await OnCreatingPage(new(tabLayout)
                        {
                            GUID = GUID,
                            Parameters = PageParameters,
                            Parent = Parent
                        });
                        StateHasChanged();

                        var page = tabLayout.GetActivePage();
                        if (page != null)
                            await tabLayout.RefreshPage(page);
                    }
                }
            }
            else
            {
                Toast?.ShowError(result.Response?.MESAJ ??
                                 Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
            }
        }
        else
        {
            // Here the lock is decided from a_id as it stands before FaturaKaydet runs.
            PageParameters.Remove("lock");
            if (SFat.a_id != 0)
            {
                PageParameters.Add("lock", true);
            }
            // The confirm request is sent only if the save succeeds. If the save fails, the method
            // goes straight to hiding the loading panel.
            if (await FaturaKaydet(false))
            {
                Api.MessageBox = MessageBox;
                var result = await Api
                    .SendWithQuestion<bool>(EndPoints.FaturaOnay,
                    ("id", SFat.a_id.ToString()),("tur",SFat.a_tur.ToString()));

                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Bir))
                {
                    if (!result.Response.ICERIK)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                    }
                    else
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);

                        var tabLayout = TabPageManager.GetTabLayout();
                        if (tabLayout != null)
                        {
                            // Sonrasinda da her seyi guncelliyelim
                            await OnCreatingPage(new(tabLayout)
                            {
                                GUID = GUID,
                                Parameters = PageParameters,
                                Parent = Parent
                            });
                            StateHasChanged();

                            var page = tabLayout.GetActivePage();
                            if (page != null)
                                await tabLayout.RefreshPage(page);
                        }
                    }
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ??
                                     Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                }
            }
        }

        // Reached on every branch that completes, including rejected or failed requests, so the
        // panel does not stay visible.
        LoadingPanelVisible = false;
        StateHasChanged();
    }

    private async Task Grid_KeyUp(KeyboardEventArgs key)
    {
        var editContext = FaturaGrid?.GetEditContext();
        // Only rows that already have a stock id react to shortcuts. A new empty row is ignored.
        if (editContext?.Model is QUAVINEXModels.Models.Api.SatisFaturasiDetayModel row && row.sid != null)
        {
            LastFocusedSira = row.sira; //f6 ile son kalemde sona focus atmak icin
            // "h" turns a VAT-inclusive unit price into a net price by dividing it by 1 plus the
            // rate over 100. For example, a rate of 20 turns 120 into 100. The line is then
            // recalculated.
            if (key.Key is "h" or "H")
            {
                await JsRuntime.InvokeVoidAsync("window.pressKey", "enter");
                var bkdv = 1 + (row.skdvo / 100);
                var kdvsiz = row.sbrmfiy / bkdv;
                row.sbrmfiy = kdvsiz;
                StateHasChanged();
                KalemHesapla(row);
            }
            else if (key.Key is "F3")
            {
                // Opens the price list for this stock and the invoice customer, using 0 when the
                // customer id is null.
                await FiyatListesiPopup?.SetStokFiyat((int)row.sid, SFatCari.id ?? 0);
            }
            else if (key.Key is "F4")
            {
                DovizBilgisiPopup?.OpenPopup();
            }
            else if (key.Key is "F6")
            {
                await JsRuntime.InvokeVoidAsync("window.pressKey", "enter");
                // F6 treats the entered price as a line total and divides it by the quantity: 300
                // over 4 gives 75. With a zero quantity the price is left unchanged, which avoids
                // a division by zero.
                var f = row.sbrmmik != 0 ? row.sbrmfiy / row.sbrmmik : row.sbrmfiy;
                row.sbrmfiy = f;
                StateHasChanged();
                KalemHesapla(row);
            }

            // Every key, including those handled above, is also passed to the shared handler with
            // the data source, the grid and sid as the key field.
            await Grid_KeyUp(key, FaturaDetDataSource, FaturaGrid, "sid", typeof(int?));
        }
    }

    private async Task Grid_KeyDown(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs key)
    {
        var editContext = FaturaGrid?.GetEditContext();
        QUAVINEXModels.Models.Api.SatisFaturasiDetayModel row =
            editContext?.Model as QUAVINEXModels.Models.Api.SatisFaturasiDetayModel;
        // F7 and F5 return early even when there is no row, so they never reach the field change
        // below.
        if (key.Key == "F7")
        {
            if (row != null && row.sid != null)
                await DepoSubeBazindaStokMiktariPopup?.SetStok((int)row.sid);
            return;
        }
        else if (key.Key is "F5")
        {
            if (row != null && row.sid != null)
                StokHareketKayitlariPopup?.Init((int)row.sid, SFatCari.id ?? 0, SFat.a_tur);
            return;
        }
        // When no row is in edit mode yet, the method waits 200 ms and reads the edit context
        // again, giving the grid time to open the editor.
        if (row == null)
        {
            await Task.Delay(200);
            editContext = FaturaGrid?.GetEditContext();
            row = editContext?.Model as QUAVINEXModels.Models.Api.SatisFaturasiDetayModel;
        }
        // Every other key re-runs the field-change logic for sabirim on the current row.
        if (row != null)
            await ChangeRowField(row, nameof(QUAVINEXModels.Models.Api.SatisFaturasiDetayModel.sabirim));
    }
}
