/*
 * Shows a stock item's images as a grid and lets the user view, replace, add or clear them through
 * two popups. The image list comes from the parent through the ResimData parameter or, when none
 * is given, from the StokResimList endpoint after the first render. Every change is written into
 * that list and reported to the parent through ResimDataChanged. Clicking a slot opens either the
 * view popup (filled slot) or the edit popup (empty slot). The edit popup stages a pending image
 * from a picked file, a URL or the browser-side drop buffer, and SaveImage turns it into a list
 * entry. Browser work such as drag-and-drop setup, the hidden file input click and the
 * dropped-file buffer goes through blazorExtensions functions over JS interop.
 */
using BYMModels.Models.Api;
using BYMModels.Utilities;
using StokResimModel = QUAVINEXModels.Models.Api.StokResimModel;
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.Components.Forms;
using System.IO;

namespace Client.Pages.Stok.StokKart
{
    /// <summary>
    /// Builds its markup by hand in BuildRenderTree and keeps the staged-image state in private
    /// fields shared by the popup handlers; IDisposable is used to release objRef when the
    /// component leaves the render tree.
    /// </summary>
    public class Stok_Resim : ComponentBase, IDisposable
    {
        /// <summary>
        /// Added as a valueless attribute to the elements this component builds and written into
        /// each raw markup string, so stylesheet rules scoped by this marker match them; changing
        /// it here alone would leave the inline markup strings out of step.
        /// </summary>
        private const string CssScope = "b-0olxrzsrnp";

        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private EnumService EnumService { get; set; }
        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Captured from the ToastProvider rendered at the end of the tree, so it is null until the
        /// first render completes; each use goes through ?. for that reason.
        /// </summary>
        private Client.Components.General.ToastProvider Toast;

        [Parameter] public ITabLayoutPage StokPage { get; set; }
        /// <summary>
        /// The stock record whose images are shown; its id is the query value for the list request
        /// and the stok_id written into every new or placeholder entry.
        /// </summary>
        [Parameter]
        public BYMModels.Models.Api.StokModel Stok { get; set; } = new BYMModels.Models.Api.StokModel();
        /// <summary>
        /// Backing field for ResimData; SaveImage and Clicked_DeleteFile change the list it points
        /// to in place before replacing it with a sorted copy.
        /// </summary>
        private List<QUAVINEXModels.Models.Api.StokResimModel> _resimData;
        [Parameter]
        public List<QUAVINEXModels.Models.Api.StokResimModel> ResimData
        {
            get => _resimData;
            // Only a different list reference reports to the parent, through ResimDataChanged
            // started on a pool thread and not awaited; changing the contents of the same list
            // fires nothing. Because OrderBy(...).ToList() yields a new list, the reassignments in
            // SaveImage and Clicked_DeleteFile fire this callback in addition to their own awaited
            // call.
            set
            {
                if (_resimData != value)
                {
                    _resimData = value;
                    _ = Task.Run(async () => await ResimDataChanged.InvokeAsync(value));
                }
            }
        }
        [Parameter]
        public EventCallback<List<QUAVINEXModels.Models.Api.StokResimModel>> ResimDataChanged { get; set; }
        /// <summary>
        /// When true, the grid hides slots without an image, omits the overlay buttons and add
        /// placeholders, and OpenPopup and OpenEditPopup return at once.
        /// </summary>
        [Parameter]
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// Per-instance id used both as the hidden InputFile's id and, prefixed with drop-zone-, as
        /// the drop zone's element id, so the JS lookups find this instance's elements.
        /// </summary>
        private Guid inputGuid { get; set; } = Guid.NewGuid();
        private Client.Components.General.Popup popup { get; set; }
        private Client.Components.General.Popup editPopup { get; set; }
        /// <summary>
        /// The slot both popups act on: set by OpenPopup, OpenEditPopup and Clicked_DeleteFile, and
        /// read by the view popup's image, SaveImage and Clicked_DeleteFile.
        /// </summary>
        private QUAVINEXModels.Models.Api.StokResimModel SelectedItem;
        /// <summary>
        /// Text bound to the URL input; SetImage and ClearPreview reset it to empty.
        /// </summary>
        private string imageUrl = "";
        /// <summary>
        /// Data URL of the staged image shown in the edit popup; while empty, the popup shows the
        /// placeholder and hides the Clear and Add buttons.
        /// </summary>
        private string previewImageSrc = "";
        /// <summary>
        /// Raw bytes behind previewImageSrc; SaveImage uses these before looking at the
        /// browser-side dropped-file buffer.
        /// </summary>
        private byte[] pendingImageData;
        private DotNetObjectReference<Stok_Resim> objRef;

