/*
 * Lists stock brands in a grid and lets the user add, edit, delete or pick one. OnInitialized
 * builds the two columns, sets the localized title and footer, then loads the list; every delete
 * reloads it. A double-click opens the brand in MarkaPopup for editing. When the page runs as a
 * picker (FromPopup), a double-click instead closes the popups and hands the row to the tab layout
 * through SendPopupData.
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
    /// Stok markaları listesi. Kayıt StokMarkaPopupComponent ile eklenir ve düzenlenir;
    /// FromPopup ile açıldığında çift tıklanan marka seçim kutusuna gönderilir.
    /// </summary>
    public partial class StokMarkaTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private ApiService Api { get; set; }

        /// <summary>
        /// Overwritten with the localized title in OnInitialized.
        /// </summary>
        public string Title { get; set; } = "Marka Tanımları";
        public string Id { get; set; } = "stok_marka_tanimlari";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        protected GridViewTemplate gridView { get; set; }
        protected YGrid<StokMarkaModel> grid { get; set; }
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        protected StokMarkaPopupComponent MarkaPopup { get; set; }
        protected List<StokMarkaModel> DataSource { get; set; } = new List<StokMarkaModel>();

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
            Title = Localizer["markatanimlari"];
            _footerFragment = AltButonlar;
            // Api.Send is called without await, so the list is filled before OnInitialized returns
            // and is there for the first render.
            LoadGridData();
            base.OnInitialized();
        }

        protected void LoadGridData()
        {
            // The list endpoint takes no filter, so the body is a null object; the cast to object?
            // fixes which Send overload a bare null binds to.
            var result = Api.Send<List<StokMarkaModel>>(EndPoints.MarkaGetList, (object?)null);
            // Success needs both HTTP 200 and a DURUM equal to the message of NUMARATOR.Başarılı.
            // On failure DataSource keeps its previous rows, and the server's MESAJ is shown, or a
            // generic localized text when there is no response body. Toast is null-checked, so an
            // error before it is assigned shows nothing.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                DataSource = result.Response?.ICERIK ?? new List<StokMarkaModel>();
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["listelenirkenbirhataolustu"]);
            // Re-renders after every load, including the reload that follows a delete.
            StateHasChanged();
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // GetDataItem returns an object; the pattern match ignores clicks that yield no brand
            // row, such as a null item.
            if (grid?.GetDataItem(e.VisibleIndex) is not StokMarkaModel model) return;
            if (FromPopup)
                await PopupaGonder(model);
            else
                await KartiAc(model);
        }

        /// <summary>
        /// Picker-mode action that sends the row selected by click rather than a double-clicked
        /// one; with no selection only an error toast appears.
        /// </summary>
        protected async Task SeciliSatiriGonder()
        {
            if (grid?.SelectedDataItem is not StokMarkaModel model)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }
            await PopupaGonder(model);
        }

        private async Task PopupaGonder(StokMarkaModel model)
        {
            // Without a tab layout the selection is dropped without a message.
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                // Popups are closed first, and only then is the chosen brand sent.
                await layout.ClosePopups();
                await layout.SendPopupData(model);
            }
        }

        /// <summary>
        /// A null model gives Init a null id.
        /// </summary>
        protected async Task KartiAc(StokMarkaModel? model)
        {
            if (MarkaPopup != null)
                await MarkaPopup.Init(model?.id);
        }

        protected async Task Kapat()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.ClosePage(this, true);
        }

        /// <summary>
        /// Confirmation comes first and the selection is checked after it; a No or a dismissed
        /// dialog ends without any request.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            var secim = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (secim != DialogResult.Yes) return;

            if (grid?.SelectedDataItem is not StokMarkaModel model)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
                return;
            }

            // The id is sent as a single name/value pair.
            var result = Api.Send<bool>(EndPoints.MarkaDelete, ("id", model.id.ToString()));
            // The delete counts as done only when the HTTP status, DURUM and the boolean ICERIK
            // all agree; a missing ICERIK counts as false.
            if (result.Status == System.Net.HttpStatusCode.OK
                && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı)
                && (result.Response?.ICERIK ?? false))
                Toast?.ShowSuccess(Localizer["silmeislemibasariyletamamlandi"]);
            else
                Toast?.ShowError(Localizer["silmeislemisirasindabirhataolustu"] + " " + result.Response?.MESAJ);

            // Reloaded after either outcome, so the grid shows the server's state even after a
            // failed delete.
            LoadGridData();
        }

        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            // columnIndex++ gives the columns positions 0 and 1 in the order they are added.
            int columnIndex = 0;
            builder.AddReadOnlyColumn(Localizer["id"], "id", columnIndex++).Width("auto").MinWidth(60);
            builder.AddReadOnlyColumn(Localizer["marka"], "adi", columnIndex++).Width("auto").MinWidth(200);
            GridColumns = builder.Build();
        }

        /// <summary>
        /// A new GridConfig is built on every read; FromPopup selects the shorter height used
        /// inside a popup.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig()
        {
            Id = "grid-stok-marka",
            Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
            ShowSelectionColumn = true,
            SelectionMode = GridSelectionMode.RowClick
        };

        public void Dispose()
        {
        }
    }
}
