/*
 * Holds the OnayIslem handler, which switches the approval state of the record in Siparis
 * depending on BelgeOnay. When BelgeOnay is true it may ask for confirmation, reads a value from
 * RevizyonDialog and calls the SiparisOnayIptal endpoint. Otherwise it first saves through
 * SiparisKaydet(false) and then calls SiparisOnay. On a successful reply both branches rebuild
 * PageParameters ("lock", "id", "tur"), pass them to OnCreatingPage with the page's GUID and
 * Parent, and refresh the active tab page. LoadingPanelVisible is raised at the start and lowered
 * at the end.
 */
using BYMModels.Models.Api;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Data;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Localization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.Net;
using DevExpress.Blazor;
using BYMModels.Utilities;
using BYMModels.Enums;
using DevExpress.XtraRichEdit;
using DevExpress.Pdf;
using DevExpress.XtraPdfViewer;
using BYMModels.PrintUtils;
using DevExpress.Office.Utils;
using DevExpress.Office.History;
using DevExpress.Spreadsheet;
using DevExpress.Blazor.Reporting;
using BYMModels.Models.Api.Mail.Outlook;
using DevExpress.Xpo.DB;
using Serilog;
using DevExpress.XtraRichEdit.Mouse;
using BYMModels.Models.Api.AlfaPartnerModels;
using ClosedXML.Excel;
using System.Security.Cryptography;
using DevExpress.Office.Utils.Search;
using DevExpress.XtraRichEdit.Export.Rtf;
using Microsoft.JSInterop;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.Printing;
using BYMModels.Extensions;
using Microsoft.Extensions.Primitives;
using Microsoft.AspNetCore.Components.Forms;
using DevExpress.Utils;
using System.Net.Mail;
using System.Xml.Linq;
using System.Linq;
using DevExpress.XtraGrid.Views.Layout;
using BYMModels.Models.Api.Stok;
using BYMModels.Models.Api.Tahsilat;
using BYMModels.Models.Api.Stok.Depolar;
using Microsoft.AspNetCore.Mvc.TagHelpers;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Client.Pages.SatinAlma.Siparis
{
    public partial class VerilenSiparislerYeni : ComponentBase, ITabLayoutPage, IDisposable
    {


        #region SIPARIS KAYIT

        /// <summary>
        /// Approves the record, or cancels its approval when BelgeOnay is already set, then reloads
        /// the tab with fresh parameters on success.
        /// </summary>
        protected async Task OnayIslem()
        {
            // Commits any row still being edited or inserted, so the grid's pending edit reaches
            // the detail list before it is filtered below.
            if (SiparisGrid.IsEditingNewRow() || SiparisGrid.IsEditing())
                await SiparisGrid.SaveChangesAsync();

            // Setting the flag, calling StateHasChanged and awaiting a one-millisecond delay
            // yields to the renderer, so the loading panel is drawn before the server calls start.
            LoadingPanelVisible = true;
            StateHasChanged();
            await Task.Delay(1);

            SiparisSiraDuzelt(null);
            // Rows whose StokId is null are dropped from the detail list here, before either the
            // cancel call or the save runs.
            SiparisDetDataSource = SiparisDetDataSource.Where(x => x.StokId.HasValue).ToList();
            if (BelgeOnay)
            {
                // When sipbag is set, the user must confirm first. Answering No returns early, so
                // the panel has to be hidden here because the reset at the end of the method is
                // skipped.
                if (Siparis.sipbag)
                {
                    DialogResult dialogResult = await MessageBox!.ShowQuestion(Localizer["siparisinbaglioldugubelgebulunuyoryinedeonayiptaledilsinmi"], "Soru");
                    if (dialogResult == DialogResult.No)
                    {
                        LoadingPanelVisible = false;
                        StateHasChanged();
                        await Task.Delay(1);
                        return;
                    }
                }

                // The string returned by the dialog is sent as the "revack" parameter of the
                // cancel request.
                string revack = await RevizyonDialog!.Init();

                // The page's MessageBox is handed to Api before every SendWithQuestion call in
                // this method.
                Api.MessageBox = MessageBox;

                RequestResultModel<bool> result = await Api.SendWithQuestion<bool>(EndPoints.SiparisOnayIptal,
                    ("id", Siparis.a_id.ToString()),
                    ("tur", Siparis.a_tur.ToString()),
                    ("revack", revack.ToString()));
                // Success needs both an OK status and a DURUM equal to the message of
                // NUMARATOR.Siparis_No. Even then, ICERIK false is reported as a failed operation.
                if (result.Status == HttpStatusCode.OK
                    && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Siparis_No))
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
                            // PageParameters may still be null at this point, so it is created on
                            // demand.
                            PageParameters ??= new Dictionary<string, object?>();

                            // Dictionary.Add throws on an existing key, so each key is removed
                            // before it is added again. "lock" is added back only when a_id is
                            // nonzero, so a record with a_id 0 gets no lock.
                            if (PageParameters.ContainsKey("lock"))
                                PageParameters.Remove("lock");

                            if (Siparis.a_id != 0)
                                PageParameters.Add("lock", true);

                            if (PageParameters.ContainsKey("id"))
                                PageParameters.Remove("id");

                            if (PageParameters.ContainsKey("tur"))
                                PageParameters.Remove("tur");

                            // The id and tur parameters are replaced with the current values of
                            // Siparis, so the recreated page opens the same record.
                            PageParameters.Add("id", Siparis.a_id);
                            PageParameters.Add("tur", Siparis.a_tur);

                            await OnCreatingPage(new TabLayoutCreatingPageEventArgs(tabLayout)
                            {
                                GUID = GUID,
                                Parameters = PageParameters,
                                Parent = Parent
                            });

                            StateHasChanged();

                            // The tab is refreshed only if its active page implements
                            // ITabLayoutPage.
                            if (tabLayout.GetActivePage() is ITabLayoutPage me)
                                await tabLayout.RefreshPage(me);
                        }
                    }
                }
                else
                {
                    // When there is no response, or MESAJ is null, the generic localized failure
                    // text is shown instead.
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                }
            }
            else
            {
                // In this branch the "lock" entry is set from a_id as it stands before
                // SiparisKaydet runs, not after the save.
                if (PageParameters == null)
                    PageParameters = new Dictionary<string, object?>();

                if (PageParameters.ContainsKey("lock"))
                    PageParameters.Remove("lock");

                if (Siparis.a_id != 0)
                    PageParameters.Add("lock", true);

                // The approval request is sent only if SiparisKaydet(false) reports success. A
                // failed save just falls through to the panel reset.
                if (await SiparisKaydet(false))
                {
                    Api.MessageBox = MessageBox;

                    RequestResultModel<bool> result = await Api.SendWithQuestion<bool>(EndPoints.SiparisOnay,
                    ("id", Siparis.a_id.ToString()),
                    ("tur", Siparis.a_tur.ToString()));
                    if (result.Status == HttpStatusCode.OK
                        && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Siparis_No))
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

                                // Same key replacement as in the cancel branch, so repeated
                                // approvals do not make Add throw.
                                if (PageParameters.ContainsKey("id"))
                                    PageParameters.Remove("id");

                                if (PageParameters.ContainsKey("tur"))
                                    PageParameters.Remove("tur");

                                PageParameters.Add("id", Siparis.a_id);
                                PageParameters.Add("tur", Siparis.a_tur);

                                await OnCreatingPage(new TabLayoutCreatingPageEventArgs(tabLayout)
                                {
                                    GUID = GUID,
                                    Parameters = PageParameters,
                                    Parent = Parent
                                });

                                StateHasChanged();

                                if (tabLayout.GetActivePage() is ITabLayoutPage me)
                                    await tabLayout.RefreshPage(me);
                            }

                        }
                    }
                    else
                    {
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                    }
                }
            }

            // Every path reaches this reset except the early return after the No answer, which
            // hides the panel itself.
            LoadingPanelVisible = false;
            StateHasChanged();
        }


        #endregion
    }
}
