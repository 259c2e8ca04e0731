/*
 * Implements a tab page that lists invoice type records in a grid and lets the user add, edit,
 * delete and refresh them through popup and footer actions. When the layout creates the page,
 * OnCreatingPage builds the column configs and the footer buttons, then loads the list. Every
 * write call goes through Api.Send and counts as a success only when the HTTP status is OK and
 * DURUM matches the Basarili message; success then reloads the grid. ModelObject and
 * IsPopupVisible are the state shared between the grid actions and Submit, and Submit picks insert
 * or update from ModelObject.id.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Client.Pages.SistemAraclari
{
    public partial class FaturaTurTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Can be null until the grid component is bound, so every use goes through the
        /// null-conditional operator.
        /// </summary>
        protected YGrid<FaturaTurModel> grid { get; set; }
        protected GridViewTemplate gridViewTemplate { get; set; } = default!;
        protected ToastProvider Toast { get; set; }

        public List<FaturaTurModel> DataSource { get; set; } = new();

        protected bool LoadingPanelVisible { get; set; } = true;

        /// <summary>
        /// Holds the record being edited or created; Submit reads it, and a nonzero id means
        /// update.
        /// </summary>
        protected FaturaTurModel ModelObject { get; set; } = new();

        /// <summary>
        /// When the page is opened as a picker (FromPopup), a double click closes the popups and
        /// sends the chosen model back to the layout instead of opening the editor; if no tab
        /// layout is found, nothing happens.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            var item = grid?.GetDataItem(e.VisibleIndex);
            if (item is FaturaTurModel model)
            {
                if (FromPopup)
                {
                    var layoutf = TabPageManager.GetTabLayout();
                    if (layoutf is not null)
                    {
                        await layoutf.ClosePopups();
                        await layoutf.SendPopupData(model);
                    }
                }
                else
                {
                    Edit(model);
                }
            }
        }


        /// <summary>
        /// Calls Api.Send directly on the calling thread and refills DataSource, then turns the
        /// loading panel off on both paths so it never stays visible after a failure.
        /// </summary>
        protected virtual void LoadGridData()
        {
            LoadingPanelVisible = true;
            var result = Api.Send<List<FaturaTurModel>>(EndPoints.FaturaTurList, null);
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                // A 200 status alone is not enough: the body's DURUM must also equal the Basarili
                // message, otherwise the error branch runs with the server's MESAJ.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    // A successful response with a null ICERIK clears the grid instead of keeping
                    // stale rows.
                    DataSource = result.Response.ICERIK ?? [];
                    LoadingPanelVisible = false;
                    StateHasChanged();
                    return;
                }
            }
            LoadingPanelVisible = false;
            Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhataolustu"]);
            StateHasChanged();
        }

        protected virtual void ClickedAddButton()
        {
            ModelObject = new();
            // Prefills kod from ApiManager.GetFirmaZmxLastKod with the arguments as given; the
            // fresh model is what Submit later sees, so it takes the insert branch when its id is
            // 0.
            ModelObject.kod = ApiManager.GetFirmaZmxLastKod(Api, 29, false)!;
            IsPopupVisible = true;
            StateHasChanged();
        }

        protected virtual void ClickedEditButton()
        {
            if (grid?.SelectedDataItem is FaturaTurModel model)
            {
                Edit(model);
            }
        }

        protected void Edit(FaturaTurModel model)
        {
            // Assigns the same instance the grid row holds, not a copy, so edits made through
            // ModelObject change that DataSource entry until the next LoadGridData replaces the
            // list.
            ModelObject = model;
            IsPopupVisible = true;
            StateHasChanged();
        }

        protected virtual async Task ClickedDeleteButton()
        {
            // The confirmation is asked before the selection is checked, so with no row selected
            // the user confirms first and only then sees the select-a-record error.
            if (await messageBoxManager!.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru") == DialogResult.Yes)
            {
                if (grid?.SelectedDataItem is not FaturaTurModel model)
                {
                    Toast?.ShowError(Localizer["silmekicinkayitseciniz"]);
                    return;
                }
                var result = Api.Send<bool>(EndPoints.FaturaTurDelete, ("id", model.id.ToString()));
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        // Deletion counts only when ICERIK is true; a false or missing value falls
                        // through to the error toast even with status OK and Basarili.
                        if (result.Response?.ICERIK ?? false)
                        {
                            Toast?.ShowSuccess(Localizer["islembasariiletamamlandi"]);
                            LoadGridData();
                            return;
                        }
                    }
                }
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhataolustu"]);
                // Reloads on failure too, so the grid matches the server after a partial or
                // rejected delete.
                LoadGridData();
            }
        }


        protected bool IsPopupVisible { get; set; }

        protected void Submit()
        {
            // For example, a model opened through Edit with id 5 is sent to FaturaTurUpdate, while
            // one built by ClickedAddButton with id 0 goes to FaturaTurInsert.
            if (ModelObject.id != 0)
            {
                var result = Api.Send<bool>(EndPoints.FaturaTurUpdate, ModelObject);
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);
                        // The popup is hidden only on success; on failure it stays open with the
                        // entered values so the user can retry.
                        IsPopupVisible = false;
                        LoadGridData();
                        return;
                    }
                }
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhataolustu"]);
            }
            else
            {
                var result = Api.Send<bool>(EndPoints.FaturaTurInsert, ModelObject);
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);
                        IsPopupVisible = false;
                        LoadGridData();
                        return;
                    }
                }
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhataolustu"]);
            }
        }

        #region TabLayoutPage
        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }

        /// <summary>
        /// Used until OnCreatingPage replaces it with the localized title.
        /// </summary>
        public string Title { get; set; } = "Fatura Grubu Tanımları";
        public string Id { get; set; } = "fatura_tur_list";
        /// <summary>
        /// Marks the page as single-instance, so opening it again calls
        /// OnSinglePageAlreadyOpenOpened instead of creating a new page.
        /// </summary>
        public bool SinglePage => true;

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Own;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        public Dictionary<string, object?>? PageParameters { get; set; }

        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        public bool FromPopup { get; set; }

        public void Dispose()
        {

        }

        /// <summary>
        /// Order matters: columns and the footer fragment are set up before LoadGridData calls
        /// StateHasChanged, so the first render already has them.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            InitializeColumnConfigs();
            Title = Localizer["faturagrubutanimlari"];

            // Assigns the backing field directly, which is the same value the FooterFragment
            // property returns.
            _footerFragment = context => builder =>
            {
                // Sequence numbers are fixed constants, 0 through 26, so Blazor's diffing can
                // match each button across renders; they must stay unique and in this order.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                    builder.OpenComponent<QuavinexTooltipButton>(2);
                    builder.AddComponentParameter(3, "TooltipText", (string)Localizer["ekle"]);
                    builder.AddComponentParameter(4, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(5, "IconCssClass", "fas fa-plus fs-4");
                // Wraps a synchronous handler in an EventCallback; the page passes itself as
                // receiver so the page re-renders after the click.
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedAddButton));
                builder.CloseComponent();

                    builder.OpenComponent<QuavinexTooltipButton>(7);
                    builder.AddComponentParameter(8, "TooltipText", (string)Localizer["duzenle"]);
                    builder.AddComponentParameter(9, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(10, "IconCssClass", "fas fa-edit fs-4");
                builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedEditButton));
                builder.CloseComponent();

                    builder.OpenComponent<QuavinexTooltipButton>(12);
                    builder.AddComponentParameter(13, "TooltipText", (string)Localizer["yenile"]);
                    builder.AddComponentParameter(14, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddComponentParameter(15, "IconCssClass", "fas fa-repeat fs-4");
                // The refresh button reuses LoadGridData, which shows its own error toast on
                // failure.
                builder.AddComponentParameter(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(17);
                builder.AddComponentParameter(18, "TooltipText", (string)Localizer["sil"]);
                builder.AddComponentParameter(19, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(20, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(22);
                builder.AddComponentParameter(23, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(24, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(25, "IconCssClass", "fas fa-times fs-4");
                // The close button asks the current tab layout to close this page, passing true as
                // the second argument; without a layout the click does nothing.
                builder.AddComponentParameter(26, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout is not null)
                    {
                        await layout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
            LoadGridData();
        }

        /// <summary>
        /// A repeat open of this single page only reloads the data; columns and footer stay as
        /// first built.
        /// </summary>
        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {
            LoadGridData();
        }
        #endregion

        #region Grid
        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int order = 0;
            // order++ hands out positions 0, 1 and 2 to the id, kod and adi columns in the order
            // they are added.
            builder.AddReadOnlyColumn(Localizer["id"], "id", order++).Width("50");
            builder.AddReadOnlyColumn(Localizer["kodu"], "kod", order++).Width("auto").MinWidth(120);
            builder.AddReadOnlyColumn(Localizer["adi"], "adi", order++).Width("auto").MinWidth(250);

            GridColumns = builder.Build();
        }

        /// <summary>
        /// An expression-bodied property, so a new GridConfig is built on every read and the height
        /// follows the current FromPopup value.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
            {
                Id = "grid-faturatur-ara",
                Height = FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)",
                EnablePaging = true,
                ShowSelectionColumn = true,
                ShowRowContextMenu = true,
                SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Row,
            };
        #endregion

        private void OnGridRowContextMenu(RowContextMenuArgs e)
        {
            // Selects the right-clicked row first so the context menu acts on the row under the
            // pointer.
            grid?.SelectRow(e.VisibleIndex, true);
            GridHelper.AddCustomItem(e, Localizer["yenile"], async () =>
            {
                LoadGridData();
            }, "fas fa-arrows-rotate");

            GridHelper.AddCustomItem(e, Localizer["duzenle"], async () =>
            {

                // Reads the item at the clicked visible index rather than the selection, matching
                // the row selected just above.
                if (grid?.GetDataItem(e.VisibleIndex) is FaturaTurModel model)
                {
                    Edit(model);
                }
            }, "fas fa-edit", grid?.SelectedDataItems?.Count <= 1);
        }

        /// <summary>
        /// Only reloads the grid, the same as the refresh button.
        /// </summary>
        private async void RefreshGrid()
        {
            LoadGridData();
        }
    }
}
