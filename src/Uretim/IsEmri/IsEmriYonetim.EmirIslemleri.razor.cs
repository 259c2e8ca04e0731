/*
 * Drives the work-order screen's setup, its row selection and its status buttons. Init prepares
 * the column configs, status options, branch and warehouse lists and a one-second timer, then
 * restores saved filter state. Selecting a work order loads its route operations into the detail
 * grid, and a shared CancellationTokenSource lets a newer selection cancel an older pending load.
 * Operation edits go to the server and the detail list is reloaded after them. Each button handler
 * passes the selected row and a status to UretimEmriDurumChange, and Dispose stops the timer and
 * cancels any pending load.
 */
using QUAVINEXModels.Common.Results;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Common;
using QUAVINEXModels.Models.Pages.Uretim.IsEmri;
using QUAVINEXModels.Utilities;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Objects;
using Client.Models.Results;
using Client.Utilities;
using ClosedXML.Excel;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using System.Net;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriYonetim : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Methods

        private async Task Init()
        {
            Title = Localizer["uretimyonetimi"];
            InitializeColumnConfigs();
            filter_durum = EnumService.GetOpersayonButonlariModelsForGerekce().ToList();
            Filter_SubeList = ApiManager.GetSubeList(Api);
            Filter_AmbarModel = ApiManager.GetAmbarList(Api);
            _footerFragment = ff;
            // A due time of 0 makes Tick run at once and then every 1000 ms until Dispose releases
            // the timer.
            timer = new Timer(Tick, null, 0, 1000);
            await loadFilterState();
        }

        private bool IsChanged = false;
        private Task OnEditModelSaving(GridEditModelSavingEventArgs e)
        {
            // Only edits to existing rows set IsChanged; saving a new row leaves it unchanged.
            if (!e.IsNew)
            {
                IsChanged = true;
            }

            return Task.CompletedTask;
        }

        private async Task OnSelectionChanged(object? obj)
        {
            if (obj is not UretimEmriListModel selectedItem)
                return;
                
            // Önceki istek varsa iptal et
            if (_selectionCts != null)
            {
                // Cancelling the earlier request keeps a slow earlier response from overwriting
                // the operations of the row selected later.
                _selectionCts.Cancel();
                _selectionCts.Dispose();
            }
            
            _selectionCts = new CancellationTokenSource();
            var ctoken = _selectionCts.Token;
            
            try
            {
                OprsGridLoading = true;

                if (grid2?.IsEditing() == true)
                {
                    // Unsaved edits in the operation grid are saved before its data source is
                    // replaced below.
                    await grid2.SaveChangesAsync();
                }

                // The token only stops Task.Run from starting an already-cancelled task, not a
                // running Send, so the check after the await is still needed.
                var res = await Task.Run(() =>
                {
                    return Api.Send<List<UretimEmriRotaListResultModel>?>(
                        EndPoints.GetUretimEmriRota,
                        new { id = selectedItem.rota_id });
                }, ctoken);
                ctoken.ThrowIfCancellationRequested();

                if (res.Status == System.Net.HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK))
                {
                    OprsDetDataSource = res.Response?.ICERIK ?? new();
                    OprsDetDataSource.ForEach(l =>
                    {
                        // An islem of 0 is raised to 1, so a row that arrives with 0 is shown and
                        // stored as 1.
                        if (l.islem == 0)
                        {
                            l.islem = 1;
                        }
                    });
                }
                else
                {
                    Toast?.ShowError("Operasyonler getirilemedi, lütfen daha sonra tekrar deneyiniz.");
                }
            }
            catch (OperationCanceledException)
            {
                // İstek iptal edildi, bir şey yapmaya gerek yok
            }
            catch (Exception ex)
            {
                Toast?.ShowError($"Bir hata oluştu: {ex.Message}");
            }
            finally
            {
                // When this load was cancelled, the newer selection owns OprsGridLoading, so it is
                // left set for that load.
                if (!ctoken.IsCancellationRequested)
                {
                    OprsGridLoading = false;
                    await InvokeAsync(StateHasChanged);
                }
            }
        }

        private async Task opsChanged(UretimEmriRotaListResultModel model, bool oprs, DateTime? selectedtime)
        {
            // With oprs false, an operation whose route differs from the selected order's is
            // skipped, e.g. selected rota_id 7 and model rota_id 9. With no selection, the route
            // counts as 0.
            if (((grid?.SelectedDataItems?.FirstOrDefault() as UretimEmriListModel)?.rota_id ?? 0) != model.rota_id && !oprs)
                return;

            model.secilen_sure = selectedtime;

            var res = Api.Send<bool>(EndPoints.UretimEmriOprsDetUpdate, model);
            if (res.Status == System.Net.HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.OK) && res.Response?.ICERIK == true)
            {
                await GetOprsListWithGrid1Selected(grid?.SelectedDataItem);
                // An operation reaching durum 4 while the order is at durum 1 or null marks the
                // order's local row as 4 and refreshes the grid.
                if (model.durum == 4 && ((grid?.SelectedDataItems.FirstOrDefault() as UretimEmriListModel)?.durum == 1 || (grid?.SelectedDataItems.FirstOrDefault() as UretimEmriListModel)?.durum == null))
                {
                    UretimEmriDataSource.Where(x => x.uretimemri_id == (grid?.SelectedDataItem as UretimEmriListModel)?.uretimemri_id).FirstOrDefault().durum = 4;
                    StateHasChanged();
                    grid?.RefreshGrid();
                }
            }
            else
            {
                this.Toast?.ShowError(res.Response?.MESAJ ?? "İşleminiz yapılamadı lütfen sonra tekrar deneyiniz.");
            }
        }

        #region Butonlar

        private async Task StartEmir()
        {
            // A null action is passed, together with the row's own statu.
            await UretimEmriDurumChange(null, grid?.SelectedDataItem, ((UretimEmriListModel)grid?.SelectedDataItem)?.statu);
        }

        private async Task StopEmir()
        {
            await UretimEmriDurumChange(OPERASYON_BUTTONS.DURDUR, grid?.SelectedDataItem, ((UretimEmriListModel)grid?.SelectedDataItem)?.statu);
        }

        private async Task FinishEmir()
        {
            await UretimEmriDurumChange(OPERASYON_BUTTONS.TAMAMLA, grid?.SelectedDataItem, ((UretimEmriListModel)grid?.SelectedDataItem)?.statu);
        }

        private async Task TerminateEmir()
        {
            await UretimEmriDurumChange(OPERASYON_BUTTONS.ISLEMSONLANDIR, grid?.SelectedDataItem, ((UretimEmriListModel)grid?.SelectedDataItem)?.statu);
        }

        private async Task CancelEmir()
        {
            await UretimEmriDurumChange(OPERASYON_BUTTONS.IPTAL, grid?.SelectedDataItem, ((UretimEmriListModel)grid?.SelectedDataItem)?.statu);
        }

        private async Task ContinueEmir(int statuid)
        {
            // The order's current durum is cast to the button enum, falling back to BASLAT when
            // there is no row or durum is null; statuid comes from the caller rather than from the
            // row.
            await UretimEmriDurumChange((OPERASYON_BUTTONS?)((UretimEmriListModel)grid?.SelectedDataItem)?.durum ?? OPERASYON_BUTTONS.BASLAT, grid?.SelectedDataItem, statuid);
        }


        #endregion Butonlar

        #endregion Methods

        #region Interface

        public Dictionary<string, object> extraParams { get; set; } = new();

        public void Dispose()
        {
            // The pending selection load is also cancelled, so its finally block does not reset
            // the loading flag after disposal.
            timer?.Dispose();
            _selectionCts?.Cancel();
            _selectionCts?.Dispose();
        }


        #endregion Interface
    }
}
