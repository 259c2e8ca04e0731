/*
 * Turns an approved received quote into a follow-up purchase document. It asks the server to link
 * the quote to a new document of the requested type code, and can then open that document in a
 * tab. The server replies with the new document's id, where zero means nothing was created. The
 * page is opened through reflection on the tab layout's generic OpenPage method, passing the id
 * and type code as name/value pairs.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using ClosedXML.Excel;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatinAlma.Fatura;
using Client.Pages.SatinAlma.İrsaliye;
using Client.Pages.SatinAlma.Siparis;
using Client.Services;
using DevExpress.XtraPrinting;
using Microsoft.AspNetCore.Components;
using Client.Utilities;

namespace Client.Pages.SatinAlma.Teklifler
{
    public partial class AlinanTekliflerYeni
    {
        async Task YeniBelgeOlustur(int tur)
        {
            // An unapproved quote stops here with an error toast, before any server call.
            if (BelgeOnay == false)
            {
                Toast?.ShowError(Localizer["onaylanmamisbelgedenfaturauygulanamaz"]);
                return;
            }

            await OnAfterRenderAsync(true);
            // The quote id, quote type and target type are all sent as strings, and an int id is
            // expected back in ICERIK.
            var result = Api.Send<int>(EndPoints.TeklifBelgeBag, ("teklifId",Teklif.a_id.ToString()), ("teklifTur",Teklif.a_tur.ToString()), ("belgeTur", tur.ToString()));
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
            {
                // A success status can still carry ICERIK 0, which is reported as a failed
                // operation.
                if (result.Response.ICERIK == 0)
                    Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfenyenidendeneyiniz"]);
                else
                {
                    DialogResult dialogResult = await MessageBox?.ShowQuestion(Localizer["belgeolusturuldubelgeyegitmekistermisiniz"],"Soru");
                    if (dialogResult == DialogResult.Yes)
                    {
                        TabPageLayout tabPage = TabPageManager.GetTabLayout();

                        if (tabPage != null)
                        {
                            Type sayfaTipi = null;
                            // Type codes map to pages: 34 opens the orders page, 17 or 71 opens
                            // the invoice page, and 43 opens the delivery note page. Any other
                            // code leaves sayfaTipi null, so no page opens.
                            if (tur == 34)
                                sayfaTipi = typeof(VerilenSiparislerYeni);
                            else if (tur == 17 || tur == 71)
                                sayfaTipi = typeof(AlisFaturasiKayit);
                            else if (tur == 43)
                                sayfaTipi = typeof(AlisIrsaliyesiYeni);

                            if (sayfaTipi != null)
                            {
                                var method = tabPage.GetType().GetMethods()
                                    .Where(m => m.Name == "OpenPage");


                                // OpenPage is picked by name and signature, keeping only the
                                // overload whose single parameter is a (string, object)[] array.
                                var openPage = method.FirstOrDefault(l =>
                                    l.GetParameters().Length == 1 &&
                                    l.GetParameters()[0].ParameterType == typeof((string, object)[])
                                );

                                if (openPage != null)
                                {
                                    // For example, tur 43 with new id 120 invokes
                                    // OpenPage<AlisIrsaliyesiYeni> with ("id", 120) and ("tur",
                                    // 43), and the returned Task is awaited.
                                    var genericMethod = openPage.MakeGenericMethod(sayfaTipi);
                                    await (Task)genericMethod.Invoke(tabPage, new object[] { new (string, object)[] { ("id", result.Response.ICERIK), ("tur", tur) } });
                                }
                            }
                        }
                        
                    }
                    else
                    {
                        // Declining the dialog re-runs the after-render logic instead of
                        // navigating.
                        await OnAfterRenderAsync(true);
                    }
                }
            }
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratkrdeneyiniz"]);
        }
    }
}
