/*
 * Builds the order-list report page: it seeds the filter model with defaults, loads the branch and
 * warehouse lists in the background, and turns a print click into one API call. rapor_tur picks
 * the endpoint and result type, and raporComponent.ciktitipi picks the output. Output 1 opens the
 * result in a report tab and output 2 streams an Excel file to the browser.
 */
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Comps;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Cari;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Client.Components;
using Client.Components.General;

namespace Client.Pages.SatisDagitim.Siparis.Raporlar
{
    public partial class SiparisListeleri
    {
        #region Page
        /// <summary>
        /// Defaults the date range to the whole current year, from January 1 to December 31, and
        /// sets both combo filters to key 1.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            model.baslangic_tarih = new DateTime(DateTime.Now.Year, 1, 1);
            model.bitis_tarih = new DateTime(DateTime.Now.Year, 12, 31);
            model.rapor_tur = 1;
            model.siparis_durum = 1;

            // These two tasks are not awaited, so the method returns before the lists arrive.
            // Assigning the whole list to the selection property writes every id into the model,
            // which means all branches and warehouses start out selected. A null list fails the
            // type check in the setter and leaves the model's ids unchanged.
            _ = Task.Run(() =>
            {
                SubeList = ApiManager.GetSubeList(Api);
                selectedsubelist = SubeList;
            });
            _ = Task.Run(() =>
            {
                DepoList = ApiManager.GetAmbarList(Api);
                selecteddepolist = DepoList;
            });
        }

        /// <summary>
        /// Api.Send is called synchronously. On any non-OK status, non-success DURUM or null
        /// ICERIK, nothing is shown, and only the final Hide runs.
        /// </summary>
        protected virtual async Task ClickedPrintButton()
        {
            await LoadingManager.Show();
            var rapor = raporComponent.rapor;

            // Values 1 and 2 give reportId 60, and values 3 and 4 give reportId 61. Any other
            // value sends nothing.
            if (model.rapor_tur == 1 || model.rapor_tur == 2)
            {
                var result = Api.Send<SiparisListesiModel>(EndPoints.SiparisListeleri, model);
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    // Success is decided by comparing DURUM with the message text of
                    // NUMARATOR.BASARILI, not by the status code alone.
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        if (result.Response?.ICERIK != null)
                        {
                            // The overlay is hidden before the report tab opens, so it does not
                            // cover the new page.
                            await LoadingManager.Hide();
                            var r = rapor;
                            var t = typeof(SiparisListesiModel);

                            if (raporComponent.ciktitipi == 1)
                            {
                                var layout = TabPageManager.GetTabLayout();
                                if (layout != null)
                                {
                                    // The report page takes a list as its data source, so the
                                    // single result object is wrapped in a one-element list.
                                    var d = new List<SiparisListesiModel>() { result.Response.ICERIK };

                                    await layout.OpenPage<Pages.Rapor.RaporAc>(
                                        ("DataSource", d),
                                        ("SelectResult", r),
                                        ("Type", t),
                                        ("OpenInNewTab", raporComponent.tarayicidaac));
                                }
                            }
                            else if (raporComponent.ciktitipi == 2)
                            {
                                // A null rapor collection becomes an empty one. The header columns
                                // come from whichever set matches the current reportId, and any
                                // edits made in the column popup take effect here.
                                var excelBytes = ExcelExportService.ExportToExcel(result.Response.ICERIK.rapor ?? [], ExcelHeaderColumns);
                                string base64Data = Convert.ToBase64String(excelBytes);
                                var fileName = "Siparis_Listesi-" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";
                                await JsRuntime.InvokeVoidAsync("downloadFileFromBytes", fileName, base64Data);
                            }
                        }
                    }
                }
            }
            else if (model.rapor_tur == 3 || model.rapor_tur == 4)
            {
                var result = Api.Send<SiparisListesiKapananDetayliModel>(EndPoints.SiparisKapananDetayliListeleri, model);
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        if (result.Response?.ICERIK != null)
                        {
                            await LoadingManager.Hide();
                            var r = rapor;
                            var t = typeof(SiparisListesiKapananDetayliModel);

                            if (raporComponent.ciktitipi == 1)
                            {
                                var layout = TabPageManager.GetTabLayout();
                                if (layout != null)
                                {
                                    var d = new List<SiparisListesiKapananDetayliModel>() { result.Response.ICERIK };

                                    await layout.OpenPage<Pages.Rapor.RaporAc>(
                                        ("DataSource", d),
                                        ("SelectResult", r),
                                        ("Type", t),
                                        ("OpenInNewTab", raporComponent.tarayicidaac));
                                }
                            }
                            else if (raporComponent.ciktitipi == 2)
                            {
                                var excelBytes = ExcelExportService.ExportToExcel(result.Response.ICERIK.rapor ?? [], ExcelHeaderColumns);
                                string base64Data = Convert.ToBase64String(excelBytes);
                                var fileName = "Siparis_Kapanan_Detayli_Listesi-" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";
                                await JsRuntime.InvokeVoidAsync("downloadFileFromBytes", fileName, base64Data);
                            }
                        }
                    }
                }
            }
            // This runs on every path that does not throw, including the success path, where Hide
            // has already been called once.
            await LoadingManager.Hide();
        }
        #endregion
    }
}
