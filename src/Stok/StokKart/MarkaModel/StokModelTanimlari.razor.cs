/*
 * Lists stock models in a grid, either all of them or only one brand's, and lets the user add,
 * edit, delete or pick one. OnInitialized builds three columns, sets the localized title and
 * footer, then loads the list. The request is filtered by brand when the page parameters carry
 * "MarkaId". A double-click opens the model in ModelPopup for editing. As a picker (FromPopup), a
 * double-click closes the popups and passes the row to the tab layout through SendPopupData, and
 * every delete reloads the list.
 */
using DevExpress.Blazor;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.Stok.StokKart.MarkaModel
{
    /// <summary>
    /// Stok modelleri listesi; "MarkaId" parametresiyle açıldığında o markanın modelleri. Kayıt
    /// StokModelPopupComponent ile eklenir ve düzenlenir; FromPopup ile açıldığında çift tıklanan
    /// model seçim kutusuna gönderilir.
    /// </summary>
    public partial class StokModelTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private ApiService Api { get; set; }

        /// <summary>
        /// Overwritten with the localized title in OnInitialized.
        /// </summary>
        public string Title { get; set; } = "Model Tanımları";
        public string Id { get; set; } = "stok_model_tanimlari";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        protected GridViewTemplate gridView { get; set; }
        protected YGrid<StokModelModel> grid { get; set; }
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        protected StokModelPopupComponent ModelPopup { get; set; }
        protected List<StokModelModel> DataSource { get; set; } = new List<StokModelModel>();

        #region TabLayoutPage
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object>? PageParameters { get; set; }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        public bool FromPopup { get; set; }
        #endregion

        protected override void OnInitialized()
        {
            InitializeColumnConfigs();
            Title = Localizer["modeltanimlari"];
            _footerFragment = AltButonlar;
            // Api.Send is not awaited, so the rows are in DataSource before OnInitialized returns.
            LoadGridData();
            base.OnInitialized();
        }

        protected void LoadGridData()
        {
            // MarkaSuzgeci supplies the query pairs, so one call serves both the full list and the
            // brand-filtered one.
            var result = Api.Send<List<StokModelModel>>(EndPoints.ModelGetList, MarkaSuzgeci());
            // Success needs HTTP 200 and a DURUM equal to the message of NUMARATOR.Başarılı. On
            // failure the old rows stay and MESAJ is shown, or a generic localized text when there
            // is no response body; a null Toast shows nothing.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                DataSource = result.Response?.ICERIK ?? new List<StokModelModel>();
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["listelenirkenbirhataolustu"]);
            StateHasChanged();
        }

        /// <summary>
        /// Turns the optional "MarkaId" page parameter into a marka_id pair for the list request.
        /// Example: PageParameters {"MarkaId": 7} gives [("marka_id", "7")]. Null parameters, a
        /// missing key or a null value give an empty array and the unfiltered list.
        /// </summary>
        private (string, string)[] MarkaSuzgeci()
        {
            if (PageParameters != null && PageParameters.TryGetValue("MarkaId", out var markaId) && markaId != null)
                return new[] { ("marka_id", markaId.ToString()) };
            return Array.Empty<(string, string)>();
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Clicks that yield no model row, such as a null item, are ignored.
            if (grid?.GetDataItem(e.VisibleIndex) is not StokModelModel model) return;
            if (FromPopup)
                await PopupaGonder(model);
            else
                await KartiAc(model);
        }

        /// <summary>
        /// Picker-mode action that sends the click-selected row; with nothing selected only an
        /// error toast appears.
        /// </summary>
        protected async Task SeciliSatiriGonder()
        {
            if (grid?.SelectedDataItem is not StokModelModel model)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }
            await PopupaGonder(model);
        }

        private async Task PopupaGonder(StokModelModel model)
        {
            // Without a tab layout the selection is dropped without a message.
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                // Popups are closed first, and only then is the chosen model sent.
                await layout.ClosePopups();
                await layout.SendPopupData(model);
            }
        }

        /// <summary>
        /// A null model gives Init a null id.
        /// </summary>
        protected async Task KartiAc(StokModelModel? model)
        {
            if (ModelPopup != null)
                await ModelPopup.Init(model?.id);
        }

        protected async Task Kapat()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.ClosePage(this, true);
        }

        /// <summary>
        /// Confirmation comes first and the selection check after it; anything but Yes ends without
        /// a request.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            var secim = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (secim != DialogResult.Yes) return;

            if (grid?.SelectedDataItem is not StokModelModel model)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
                return;
            }

            // The id is sent as a single name/value pair.
            var result = Api.Send<bool>(EndPoints.ModelDelete, ("id", model.id.ToString()));
            // The delete counts as done only when the HTTP status, DURUM and the boolean ICERIK
            // all agree; a missing ICERIK counts as false.
            if (result.Status == System.Net.HttpStatusCode.OK
                && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                && (result.Response?.ICERIK ?? false))
                Toast?.ShowSuccess(Localizer["silmeislemibasariyletamamlandi"]);
            else
                Toast?.ShowError(Localizer["silmeislemisirasindabirhataolustu"] + " " + result.Response?.MESAJ);

            // Reloaded after success or failure, keeping the brand filter, so the grid matches the
            // server.
            LoadGridData();
        }

        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            // columnIndex++ places the columns at 0, 1 and 2 in the order they are added.
            int columnIndex = 0;
            builder.AddReadOnlyColumn(Localizer["id"], "id", columnIndex++).Width("auto").MinWidth(60);
            builder.AddReadOnlyColumn(Localizer["model"], "adi", columnIndex++).Width("auto").MinWidth(200);
            // A brand column is shown because the unfiltered list mixes models of several brands.
            builder.AddReadOnlyColumn(Localizer["marka"], "marka", columnIndex++).Width("auto").MinWidth(150);
            GridColumns = builder.Build();
        }

        /// <summary>
        /// Rebuilt on every read; FromPopup selects the shorter height used inside a popup.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig()
        {
            Id = "grid-stok-model",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            ShowSelectionColumn = true,
            SelectionMode = GridSelectionMode.RowClick
        };

        public void Dispose()
        {
        }
    }
}
