/*
 * Creates a follow-up document (order, invoice or waybill) from an approved offer, and switches
 * the offer between approved and not approved. BelgeEvrakiOlustur asks the server to create the
 * document, then can open its page in a new tab by reflection. TeklifOnayla first commits pending
 * grid edits and tidies the detail rows. It then either cancels approval or saves and approves the
 * offer. After a successful approval or cancellation, it rebuilds and refreshes the current tab
 * with the same GUID, parameters and parent.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using Client.Components.Interface;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Fatura;
using Client.Pages.SatisDagitim.İrsaliye;
using Client.Pages.SatisDagitim.Siparis;
using Client.Utilities;
using DevExpress.Blazor.Reporting;
using DevExpress.XtraReports.Parameters;
using Microsoft.AspNetCore.Components;
using System.Net;
using System.Reflection;
using QUAVINEXModels.Models.Api;
using Client.Components.Models;
using Client.Services;

namespace Client.Pages.SatisDagitim.Teklifler
{
    public partial class VerilenTeklifYeni : ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Only an approved offer may produce a document; tur is a BELGE_TURLERI value giving the
        /// kind of document to create.
        /// </summary>
        public async Task BelgeEvrakiOlustur(int tur)
        {
            if (!BelgeOnay)
            {
                Toast?.ShowError(Localizer["onaylanmamisbelgedenfaturaolusturulamaz"]);
                return;
            }
            // Runs the page's first-render logic again before the server request.
            await this.OnAfterRenderAsync(firstRender: true);
            // The request is not awaited: Send returns its result directly, and that result is
            // checked at once.
            var belgeOlustur = Api.Send<int>(EndPoints.TeklifBelgeBag, new[] { ("teklifId", Teklif.a_id.ToString()), ("teklifTur", Teklif.a_tur.ToString()), ("belgeTur", tur.ToString()) });
            // Success needs HTTP 200 and a DURUM that matches the message of NUMARATOR.ENVANTER;
            // anything else falls to the error toast, which shows the server's MESAJ when there is
            // one.
            if (belgeOlustur.Status == System.Net.HttpStatusCode.OK && belgeOlustur.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.ENVANTER))
            {
                // ICERIK holds either the BELGE_OLUSTURULMADI code or the new document's id, which
                // is later passed to the opened page as "id".
                if (belgeOlustur.Response.ICERIK == Convert.ToInt16(TEKLIF_ISLEMLERI.BELGE_OLUSTURULMADI))
                {
                    Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                    return;
                }

                var sonuc = await MessageBox?.ShowQuestion(Localizer["belgeolusturuldubelgeyegitmekistermisiniz"], "Soru");
                if (sonuc == DialogResult.Yes)
                {
                    // If no tab layout is found, the question was still asked, but nothing opens.
                    var tablayout = TabPageManager.GetTabLayout();

                    if (tablayout != null)
                    {
                    Type? hedefTip = null;
                    // Both the sales invoice type and the FTR invoice type open the same invoice
                    // page; any other tur leaves hedefTip null, so no page opens.
                    if (tur == Convert.ToInt16(BELGE_TURLERI.STS_ALINAN_SIPARIS))
                        hedefTip = typeof(AlinanSiparislerYeni);
                    else if (tur == Convert.ToInt16(BELGE_TURLERI.STS_FATURA) || tur == Convert.ToInt16(BELGE_TURLERI.FTR_FATURA))
                        hedefTip = typeof(SatisFaturasiYeni);
                    else if (tur == Convert.ToInt16(BELGE_TURLERI.STS_IRSALIYE))
                        hedefTip = typeof(SatisIrsaliyesiYeni);

                    if (hedefTip != null)
                    {
                        // OpenPage is generic over the page type, which is only known at run time,
                        // so it is found and called through reflection.
                        var genericOpenPage = tablayout.GetType()
                            .GetMethods()
                            .Where(m => m.Name == "OpenPage");

                        // Of the OpenPage overloads, takes the first with exactly one parameter of
                        // type (string, object)[]; if none matches, nothing opens and no error is
                        // shown.
                        var method = genericOpenPage.FirstOrDefault(l => l.GetParameters().Length == 1 && l.GetParameters()[0].ParameterType == typeof((string, object)[]));
                        if (method != null)
                        {
                            // Closes the generic method over the chosen page type; for example,
                            // tur STS_IRSALIYE gives OpenPage<SatisIrsaliyesiYeni>.
                            var generic = method.MakeGenericMethod(hedefTip);
                            // Invoke returns object, so it is cast to Task and awaited, which lets
                            // the tab finish opening before the method returns.
                            var t = (Task)generic.Invoke(tablayout, new object[] { new (string, object)[] { ("id", belgeOlustur.Response.ICERIK), ("tur", tur) } });
                            await t;
                        }
                    }
                    }
                }
                else
                {
                    // If the user declines, the page's first-render logic runs again instead.
                    await this.OnAfterRenderAsync(firstRender: true);
                }
            }
            else
            {
                Toast?.ShowError(belgeOlustur.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"]);
            }
        }

        /// <summary>
        /// Teklif onaylanır veya onayı iptal edilir.
        /// </summary>
        public async Task TeklifOnayla()
        {
            // Saves a row still in edit mode so that it is part of what gets saved or approved.
            if (TeklifGrid.IsEditingNewRow() || TeklifGrid.IsEditing())
            {
                await TeklifGrid.SaveChangesAsync();
            }

            LoadingPanelVisible = true;
            StateHasChanged();
            // The short delay yields so the loading panel can render before the work below.
            await Task.Delay(1);

            // After the order is fixed, detail rows with a null sid are dropped from the data
            // source.
            TeklifSiraDuzelt(null);
            TeklifDetDataSource = TeklifDetDataSource
            .Where(x => x.sid != null)
            .ToList();

            // BelgeOnay true means the offer is already approved, so this branch cancels approval.
            if (BelgeOnay)
            {
                // The revision dialog's result is sent to the server as the "revack" parameter.
                var result = await TeklifRevizyonDialog?.Init()!;
                ApiRequestOption requestOption = EndPoints.TeklifOnayIptal;

                // SendWithQuestion gets the page's MessageBox so it can ask the user to confirm.
                Api.MessageBox = MessageBox;
                var res = await Api.SendWithQuestion<bool>(requestOption, ("id", Teklif.a_id.ToString()), ("tur", Teklif.a_tur.ToString()), ("revack", result.ToString()));

                if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(ResultStatu.OK))
                {
                    // An OK response with ICERIK false means the server did not carry out the
                    // change.
                    if (!res.Response.ICERIK)
                    {
                        Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                    }
                    else
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);
                        var tabLayout = TabPageManager.GetTabLayout();
                        if (tabLayout != null)
                        {
                            // The old "lock" entry is removed first, so Add never meets an
                            // existing key; an unsaved offer (a_id 0) is left without a lock.
                            PageParameters.Remove("lock");
                            if (Teklif.a_id != 0)
                                PageParameters.Add("lock", true);

                            // Rebuilds the page in place with the same GUID, parameters and
                            // parent, then refreshes the active tab so it shows the new approval
                            // state.
                            await OnCreatingPage(new TabLayoutCreatingPageEventArgs(tabLayout)
                            {
                                GUID = GUID,
                                Parameters = PageParameters,
                                Parent = Parent,
                            });
                            StateHasChanged();
                            var activePage = tabLayout.GetActivePage();
                            if (activePage != null)
                            {
                                await tabLayout.RefreshPage(activePage);
                            }
                        }
                    }
                }
                else
                    Toast?.ShowError(res.Response?.MESAJ ?? Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
            }
            else
            {
                // The lock is set before saving, so the page rebuilt after approval opens locked.
                PageParameters.Remove("lock");
                if (Teklif.a_id != 0)
                    PageParameters.Add("lock", true);

                // Approval is requested only if the save reports success; if it fails, no request
                // is sent.
                bool result = await TeklifKaydet(false);
                if (result)
                {
                    ApiRequestOption requestOption = EndPoints.TeklifOnay;

                    Api.MessageBox = MessageBox;
                    var res = await Api.SendWithQuestion<bool>(requestOption, ("id", Teklif.a_id.ToString()), ("tur", Teklif.a_tur.ToString()));

                    if (res.Status == HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(ResultStatu.OK))
                    {
                        if (!res.Response.ICERIK)
                        {
                            Toast?.ShowError(Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                        }
                        else
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylagerceklestirildi"]);
                            var tabLayout = TabPageManager.GetTabLayout();
                            if (tabLayout != null)
                            {
                                await OnCreatingPage(new TabLayoutCreatingPageEventArgs(tabLayout)
                                {
                                    GUID = GUID,
                                    Parameters = PageParameters,
                                    Parent = Parent,
                                });
                                StateHasChanged();
                                var activePage = tabLayout.GetActivePage();
                                if (activePage != null)
                                {
                                    await tabLayout.RefreshPage(activePage);
                                }
                            }
                        }
                    }
                    else
                        Toast?.ShowError(res.Response?.MESAJ ?? Localizer["isleminizgerceklestirilmedilutfentekrardeneyiniz"]);
                }
            }
            // Hides the loading panel on every path that does not throw.
            LoadingPanelVisible = false;
            StateHasChanged();
        }
    }
}
