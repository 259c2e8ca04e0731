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
using System.Reflection;

namespace Client.Pages.SatisDagitim.Teklifler
{
    public partial class VerilenTeklifYeni : ITabLayoutPage, IDisposable
    {
        public async Task BelgeEvrakiOlustur(int tur)
        {
            // An unapproved quote stops here, before any API call is made.
            if (!BelgeOnay)
            {
                Toast?.ShowError(Localizer["onaylanmamisbelgedenfaturaolusturulamaz"]);
                return;
            }
            await this.OnAfterRenderAsync(firstRender: true);
            var belgeOlustur = Api.Send<int>(EndPoints.TeklifBelgeBag, new[] { ("teklifId", Teklif.a_id.ToString()), ("teklifTur", Teklif.a_tur.ToString()), ("belgeTur", tur.ToString()) });
            if (belgeOlustur.Status == System.Net.HttpStatusCode.OK && belgeOlustur.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(NUMARATOR.ENVANTER))
            {
                // ICERIK carries either the new document id or the BELGE_OLUSTURULMADI code, so an
                // OK reply with that code still counts as a failure.
                if (belgeOlustur.Response.ICERIK == Convert.ToInt16(TEKLIF_ISLEMLERI.BELGE_OLUSTURULMADI))
                {
                    Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentekrardeneyiniz"]);
                    return;
                }

                var sonuc = await MessageBox?.ShowQuestion(Localizer["belgeolusturuldubelgeyegitmekistermisiniz"], "Soru");
                if (sonuc == DialogResult.Yes)
                {
                    var tablayout = TabPageManager.GetTabLayout();

                    // Without a tab layout, nothing opens and no message is shown.
                    if (tablayout != null)
                    {
                    Type? hedefTip = null;
                    // Both STS_FATURA and FTR_FATURA open the sales invoice page; any other type
                    // opens nothing.
                    if (tur == Convert.ToInt16(BELGE_TURLERI.STS_ALINAN_SIPARIS))
                        hedefTip = typeof(AlinanSiparislerYeni);
                    else if (tur == Convert.ToInt16(BELGE_TURLERI.STS_FATURA) || tur == Convert.ToInt16(BELGE_TURLERI.FTR_FATURA))
                        hedefTip = typeof(SatisFaturasiYeni);
                    else if (tur == Convert.ToInt16(BELGE_TURLERI.STS_IRSALIYE))
                        hedefTip = typeof(SatisIrsaliyesiYeni);

                    if (hedefTip != null)
                    {
                        var genericOpenPage = tablayout.GetType()
                            .GetMethods()
                            .Where(m => m.Name == "OpenPage");

                        // GetMethods returns every OpenPage overload, so only the one taking a
                        // single (string, object)[] argument is used, as the one made generic for
                        // the target page.
                        var method = genericOpenPage.FirstOrDefault(l => l.GetParameters().Length == 1 && l.GetParameters()[0].ParameterType == typeof((string, object)[]));
                        if (method != null)
                        {
                            var generic = method.MakeGenericMethod(hedefTip);
                            // The page receives the new document id as "id" and the requested type
                            // as "tur".
                            var t = (Task)generic.Invoke(tablayout, new object[] { new (string, object)[] { ("id", belgeOlustur.Response.ICERIK), ("tur", tur) } });
                            await t;
                        }
                    }
                    }
                }
                else
                {
                    await this.OnAfterRenderAsync(firstRender: true);
                }
            }
            else
            {
                // The server's message is preferred, falling back to generic text when the
                // response or message is null.
                Toast?.ShowError(belgeOlustur.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"]);
            }
        }
    }
}
