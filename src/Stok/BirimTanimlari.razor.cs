/*
 * Code-behind for a tab page that lists stock units, and lets the user add, delete and edit them
 * through API calls. On start it loads the unit list and a second list of e-unit options in an
 * unawaited background task. Each change shows a toast with the result, reloads the unit list and,
 * when the page parameters hold a "stokBirimUpdate" action, invokes it so the opener can react.
 * The tab identity comes from the interface properties at the end.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using Microsoft.AspNetCore.Components;
using System.Text.Json;

namespace Client.Pages.Stok
{
    public partial class BirimTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {


        protected override void OnInitialized()
        {
            base.OnInitialized();
        }

        protected GridViewTemplate GridViewTemplate { get; set; }
        protected GridView grid { get; set; }
        protected ToastProvider Toast { get; set; }
        protected Popup BirimEklePopup { get; set; }
        /// <summary>
        /// Each successful LoadGridData call replaces this list as a whole. The only in-place
        /// change is the row swap in Grid_EditModelSaving.
        /// </summary>
        protected List<StokBirimModel> BirimData { get; set; } = new();
        /// <summary>
        /// YeniBirimEkle rejects null or empty text, but a whitespace-only name passes the check.
        /// </summary>
        protected string birim_ad { get; set; }
        public List<EBirimModel> EBirimList { get; set; } = new();

        protected override async Task OnInitializedAsync()
        {
            // The task is not awaited, so the first render runs with both lists empty. Units load
            // first, then e-units, one after the other inside the task. Each load ends with
            // InvokeAsync(StateHasChanged), which re-renders through the component's dispatcher.
            _ = Task.Run(() =>
            {
                LoadGridData(); // Arka planda çalışsın
                var response1 = Api.Send<List<EBirimModel>>(EndPoints.StokEBirimGetList);
                // Success needs both HTTP 200 and DURUM equal to the message for
                // NUMARATOR.BASARILI. Otherwise EBirimList keeps its previous value and no error
                // is shown.
                if (response1.Status == System.Net.HttpStatusCode.OK && response1.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    EBirimList = response1.Response.ICERIK ?? new List<EBirimModel>();
                    InvokeAsync(StateHasChanged);
                }
            });

            await base.OnInitializedAsync();
        }

        private void LoadGridData()
        {
            var response = Api.Send<List<StokBirimModel>>(EndPoints.StokBirimGetList);
            // Uses the same success rule. On failure BirimData keeps its old rows, so a failed
            // reload after a change leaves the previous list on screen.
            if (response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
            {
                BirimData = response.Response.ICERIK ?? new List<StokBirimModel>();
                InvokeAsync(StateHasChanged);
            }
        }

        protected async Task ShowBirimEklePopup()
        {
            await BirimEklePopup?.Show();
        }

        protected async Task DeleteBirim(int index)
        {
            // The index refers to a grid row, and GetDataItem maps it to the bound StokBirimModel
            // that is sent to the delete endpoint.
            var item = (StokBirimModel)grid.GetDataItem(index);
            var response = Api.Send<bool>(EndPoints.StokBirimDelete, item);

            if (response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                Toast?.ShowSuccess("Birim silindi.");
            else
                Toast?.ShowError(response.Response?.MESAJ ?? "Birim silinemedi.");

            // The list reloads whether or not the delete succeeded.
            LoadGridData();

            if (PageParameters.Any(l => l.Key == "stokBirimUpdate"))
            {
                // The value must be an Action. Any other type becomes null through the as cast and
                // is skipped silently.
                var action = PageParameters.First(l => l.Key == "stokBirimUpdate").Value as Action;
                action?.Invoke();
            }
        }


        protected async Task YeniBirimEkle()
        {
            if (string.IsNullOrEmpty(birim_ad))
            {
                Toast?.ShowError("Geçerli bir birim adı giriniz.");
                return;
            }

            // New units are created with ebirim set to null, so they have no e-unit link.
            var newData = new StokBirimModel { adi = birim_ad, ebirim = null};
            var response = Api.Send<int>(EndPoints.StokBirimInsert, newData);

            if (response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                Toast?.ShowSuccess("Birim eklendi.");
            else
                Toast?.ShowError(response.Response?.MESAJ ?? "Birim eklenemedi.");

            // The popup closes even when the insert fails, and birim_ad is not cleared.
            BirimEklePopup?.Close();
            LoadGridData();

            if (PageParameters.Any(l => l.Key == "stokBirimUpdate"))
            {
                var action = PageParameters.First(l => l.Key == "stokBirimUpdate").Value as Action;
                action?.Invoke();
            }
        }

        protected virtual async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            var newData = (StokBirimModel)e.EditModel;
            // For an existing row, the edited model replaces the original in BirimData. IndexOf
            // returns -1 if the item is not found, and then nothing is replaced.
            if (!e.IsNew)
            {
                var item = e.DataItem as StokBirimModel;
                var index = BirimData.IndexOf(item);
                if (index >= 0)
                    BirimData[index] = newData;
            }

            // New and existing rows both go to the update endpoint. No reload follows, so
            // BirimData is not refreshed from the server here.
            var response = Api.Send<bool>(EndPoints.StokBirimUpdate, newData);
            if (response.Status == System.Net.HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                Toast?.ShowSuccess("Birim güncellendi.");
            else
                Toast?.ShowError(response.Response?.MESAJ ?? "Birim güncellenemedi.");
        }
        /// <summary>
        /// Id and Title are what ITabLayoutPage exposes for this tab. SinglePage is fixed to true.
        /// </summary>
        public string Id { get; set; } = "stok_birimleri";
        public string Title { get; set; } = "Stok Birim Listesi";
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.TabPage;
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return this._footerFragment; }
            set { this._footerFragment = value; }
        }
        public bool FromPopup { get; set; }
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Dispose does nothing, since the page holds no handlers or resources to release.
        /// </summary>
        public void Dispose() { }
    }
}
