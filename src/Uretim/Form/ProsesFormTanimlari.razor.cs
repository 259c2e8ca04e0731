/*
 * Code-behind for a Blazor tab page that shows process/quality form definitions in a DevExpress
 * grid and saves changes through ApiService. On first render it loads the rows into DataSource,
 * and the grid edits that list. The save handler sends the edit model to the insert or update
 * endpoint and copies the server's result into DataSource. The delete handler asks for
 * confirmation first. FormList provides the form definitions used to fill each row's type name,
 * and each handler accepts a reply only when the HTTP status is OK and DURUM equals the LISTELENDI
 * message.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using System.Net;
using Client.Utilities;
using Client.Services;
using Starterkit._keenthemes.libs;
using QUAVINEXModels.Utilities;

namespace Client.Pages.Uretim.Form
{
    public partial class ProsesFormTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Properties

        /// <summary>
        /// Default heading; OnInitializedAsync replaces it with the localized text.
        /// </summary>
        public string Title { get; set; } = "Üretim Proses/Kalite Form Tanımları";
        public string Id { get; set; } = "uretim_prosesform_tanimlari";
        #region Components

        MessageBox MessageBox { get; set; }
        ToastProvider Toast { get; set; }
        GridView grid { get; set; }

        #endregion

        #region Services

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        #endregion

        #region Page

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabPageFooterType FooterType { get; set; }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }

        #endregion

        #region Properties

        #region Datas
        /// <summary>
        /// Starts true so the loading panel is visible until the first-render fetch completes.
        /// </summary>
        private bool LoadingPanel { get; set; } = true;

        private List<ProsesFormTanimlariModel> DataSource { get; set; } = new List<ProsesFormTanimlariModel>();

        List<FormTanimlariModel> formList;
        ProsesFormTanimlari_AlanComponent AlanComponent { get; set; }
        /// <summary>
        /// Each read sends a new request, so two reads cost two calls. On success the field is
        /// replaced, with a null ICERIK becoming an empty list. On failure the last successful list
        /// is returned, or an empty list if none was ever loaded, so callers never get null.
        /// </summary>
        protected virtual List<FormTanimlariModel> FormList
        {
            get
            {
                var m = Api.Send<List<FormTanimlariModel>>(EndPoints.UretimFormTanimlariGetList);
                if (m.Status == HttpStatusCode.OK)
                {
                    if (m.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.LISTELENDI))
                    {
                        formList = m.Response?.ICERIK ?? new List<FormTanimlariModel>();
                    }
                }
                return formList ?? (formList = new List<FormTanimlariModel>());
            }
        }
        #endregion
        #endregion

        #endregion
        #region Methods

        /// <summary>
        /// Loading runs after the first render rather than in initialization. The first
        /// StateHasChanged shows the panel, and the second hides it once data is in place. A non-OK
        /// status and an unexpected DURUM both give the same toast and leave DataSource empty.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                LoadingPanel = true;
                StateHasChanged();

                var m = Api.Send<List<ProsesFormTanimlariModel>>(EndPoints.UretimProsesFormTanimlariGetList);
                if (m.Status == HttpStatusCode.OK)
                {
                    if (m.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.LISTELENDI))
                        DataSource = m.Response.ICERIK ?? new List<ProsesFormTanimlariModel>();
                    else
                        Toast?.ShowError(Localizer["verilergetirilemedilutfendahasonratekrardeneiyiniz"]);
                }
                else
                    Toast?.ShowError(Localizer["verilergetirilemedilutfendahasonratekrardeneiyiniz"]);

                LoadingPanel = false;
                StateHasChanged();
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Handles both new and edited rows from the grid's edit form. Whenever a reply is
        /// rejected, e.Cancel is set so the grid does not complete the edit, and the server's MESAJ
        /// is shown if present, otherwise a localized fallback.
        /// </summary>
        private async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            var editableData = e.EditModel as ProsesFormTanimlariModel;

            if (e.IsNew)
            {
                var m = Api.Send<int>(EndPoints.UretimProsesFormTanimlariInsert, editableData);

                if (m.Status == HttpStatusCode.OK)
                {
                    if (m.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.LISTELENDI))
                    {
                        // For an insert, ICERIK carries the new record's id. Setting it before
                        // adding keeps later updates and deletes addressed to the right row.
                        editableData.id = m.Response.ICERIK;
                        // The type name is not part of the insert request, so it is looked up
                        // locally. An unmatched tur, such as the default 0, gives an empty string.
                        editableData.tur_adi = FormList.FirstOrDefault(l => l.id == editableData.tur)?.adi ?? "";
                        DataSource.Add(editableData);
                    }
                    else
                    {
                        e.Cancel = true;
                        Toast?.ShowError(m.Response?.MESAJ ?? Localizer["kayitisleminizyapilamadilutfentekrardeneyiniz"]);
                    }
                }
                else
                {
                    e.Cancel = true;
                    Toast?.ShowError(m.Response?.MESAJ ?? Localizer["kayitisleminizyapilamadilutfentekrardeneyiniz"]);
                }
            }
            else
            {
                var m = Api.Send<bool>(EndPoints.UretimProsesFormTanimlariUpdate, editableData);
                // Runs before the status check, so the edit model gets the refreshed name even
                // when the update is rejected. Only the list replacement depends on success.
                editableData.tur_adi = FormList.FirstOrDefault(l => l.id == editableData.tur)?.adi ?? "";
                if (m.Status == HttpStatusCode.OK)
                {
                    if (m.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.LISTELENDI))
                    {
                        // The edit model is a separate object from the grid's row, so the original
                        // item (e.DataItem) is located by reference and swapped for the edited
                        // copy. The grid then shows the saved values.
                        DataSource[DataSource.IndexOf(e.DataItem as ProsesFormTanimlariModel)] = editableData;
                    }
                    else
                    {
                        e.Cancel = true;
                        Toast?.ShowError(m.Response?.MESAJ ?? Localizer["guncellemeisleminizyapilamadilutfentekrardeneyiniz"]);
                    }
                }
                else
                {
                    e.Cancel = true;
                    Toast?.ShowError(m.Response?.MESAJ ?? Localizer["guncellemeisleminizyapilamadilutfentekrardeneyiniz"]);
                }
            }
        }

        /// <summary>
        /// Deletes the row at the given grid index after a Yes/No confirmation. The row is removed
        /// from DataSource only when the status is OK, DURUM matches, and ICERIK is true. The three
        /// failure paths share one fallback message.
        /// </summary>
        protected virtual async Task DeleteItem(int index)
        {
            var result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (result == DialogResult.No)
                return;

            // The item is resolved after the dialog closes. A null result, from a missing grid or
            // an index with no data item, ends the method without a request.
            var item = grid?.GetDataItem(index) as ProsesFormTanimlariModel;
            if (item == null)
                return;

            // The id goes as a named string parameter rather than in a request body.
            var m = Api.Send<bool>(EndPoints.UretimProsesFormTanimlariDelete, ("id", item.id.ToString()));

            if (m.Status == HttpStatusCode.OK)
            {
                if (m.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.LISTELENDI))
                {
                    if (m.Response?.ICERIK == true)
                        DataSource.Remove(item);
                    else
                        Toast?.ShowError(m.Response?.MESAJ ?? Localizer["statusilinirkentabirhataolustu"]);
                }
                else
                    Toast?.ShowError(m.Response?.MESAJ ?? Localizer["statusilinirkentabirhataolustu"]);
            }
            else
                Toast?.ShowError(m.Response?.MESAJ ?? Localizer["statusilinirkentabirhataolustu"]);
        }

        /// <summary>
        /// Only new rows are changed. They start with tur set to 0, while edited rows keep their
        /// stored type.
        /// </summary>
        protected virtual void Grid_CustimizeEditModel(GridCustomizeEditModelEventArgs e)
        {
            if (e.IsNew)
            {
                var model = e.EditModel as ProsesFormTanimlariModel;

                model.tur = 0;
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Replaces the default Title with the localized resource so the tab heading follows
            // the current culture.
            Title = Localizer["uretimproseskaliteformtanimlari"];
        }

        public void Dispose()
        {
        }

        #endregion
    }
}
