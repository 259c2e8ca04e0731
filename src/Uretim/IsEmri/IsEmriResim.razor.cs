/*
 * Shows the files attached to an uretim record as a tab page with three tabs, each pairing a grid
 * with a preview pane. It lets the user upload, edit the aciklama of, and delete entries in the
 * uretim_resim list. After the first render the component imports its JavaScript module, reads the
 * "id" page parameter and loads all three lists in one API call into resimList. Selecting a row or
 * switching tabs sets the single shared visibleImageUrl, re-renders, then starts or clears the
 * JavaScript viewer depending on the URL's extension. The render tree is built by hand, and each
 * helper opens a region so its sequence numbers can start at zero.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;

namespace Client.Pages.Uretim.IsEmri
{
    /// <summary>
    /// Implements ITabLayoutPage; SinglePage is true and FooterType is FullCustom, so the footer
    /// shown is the one SetFooterButtons stores in _footerFragment.
    /// </summary>
    public class IsEmriResim : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Reference returned by the module's initViewer; non-null means a viewer is active, and
        /// clearViewerJs only calls clearList while it is set.
        /// </summary>
        private Microsoft.JSInterop.IJSObjectReference? viewerJsInstance;
        /// <summary>
        /// Imported on the first render; until then both viewer helpers do nothing because they
        /// check it for null.
        /// </summary>
        private Microsoft.JSInterop.IJSObjectReference? JsModule;
        /// <summary>
        /// Set from the "id" page parameter and written into every uploaded model as uretimid.
        /// </summary>
        private int uretimId;

        /// <summary>
        /// Filled by component reference capture in BuildRenderTree, so both stay null until the
        /// first render.
        /// </summary>
        private ToastProvider? Toast;
        private MessageBox? MessageBox;

        /// <summary>
        /// Holds the three lists shown in the tabs; replaced as a whole on each successful load,
        /// with an empty model as fallback when the response has no content.
        /// </summary>
        private UretimResimListModel resimList = new UretimResimListModel();

        /// <summary>
        /// One URL shared by all three tabs; whichever handler set it last decides what every
        /// preview pane renders.
        /// </summary>
        private string visibleImageUrl = "";

        /// <summary>
        /// Grid references captured during rendering and used by changeActivePage, the delete
        /// handler and the command column; null before the grids render.
        /// </summary>
        private GridView? grid_uretim_resimlist;
        private GridView? grid_mamul_resimlist;
        private GridView? grid_sarf_resimlist;

        /// <summary>
        /// Used as the id of the hidden InputFile and passed to the JavaScript click helper in
        /// ResimYukle.
        /// </summary>
        private Guid inputGuid { get; set; } = Guid.NewGuid();

        [Inject] IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] PermissionManager permissionManager { get; set; } = default!;
        [Inject] ModernSelectBoxGridDataSources? modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager? messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider? authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; } = default!;
        [Inject] TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] EnumService EnumService { get; set; } = default!;
        [Inject] DateTimeService DateTimeService { get; set; } = default!;
        [Inject] IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] ParametreService parametreler { get; set; } = default!;
        [Inject] NavigationManager Navigation { get; set; } = default!;
        [Inject] ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] ApiService Api { get; set; } = default!;
        [Inject] LoadingManager LoadingManager { get; set; } = default!;
        [Inject] IKTTheme KTTheme { get; set; } = default!;

        public string Title { get; set; } = "Üretim Emri Dökümanları";
        public string Id { get; set; } = "uretimemri_resim";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.FullCustom;
        public ITabLayoutPage? Parent { get; set; }

        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        /// <summary>
        /// Backed by _footerFragment, which SetFooterButtons assigns directly rather than through
        /// this setter.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; } = false;

        protected override void OnInitialized()
        {
            // Builds the footer before the first render; SetFooterButtons is async void, so this
            // call does not wait for its RefreshPage step.
            SetFooterButtons();
            base.OnInitialized();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // ??= keeps the already imported module when this method is rerun after an upload.
                JsModule ??= await JsRuntime.InvokeAsync<Microsoft.JSInterop.IJSObjectReference>("import", "./Pages/Uretim/IsEmri/IsEmriResim.razor.js");

                // A missing "id" key yields a default pair with a null value, TryParse fails, id
                // stays 0 and nothing is loaded; a value of "42" gives 42.
                long.TryParse(PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out long id);
                if (id > 0)
                {
                    // Convert.ToInt32 throws OverflowException if the parsed value is above
                    // int.MaxValue.
                    uretimId = Convert.ToInt32(id);

                    // Send is used without await; the lists are taken only when the status is OK
                    // and DURUM matches the SUCCESS message, otherwise resimList keeps its
                    // previous content and no message is shown.
                    var getResult = Api.Send<UretimResimListModel>(EndPoints.UretimEmriResimGet, ("id", id.ToString()));
                    if (getResult.Status == HttpStatusCode.OK)
                    {
                        if (getResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                        {
                            resimList = getResult.Response?.ICERIK ?? new UretimResimListModel();

                            // Defaults the preview to the first uretim_resim entry; an empty list
                            // leaves visibleImageUrl null, and BuildUretimPreview then renders
                            // nothing.
                            visibleImageUrl = resimList.uretim_resim.FirstOrDefault()?.url;
                            // The data arrives after rendering, so a re-render is requested here
                            // to show the new lists.
                            StateHasChanged();
                        }
                    }
                }
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Handles row selection in the uretim_resim grid; these rows supply url, whereas the stock
        /// grids supply orjinal_url.
        /// </summary>
        protected virtual async Task UretimResimListGrid_SelectedItemChanged(object item)
        {
            if (item is UretimResimModel selectedModel)
            {
                visibleImageUrl = selectedModel.url;

                StateHasChanged();

                // Yields briefly so the re-render queued by StateHasChanged can run before the
                // viewer is started or cleared.
                await Task.Delay(10);

                // Same case-sensitive suffix test as IsImageUrl: "a.png" starts the viewer, while
                // "a.PNG" or "a.pdf" clears it.
                if (visibleImageUrl != null && (visibleImageUrl.EndsWith(".jpg") || visibleImageUrl.EndsWith(".jpeg")
                || visibleImageUrl.EndsWith(".png") || visibleImageUrl.EndsWith(".gif") || visibleImageUrl.EndsWith(".bmp")))
                {
                    await InitalizeViewerJs();
                }
                else
                    await clearViewerJs();
            }
        }

        /// <summary>
        /// Wired to both the mamul_resim and sarf_resim grids through StokResimGrid, so it reads
        /// orjinal_url from UretimEmriStokResimListModel rows.
        /// </summary>
        protected virtual async Task MamulResimListGrid_SelectedItemChanged(object item)
        {
            if (item is UretimEmriStokResimListModel selectedModel)
            {
                visibleImageUrl = selectedModel.orjinal_url;

                StateHasChanged();

                await Task.Delay(10);

                if (visibleImageUrl != null && (visibleImageUrl.EndsWith(".jpg") || visibleImageUrl.EndsWith(".jpeg")
                || visibleImageUrl.EndsWith(".png") || visibleImageUrl.EndsWith(".gif") || visibleImageUrl.EndsWith(".bmp")))
                {
                    await InitalizeViewerJs();
                }
                else
                    await clearViewerJs();
            }
        }

        // GridView düzenleme kaydetme olayı
        protected virtual void UretimGrid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            // Only edits of existing rows are sent; for a new row nothing is called and the save
            // is not cancelled.
            var model = (UretimResimModel)e.EditModel;
            if (!e.IsNew)
            {
                var result = Api.Send<bool>(EndPoints.UretimEmriResimUpdate, model);
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                    {
                        // Swaps the original DataItem for the edited model at the same index, so
                        // the grid's Data list shows the saved values without a reload.
                        resimList.uretim_resim[resimList.uretim_resim.IndexOf(e.DataItem as UretimResimModel)] = model;
                        return;
                    }
                }

                // Reached on a non-OK status or a non-success DURUM; Cancel tells the grid the
                // save did not go through, and the server MESAJ is shown in preference to the
                // localized fallback.
                e.Cancel = true;
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["guncellemeislemiyapilamadilutfendahasonratekrardfeneyiniz"]);
            }
        }

        /// <summary>
        /// index is the row's VisibleIndex from the command column, resolved back to a data item
        /// through the uretim grid.
        /// </summary>
        protected virtual async Task UretimGrid_Delete(int index)
        {
            var question = await MessageBox.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            // Only an explicit No aborts; any other dialog result goes on to the delete.
            if (question == DialogResult.No)
            {
                return;
            }

            var deletedItem = grid_uretim_resimlist?.GetDataItem(index) as UretimResimModel;
            if (deletedItem != null)
            {
                var getResult = Api.Send<bool>(EndPoints.UretimEmriResimDelete, ("id", deletedItem.id.ToString()));
                if (getResult.Status == HttpStatusCode.OK)
                {
                    if (getResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                    {
                        // The row is removed locally only when the status is OK, DURUM is success
                        // and ICERIK is true; every other outcome shows an error and keeps the
                        // row.
                        if (getResult.Response?.ICERIK == true)
                        {
                            resimList.uretim_resim.Remove(deletedItem);
                            return;
                        }
                    }
                }
                Toast?.ShowError(getResult.Response?.MESAJ ?? Localizer["resimsilinirkebnbirhataolustu"]);
            }
        }

        /// <summary>
        /// Called from a tab header click with that tab's id; it picks the first entry of the
        /// matching list as the new preview.
        /// </summary>
        protected virtual async Task changeActivePage(string page)
        {
            var url = "";

            if (page == "uretim_resim")
            {
                url = resimList.uretim_resim.FirstOrDefault()?.url;
                grid_uretim_resimlist?.SelectDataItem(resimList.uretim_resim.FirstOrDefault(), true);
            }
            if (page == "mamul_resim")
            {
                url = resimList.mamul_resim.FirstOrDefault()?.orjinal_url;
                grid_mamul_resimlist?.SelectDataItem(resimList.mamul_resim.FirstOrDefault(), true);
            }
            if (page == "sarf_resim")
            {
                url = resimList.sarf_resim.FirstOrDefault()?.orjinal_url;
                grid_sarf_resimlist?.SelectDataItem(resimList.sarf_resim.FirstOrDefault(), true);
            }

            await grid_mamul_resimlist?.DeselectAllAsync();
            await grid_sarf_resimlist?.DeselectAllAsync();
            await grid_uretim_resimlist?.DeselectAllAsync();

            visibleImageUrl = url;
            StateHasChanged();

            // The old viewer is cleared first; then, after a 50 ms pause for the new markup to
            // render, a viewer is started only for an image URL, so a PDF or other file leaves it
            // cleared.
            await clearViewerJs();

            await Task.Delay(50);

            if (visibleImageUrl != null && (visibleImageUrl.EndsWith(".jpg") || visibleImageUrl.EndsWith(".jpeg")
                || visibleImageUrl.EndsWith(".png") || visibleImageUrl.EndsWith(".gif") || visibleImageUrl.EndsWith(".bmp")))
            {
                await InitalizeViewerJs();
            }
        }

        /// <summary>
        /// Starts the viewer only when the module is loaded and the URL passes the image suffix
        /// test again, so a call with any other URL does nothing.
        /// </summary>
        private async Task InitalizeViewerJs()
        {
            if (JsModule != null && visibleImageUrl != null)
            {
                if (visibleImageUrl.EndsWith(".jpg") || visibleImageUrl.EndsWith(".jpeg")
                || visibleImageUrl.EndsWith(".png") || visibleImageUrl.EndsWith(".gif") || visibleImageUrl.EndsWith(".bmp"))
                {
                    // Re-renders and waits 50 ms so the img for the current URL is in place before
                    // initViewer runs; the returned reference marks the viewer as active.
                    StateHasChanged();

                    await Task.Delay(50);

                    viewerJsInstance = await JsModule.InvokeAsync<Microsoft.JSInterop.IJSObjectReference>("initViewer");
                }
            }
        }

        /// <summary>
        /// Does nothing when no viewer is active, so repeated calls only clear once; dropping the
        /// reference skips later clears until initViewer runs again.
        /// </summary>
        private async Task clearViewerJs()
        {
            if (JsModule != null && viewerJsInstance != null)
            {
                await JsModule.InvokeVoidAsync("clearList");
                viewerJsInstance = null;
            }
        }

        /// <summary>
        /// Reads the picked file fully into memory and posts it as a new uretim_resim entry with an
        /// empty aciklama.
        /// </summary>
        protected virtual async Task FileUploaded(InputFileChangeEventArgs e)
        {
            var file = e.File;
            using var stream = new MemoryStream(); 

            // 1024 * 1024 * 10 = 10,485,760 bytes; a larger file is rejected before any read, and
            // the same limit is passed to OpenReadStream.
            long maxFileSize = 1024 * 1024 * 10; 
            // Maximum dosya boyutuna kontrol ekleyelim
            if (file.Size > maxFileSize)
            {
                Toast?.ShowError(Localizer["birhataolustu"]);
                return;
            }
            await file.OpenReadStream(maxFileSize).CopyToAsync(stream);

            byte[] byteArray = stream.ToArray();
            string filename = file.Name;
            // Takes the text after the last dot: "plan.v2.pdf" gives "pdf", stored as ".pdf"; a
            // name with no dot yields the whole name.
            string extension = filename.Split(".")[filename.Split(".").Length - 1];

            // sira continues after the highest existing value, not the count: existing values 1
            // and 3 give 4, and an empty list starts at 1.
            UretimResimModel model = new UretimResimModel()
            {
                uretimid = uretimId,
                aciklama = "",
                extension = "." + extension,
                sira = resimList.uretim_resim.Count > 0 ? resimList.uretim_resim.Max(l => l.sira) + 1 : 1,
                data = byteArray
            };

            var postResult = Api.Send<bool>(EndPoints.UretimEmriResimPost, model);
            if (postResult.Status == HttpStatusCode.OK)
            {
                if (postResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.SUCCESS))
                {
                    Toast?.ShowSuccess(Localizer["resimbasarilibirsekildeeklendi"]);
                    // Rerunning the first-render logic reloads all three lists from the server and
                    // resets the preview to the first uretim_resim entry.
                    await OnAfterRenderAsync(true);
                    return;
                }
            }

            // Reached on a non-OK status or non-success DURUM; MESAJ from the server is preferred
            // over the generic localized text.
            Toast?.ShowError(postResult.Response?.MESAJ ?? Localizer["birhataolustu"]);

        }

        protected virtual async Task ResimYukle()
        {
            // Invokes a JavaScript helper with the hidden InputFile's id; the chosen file then
            // reaches FileUploaded through the OnChange callback.
            await JsRuntime.InvokeVoidAsync("blazorExtensions.InvokeClick", inputGuid.ToString());
        }

        /// <summary>
        /// Sets the localized title and a footer with an add button wired to ResimYukle and a close
        /// button that asks the tab layout to close this page.
        /// </summary>
        protected virtual async void SetFooterButtons()
        {
            Title = Localizer["uretimemridokumanlari"];

            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", Localizer["yenidokumanekle"].Value);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-plus fs-4");
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ResimYukle));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddComponentParameter(8, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // The close button does nothing when no tab layout is available.
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

            // The page refresh is requested only when a tab layout exists; otherwise the footer is
            // simply kept in _footerFragment.
            var tabLayout = TabPageManager.GetTabLayout();
            if (tabLayout != null)
            {
                await tabLayout.RefreshPage(this);
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Emits the tab headers, then the three panes, then the hidden InputFile, ToastProvider
        /// and MessageBox whose references are captured into fields.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mb-0");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-grid");
            builder.OpenElement(4, "ul");
            builder.AddAttribute(5, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");
            // Only the first header is marked active, matching the uretim_resim pane that starts
            // with "show active".
            AddTabHeader(builder, 6, "uretim_resim", "uretim_emri_resimleri", true);
            AddTabHeader(builder, 7, "mamul_resim", "mamul_resimleri", false);
            AddTabHeader(builder, 8, "sarf_resim", "sarf_resimleri", false);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "tab-content");
            builder.AddAttribute(11, "id", "myTabContent");
            AddTabPane(builder, 12, "uretim_resim", "tab-pane fade show active", BuildUretimGrid, BuildUretimPreview);
            // The stock grids store their references through the callbacks; their previews show
            // images only, with a fixed height on the mamul_resim tab alone.
            AddTabPane(builder, 13, "mamul_resim", "tab-pane fade",
                StokResimGrid(resimList.mamul_resim, grid => grid_mamul_resimlist = grid),
                preview => { if (IsImageUrl(visibleImageUrl)) AddPreviewImage(preview, 0, true); });
            AddTabPane(builder, 14, "sarf_resim", "tab-pane fade",
                StokResimGrid(resimList.sarf_resim, grid => grid_sarf_resimlist = grid),
                preview => { if (IsImageUrl(visibleImageUrl)) AddPreviewImage(preview, 0, false); });
            builder.CloseElement();

            // Hidden from view; ResimYukle triggers it and its OnChange runs FileUploaded.
            builder.OpenComponent<InputFile>(15);
            builder.AddComponentParameter(16, "id", inputGuid.ToString());
            builder.AddComponentParameter(17, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, FileUploaded));
            builder.AddComponentParameter(18, "hidden", true);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(19);
            builder.AddComponentReferenceCapture(20, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<MessageBox>(21);
            builder.AddComponentReferenceCapture(22, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Case-sensitive suffix test shared by the render helpers: "photo.jpg" counts as an image,
        /// "photo.JPG" and null do not.
        /// </summary>
        private static bool IsImageUrl(string? url)
        {
            return url != null && (url.EndsWith(".jpg") || url.EndsWith(".jpeg")
                || url.EndsWith(".png") || url.EndsWith(".gif") || url.EndsWith(".bmp"));
        }

        /// <summary>
        /// The region gives the header its own sequence scope, so its numbers start at 0 without
        /// clashing with the caller's; a click calls changeActivePage with the same page id used in
        /// the href.
        /// </summary>
        private void AddTabHeader(RenderTreeBuilder builder, int sequence, string page, string captionKey, bool active)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => changeActivePage(page)));
            builder.OpenElement(3, "a");
            builder.AddAttribute(4, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0" + (active ? " active" : ""));
            builder.AddAttribute(5, "data-bs-toggle", "tab");
            builder.AddAttribute(6, "href", "#" + page);
            builder.AddContent(7, Localizer[captionKey].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Lays out one pane as a col-3 column for the grid and a col-9, 70vh column for the
        /// preview; the id matches the header's href anchor.
        /// </summary>
        private static void AddTabPane(RenderTreeBuilder builder, int sequence, string id, string cssClass, RenderFragment grid, RenderFragment preview)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, "id", id);
            builder.AddAttribute(3, "role", "tabpanel");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(6, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "w-100 overflow-hidden");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row mx-0");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "col-3 h-100");
            builder.AddContent(13, grid);
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-9 border-1 border border-gray-600");
            builder.AddAttribute(16, "style", "height: 70vh;");
            builder.AddContent(17, preview);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The img is rendered with class d-none and id zoom-element; the 70vh style is added only
        /// when fixedHeight is true.
        /// </summary>
        private void AddPreviewImage(RenderTreeBuilder builder, int sequence, bool fixedHeight)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "img");
            builder.AddAttribute(1, "id", "zoom-element");
            builder.AddAttribute(2, "class", "d-none");
            builder.AddAttribute(3, "src", visibleImageUrl);
            if (fixedHeight)
            {
                builder.AddAttribute(4, "style", "height: 70vh;");
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Chooses by suffix: images go to AddPreviewImage, ".pdf" to a 70vh iframe, any other
        /// non-null URL to a link opening in a new tab, and null renders nothing.
        /// </summary>
        private void BuildUretimPreview(RenderTreeBuilder builder)
        {
            if (IsImageUrl(visibleImageUrl))
            {
                AddPreviewImage(builder, 0, true);
            }
            else if (visibleImageUrl != null && visibleImageUrl.EndsWith(".pdf"))
            {
                builder.OpenElement(1, "iframe");
                builder.AddAttribute(2, "src", visibleImageUrl);
                builder.AddAttribute(3, "width", "100%");
                builder.AddAttribute(4, "style", "height: 70vh;");
                builder.CloseElement();
            }
            else if (visibleImageUrl != null)
            {
                builder.OpenElement(5, "a");
                builder.AddAttribute(6, "href", visibleImageUrl);
                builder.AddAttribute(7, "target", "_blank");
                builder.OpenComponent<QuavinexTooltipButton>(8);
                builder.AddComponentParameter(9, "Text", "Dosya görüntülenemiyor, indirmek için tıklayınız.");
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// The only editable grid: row editing is on, id and uretimid are hidden, and sira is shown
        /// but not editable, which leaves aciklama as the edited field.
        /// </summary>
        private void BuildUretimGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridView>(0);
            builder.AddComponentParameter(1, "style", "height: 70vh;");
            builder.AddComponentParameter(2, "Data", resimList.uretim_resim);
            builder.AddComponentParameter(3, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(4, "Pager", false);
            builder.AddComponentParameter(5, "SelectedDataItemChanged", EventCallback.Factory.Create<object>(this, UretimResimListGrid_SelectedItemChanged));
            builder.AddComponentParameter(6, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, UretimGrid_EditModelSaving));
            builder.AddComponentParameter(7, "EditMode", GridEditMode.EditRow);
            builder.AddComponentParameter(8, "Columns", (RenderFragment)(columns =>
            {
                AddUretimCommandColumn(columns, 0);
                AddDataColumn(columns, 1, "id", "id", visible: false, editorVisible: false);
                AddDataColumn(columns, 2, "sira", "sira", editorVisible: false);
                AddDataColumn(columns, 3, "uretimid", "uretimid", visible: false, editorVisible: false);
                AddDataColumn(columns, 4, "aciklama", "aciklama");
            }));
            builder.AddComponentReferenceCapture(9, value => grid_uretim_resimlist = (GridView)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns a fragment closing over data and setReference, so the same grid markup serves
        /// both stock lists while each keeps its own field reference; these grids have no command
        /// column.
        /// </summary>
        private RenderFragment StokResimGrid(object data, Action<GridView> setReference) => builder =>
        {
            builder.OpenComponent<GridView>(0);
            builder.AddComponentParameter(1, "style", "height: 70vh;");
            builder.AddComponentParameter(2, "Data", data);
            builder.AddComponentParameter(3, "Pager", false);
            builder.AddComponentParameter(4, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(5, "SelectedDataItemChanged", EventCallback.Factory.Create<object>(this, MamulResimListGrid_SelectedItemChanged));
            builder.AddComponentParameter(6, "Columns", (RenderFragment)(columns =>
            {
                AddDataColumn(columns, 0, "sira", "sira");
                AddDataColumn(columns, 1, "stokkodu", "stok_kod");
                AddDataColumn(columns, 2, "stokadi", "stok_adi");
                AddDataColumn(columns, 3, "id", "id", visible: false);
                AddDataColumn(columns, 4, "stokid", "stok_id", visible: false);
                AddDataColumn(columns, 5, "stokaciklama", "stok_aciklama", visible: false);
            }));
            builder.AddComponentReferenceCapture(7, value => setReference((GridView)value));
            builder.CloseComponent();
        };

        /// <summary>
        /// Visible and DataRowEditorVisible are added only when false, so the column otherwise
        /// keeps the grid's defaults; captionKey is looked up in the localizer.
        /// </summary>
        private void AddDataColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName, bool visible = true, bool editorVisible = true)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", Localizer[captionKey].Value);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            if (!visible)
            {
                builder.AddComponentParameter(3, "Visible", false);
            }
            builder.AddComponentParameter(4, "Width", "auto");
            builder.AddComponentParameter(5, "MinWidth", 90);
            builder.AddComponentParameter(6, "DisplayFormat", "R");
            if (!editorVisible)
            {
                builder.AddComponentParameter(7, "DataRowEditorVisible", false);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Display cells show edit and delete icons bound to the row's VisibleIndex; edit cells
        /// show save and cancel, both acting on the uretim grid reference.
        /// </summary>
        private void AddUretimCommandColumn(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridCommandColumn>(0);
            builder.AddComponentParameter(1, "Width", "80px");
            builder.AddComponentParameter(2, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => header => { }));
            builder.AddComponentParameter(3, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
            {
                AddIconLink(cell, 0, "fa-pen", () => grid_uretim_resimlist?.StartEditRowAsync(context.VisibleIndex, null));
                AddIconLink(cell, 1, "fa-trash-alt", () => UretimGrid_Delete(context.VisibleIndex));
            }));
            builder.AddComponentParameter(4, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => cell =>
            {
                AddIconLink(cell, 0, "fa-save", async () =>
                {
                    // Saving raises EditModelSaving, which decides whether the change is kept or
                    // the save is cancelled.
                    await grid_uretim_resimlist?.SaveChangesAsync();
                    await Task.Delay(10);
                });
                AddIconLink(cell, 1, "fa-times", () => grid_uretim_resimlist?.CancelEditAsync());
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The icon name is inserted into raw markup next to fixed classes, so it must be a plain
        /// CSS class name such as "fa-pen".
        /// </summary>
        private void AddIconLink(RenderTreeBuilder builder, int sequence, string icon, Func<Task> onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(2, "style", "text-decoration: none;");
            builder.AddAttribute(3, "class", "cursor-pointer");
            builder.AddMarkupContent(4, $"<i class=\"text-primary fas {icon} user-select-none fs-1\"></i>");
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
