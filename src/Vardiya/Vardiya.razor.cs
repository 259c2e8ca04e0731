/*
 * Hosts an editor page, shown as a tab, for one VardiyaModel record: a header form for kod,
 * aciklama and akpas, and an inline grid of VardiyaDetModel rows with baslangic, bitis and
 * katsayi. OnCreatingPage either loads an existing record by the "id" page parameter on a
 * background task or marks a new one active, and OnAfterRender then keeps the tab title in step
 * with model.kod. Grid events add, replace and delete rows directly in model.detay, which the grid
 * also renders from. Kaydet commits any open grid edit, checks the required fields and the time
 * ranges for overlap, then calls the update or insert endpoint depending on model.id and closes
 * the tab on success.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Popup.Internal;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.Vardiya
{
    public class Vardiya : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }

        [Inject] Components.Utilities.PermissionManager permissionManager { get; set; }

        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        protected Components.General.MessageBox MessageBox { get; set; }

        protected Components.General.ToastProvider Toast { get; set; }

        [Inject] MessageBoxManager messageBoxManager { get; set; }

        [Inject] Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }

        [Inject] HttpClient HttpClient { get; set; }

        [Inject] Components.Utilities.TabLayoutManager TabPageManager { get; set; }

        [Inject] EnumService EnumService { get; set; }

        [Inject] DateTimeService DateTimeService { get; set; }

        [Inject] IJSRuntime JsRuntime { get; set; }

        [Inject] AuthStateMonitorService AuthMonitor { get; set; }

        [Inject] ParametreService parametreler { get; set; }

        [Inject] NavigationManager Navigation { get; set; }

        [Inject] Components.Utilities.ShortcutManager ShortcutManager { get; set; }

        [Inject] ApiService Api { get; set; }

        [Inject] LoadingManager LoadingManager { get; set; }

        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        /// <summary>
        /// The record being edited; the header inputs and the grid both bind to it, and
        /// OnCreatingPage replaces the whole instance when an existing record loads.
        /// </summary>
        public VardiyaModel model { get; set; } = new VardiyaModel();

        public string Title { get; set; } = "Vardiya";
        public string Id { get; set; } = "vardiya_kayit";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Icon;
        /// <summary>
        /// Footer content built once in OnInitialized and handed to the tab layout through
        /// FooterFragment.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it stays null until the first render
        /// completes; every grid handler relies on it being set.
        /// </summary>
        private Components.General.GridView grid { get; set; }
        #region OverridenMethods

        /// <summary>
        /// Called by the tab layout when the page is created; the presence of an "id" parameter
        /// decides between editing an existing record and starting a new one.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // A missing "id" key gives the default KeyValuePair, whose null Value makes id null
            // and leads to the new-record branch.
            string id = e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();

            if (!string.IsNullOrEmpty(id))
            {
                // The load runs on a separate task and is not awaited, so page creation continues
                // at once; the form first renders the empty default model and updates when the
                // response arrives.
                _ = Task.Run(() =>
                {
                    RequestResultModel<VardiyaModel> systemResult = Api.Send<VardiyaModel>(EndPoints.VardiyaGet, ("id", id));
                    if (systemResult.Status == HttpStatusCode.OK)
                    {
                        // The load counts as successful only with HTTP 200 and a DURUM equal to
                        // the Basarili message; any other result leaves the default model in place
                        // and shows nothing.
                        if (systemResult.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                        {
                            // A successful response with a null ICERIK still yields an empty model
                            // instead of a null one.
                            VardiyaModel item = systemResult.Response.ICERIK ?? new();
                            model = item;
                            // The update happens off the render context, so the re-render is
                            // queued through InvokeAsync instead of calling StateHasChanged
                            // directly.
                            InvokeAsync(StateHasChanged);
                        }
                    }
                });
            }
            else
            {
                // New records start with akpas 1, which is the entry the combo box in
                // BuildRenderTree labels with the "aktif" text.
                model.akpas = 1;
            }
        }
        /// <summary>
        /// Rebuilds the tab title from the localized label plus model.kod after every render; for
        /// example kod "A1" gives "&lt;label&gt; [ A1 ]", and an empty kod gives "&lt;label&gt; [
        /// ]".
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            string title = $"{Localizer["vardiya"]} [ {model.kod} ]";
            // The layout is refreshed only when the title text actually changes, so a render that
            // leaves kod unchanged does not trigger another tab refresh.
            if (Title != title)
            {
                Title = title;
                TabPageLayout tabLayout = TabPageManager.GetTabLayout();
                tabLayout?.RefreshPage(this);
            }
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Sets the plain localized title and builds the footer with two icon buttons: save, which
        /// runs Kaydet, and close, which closes this tab without saving.
        /// </summary>
        protected override void OnInitialized()
        {
            Title = Localizer["vardiya"];
            _footerFragment = (context) => builder =>
            {
                builder.OpenElement(120, "div");
                builder.AddAttribute(24, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(25);
                builder.AddComponentParameter(26, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(27, "IconCssClass", "fas fa-save fs-4");
                builder.AddComponentParameter(28, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => Kaydet())));
                builder.CloseComponent();
                builder.AddMarkupContent(30, "\r\n\r\n                ");
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(31);
                builder.AddComponentParameter(32, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(33, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(34, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    TabPageLayout tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        // The close button only closes the page; any unsaved header or grid
                        // changes are dropped.
                        await tabLayout.ClosePage(this, true);
                    }
                })));
                builder.CloseComponent();
                builder.CloseElement();
            };
            base.OnInitialized();
        }
        public Components.Interface.ITabLayoutPage Parent { get; set; } = null;
        public Guid GUID { get; set; } = new Guid();
        public bool SinglePage { get; } = true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }

        public void Dispose() { }
        #endregion
        /// <summary>
        /// Fills defaults for a row the grid has just started adding: both times at midnight on
        /// 1900-01-01, shown as 00:00:00, and katsayi 1. Existing rows keep their values.
        /// </summary>
        protected virtual void Grid_CustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {

            if (e.IsNew)
            {
                VardiyaDetModel model = (VardiyaDetModel)e.EditModel;
                model.baslangic = new DateTime(1900, 1, 1, 0, 0, 0);
                model.bitis = new DateTime(1900, 1, 1, 0, 0, 0);
                model.katsayi = 1;
            }
        }
        /// <summary>
        /// Writes a committed grid edit back into model.detay: new rows are appended, and edited
        /// rows replace the original object at the same position.
        /// </summary>
        protected virtual async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            // Any edit still open in the grid is committed before the row is stored.
            if (grid.IsEditingNewRow() || grid.IsEditing())
            {
                await grid?.SaveChangesAsync();
            }

            VardiyaDetModel nDet = (VardiyaDetModel)e.EditModel;
            if (e.IsNew)
            {
                model.detay.Add(nDet);
            }
            else
            {
                // Relies on e.DataItem still being in model.detay; if it were not, IndexOf would
                // return -1 and the list indexer would throw.
                model.detay[model.detay.IndexOf(e.DataItem as VardiyaDetModel)] = nDet;
            }
        }
        /// <summary>
        /// Starts a new grid row when Insert or Shift+Enter is pressed; the column header's plus
        /// icon also calls it with a made-up Insert key. Other keys do nothing.
        /// </summary>
        protected virtual async Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, Components.General.GridView grid, string idPropertyName, System.Type type)
        {
            // && binds tighter than ||, so this means (Enter with Shift) or Insert, with or
            // without Shift.
            if (e.Key == "Enter" && e.ShiftKey || e.Key == "Insert")
            {
                if (grid is not null)
                {
                    // BeginUpdate/EndUpdate wrap the commit, the cleanup and the new-row start so
                    // the grid updates once, and the finally block ends the update even if a step
                    // throws.
                    grid.BeginUpdate();
                    try
                    {
                        if (grid.IsEditingNewRow() || grid.IsEditing())
                        {
                            await grid.SaveChangesAsync();
                        }
                        // The property is looked up by name with reflection; an unknown name gives
                        // null and the cleanup is skipped, but the new row is still started.
                        var idProperty = typeof(TList).GetProperty(idPropertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                        if (idProperty != null)
                        {
                            // Removes rows whose named property is null or equals the int 0. The
                            // header passes "baslangic", so rows with a null baslangic are
                            // dropped; a boxed DateTime never equals 0. ToArray takes a snapshot
                            // first so removing items does not change the collection while it is
                            // being enumerated.
                            var emptyIdObjects = dataSource.Where(p1 => idProperty.GetValue(p1) == null || idProperty.GetValue(p1)?.Equals(0) == true).ToArray();
                            foreach (var item in emptyIdObjects)
                            {
                                dataSource.Remove(item);
                            }
                        }
                        await grid.StartEditNewRowAsync();
                    }
                    finally
                    {
                        grid.EndUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Removes the row at a visible grid index from model.detay and clears the grid selection
        /// so it no longer holds the deleted object.
        /// </summary>
        protected virtual async Task DeleteDet(int index)
        {
            // Committing an open edit first makes the visible index refer to the rows as stored,
            // including a row that was just added.
            if (grid.IsEditingNewRow() || grid.IsEditing())
            {
                await grid?.SaveChangesAsync();
            }
            // The row is fetched through the grid by visible index and then removed from
            // model.detay by object, so the list is the source of truth for what is saved.
            VardiyaDetModel nDet = (VardiyaDetModel)grid.GetDataItem(index);

            model.detay.Remove(nDet);
            grid.DeselectDataItem(nDet);
            grid.DeselectAllOnPage();
            await grid.DeselectAllAsync();
        }

        /// <summary>
        /// Saves the record: it commits the grid, checks the fields, checks the time ranges, then
        /// sends the record to the server and closes the tab when the server reports success.
        /// </summary>
        protected virtual async Task Kaydet()
        {
            #region 
            if ((grid.IsEditingNewRow() || grid.IsEditing()))
            {
                await grid.SaveChangesAsync();
            }
            // aciklama and kod are checked separately but show the same message key; checking
            // stops at the first failure, so only one error toast appears.
            if (string.IsNullOrEmpty(model.aciklama))
            {
                Toast?.ShowError(Localizer["koduveyeaadibosolamaz"]);
                return;
            }
            if (string.IsNullOrEmpty(model.kod))
            {
                Toast?.ShowError(Localizer["koduveyeaadibosolamaz"]);
                return;
            }
            // A record must have at least one detail row before any request is sent.
            if (model.detay.Count == 0)
            {
                Toast?.ShowError(Localizer["satirlariolmayanbelgeeklenemez"]);
                return;
            }

            // Compares each row with every other row as half-open ranges: two rows overlap when
            // each starts before the other ends. For example, 08:00–16:00 and 15:00–23:00 overlap
            // (08<23 and 16>15), while 08:00–16:00 and 16:00–20:00 do not, because 16>16 is false.
            // The first overlap found stops the save.
            foreach (var item in model.detay)
            {
                List<VardiyaDetModel> lst = model.detay.ToList();

                // Removing the current row from the copy keeps it from being compared with itself;
                // Remove drops the first element equal to it.
                lst.Remove(item);
                if (lst.Count > 0)
                {
                    if (lst.Any(l => item.baslangic < l.bitis && item.bitis > l.baslangic))
                    {
                        Toast?.ShowError(Localizer["secilensaataraligindavardiyabulunmakta"]);
                        return;
                    }
                }
            }
            // A nonzero id means the record already exists and is updated; zero sends it to the
            // insert endpoint instead.
            if (model.id != 0)
            {
                RequestResultModel<bool> systemResult = Api.Send<bool>(EndPoints.VardiyaUpdate, model);
                if (systemResult.Status == HttpStatusCode.OK)
                {
                    if (systemResult.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                    {
                        // The update counts as successful only when the server returns true in
                        // ICERIK as well as a successful DURUM; any other outcome leaves the tab
                        // open and shows no message.
                        if (systemResult.Response.ICERIK)
                        {
                            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);

                            TabPageLayout tabLayout = TabPageManager.GetTabLayout();
                            if (tabLayout != null)
                            {
                                await tabLayout.ClosePage(this, true);
                            }
                        }
                    }
                }
            }
            else
            {
                // For an insert, the returned int is not read; a successful DURUM alone shows the
                // toast and closes the tab.
                RequestResultModel<int> systemResult = Api.Send<int>(EndPoints.VardiyaInsert, model);
                if (systemResult.Status == HttpStatusCode.OK)
                {
                    if (systemResult.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                    {
                        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);

                        TabPageLayout tabLayout = TabPageManager.GetTabLayout();
                        if (tabLayout != null)
                        {
                            await tabLayout.ClosePage(this, true);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Builds the page by hand: a header card with the kod and aciklama inputs and the akpas
        /// combo, a grid card bound to model.detay, and then the MessageBox and ToastProvider,
        /// whose instances are captured into properties.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row mt-4");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-10 d-flex flex-column fs-7 m-5 mt-4 pe-10 gap-2");
            builder.OpenComponent<Components.InputGroups.QUAVINEXInput<string>>(6);
            builder.AddComponentParameter(7, "InfoTooltip", (string)Localizer["tooltip_vardiya_kod"]);
            builder.AddComponentParameter(8, "Type", InputGroupType.Code);
            builder.AddComponentParameter(9, "Label", (string)Localizer["kod"]);
            builder.AddComponentParameter(10, "LabelCssClass", "col-1 text-start quavinex-default-input-text");
            builder.AddComponentParameter(11, "DivCssClass", "align-items-center col-10 d-flex");
            builder.AddComponentParameter(12, "Value", model.kod);
            builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.kod = value));
            // The ValueExpression lambdas point each input at the model property it edits, which
            // the input components receive alongside Value and ValueChanged.
            builder.AddComponentParameter(14, "ValueExpression", (Expression<Func<string>>)(() => model.kod));
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\r\n            ");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "col-10 col-md-12 d-flex flex-md-row flex-column flex-wrap flex-md-nowrap mt-2");
            builder.OpenComponent<Components.InputGroups.QUAVINEXInput<string>>(18);
            builder.AddComponentParameter(19, "InfoTooltip", (string)Localizer["tooltip_vardiya_adi"]);
            builder.AddComponentParameter(20, "Type", InputGroupType.Name);
            // The aciklama input is given a 20-character maximum; kod has no length parameter
            // here.
            builder.AddComponentParameter(21, "MaxLength", (int?)20);
            builder.AddComponentParameter(22, "Label", (string)Localizer["adi"]);
            builder.AddComponentParameter(23, "LabelCssClass", "col-1 text-start quavinex-default-input-text");
            builder.AddComponentParameter(24, "DivCssClass", "align-items-center col-12 col-md-10 d-flex me-0 me-md-2");
            builder.AddComponentParameter(25, "Value", model.aciklama);
            builder.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.aciklama = value));
            builder.AddComponentParameter(27, "ValueExpression", (Expression<Func<string>>)(() => model.aciklama));
            builder.CloseComponent();
            builder.AddMarkupContent(28, "\r\n                ");
            builder.OpenComponent<Components.ComboBoxInput<KeyValuePair<int, string>, int?>>(29);
            builder.AddComponentParameter(30, "Label", (string)Localizer["aktifpasif"]);
            builder.AddComponentParameter(31, "InfoTooltip", (string)Localizer["tooltip_vardiya_aktifpasif"]);
            builder.AddComponentParameter(32, "ValueFieldName", "Key");
            builder.AddComponentParameter(33, "TextFieldName", "Value");
            builder.AddComponentParameter(34, "AllowUserInput", false);
            // The combo lists the two akpas choices as key/value pairs, 1 and 0, and binds to the
            // Key; AllowUserInput false limits the value to these entries.
            builder.AddComponentParameter(35, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string>
            {
                { 1, Localizer["aktif"] },
                { 0, Localizer["pasif"] }
            });
            builder.AddComponentParameter(36, "LabelCssClass", "quavinex-default-input-text col-1 col-md-4 me-0 me-md-3 text-start");
            builder.AddComponentParameter(37, "DivCssClass", "align-items-center col-12 col-md-3 d-flex mt-2 mt-md-0");
            builder.AddComponentParameter(38, "CssClass", "p-1 w-100 w-md-auto");
            builder.AddComponentParameter(39, "Value", model.akpas);
            builder.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => model.akpas = value));
            builder.AddComponentParameter(41, "ValueExpression", (Expression<Func<int?>>)(() => model.akpas));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(42, "\r\n\r\n");
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "card mb-2");
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(47, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "w-100 overflow-hidden");
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "row mx-0");
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "col-12");
            builder.OpenComponent<Components.General.GridView>(54);
            // The grid edits model.detay directly, and EditModelSaving and DeleteDet change that
            // same list.
            builder.AddComponentParameter(55, "Data", (object)model.detay);
            builder.AddComponentParameter(56, "style", "height: 39vh;");
            builder.AddComponentParameter(57, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(58, "FocusedRowEnabled", false);
            builder.AddComponentParameter(59, "AllowColumnReorder", true);
            builder.AddComponentParameter(60, "CustomCellColumns", true);
            builder.AddComponentParameter(61, "TextWrapEnabled", false);
            builder.AddComponentParameter(62, "Pager", false);
            builder.AddComponentParameter(63, "ValidationEnabled", false);
            builder.AddComponentParameter(64, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, new Func<GridEditModelSavingEventArgs, Task>(Grid_EditModelSaving)));
            builder.AddComponentParameter(65, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, new Action<GridCustomizeEditModelEventArgs>(Grid_CustomizeEditModel)));
            builder.AddComponentParameter(66, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            // EditCell mode edits one cell at a time, and new rows open at the bottom of the grid.
            builder.AddComponentParameter(67, "EditMode", GridEditMode.EditCell);
            builder.AddAttribute(68, "Columns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<DxGridCommandColumn>(69);
                columns.AddComponentParameter(70, "Width", "65px");
                columns.AddAttribute(71, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => header =>
                {
                    header.OpenElement(72, "a");
                    header.AddAttribute(73, "style", "text-decoration: none;");
                    header.AddAttribute(74, "class", "cursor-pointer");
                    // The plus icon in the header reuses the Insert shortcut, passing model.detay
                    // and "baslangic" as the property to check when removing blank rows.
                    header.AddAttribute(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Grid_KeyUp(new KeyboardEventArgs { Key = "Insert" }, model.detay, grid, "baslangic", typeof(int?))));
                    header.AddMarkupContent(76, "<i class=\"fas fa-plus user-select-none fs-2 text-primary\"></i>");
                    header.CloseElement();
                }));
                columns.AddAttribute(77, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
                {
                    cell.OpenElement(78, "a");
                    cell.AddAttribute(79, "style", "text-decoration: none;");
                    cell.AddAttribute(80, "class", "cursor-pointer");
                    // In display mode the trash icon deletes the row at this visible index through
                    // DeleteDet.
                    cell.AddAttribute(81, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteDet(context.VisibleIndex)));
                    cell.AddMarkupContent(82, "<i class=\"fas fa-trash-alt user-select-none fs-2 text-primary\"></i>");
                    cell.CloseElement();
                }));
                columns.AddAttribute(83, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => cell =>
                {
                    cell.OpenElement(84, "a");
                    cell.AddAttribute(85, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        // A null DataItem means the row being edited is a new row not yet in
                        // model.detay, so the edit is cancelled; an existing row is deleted
                        // through DeleteDet.
                        if (context.DataItem == null)
                        {
                            await grid?.CancelEditAsync();
                        }
                        else
                        {
                            await DeleteDet(context.VisibleIndex);
                        }
                    }));
                    cell.AddAttribute(86, "style", "text-decoration: none;");
                    cell.AddAttribute(87, "class", "cursor-pointer");
                    cell.AddMarkupContent(88, "<i class=\"fas fa-trash-alt user-select-none fs-2 text-primary\"></i>");
                    cell.CloseElement();
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(89, "\r\n                            ");
                columns.OpenComponent<DxGridDataColumn>(90);
                columns.AddComponentParameter(91, "Caption", (string)Localizer["baslangic"]);
                columns.AddComponentParameter(92, "FieldName", "baslangic");
                columns.AddComponentParameter(93, "Width", "auto");
                columns.AddComponentParameter(94, "DisplayFormat", "HH:mm:ss");
                columns.AddAttribute(95, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => cell =>
                {
                    VardiyaDetModel detModel = context.EditModel as VardiyaDetModel;
                    // The editor works on the time of day only; GetTime turns the stored DateTime
                    // into a TimeSpan for the mask, and CreateTime turns the edited TimeSpan back
                    // into a DateTime written straight into the edit model.
                    TimeSpan time = Client.Utilities.Extensions.GetTime(detModel.baslangic.GetValueOrDefault());
                    cell.OpenComponent<DxMaskedInput<TimeSpan>>(96);
                    cell.AddComponentParameter(97, "Value", time);
                    cell.AddComponentParameter(98, "ValueChanged", EventCallback.Factory.Create<TimeSpan>(this, val => detModel.baslangic = Client.Utilities.Extensions.CreateTime(val)));
                    cell.AddComponentParameter(99, "CssClass", "cw-320");
                    cell.AddComponentParameter(100, "Mask", "hh:mm:ss");
                    cell.AddAttribute(101, "ChildContent", (RenderFragment)(mask =>
                    {
                        mask.OpenComponent<DxTimeSpanMaskProperties>(102);
                        mask.AddComponentParameter(103, "CaretMode", MaskCaretMode.Advancing);
                        mask.AddComponentParameter(104, "OutOfBoundsValueProcessMode", default(TimeSpanOutOfBoundsValueProcessMode));
                        mask.CloseComponent();
                    }));
                    cell.CloseComponent();
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(105, "\r\n                            ");
                columns.OpenComponent<DxGridDataColumn>(106);
                columns.AddComponentParameter(107, "Caption", (string)Localizer["bitis"]);
                columns.AddComponentParameter(108, "FieldName", "bitis");
                columns.AddComponentParameter(109, "Width", "auto");
                columns.AddComponentParameter(110, "DisplayFormat", "HH:mm:ss");
                columns.AddAttribute(111, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => cell =>
                {
                    VardiyaDetModel detModel = context.EditModel as VardiyaDetModel;
                    // Same conversion as the baslangic editor, applied to bitis.
                    TimeSpan time = Client.Utilities.Extensions.GetTime(detModel.bitis.GetValueOrDefault());
                    cell.OpenComponent<DxMaskedInput<TimeSpan>>(112);
                    cell.AddComponentParameter(113, "Value", time);
                    cell.AddComponentParameter(114, "ValueChanged", EventCallback.Factory.Create<TimeSpan>(this, val => detModel.bitis = Client.Utilities.Extensions.CreateTime(val)));
                    cell.AddComponentParameter(115, "CssClass", "cw-320");
                    cell.AddComponentParameter(116, "Mask", "hh:mm:ss");
                    cell.AddAttribute(117, "ChildContent", (RenderFragment)(mask =>
                    {
                        mask.OpenComponent<DxTimeSpanMaskProperties>(118);
                        mask.AddComponentParameter(119, "CaretMode", MaskCaretMode.Advancing);
                        mask.AddComponentParameter(120, "OutOfBoundsValueProcessMode", default(TimeSpanOutOfBoundsValueProcessMode));
                        mask.CloseComponent();
                    }));
                    cell.CloseComponent();
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(121, "\r\n                            ");
                columns.OpenComponent<DxGridDataColumn>(122);
                columns.AddComponentParameter(123, "Caption", (string)Localizer["sure"]);
                columns.AddComponentParameter(124, "Name", "sure");
                columns.AddComponentParameter(125, "Width", "auto");
                columns.AddComponentParameter(126, "DataRowEditorVisible", false);
                // The duration is computed for display and has no field or editor. It is bitis
                // minus baslangic with nulls treated as DateTime.MinValue; for example, 08:00 to
                // 16:30 on the same date shows 08:30:00, and 22:00 to 06:00 on the same date shows
                // -16:00:00.
                columns.AddAttribute(127, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
                {
                    VardiyaDetModel det = context.DataItem as VardiyaDetModel ?? new VardiyaDetModel();
                    TimeSpan sure = det.bitis.GetValueOrDefault().Subtract(det.baslangic.GetValueOrDefault());
                    cell.AddContent(128, sure.ToString());
                }));
                // While the row is in edit mode the same difference is shown from the edit model,
                // so it follows the values being typed.
                columns.AddAttribute(129, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => cell =>
                {
                    VardiyaDetModel det = context.EditModel as VardiyaDetModel ?? new VardiyaDetModel();
                    TimeSpan sure = det.bitis.GetValueOrDefault().Subtract(det.baslangic.GetValueOrDefault());
                    cell.AddContent(130, sure.ToString());
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(131, "\r\n                            ");
                columns.OpenComponent<DxGridDataColumn>(132);
                columns.AddComponentParameter(133, "Caption", (string)Localizer["katsayi"]);
                // katsayi uses the grid's default editor; new rows start at 1 from
                // Grid_CustomizeEditModel.
                columns.AddComponentParameter(134, "FieldName", "katsayi");
                columns.AddComponentParameter(135, "Width", "auto");
                columns.CloseComponent();
            }));
            // The grid instance is captured after it renders, which gives the handlers above a
            // non-null grid once the page is shown.
            builder.AddComponentReferenceCapture(136, value => grid = (Components.General.GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(137, "\r\n\r\n");
            builder.OpenComponent<Components.General.MessageBox>(138);
            builder.AddComponentReferenceCapture(139, value => MessageBox = (Components.General.MessageBox)value);
            builder.CloseComponent();
            builder.AddMarkupContent(140, "\r\n");
            builder.OpenComponent<Components.General.ToastProvider>(141);
            // Toast is captured here, after the first render, which is why each toast call
            // elsewhere uses the null-conditional operator.
            builder.AddComponentReferenceCapture(142, value => Toast = (Components.General.ToastProvider)value);
            builder.CloseComponent();
        }
    }
}