        /// <summary>
        /// Builds the grid, the view popup, the edit popup, the hidden file input and the toast
        /// host. The integer passed with each call is a sequence number Blazor uses to match nodes
        /// between renders, so each call site keeps its own fixed constant; computing or reusing
        /// them would confuse the diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "modern-gallery-container");
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "gallery-grid");
            builder.AddAttribute(5, CssScope);
            // A null list renders an empty grid; OnAfterRenderAsync fills it after the first
            // render when the parent gave none.
            if (ResimData != null)
            {
                foreach (var item in ResimData)
                {
                    // A slot counts as filled when it has a URL other than the placeholder image
                    // that Clicked_DeleteFile inserts, or, with no URL, when it has raw bytes;
                    // e.g. a deleted slot carries the placeholder path and so renders as empty.
                    bool hasImage = item.orjinal_url != null
                        ? !item.orjinal_url.Contains("/assets/media/misc/image.png")
                        : item.data != null;

                    // Read-only views skip empty slots altogether instead of showing the add
                    // placeholder.
                    if (IsReadOnly && !hasImage)
                        continue;

                    builder.OpenElement(6, "div");
                    builder.AddAttribute(7, "class", "gallery-item " + (hasImage ? "has-image" : "empty-slot"));
                    // Double-clicking a slot, filled or empty, asks for the view popup by the
                    // slot's sira; OpenPopup itself refuses in read-only mode.
                    builder.AddAttribute(8, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenPopup(item.sira)));
                    builder.AddAttribute(9, CssScope);
                    if (hasImage)
                    {
                        builder.OpenElement(10, "div");
                        builder.AddAttribute(11, "class", "image-container");
                        builder.AddAttribute(12, CssScope);
                        builder.OpenElement(13, "img");
                        builder.AddAttribute(14, "src", GetImageSource(item));
                        builder.AddAttribute(15, "class", "gallery-image");
                        builder.AddAttribute(16, CssScope);
                        builder.CloseElement();
                        if (!IsReadOnly)
                        {
                            builder.OpenElement(17, "div");
                            builder.AddAttribute(18, "class", "image-overlay");
                            builder.AddAttribute(19, CssScope);
                            builder.OpenElement(20, "div");
                            builder.AddAttribute(21, "class", "overlay-actions");
                            builder.AddAttribute(22, CssScope);
                            builder.OpenElement(23, "button");
                            builder.AddAttribute(24, "class", "action-btn view-btn");
                            builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs e) => OpenPopup(item.sira)));
                            // Keeps this button's click from bubbling to the enclosing slot
                            // element.
                            builder.AddEventStopPropagationAttribute(26, "onclick", true);
                            builder.AddAttribute(27, CssScope);
                            builder.AddMarkupContent(28, "<i class=\"fas fa-eye\" b-0olxrzsrnp></i>");
                            builder.CloseElement();
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                    }
                    else if (!IsReadOnly)
                    {
                        builder.OpenElement(29, "div");
                        builder.AddAttribute(30, "class", "empty-placeholder");
                        // Only the empty placeholder opens the edit popup directly, passing the
                        // slot's sira so OpenEditPopup edits that existing entry; a null sira
                        // makes it build a fresh entry instead.
                        builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs e) => OpenEditPopup(item.sira)));
                        builder.AddAttribute(32, CssScope);
                        builder.AddMarkupContent(33, "<i class=\"fas fa-plus-circle\" b-0olxrzsrnp></i>");
                        builder.OpenElement(34, "span");
                        builder.AddAttribute(35, CssScope);
                        builder.AddContent(36, Localizer["resimekle"].Value);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();

            // View popup: shows SelectedItem's image and offers delete or edit; its reference is
            // captured into popup for OpenPopup, OpenEditPopupFromView and Clicked_DeleteFile.
            builder.OpenComponent<Client.Components.General.Popup>(38);
            builder.AddComponentParameter(39, "CssClass", "modern-popup");
            builder.AddComponentParameter(40, "HeaderText", Localizer["onizleme"].Value);
            builder.AddComponentParameter(41, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenElement(42, "div");
                body.AddAttribute(43, "class", "popup-content");
                body.AddAttribute(44, CssScope);
                body.OpenElement(45, "div");
                body.AddAttribute(46, "class", "image-preview-section");
                body.AddAttribute(47, CssScope);
                body.OpenElement(48, "div");
                body.AddAttribute(49, "class", "current-image-container");
                body.AddAttribute(50, CssScope);
                body.OpenElement(51, "img");
                // GetImageSource dereferences its argument, so this fragment expects SelectedItem
                // to be set whenever the body renders.
                body.AddAttribute(52, "src", GetImageSource(SelectedItem));
                body.AddAttribute(53, "class", "preview-image");
                body.AddAttribute(54, "alt", "Preview");
                body.AddAttribute(55, CssScope);
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
            }));
            builder.AddComponentParameter(56, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenElement(57, "div");
                footer.AddAttribute(58, "class", "popup-footer");
                footer.AddAttribute(59, CssScope);
                footer.OpenElement(60, "button");
                footer.AddAttribute(61, "class", "btn btn-danger");
                // Delete resets the slot to a placeholder entry rather than removing it, so the
                // grid keeps the slot in place.
                footer.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clicked_DeleteFile));
                footer.AddAttribute(63, CssScope);
                footer.AddMarkupContent(64, "<i class=\"fas fa-trash\" b-0olxrzsrnp></i>");
                footer.AddContent(65, Localizer["sil"].Value);
                footer.CloseElement();
                footer.OpenElement(67, "button");
                footer.AddAttribute(68, "class", "btn btn-primary");
                // Edit closes this popup and opens the edit popup for the same SelectedItem, so a
                // save replaces the viewed image.
                footer.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenEditPopupFromView));
                footer.AddAttribute(70, CssScope);
                footer.AddMarkupContent(71, "<i class=\"fas fa-edit\" b-0olxrzsrnp></i>");
                footer.AddContent(72, Localizer["duzenle"].Value);
                footer.CloseElement();
                footer.CloseElement();
            }));
            builder.AddComponentReferenceCapture(73, value => popup = (Client.Components.General.Popup)value);
            builder.CloseComponent();

            // Edit popup: previews the staged image and gathers it from a file, a drop or a URL;
            // its reference is captured into editPopup.
            builder.OpenComponent<Client.Components.General.Popup>(75);
            builder.AddComponentParameter(76, "CssClass", "modern-popup");
            builder.AddComponentParameter(77, "HeaderText", Localizer["stokresmiyukleme"].Value);
            builder.AddComponentParameter(78, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenElement(79, "div");
                body.AddAttribute(80, "class", "popup-content");
                body.AddAttribute(81, CssScope);

                body.OpenElement(82, "div");
                body.AddAttribute(83, "class", "image-preview-section");
                body.AddAttribute(84, CssScope);
                body.OpenElement(85, "div");
                // The empty-preview class is added only while nothing is staged.
                body.AddAttribute(86, "class", "current-image-container " + (string.IsNullOrEmpty(previewImageSrc) ? "empty-preview" : ""));
                body.AddAttribute(87, CssScope);
                if (!string.IsNullOrEmpty(previewImageSrc))
                {
                    body.OpenElement(88, "img");
                    body.AddAttribute(89, "src", previewImageSrc);
                    body.AddAttribute(90, "class", "preview-image");
                    body.AddAttribute(91, "alt", "Preview");
                    body.AddAttribute(92, CssScope);
                    body.CloseElement();
                }
                else
                {
                    body.AddMarkupContent(93, "<i class=\"fas fa-image\" b-0olxrzsrnp></i>");
                    body.OpenElement(94, "span");
                    body.AddAttribute(95, CssScope);
                    body.AddContent(96, Localizer["resimonizlemesi"].Value);
                    body.CloseElement();
                }
                body.CloseElement();
                body.CloseElement();

                body.OpenElement(98, "div");
                body.AddAttribute(99, "class", "nav-pills-container-content mb-0");
                body.AddAttribute(100, CssScope);
                body.OpenElement(101, "ul");
                body.AddAttribute(102, "class", "nav nav-pills");
                // Switching between the file and URL panes is done by the data-bs-toggle
                // attributes on the links and the matching pane ids, not by component state.
                body.AddAttribute(103, "id", "incomeDetailsTabs");
                body.AddAttribute(104, "role", "tablist");
                body.AddAttribute(105, CssScope);
                body.OpenElement(106, "li");
                body.AddAttribute(107, "class", "nav-item");
                body.AddAttribute(108, "role", "presentation");
                body.AddAttribute(109, CssScope);
                body.OpenElement(110, "a");
                body.AddAttribute(111, "class", "nav-link active");
                body.AddAttribute(112, "id", "dosya-tab");
                body.AddAttribute(113, "data-bs-toggle", "tab");
                body.AddAttribute(114, "href", "#dosyaContent");
                body.AddAttribute(115, "role", "tab");
                body.AddAttribute(116, "aria-controls", "dosyaContent");
                body.AddAttribute(117, "aria-selected", "true");
                body.AddAttribute(118, CssScope);
                body.AddMarkupContent(119, "<i class=\"fas fa-file-alt me-1\" b-0olxrzsrnp></i> ");
                body.AddContent(120, Localizer["dosya"].Value);
                body.CloseElement();
                body.CloseElement();
                // Second tab link written as raw markup, so it carries the scope marker inline and
                // its id and href must stay in step with the urlContent pane below.
                body.AddMarkupContent(122, "<li class=\"nav-item\" role=\"presentation\" b-0olxrzsrnp><a class=\"nav-link\" id=\"url-tab\" data-bs-toggle=\"tab\" href=\"#urlContent\" role=\"tab\" aria-controls=\"urlContent\" aria-selected=\"false\" b-0olxrzsrnp><i class=\"fas fa-link me-1\" b-0olxrzsrnp></i> URL\r\n                        </a></li>");
                body.CloseElement();
                body.CloseElement();

                body.OpenElement(124, "div");
                body.AddAttribute(125, "class", "card-body");
                body.AddAttribute(126, CssScope);
                body.OpenElement(127, "div");
                body.AddAttribute(128, "class", "tab-content");
                body.AddAttribute(129, CssScope);

                body.OpenElement(130, "div");
                body.AddAttribute(131, "class", "tab-pane fade show active");
                body.AddAttribute(132, "id", "dosyaContent");
                body.AddAttribute(133, "role", "tabpanel");
                body.AddAttribute(134, "aria-labelledby", "dosya-tab");
                body.AddAttribute(135, CssScope);
                body.OpenElement(136, "div");
                body.AddAttribute(137, "class", "upload-section");
                body.AddAttribute(138, CssScope);
                body.OpenElement(139, "h4");
                body.AddAttribute(140, CssScope);
                body.AddContent(141, Localizer["dosyayukle"].Value);
                body.CloseElement();
                body.OpenElement(143, "div");
                body.AddAttribute(144, "class", "drag-drop-zone");
                // This id is what SetupDragAndDropIfNeeded and CheckForDroppedFile pass to the
                // browser, so the drop-zone- prefix must match in all three places.
                body.AddAttribute(145, "id", "drop-zone-" + inputGuid.ToString());
                // Clicking the zone forwards a click to the hidden InputFile through
                // TriggerFileInput, and the chosen file then arrives in UploadFile.
                body.AddAttribute(146, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, TriggerFileInput));
                body.AddAttribute(147, CssScope);
                body.OpenElement(148, "div");
                body.AddAttribute(149, "class", "drop-zone-content");
                body.AddAttribute(150, CssScope);
                body.AddMarkupContent(151, "<i class=\"fas fa-cloud-upload-alt upload-icon\" b-0olxrzsrnp></i>");
                body.OpenElement(152, "h3");
                body.AddAttribute(153, CssScope);
                body.AddContent(154, Localizer["resmiburayasurukleyiniz"].Value);
                body.CloseElement();
                body.OpenElement(156, "p");
                body.AddAttribute(157, CssScope);
                body.AddContent(158, Localizer["veya"].Value);
                body.AddContent(159, " ");
                body.OpenElement(160, "span");
                body.AddAttribute(161, "class", "browse-link");
                body.AddAttribute(162, CssScope);
                body.AddContent(163, Localizer["gozatmakicintiklayiniz"].Value);
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();

                body.OpenElement(165, "div");
                body.AddAttribute(166, "class", "tab-pane fade ");
                body.AddAttribute(167, "id", "urlContent");
                body.AddAttribute(168, "role", "tabpanel");
                body.AddAttribute(169, "aria-labelledby", "url-tab");
                body.AddAttribute(170, CssScope);
                body.OpenElement(171, "div");
                body.AddAttribute(172, "class", "upload-section");
                body.AddAttribute(173, CssScope);
                body.OpenElement(174, "h4");
                body.AddAttribute(175, CssScope);
                body.AddContent(176, Localizer["urlileresimekle"].Value);
                body.CloseElement();
                body.OpenElement(178, "div");
                body.AddAttribute(179, "class", "input-group mb-3");
                body.AddAttribute(180, CssScope);
                body.OpenElement(181, "input");
                body.AddAttribute(182, "type", "text");
                body.AddAttribute(183, "class", "form-control");
                body.AddAttribute(184, "placeholder", Localizer["resimurlsiniburayagiriniz.."].Value);
                body.AddAttribute(185, "value", BindConverter.FormatValue(imageUrl));
                // The binder updates imageUrl on each input event; SetUpdatesAttributeName tells
                // the renderer the browser changes value itself, so re-renders don't overwrite
                // typed text.
                body.AddAttribute(186, "oninput", EventCallback.Factory.CreateBinder(this, value => imageUrl = value, imageUrl));
                body.SetUpdatesAttributeName("value");
                body.AddAttribute(187, CssScope);
                body.CloseElement();
                body.OpenElement(189, "button");
                body.AddAttribute(190, "class", "btn btn-outline-primary");
                body.AddAttribute(191, "type", "button");
                // LoadImageFromUrl reads imageUrl, so whatever is typed here is what gets fetched.
                body.AddAttribute(192, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LoadImageFromUrl));
                body.AddAttribute(193, CssScope);
                body.AddMarkupContent(194, "<i class=\"fas fa-link\" b-0olxrzsrnp></i> ");
                body.AddContent(195, Localizer["urldenyukle"].Value);
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();

                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
            }));
            builder.AddComponentParameter(196, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenElement(197, "div");
                footer.AddAttribute(198, "class", "popup-footer");
                footer.AddAttribute(199, CssScope);
                footer.OpenElement(200, "button");
                footer.AddAttribute(201, "class", "btn btn-secondary");
                footer.AddAttribute(202, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseEditPopup));
                footer.AddAttribute(203, CssScope);
                footer.AddMarkupContent(204, "<i class=\"fas fa-times\" b-0olxrzsrnp></i>");
                footer.AddContent(205, Localizer["iptal"].Value);
                footer.CloseElement();
                // The Add button that calls SaveImage exists only while previewImageSrc is
                // non-empty, so from this popup a save needs something staged.
                if (!string.IsNullOrEmpty(previewImageSrc))
                {
                    footer.OpenElement(206, "button");
                    footer.AddAttribute(207, "class", "btn btn-danger");
                    footer.AddAttribute(208, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearPreview));
                    footer.AddAttribute(209, CssScope);
                    footer.AddMarkupContent(210, "<i class=\"fas fa-trash\" b-0olxrzsrnp></i>");
                    footer.AddContent(211, Localizer["temizle"].Value);
                    footer.CloseElement();
                    footer.OpenElement(213, "button");
                    footer.AddAttribute(214, "class", "btn btn-success");
                    footer.AddAttribute(215, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveImage));
                    footer.AddAttribute(216, CssScope);
                    footer.AddMarkupContent(217, "<i class=\"fas fa-check\" b-0olxrzsrnp></i>");
                    footer.AddContent(218, Localizer["ekle"].Value);
                    footer.CloseElement();
                }
                footer.CloseElement();
            }));
            builder.AddComponentReferenceCapture(219, value => editPopup = (Client.Components.General.Popup)value);
            builder.CloseComponent();

            // Hidden file input limited to image types; the drop zone clicks it by its id and each
            // selection goes to UploadFile.
            builder.OpenComponent<InputFile>(221);
            builder.AddComponentParameter(222, "id", inputGuid.ToString());
            builder.AddComponentParameter(223, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, UploadFile));
            builder.AddComponentParameter(224, "hidden", true);
            builder.AddComponentParameter(225, "accept", "image/*");
            builder.CloseComponent();

            // Toast host rendered last; its reference capture sets Toast once the first render
            // completes.
            builder.OpenComponent<Client.Components.General.ToastProvider>(227);
            builder.AddComponentReferenceCapture(228, value => Toast = (Client.Components.General.ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// URLs get the current tick count as a query value, so each render yields a different src
        /// and the browser fetches again instead of reusing a cached copy. Raw bytes are labelled
        /// image/png in the data URL whatever their real format; with neither, the src is empty. A
        /// null item throws.
        /// </summary>
        private static string GetImageSource(QUAVINEXModels.Models.Api.StokResimModel item)
        {
            if (item.orjinal_url != null)
                return item.orjinal_url + "?timestamp=" + DateTime.Now.Ticks.ToString();
            return item.data != null ? "data:image/png;base64," + Convert.ToBase64String(item.data) : "";
        }

        /// <summary>
        /// After the first render only, and only when the parent supplied no list, loads the images
        /// from the StokResimList endpoint with Stok.id. Success needs both HTTP 200 and a DURUM
        /// equal to the BASARILI message; any other answer leaves ResimData null and the grid empty
        /// without a message, while exceptions show a toast.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender && Stok != null && ResimData == null)
            {
                try
                {
                    var result = Api.Send<List<QUAVINEXModels.Models.Api.StokResimModel>>(Utilities.EndPoints.StokResimList, ("id", Stok.id.ToString()));

                    if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.BASARILI))
                    {
                        // A null ICERIK becomes an empty list so later Add and Remove calls have a
                        // list to work on; the assignment fires ResimDataChanged through the
                        // setter and the awaited call below reports it again.
                        ResimData = result.Response.ICERIK ?? new List<QUAVINEXModels.Models.Api.StokResimModel>();
                        await ResimDataChanged.InvokeAsync(ResimData);
                        // Changes made in OnAfterRenderAsync don't re-render on their own, so this
                        // is what makes the loaded images appear.
                        StateHasChanged();
                    }
                }
                catch (Exception e)
                {
                    Toast?.ShowError(Localizer["resimyuklenirkenhataolustu"] + e.Message);
                }
            }
            // Runs after every render: when the host page is a PageController its loader is
            // closed; other hosts are left alone.
            Client.Components.Page.PageController? PageController = StokPage as Client.Components.Page.PageController;
            if (PageController != null)
            {
                PageController?.CloseLoader();
            }
        }

        /// <summary>
        /// Asks the browser to wire drag-and-drop onto this instance's drop zone; it is called
        /// after each Show of the edit popup.
        /// </summary>
        private async Task SetupDragAndDropIfNeeded()
        {
            await JSRuntime.InvokeVoidAsync("blazorExtensions.setupDragAndDrop", $"drop-zone-{inputGuid}");
        }

        /// <summary>
        /// Picks the first entry with a matching sira and shows the view popup; in read-only mode
        /// nothing opens, and a sira with no match leaves SelectedItem null.
        /// </summary>
        protected virtual void OpenPopup(int? sira)
        {
            if (IsReadOnly)
                return;
            SelectedItem = ResimData.FirstOrDefault(l => l.sira == sira);

            popup?.Show();
        }

        /// <summary>
        /// With a sira, edits the existing entry at that position; with none, builds an unsaved
        /// entry (id -1) placed after the highest sira, e.g. siras 1, 2 and 5 give 6 and an empty
        /// list gives 1. The earlier preview is cleared before the popup opens, so bytes staged for
        /// another slot are not carried into this one.
        /// </summary>
        protected virtual async Task OpenEditPopup(int? sira)
        {
            if (IsReadOnly)
                return;
            if (sira.HasValue)
            {
                SelectedItem = ResimData.FirstOrDefault(l => l.sira == sira);
            }
            else
            {
                SelectedItem = new StokResimModel
                {
                    id = -1,
                    stok_id = Stok.id,
                    sira = ResimData.Any() ? ResimData.Max(x => x.sira) + 1 : 1,
                    data = null,
                    orjinal_url = null,
                };
            }
            await ClearPreview();

            editPopup?.Show();
            await SetupDragAndDropIfNeeded();
            StateHasChanged();
        }


        /// <summary>
        /// Keeps the SelectedItem chosen in the view popup, so saving replaces that entry; the view
        /// popup closes first and the staged image is reset.
        /// </summary>
        protected virtual async Task OpenEditPopupFromView()
        {
            popup?.Close();

            await ClearPreview();

            editPopup?.Show();
            await SetupDragAndDropIfNeeded();
            StateHasChanged();
        }

        /// <summary>
        /// Discards the staged image, including the browser-side drop buffer, and closes without
        /// changing ResimData.
        /// </summary>
        protected virtual async Task CloseEditPopup()
        {
            await ClearPreview();
            editPopup?.Close();
        }

        /// <summary>
        /// Handles the hidden input's change event: files up to the limit are read into memory and
        /// staged through SetImage with the browser-reported content type, while larger files only
        /// raise a toast. The same limit is passed to OpenReadStream, whose default cap is far
        /// smaller, so files between the two can still be read.
        /// </summary>
        [JSInvokable("UploadFile")]
        private async Task UploadFile(InputFileChangeEventArgs e)
        {
            try
            {
                var dosya = e.File;
                if (dosya == null)
                {
                    Toast?.ShowError(Localizer["dosyabulunamadi"]);
                    return;
                }

                // 10485760 = 10 × 1024 × 1024 bytes, i.e. 10 MB.
                const int maxFileSize = 10485760;

                if (dosya.Size <= maxFileSize)
                {
                    using var ms = new MemoryStream();
                    await dosya.OpenReadStream(maxFileSize).CopyToAsync(ms);

                    byte[] resim = ms.ToArray();

                    await SetImage(resim, dosya.ContentType);
                }
                else
                {
                    Toast?.ShowError(Localizer["resimboyutu10mbdenbuyukolamaz"]);
                }
            }
            catch (Exception ex)
            {
                Toast?.ShowError(Localizer["dosyayuklenirkenhataolustu"] + " " + ex.Message);
            }
        }

        /// <summary>
        /// Stages an image: builds a data URL from the bytes and content type (e.g. bytes 1, 2, 3
        /// with image/png give data:image/png;base64,AQID), keeps the raw bytes in pendingImageData
        /// and mirrors both into window globals for the browser-side helpers. The URL box is
        /// emptied afterwards, since the staged image now comes from these bytes.
        /// </summary>
        protected async Task SetImage(byte[] imageBytes, string contentType = "image/png")
        {
            var base64String = Convert.ToBase64String(imageBytes);
            var imageSrc = $"data:{contentType};base64,{base64String}";

            previewImageSrc = imageSrc;
            pendingImageData = imageBytes;

            // The data URL is JSON-serialized to form a valid JS string literal, and the bytes go
            // in as a comma-separated array literal, so the script text grows with the file size.
            await JSRuntime.InvokeVoidAsync("eval", $@"
        window.tempDroppedFileBase64 = {JsonSerializer.Serialize(imageSrc)};
        window.tempDroppedFileBytes = [{string.Join(',', imageBytes)}];
    ");

            imageUrl = "";

            StateHasChanged();
        }

        /// <summary>
        /// Turns the staged image into a list entry for SelectedItem and does nothing when no slot
        /// is selected. Bytes come from pendingImageData first, then from the browser's
        /// dropped-file buffer, then from the base64 part of previewImageSrc. Whether it stores an
        /// image, finds none or throws, the preview and browser buffer are then cleared and the
        /// edit popup closes.
        /// </summary>
        protected virtual async Task SaveImage()
        {
            if (SelectedItem == null)
                return;

            byte[] imageData = null;

            try
            {
                if (pendingImageData != null && pendingImageData.Length > 0)
                {
                    imageData = pendingImageData;
                }
                else
                {
                    string base64String = await JSRuntime.InvokeAsync<string>("blazorExtensions.getDroppedFileBase64");

                    if (!string.IsNullOrEmpty(base64String))
                    {
                        // A full data URL is cut after its first comma, e.g.
                        // data:image/jpeg;base64,/9j/... leaves /9j/... for decoding; a bare
                        // base64 string is decoded as it is.
                        var base64Data = base64String.StartsWith("data:") ?
                            base64String.Substring(base64String.IndexOf(',') + 1) :
                            base64String;

                        imageData = Convert.FromBase64String(base64Data);
                    }

                    else if (!string.IsNullOrEmpty(previewImageSrc) && previewImageSrc.StartsWith("data:"))
                    {
                        var base64Data = previewImageSrc.Substring(previewImageSrc.IndexOf(',') + 1);
                        imageData = Convert.FromBase64String(base64Data);
                    }
                }
                if (imageData != null && imageData.Length > 0)
                {
                    // Both id and sira must match for the old entry to be removed; new and
                    // placeholder entries share id -1, so among those the sira decides.
                    var existingItem = ResimData.FirstOrDefault(l =>
                        l.id == SelectedItem.id &&
                        l.sira == SelectedItem.sira);

                    if (existingItem != null)
                    {
                        ResimData.Remove(existingItem);
                    }

                    // The new entry keeps SelectedItem's id (-1 for unsaved slots) and sira, turns
                    // a null sira into 0, and carries no URL so GetImageSource renders it from the
                    // bytes.
                    var updatedItem = new StokResimModel
                    {
                        stok_id = Stok.id,
                        sira = SelectedItem.sira ?? 0,
                        data = imageData,
                        orjinal_url = null,
                        id = SelectedItem.id == -1 ? -1 : SelectedItem.id
                    };

                    ResimData.Add(updatedItem);
                    // Add put the entry at the end, so sorting by sira restores the grid order.
                    ResimData = ResimData.OrderBy(l => l.sira).ToList();
                    await ResimDataChanged.InvokeAsync(ResimData);
                }
                else
                {
                    System.Console.WriteLine(Localizer["eklenecekresimbulunamadi"]);
                }

                await ClearPreview();

                await JSRuntime.InvokeVoidAsync("blazorExtensions.clearDroppedFileData");

                editPopup?.Close();
                StateHasChanged();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error saving image: " + ex.Message);
                System.Console.WriteLine("Stack trace: " + ex.StackTrace);

                await ClearPreview();
                await JSRuntime.InvokeVoidAsync("blazorExtensions.clearDroppedFileData");
                editPopup?.Close();
                StateHasChanged();

            }
        }

        /// <summary>
        /// Resets the staged image on both sides: the bytes, the preview data URL, the URL text and
        /// the browser's dropped-file buffer. It runs before the edit popup opens and after saves
        /// so no earlier image carries over; if the JS call fails, a toast is shown but the fields
        /// are already reset.
        /// </summary>
        protected virtual async Task ClearPreview()
        {
            try
            {

                pendingImageData = null;
                previewImageSrc = string.Empty;
                imageUrl = string.Empty;

                await JSRuntime.InvokeVoidAsync("blazorExtensions.clearDroppedFileData");

                StateHasChanged();
            }
            catch (Exception ex)
            {
                Toast?.ShowError(Localizer["onizlemetemizlenemedi"] + " " + ex.Message);
            }
        }

        /// <summary>
        /// Fetches the bytes at imageUrl and stages them through SetImage with the default
        /// image/png type whatever the server returns; blank input is ignored and fetch errors
        /// become a toast.
        /// </summary>
        protected virtual async Task LoadImageFromUrl()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(imageUrl))
                    return;

                using var httpClient = new HttpClient();
                var imageBytes = await httpClient.GetByteArrayAsync(imageUrl);
                await SetImage(imageBytes);
            }
            catch (Exception ex)
            {
                Toast?.ShowError(Localizer["urldenresimyuklenirkenhataolustu"] + " " + ex.Message);
            }
        }
        /// <summary>
        /// Clicks the hidden InputFile by its id from the browser side, which opens the file
        /// chooser; the chosen file then arrives in UploadFile.
        /// </summary>
        protected virtual async Task TriggerFileInput()
        {
            try
            {
                await JSRuntime.InvokeVoidAsync("blazorExtensions.InvokeClick", inputGuid.ToString());
            }
            catch (Exception ex)
            {
                Toast?.ShowError(Localizer["dosyagezginiacilirkenhataolustu"] + " " + ex.Message);
            }
        }

        /// <summary>
        /// Pulls a file dropped onto this instance's zone into the preview, but only while nothing
        /// is staged, so a drop does not replace an image already chosen. The browser value is
        /// taken as a full data URL: it becomes previewImageSrc as is, and everything after its
        /// first comma is decoded into pendingImageData.
        /// </summary>
        private async Task CheckForDroppedFile()
        {
            bool hasFile = await JSRuntime.InvokeAsync<bool>("blazorExtensions.hasDroppedFile", $"drop-zone-{inputGuid}");

            if (hasFile && string.IsNullOrEmpty(previewImageSrc))
            {
                string base64String = await JSRuntime.InvokeAsync<string>("blazorExtensions.getDroppedFileBase64");

                if (!string.IsNullOrEmpty(base64String))
                {
                    previewImageSrc = base64String;

                    var base64Data = base64String.Substring(base64String.IndexOf(',') + 1);
                    pendingImageData = Convert.FromBase64String(base64Data);

                    imageUrl = "";
                    StateHasChanged();
                }
            }
        }


        /// <summary>
        /// Replaces the selected entry with a placeholder at the same sira: id -1, no bytes, and
        /// orjinal_url pointing at the placeholder image that BuildRenderTree treats as empty.
        /// Removal matches by sira alone, so the first entry with that sira goes; the list is then
        /// re-sorted and reported, SelectedItem moves to the placeholder and the view popup closes.
        /// </summary>
        protected virtual async Task Clicked_DeleteFile()
        {
            //resimi silip onun yerine yeni bir tane ekleyeceğiz
            if (SelectedItem != null)
            {
                ResimData.Remove(ResimData.FirstOrDefault(l => l.sira == SelectedItem.sira));
                StokResimModel noImageItem = new StokResimModel
                {
                    data = null,
                    id = -1,
                    onizleme_url = null,
                    orjinal_url = "/assets/media/misc/image.png",
                    sira = SelectedItem.sira,
                    stok_id = Stok.id,
                };
                ResimData.Add(noImageItem);
                ResimData = ResimData.OrderBy(l => l.sira).ToList();
                await ResimDataChanged.InvokeAsync(ResimData);

                SelectedItem = noImageItem;
                popup?.Close();

            }
        }

        /// <summary>
        /// Releases the .NET object reference held in objRef when one is set.
        /// </summary>
        public void Dispose()
        {
            objRef?.Dispose();
        }
    }
}
