/*
 * Loads the data for a production order entry screen and keeps the operation-name text of its
 * planning rows in sync with route operations fetched from the server. When parameters are set, it
 * reads the id, starts loading past operations, fills the lookup lists from XpoHelper and replaces
 * model with a base model from the server. Two grids edit the planning rows: grid2 edits the
 * planlama_mamul rows and grid edits the planlama_detay rows. Both grids share editRowIndex, and
 * the loaders, edit handlers and KaynakGetir all share RotaYonetimiDataSource, which maps
 * operation ids to names. Function keys generate a code, save with optional label printing,
 * delete, move between records and toggle search.
 */
using lib;
using Client.Utilities;
using QUAVINEXModels.Models;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraReports.UI;
using Serilog;
using Client.Components.General;
using QUAVINEXModels.Models.Api;
using Client.Components.Interface;
using System.Drawing.Printing;
using DevExpress.DataAccess.Native.Web;
using Microsoft.AspNetCore.Components;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, IDisposable
    {

        /// <summary>
        /// Record id taken from the "id" parameter in BindParameters; it stays null when the
        /// parameter is absent.
        /// </summary>
        int? _id;

        /// <summary>
        /// Grid for model.planlama_mamul rows (UretimEmriPlanlamaMamulModel); ChangeEditRow and
        /// OnLoadRotaYonetimi work on it.
        /// </summary>
        private GridView? grid2;
        /// <summary>
        /// Grid for model.planlama_detay rows (UretimEmriPlanlamaDetayModel); ChangeEditRowDetay
        /// and OnLoadRotaYonetimiDetay work on it.
        /// </summary>
        private GridView? grid;

        List<StokMamulResultModel> StokMamulDataSource { get; set; } = new();
        List<DovizResultModel> DovizDataSource { get; set; } = new();
        List<AmbarModel> AmbarDataSource { get; set; } = new();
        /// <summary>
        /// Route operations used to turn operasyon_list ids into names. The first render fills it
        /// with the unfiltered list, and each stock-filtered load replaces it or empties it.
        /// </summary>
        List<UretimEmriRotaYonetimiModel> RotaYonetimiDataSource { get; set; } = new();
        List<CariHesapResultModel> CariHesapDataSource { get; set; } = new();
        List<ProjeResultModel> ProjeDataSource { get; set; } = new();
        List<ProjeAsamaResultModel> ProjeAsamaDataSource { get; set; } = new();
        AciklamaModel? AciklamaModel { get; set; }
        List<GecmisUretimEmriOperasyonModel> GecmisOperasyonDataSource { get; set; } = new();

        /// <summary>
        /// The order being edited. OnParametersSetAsync replaces it on every parameter set, and a
        /// successful F5 save keeps its content but gives it a new kod and id 0.
        /// </summary>
        UretimEmriResultModel model = new UretimEmriResultModel();
        /// <summary>
        /// Row currently opened for editing, or -1 for none. Both ChangeEditRow and
        /// ChangeEditRowDetay write it, so it holds whichever row was opened last in either grid.
        /// </summary>
        int editRowIndex = -1;

        /// <summary>
        /// Fetches route operations for the given stock ids and rebuilds the edited mamul row's
        /// operasyon_adi from them. On a non-empty result it returns early after re-rendering. On a
        /// null or empty result it clears the data source and closes any open grid2 edit.
        /// </summary>
        private async Task OnLoadRotaYonetimi(List<int>? stokIdList)
        {
            try
            {
                var _baseService = await HttpClientService.CreateClient(HttpContext);
                // The stock id list is sent as the PUT body; a null list is passed through as is.
                var response = await _baseService.Put<List<UretimEmriRotaYonetimiModel>, List<int>?>($"{Controllers.UretimEmri.PostGetirRotayaGoreOperasyonlar}", stokIdList);

                if (response != null && response.Any())
                {
                    if (editRowIndex >= 0)
                    {
                        // Copies the unsaved values from the grid2 edit form into the model first,
                        // so the names below reflect operations the user just picked and not the
                        // stored ones.
                        var modelsingle = await grid2.GetEditValues<UretimEmriPlanlamaMamulModel>();
                        if (modelsingle != null)
                        {
                            model.planlama_mamul[editRowIndex] = modelsingle;
                        }
                        // Keeps only operations whose id is in the row's operasyon_list, with a
                        // null id counted as 0. Example: a list of {3,7} against results with ids
                        // 3, 7 and 9 gives the names of 3 and 7, which are joined as
                        // "name3,name7".
                        var op_adlari = response.Where(x => model.planlama_mamul[editRowIndex].operasyon_list.Contains(x.operasyon_id ?? 0)).Select(x => x.operasyon_adi).ToList();
                        model.planlama_mamul[editRowIndex].operasyon_adi = string.Join(",", op_adlari);

                    }
                    if (response != null)
                    {
                        RotaYonetimiDataSource = response;
                    }
                    await InvokeAsync(StateHasChanged);
                    return;
                }
                else
                {
                    // Reached only when the result is null or empty; clearing the list stops stale
                    // operations from staying selectable.
                    RotaYonetimiDataSource = [];
                }


                // Runs only on the empty-result path, so the open row is closed when there are no
                // operations to choose from.
                if (editRowIndex >= 0)
                {
                    var isEdit = grid2.IsEditingRow(editRowIndex);
                    if (isEdit)
                    {
                        await grid2.CancelEditAsync();
                    }
                }

            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                // A cancelled request (TaskCanceledException) is ignored silently. Any other error
                // is logged and shown as a generic message.
                Log.Write(ex, "OnLoadRotaYonetimi");
                notificationService.ShowError("Hata Oluştu");
            }

        }

        /// <summary>
        /// Detail-grid counterpart of OnLoadRotaYonetimi, working on planlama_detay and grid. It
        /// does not pull values from the edit form, so the names come from the operasyon_list
        /// already stored on the row at detailIndex.
        /// </summary>
        private async Task OnLoadRotaYonetimiDetay(List<int> stokIdList, int detailIndex)
        {
            try
            {
                var _baseService = await HttpClientService.CreateClient(HttpContext);
                var response = await _baseService.Put<List<UretimEmriRotaYonetimiModel>, List<int>?>($"{Controllers.UretimEmri.PostGetirRotayaGoreOperasyonlar}", stokIdList);

                if (response != null && response.Any())
                {
                    if (detailIndex >= 0)
                    {
                        // Null-conditional access means a null planlama_detay or a null
                        // operasyon_list matches nothing, which gives an empty name string.
                        var op_adlari = response
                             .Where(x => model.planlama_detay?[detailIndex].operasyon_list?.Contains(x.operasyon_id ?? 0) == true)
                             .Select(x => x.operasyon_adi)
                             .ToList();

                        if (model.planlama_detay?[detailIndex] != null)
                        {
                            model.planlama_detay[detailIndex].operasyon_adi = string.Join(",", op_adlari);
                        }
                    }
                    if (response != null)
                    {
                        RotaYonetimiDataSource = response;
                    }
                    await InvokeAsync(StateHasChanged);
                    return;
                }
                else
                {
                    RotaYonetimiDataSource = [];
                }


                // As in the mamul variant, this is reached only on an empty result, and then the
                // detail row being edited is closed.
                if (detailIndex >= 0)
                {
                    var isEdit = grid.IsEditingRow(detailIndex);
                    if (isEdit)
                    {
                        await grid.CancelEditAsync();
                    }
                }

            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                Log.Write(ex, "OnLoadRotaYonetimi");
                notificationService.ShowError("Hata Oluştu");
            }

        }

        /// <summary>
        /// Loads past production order operations into GecmisOperasyonDataSource, or an empty list
        /// when none come back. It does not request a re-render itself.
        /// </summary>
        private async Task OnLoadGecmisOperasyonlar()
        {
            try
            {
                var _baseService = await HttpClientService.CreateClient(HttpContext);
                var response = await _baseService.Get<List<GecmisUretimEmriOperasyonModel>>($"{Controllers.UretimEmri.GetGecmisOperasyonlar}");

                if (response != null && response.Any())
                {
                    GecmisOperasyonDataSource = response;
                    return;
                }
                else
                {
                    GecmisOperasyonDataSource = new();
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                Log.Write(ex, "OnLoadGecmisOperasyonlar");
                notificationService.ShowError("Hata Oluştu");
            }

        }

        /// <summary>
        /// Order matters: parameters are bound first so _id is set, then the tab is rendered and
        /// the lookup lists are loaded. Last, model is overwritten with a fresh base model, so any
        /// unsaved edits are replaced each time parameters change.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            BindParameters();
            await RenderTab();
            await OnLoadStokFromXPO();


            var _baseService = await HttpClientService.CreateClient(HttpContext);
            var response = await _baseService.Get<UretimEmriResultModel>(Controllers.UretimEmri.GetBaseModel);
            model = response;
            await InvokeAsync(StateHasChanged);
        }


        /// <summary>
        /// Fills every lookup list through synchronous XpoHelper calls; the only awaited step is
        /// the re-render request at the end.
        /// </summary>
        private async Task OnLoadStokFromXPO()
        {
            DovizDataSource = XpoHelper.GetDovizlerList();
            AmbarDataSource = XpoHelper.GetAmbarList();
            StokMamulDataSource = XpoHelper.GetStokMamulListWithYarimamul();
            ProjeDataSource = XpoHelper.GetProjelerList();
            ProjeAsamaDataSource = XpoHelper.GetProjeAsamalarList();
            CariHesapDataSource = XpoHelper.GetCariListToList();
            AciklamaModel = XpoHelper.GetAciklama();
            await InvokeAsync(StateHasChanged);
        }

        #region packetLayout

        /// <summary>
        /// Tab title is resolved through FieldSource with the ISEMRI group and the title parameter.
        /// </summary>
        public string Title => FieldSource("ISEMRI", title);

        [Parameter] public string title { get; set; }
        [Parameter] public string subTitle { get; set; }

        [Parameter]
        public EventCallback<ITabLayoutPage> onPacketLayout { get; set; }

        /// <summary>
        /// Reads the id parameter and starts the past-operations load without awaiting it, so that
        /// load runs alongside the rest of OnParametersSetAsync.
        /// </summary>
        void BindParameters()
        {

            _id = Parameters.Get<int?>("id", null!);
            OnLoadGecmisOperasyonlar();
        }

        /// <summary>
        /// Handles one function key per event. Each key is tested with its own if, so a single
        /// press runs at most one branch.
        /// </summary>
        public async Task FloatingContainerFunctionKey(FunctionKeyEventArg e)
        {
            // F2 fetches the settings and generates the next order code from uretim_emri_kod_no,
            // leaving the rest of the model untouched.
            if (e.FuncKey == FunctionKeyEnum.F2)
            {
                var _baseService = await lib.HttpClientService.CreateClient(HttpContext);
                var ayar = await _baseService.Get<AyarModel>("/Ayarlar/GetAyarlar");
                model.kod = await XpoHelper.GetYeniUretimEmriKod(ayar.uretim_emri_kod_no);
                await InvokeAsync(StateHasChanged);
            }
            // F5 creates the order from the current model, and any positive returned id counts as
            // success. The local label settings are read before the post.
            if (e.FuncKey == FunctionKeyEnum.F5)
            {
                var ayar = XpoHelper.GetAciklama();

                var _baseService = await lib.HttpClientService.CreateClient(HttpContext);
                var response = await _baseService.Post<int, UretimEmriResultModel>($"{Controllers.UretimEmri.Create}", model);

                if (response != null && response > 0)
                {
                    var ayar2 = await _baseService.Get<AyarModel>("/Ayarlar/GetAyarlar");
                    // After a successful save, a new code and id 0 prepare the same model content
                    // to be saved as another new order.
                    model.kod = await XpoHelper.GetYeniUretimEmriKod(ayar2.uretim_emri_kod_no);
                    model.id = 0;
                    try
                    {
                        // When label printing is off, the success message is shown here and the
                        // method returns, so the message after the try block is skipped on this
                        // path.
                        if (!ayar.etiket_yazdir_uretim_emri)
                        {
                            notificationService.ShowSuccess("Kayıt Eklendi");
                            await InvokeAsync(StateHasChanged);
                            return;
                        }

                        var _baseServiceRaporAyar = await HttpClientService.CreateClient(HttpContext);
                        var ayarRapor = await _baseServiceRaporAyar.Get<QUAVINEXModels.Models.Api.AciklamaModel>(Controllers.Ayarlar.GetAciklama);
                        // The report name comes from the server settings; without one, only a
                        // "report not found" error is shown and the save still counts as
                        // successful.
                        if (ayarRapor != null && !string.IsNullOrWhiteSpace(ayarRapor.rapor_adi))
                        {
                            List<int> ids_ = new List<int> { response };
                            var ayarResult = XpoHelper.GetAciklama();
                            if (ayarResult is null) return;

                            // File name is the local report name plus "_Uretim_Emri" and a random
                            // suffix, so repeated prints do not reuse a name.
                            var filename = ayarResult?.rapor_adi + "_" + "Uretim_Emri" + new Random().Next(DateTime.Now.Nanosecond);
                            // Exports only the newly created id; the ".devexpress" extension is
                            // removed from the report name before export.
                            var testResult = await ExportReportAsPDF("", filename, ids_, ayarRapor.rapor_adi.Replace(".devexpress", ""), "/odata/Report/async");
                            if (testResult.Value)
                            {

                                var yazici = "";
                                var arkaplan = true;
                                PrinterSettings? parms = null;

                                // An empty printer name is passed when the settings name none.
                                if (!string.IsNullOrWhiteSpace(ayarResult.rapor_yazici_adi))
                                {
                                    yazici = ayarResult.rapor_yazici_adi;
                                }
                                if (parms is not null && parms.PrinterName != yazici)
                                    parms.PrinterName = yazici;
                                // Prints the exported PDF from rapor_klasoru in background mode.
                                var printed = await print(Path.Combine(rapor_klasoru, filename + ".pdf"), yazici, arkaplan, parms);

                            }
                        }
                        else
                        {
                            lib.General.NotificationService.ShowError("Rapor bulunamadı!");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Printing errors are logged and reported, but the success message below
                        // still follows because the record is already saved.
                        Log.Write(ex, "Print");
                        notificationService.ShowError("Rapor yazdırma başalısız oldu");
                    }
                    notificationService.ShowSuccess("Kayıt Eklendi");
                }
                else
                {
                    notificationService.ShowError("Kayıt Ekleme Başarısız Oldu");

                }
                await InvokeAsync(StateHasChanged);
            }
            if (e.FuncKey == FunctionKeyEnum.F12)
            {
                await SaveData();
            }
            if (e.FuncKey == FunctionKeyEnum.ShiftF10)
            {

                // Deletion is offered only for a saved record, meaning an id that is neither null
                // nor 0, and only after the user confirms.
                if (model.id != 0 && model.id != null)
                {
                    var confirm = await confirmation.Show(FieldSource("ISEMRII", "DELETE_INFO"), FieldSource("ISEMRII", "DELETE"), FieldSource("ISEMRII", "YES"), FieldSource("ISEMRII", "NO"));
                    if (confirm)
                    {
                        var _baseService = await lib.HttpClientService.CreateClient(HttpContext);
                        var response = await _baseService.Delete<bool>($"{Controllers.UretimEmri.Delete}?id={model.id}");
                        if (response)
                        {
                            notificationService.ShowSuccess("Kayıt Silindi");
                            // After a successful delete the screen moves to the last record.
                            await OnGoTo(UretimEmriFonksiyonlari.EnSonKayit);
                            await InvokeAsync(StateHasChanged);
                        }
                        else
                        {
                            notificationService.ShowError("Kayıt Silme Başarısız Oldu");
                        }
                        await InvokeAsync(StateHasChanged);

                    }
                }
                else
                {
                    notificationService.ShowInfo("Silinecek Kayıt Bulunamadı.");
                }
                await InvokeAsync(StateHasChanged);

            }
            // End, Home, PageUp and PageDown map to the last, first, previous and next record.
            if (e.FuncKey == FunctionKeyEnum.End)
            {
                await OnGoTo(UretimEmriFonksiyonlari.EnSonKayit);
            }
            if (e.FuncKey == FunctionKeyEnum.Home)
            {
                await OnGoTo(UretimEmriFonksiyonlari.IlkKayit);
            }
            if (e.FuncKey == FunctionKeyEnum.PageUp)
            {
                await OnGoTo(UretimEmriFonksiyonlari.OncekiKayit);
            }
            if (e.FuncKey == FunctionKeyEnum.PageDown)
            {
                await OnGoTo(UretimEmriFonksiyonlari.SonrakiKayit);
            }
            if (e.FuncKey == FunctionKeyEnum.F)
            {
                await ToggleSearchPanel();
            }
        }

        public void Dispose()
        {

        }

        #endregion

        /// <summary>
        /// Adds a planning detail row for each resource whose product is not already present as a
        /// sellable detail row and exists in the product list. Each row is inserted at the top, so
        /// later resources appear above earlier ones.
        /// </summary>
        private async Task KaynakGetir()
        {

            var kaynaklar = XpoHelper.ListKaynaklarList();
            var mamuller = XpoHelper.GetStokMamulListWithYarimamul();
            foreach (var kaynak in kaynaklar)
            {
                // Null when planlama_detay is null; the check below treats null and false alike,
                // so a missing list also lets rows be added.
                var mamulVarmi = model.planlama_detay?.Any(x => (x.stok_id == kaynak.mamul_stok_id && x.stok != null && x.stok.satilabilir));
                if ((mamulVarmi != null && mamulVarmi == false) || mamulVarmi == null)
                {
                    var mamul = mamuller.Where(x => x.id == kaynak.mamul_stok_id).FirstOrDefault();
                    if (mamul is not null)
                    {
                        var kaynakAdi = mamul.adi;
                        // A non-blank product name is replaced by "kod / adi" taken from the
                        // resource, for example "M01 / Govde". A blank name is kept as it is.
                        if (string.IsNullOrWhiteSpace(kaynakAdi) == false)
                        {
                            kaynakAdi = (kaynak.mamul_kod + " / " + kaynak.mamul_adi).ToString();
                        }
                        if (model.planlama_detay is null)
                        {
                            model.planlama_detay = new List<UretimEmriPlanlamaDetayModel>();
                        }
                        // Rows built here leave stok.satilabilir at its default, so they do not
                        // count as existing on a later call.
                        model.planlama_detay?.Insert(0, new UretimEmriPlanlamaDetayModel
                        {
                            stok_id = kaynak.mamul_stok_id,
                            stok_adi = kaynakAdi,
                            stok = new StokMamulResultModel
                            {
                                id = mamul?.id ?? 0,
                                adi = mamul?.adi,
                                kod = mamul?.kod,
                                olcu_br1 = mamul?.olcu_br1 ?? 0
                            },
                            fire_orani = kaynak.fire_orani,
                            miktar = kaynak.olceklendirme_miktar > 0 ? kaynak.olceklendirme_miktar : 1,
                            doviz_id = mamul?.doviz_id,
                            siparis_disi = true,
                            operasyon_list = mamul?.OperasyonListesi ?? new List<int>(),
                        });
                    }
                }
            }
            // Any open grid2 edit is closed before the route reload, which would otherwise read
            // values from the open edit form.
            if (editRowIndex >= 0)
            {
                await grid2.CancelEditAsync();

            }
            // Reloads operations for every detail row's stock, with a null stok_id sent as 0.
            await OnLoadRotaYonetimi(model.planlama_detay?.Select(x => x.stok_id ?? 0).ToList());

            notificationService.ShowSuccess("Kaynaklar Getirildi.");
            await InvokeAsync(StateHasChanged);


        }

        /// <summary>
        /// Only on the first render, fetches the unfiltered route operations to seed the shared
        /// list; an empty result leaves the list as it was.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                var _baseService = await HttpClientService.CreateClient(HttpContext);
                var response = await _baseService.Get<List<UretimEmriRotaYonetimiModel>>($"{Controllers.UretimEmri.GetGetirRotayaGoreOperasyonlar}");


                if (response != null && response.Any())
                {
                    RotaYonetimiDataSource = response;
                    await InvokeAsync(StateHasChanged);
                }
            }
        }

         /// <summary>
         /// On saving a detail row, resolves its operasyon_list ids to names from
         /// RotaYonetimiDataSource. The local model is the grid's edit model and not the order
         /// field; an empty list keeps the previous names.
         /// </summary>
         public async Task GridEditFinishingDetay(GridEditActionInfo e)
        {
            try
            {
                if (e.EditActionType == GridEditActionType.EditingRowSave)
                {


                    var model = (UretimEmriPlanlamaDetayModel)e.EditModel;
                    if (model.operasyon_list != null && model.operasyon_list.Any())
                    {
                        var op_adlari = RotaYonetimiDataSource.Where(x => model.operasyon_list.Contains(x.operasyon_id.GetValueOrDefault())).Select(x => x.operasyon_adi).ToList();
                        model.operasyon_adi = string.Join(",", op_adlari);
                    }
                  
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, "GridEditFinishing");
                notificationService.ShowError("Hata Oluştu");
            }
            await InvokeAsync(StateHasChanged);
        }

         /// <summary>
         /// Records the row in the shared editRowIndex and opens it for editing in grid. The null
         /// checks only end the method early, skipping the re-render.
         /// </summary>
         public async Task ChangeEditRowDetay(int rowIndex, string fieldName)
        {
            editRowIndex = rowIndex;
            await grid.StartEditRowAsync(rowIndex);
            GridEditFormTemplateContext? ctx = grid.GetEditFormTemplateContext(rowIndex);
            if (ctx is null)
            {
                return;
            }
            if (ctx.DataItem is null)
            {
                return;
            }

            UretimEmriPlanlamaDetayModel? currentModel = ctx.DataItem as UretimEmriPlanlamaDetayModel;

            if (currentModel is null)
            {
                return;
            }

            await InvokeAsync(StateHasChanged);
        }


        /// <summary>
        /// For a new detail row (data binding with no edit model), supplies defaults: planned start
        /// and end both set to now, and planned quantity 0.
        /// </summary>
        public async Task GridEditResetDetay(GridEditActionInfo e)
        {
            if (e.EditActionType == GridEditActionType.DataBinding && e.EditModel == null)
            {
                e.EditModel = new UretimEmriPlanlamaDetayModel
                {
                    planlanan_baslama_tarih = DateTime.Now,
                    planlanan_bitis_tarih = DateTime.Now,
                    planlanan_miktar = 0,
                };
            }
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Mamul-row counterpart of GridEditFinishingDetay; it rebuilds operasyon_adi on save from
        /// the current route operations.
        /// </summary>
        public async Task GridEditFinishing(GridEditActionInfo e)
        {
            try
            {
                if (e.EditActionType == GridEditActionType.EditingRowSave)
                {


                    var model = (UretimEmriPlanlamaMamulModel)e.EditModel;
                    if (model.operasyon_list != null && model.operasyon_list.Any())
                    {
                        var op_adlari = RotaYonetimiDataSource.Where(x => model.operasyon_list.Contains(x.operasyon_id.GetValueOrDefault())).Select(x => x.operasyon_adi).ToList();
                        model.operasyon_adi = string.Join(",", op_adlari);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, "GridEditFinishing");
                notificationService.ShowError("Hata Oluştu");
            }
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Same as ChangeEditRowDetay but for grid2; it also overwrites the shared editRowIndex.
        /// </summary>
        public async Task ChangeEditRow(int rowIndex, string fieldName)
        {
            editRowIndex = rowIndex;
            await grid2.StartEditRowAsync(rowIndex);
            GridEditFormTemplateContext? ctx = grid2.GetEditFormTemplateContext(rowIndex);
            if (ctx is null)
            {
                return;
            }
            if (ctx.DataItem is null)
            {
                return;
            }

            UretimEmriPlanlamaMamulModel? currentModel = ctx.DataItem as UretimEmriPlanlamaMamulModel;

            if (currentModel is null)
            {
                return;
            }

            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// For a new mamul row, supplies defaults: coefficient 1, date now, quantity 1, stock count
        /// 1 and status Planlanacak.
        /// </summary>
        public async Task GridEditReset(GridEditActionInfo e)
        {
            if (e.EditActionType == GridEditActionType.DataBinding && e.EditModel == null)
            {
                e.EditModel = new UretimEmriPlanlamaMamulModel
                {
                    birim_katsayisi = 1,
                    main_or_date = DateTime.Now,
                    main_or_miktar = 1,
                    stok_adedi = 1,
                    durum = UretimEmriDurumEnum.Planlanacak
                };
            }
            await InvokeAsync(StateHasChanged);
        }

    }
}
