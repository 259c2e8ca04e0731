/*
 * A code-built Blazor page shows form definitions (id, name, description) in an editable grid and
 * saves each change through API calls. BuildRenderTree wraps the grid in a loading panel and
 * captures the MessageBox and Toast components. On first render, OnAfterRenderAsync fills
 * DataSource from the list endpoint. Row buttons start editing or call DeleteItem, and saving a
 * row raises Grid_EditModelSaving, which calls insert or update. The handlers change the shared
 * DataSource list only after the server confirms, and a saveCancelled flag tells the save button
 * whether the edit went through.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using ClosedXML.Excel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using Client.Components.Models;
using System.Net;
using DevExpress.Data;
using DevExpress.XtraReports.UI;
using System.IO.Compression;
using System.Xml.Linq;
using System.Net.Http.Json;
using DevExpress.XtraPrinting;

namespace Client.Pages.Uretim.Form
{
    /// <summary>
    /// Implementing ITabLayoutPage lets the tab layout host this page; the members under the
    /// TabLayout region serve that interface.
    /// </summary>
    public class FormTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// MessageBox Sınıfı 
        /// </summary>
        MessageBox MessageBox { get; set; }

        /// <summary>
        /// Captured the same way as MessageBox; every error path reports through it with a
        /// localized fallback text.
        /// </summary>
        ToastProvider Toast { get; set; }


        #region Inject Edilen Bileşenler ve Servisler
        /// <summary>
        /// Used for column captions, with each field name as the key, and for all toast and dialog
        /// texts.
        /// </summary>
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; } // Permission manager'ı inject et

        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }
        #endregion Inject Edilen Bileşenler ve Servisler

        /// <summary>
        /// Starts true so the panel blocks the grid until the first load finishes; VisibleChanged
        /// writes the panel's own changes back here.
        /// </summary>
        private bool LoadingPanel { get; set; } = true;

        /// <summary>
        /// The same list instance is handed to the grid, and insert, update and delete change it in
        /// place, so the grid updates without reloading from the server.
        /// </summary>
        List<FormTanimlariModel> DataSource { get; set; } = [];
        GridView grid;
        /// <summary>
        /// Copied from e.Cancel at the end of Grid_EditModelSaving and read by the save button
        /// right after SaveChangesAsync returns.
        /// </summary>
        private bool saveCancelled;

        #region Layout

        /// <summary>
        /// The sequence numbers are fixed constants, as RenderTreeBuilder needs for diffing; the
        /// three nested divs close before the MessageBox and Toast are added.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "tab-pane fade show active");
            builder.AddAttribute(4, "id", "uretim_statu");
            builder.AddAttribute(5, "role", "tabpanel");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(8, "style", "border-start-start-radius: 0px;");

            builder.OpenComponent<LoadingPanelComponent>(9);
            builder.AddComponentParameter(10, "IsContentBlocked", true);
            builder.AddComponentParameter(11, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(12, "IndicatorAreaVisible", false);
            builder.AddComponentParameter(13, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(14, "ZIndex", (int?)10);
            builder.AddComponentParameter(15, "Visible", LoadingPanel);
            builder.AddComponentParameter(16, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanel = value));
            // The grid is passed as the panel's child content, so the panel overlays the grid
            // while LoadingPanel is true.
            builder.AddAttribute(17, "ChildContent", (RenderFragment)BuildGrid);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<MessageBox>(18);
            builder.AddComponentReferenceCapture(19, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(20);
            builder.AddComponentReferenceCapture(21, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        private void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridView>(0);
            // The grid reads DataSource directly; row objects are the FormTanimlariModel instances
            // held in that list.
            builder.AddComponentParameter(1, "Data", DataSource);
            builder.AddComponentParameter(2, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(3, "ShowFilterRow", true);
            builder.AddComponentParameter(4, "style", "height: calc(100vh - 100px);");
            builder.AddComponentParameter(5, "TextWrapEnabled", false);
            builder.AddComponentParameter(6, "ValidationEnabled", false);
            // Edits take place inline in the row, and the grid's own validation is turned off, so
            // only the server decides whether a row is accepted.
            builder.AddComponentParameter(7, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, Grid_CustimizeEditModel));
            builder.AddComponentParameter(8, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
            builder.AddComponentParameter(9, "EditMode", GridEditMode.EditRow);
            builder.AddAttribute(10, "Columns", (RenderFragment)BuildColumns);
            builder.AddComponentReferenceCapture(11, value => grid = (GridView)value);
            builder.CloseComponent();
        }

        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridCommandColumn>(0);
            builder.AddComponentParameter(1, "Width", "80px");
            builder.AddAttribute(2, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => BuildHeaderButtons));
            // VisibleIndex is the row's position among displayed rows, after filtering, and
            // DeleteItem and StartEditRowAsync both resolve the row through it.
            builder.AddAttribute(3, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => b => BuildRowButtons(b, context.VisibleIndex)));
            builder.AddAttribute(4, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => BuildEditButtons));
            builder.CloseComponent();

            // The id column is hidden and left out of the edit row, because a new row's id is
            // filled in from the insert response.
            AddDataColumn(builder, "id", false);
            AddDataColumn(builder, "adi");
            AddDataColumn(builder, "aciklama");
        }

        private void BuildHeaderButtons(RenderTreeBuilder builder)
        {
            // Permissions are checked on each render; without this permission the header cell
            // stays empty and no new row can be started.
            if (permissionManager.HasPermission("Uretim.FormGruplari.Ekle"))
                AddIconLink(builder, "fa-plus", () => grid?.StartEditNewRowAsync());
        }

        private void BuildRowButtons(RenderTreeBuilder builder, int visibleIndex)
        {
            if (permissionManager.HasPermission("Uretim.FormGruplari.Duzenle"))
                AddIconLink(builder, "fa-pen", () => grid?.StartEditRowAsync(visibleIndex));
            if (permissionManager.HasPermission("Uretim.FormGruplari.Sil"))
                AddIconLink(builder, "fa-trash-alt", () => DeleteItem(visibleIndex));
        }

        private void BuildEditButtons(RenderTreeBuilder builder)
        {
            // SaveChangesAsync raises Grid_EditModelSaving. If that handler cancelled, the edit
            // row stays open with the user's input. Otherwise, after a 10 ms wait, a fresh new row
            // opens so entries can follow one another. This happens after editing an existing row
            // as well.
            AddIconLink(builder, "fa-save", async () =>
            {
                saveCancelled = false;
                await grid?.SaveChangesAsync();
                if (saveCancelled)
                    return;
                await Task.Delay(10);
                await grid?.StartEditNewRowAsync();
            });
            // Cancelling drops the grid's edit model; DataSource is untouched because it only
            // changes inside the saving handler.
            AddIconLink(builder, "fa-times", () => grid?.CancelEditAsync());
        }

        /// <summary>
        /// Creating the callback with this as receiver makes the component re-render after the
        /// click handler's task completes.
        /// </summary>
        private void AddIconLink(RenderTreeBuilder builder, string icon, Func<Task> onClick)
        {
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "style", "text-decoration: none;");
            builder.AddAttribute(2, "class", "cursor-pointer");
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddMarkupContent(4, $"<i class=\"text-primary fas {icon} user-select-none fs-1\"></i>");
            builder.CloseElement();
        }

        /// <summary>
        /// When visible is false, the column is hidden both in the rows and in the edit row;
        /// otherwise sequences 3 and 4 are skipped.
        /// </summary>
        private void AddDataColumn(RenderTreeBuilder builder, string fieldName, bool visible = true)
        {
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", (string)Localizer[fieldName]);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            if (!visible)
            {
                builder.AddComponentParameter(3, "DataRowEditorVisible", false);
                builder.AddComponentParameter(4, "Visible", false);
            }
            builder.AddComponentParameter(5, "Width", "auto");
            builder.AddComponentParameter(6, "MinWidth", 100);
            builder.CloseComponent();
        }

        #endregion Layout

        #region Interface Methods

        /// <summary>
        /// Data loads on the first render, not during initialization, so the captured Toast exists
        /// when an error has to be shown. StateHasChanged is called before the fetch, to show the
        /// panel, and after it, to show the rows.
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                LoadingPanel = true;
                StateHasChanged();
                // The list call sends no parameters; the result carries an HTTP status plus a
                // response envelope with DURUM, ICERIK and MESAJ.
                var result = Api.Send<List<FormTanimlariModel>>(EndPoints.UretimFormTanimlariGetList, null);
                if (result.Status== HttpStatusCode.OK)
                {
                    // Success means that DURUM equals the message text of NUMARATOR.BASARILI; any
                    // other value, or a null response, falls through to the error toast.
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        // A null ICERIK becomes an empty list, so the grid never receives null.
                        DataSource = result.Response.ICERIK ?? [];
                    }
                    else
                        Toast?.ShowError(Localizer["verilergetirilemedilutfenlatertryagain"]);

                }
                else
                    Toast?.ShowError(Localizer["verilergetirilemedilutfenlatertryagain"]);
                LoadingPanel = false;
                StateHasChanged();
            }
            return base.OnAfterRenderAsync(firstRender);
        }

      
        /// <summary>
        /// This default is replaced in OnInitializedAsync by the localized title.
        /// </summary>
        public string Title { get; set; } = "Üretim Form Tanımları";
        /// <summary>
        /// UI Explorer da hiyerarşide listede görünecek benzersiz isim 
        /// Title da olabilir değilde 
        /// </summary>
        public string Id { get; set; } = "uretim_form_tanimlari";

        /// <summary>
        /// Any dialog answer other than No goes on to deletion. If no data item is found at the
        /// index, the method ends without a message.
        /// </summary>
        protected virtual async Task DeleteItem(int index)
        {
            var ref_resulta = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (ref_resulta == DialogResult.No)
                return;
            var item = grid?.GetDataItem(index) as FormTanimlariModel;
            if (item != null)
            {
                // The id travels as a name-value pair; the server reports the outcome as a bool in
                // ICERIK.
                var result = Api.Send<bool>(EndPoints.UretimFormTanimlariDelete, new[] { ("id", item.id.ToString()) });
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        // The row is removed only when the status is OK, DURUM is a success and
                        // ICERIK is true; every other case reaches the error toast below.
                        if(result.Response?.ICERIK??false)
                        {
                            DataSource.Remove(item);
                            return;
                        }
                    }
                }
                // The server's MESAJ takes priority over the local fallback text.
                Toast?.ShowError(result.Response?.MESAJ??Localizer["statusilinirkenbirhataolustu"]);
            }
        }

        protected virtual void Grid_CustimizeEditModel(GridCustomizeEditModelEventArgs e)
        {
            if (e.IsNew)
            {
                var model = (FormTanimlariModel)e.EditModel;
            }
        }
        /// <summary>
        /// Any failure, whether a non-OK status or a DURUM other than success, sets e.Cancel, which
        /// keeps the edit row open and, through saveCancelled, stops the save button from opening
        /// another row.
        /// </summary>
        protected async Task Grid_EditModelSaving(DevExpress.Blazor.GridEditModelSavingEventArgs e)
        {
            FormTanimlariModel editModel = (FormTanimlariModel)e.EditModel;
            if (e.IsNew)
            {
                var result = Api.Send<int>(EndPoints.UretimFormTanimlariInsert, editModel);
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        // The insert returns the new key; for example, a returned 42 becomes
                        // editModel.id = 42 before the row is appended, so a later update or
                        // delete sends that id.
                        editModel.id = result.Response.ICERIK;
                        DataSource.Add(editModel);
                    }
                    else
                    {
                        e.Cancel = true;
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["kayitisleminizyapilamadilutfentekrardeneyiniz"]);
                    }
                }
                else
                {
                    e.Cancel = true;
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["kayitisleminizyapilamadilutfentekrardeneyiniz"]);
                }
            }
            else
            {
                var result = Api.Send<bool>(EndPoints.UretimFormTanimlariUpdate, editModel);
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    {
                        // IndexOf finds the original data item by reference and the slot is
                        // overwritten with the edited model; the update response's bool content is
                        // not checked, only DURUM.
                        DataSource[DataSource.IndexOf((e.DataItem as FormTanimlariModel)!)] = editModel;
                    }
                    else
                    {
                        e.Cancel = true;
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["guncellemeisleminizyapilamadilutfentekrardeneyiniz"]);
                    }
                }
                else
                {
                    e.Cancel = true;
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["guncellemeisleminizyapilamadilutfentekrardeneyiniz"]);
                }
            }
            // Recorded for both insert and update, so the save button sees the outcome whichever
            // branch ran.
            saveCancelled = e.Cancel;
        }

        #endregion Interface Methods

        #region TabLayout

        /// <summary>
        /// Üst sayfayı işaret eder null olabilir 
        /// </summary>
        public ITabLayoutPage Parent { get; set; }

        /// <summary>
        /// Sayfaya ait benzersiz değer 
        /// </summary>
        public Guid GUID { get; set; }

        /// <summary>
        /// Multipage false ise sayfa tek başına kalmış list page ise işaretlenmelidir false ise işaretlenmesine gerek yoktur.
        /// </summary>
        public bool SinglePage => true;

        /// <summary>
        /// Standart Buttonları Kullanacaksa bu modda çalışmalı dm=materialdesing , st=standart
        /// </summary>
        public TabPageFooterType FooterType { get; set; }

        /// <summary>
        /// Standart Footerdaki hangi Buttonların GÖRÜNMEZ olacağunu belirler tanımlanmazsa hepsi görünür olur
        /// </summary>
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        /// <summary>
        /// Diğer sayfalardan gönderilen parametreler bu değişken üzerinden alınabilir 
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; }

        /// <summary>
        /// Backing field for FooterFragment; this page never sets it itself.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// st dışında kalan standart footerİn dışında kullanılan Editör 
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Runs before the first render, so the tab shows the localized title from the start
        /// instead of the hard-coded default.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["uretimfomrtanimlari"];
        }

        public void Dispose()
        {

        }
        #endregion TabLayout
    }
}
