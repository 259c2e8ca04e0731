/*
 * Renders a popup that lists report entries in a tree, lets the user pick one, and returns details
 * of that pick to the caller of Init. Init loads the list from the API, resets the selection to
 * the -999 marker and awaits the popup. The tree's SelectionChanged handler writes selectedData,
 * which Init, deleteReport and editReport all read. The footer's Sil and Düzenle buttons run
 * deleteReport and editReport on the current selection, while Seç only closes the popup. popup and
 * Toast are captured during rendering, so Init and the button handlers depend on a render having
 * happened first.
 */
using QUAVINEXModels.Utilities;
using DevExpress.Blazor;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net;
using System.Net.Http.Json;
using static Client.Utilities.ModernSelectBoxGridDataSources;

namespace Client.Comps
{
    public class RaporSelectComponent : ComponentBase
    {

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] PermissionManager permissionManager { get; set; } = default!;
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] Services.MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] HttpClient HttpClient { get; set; } = default!;
        [Inject] Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] Services.EnumService EnumService { get; set; } = default!;
        [Inject] Services.DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] private Services.AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] Services.ParametreService parametreler { get; set; } = default!;
        [Inject] NavigationManager Navigation { get; set; } = default!;
        [Inject] Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] Services.ApiService Api { get; set; } = default!;
        [Inject] Services.LoadingManager LoadingManager { get; set; } = default!;
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;
        [Parameter] public EventCallback<int> Selected { get; set; }
        protected Popup popup { get; set; }
        protected ToastProvider Toast { get; set; }
        /// <summary>
        /// Holds the node picked in the tree. An id of -999 marks that nothing is selected, and
        /// Init, deleteReport and editReport each check for it.
        /// </summary>
        protected QUAVINEXModels.Models.Api.RaporModel selectedData = new QUAVINEXModels.Models.Api.RaporModel() { id = -999 };
        /// <summary>
        /// Data bound to the tree. Init replaces it wholesale, and so does a successful delete, and
        /// both follow up with a null check so it never stays null.
        /// </summary>
        protected List<QUAVINEXModels.Models.Api.RaporModel> raporList { get; set; } = new List<QUAVINEXModels.Models.Api.RaporModel>();

        /// <summary>
        /// Shape returned by Init for a chosen entry; see Init for how each field is filled from
        /// the matching list entry.
        /// </summary>
        public class ReportSelectPopupResult
        {
            public long id { get; set; }
            public long report_id { get; set; }
            public string? report_name { get; set; }
            public bool default_report { get; set; }
        }

        /// <summary>
        /// Builds the markup by hand: a Popup whose body is a DxTreeView and whose footer holds
        /// three buttons, followed by a ToastProvider. Sequence numbers are fixed per call site so
        /// Blazor's diff can match frames between renders, so keep each one constant when editing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            // popup stays null until reference capture runs, hence the null-conditional call.
            builder.AddComponentParameter(1, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, () => { popup?.Close(); }));
            builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
            {
                bodyBuilder.OpenComponent<DxTreeView>(3);
                bodyBuilder.AddComponentParameter(4, "Data", (System.Collections.IEnumerable)raporList);
                bodyBuilder.AddComponentParameter(5, "AnimationType", LayoutAnimationType.Slide);
                bodyBuilder.AddComponentParameter(6, "AllowSelectNodes", true);
                bodyBuilder.AddComponentParameter(7, "SelectionChanged", EventCallback.Factory.Create<TreeViewNodeEventArgs>(this, (TreeViewNodeEventArgs e) =>
                {
                    // A node without a data item yields a new RaporModel instead of null, so later
                    // reads of selectedData members don't throw.
                    selectedData = (QUAVINEXModels.Models.Api.RaporModel?)e.NodeInfo?.DataItem ?? new QUAVINEXModels.Models.Api.RaporModel();
                }));
                bodyBuilder.AddAttribute(8, "DataMappings", (RenderFragment)(mappingBuilder =>
                {
                    mappingBuilder.OpenComponent<DxTreeViewDataMapping>(9);
                    // Tree labels come from the adi property and node keys from id, matched by
                    // property name.
                    mappingBuilder.AddComponentParameter(10, "Text", "adi");
                    mappingBuilder.AddComponentParameter(11, "Key", "id");
                    mappingBuilder.CloseComponent();
                }));
                bodyBuilder.CloseComponent();
            }));
            builder.AddAttribute(12, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footerBuilder =>
            {
                footerBuilder.OpenElement(13, "div");
                footerBuilder.AddAttribute(14, "class", "d-flex justify-content-between w-100");
                footerBuilder.OpenElement(15, "div");
                footerBuilder.OpenComponent<QuavinexTooltipButton>(16);
                footerBuilder.AddComponentParameter(17, "CssClass", "me-3 btn btn-sm btn-light-danger");
                footerBuilder.AddComponentParameter(18, "RenderStyle", ButtonRenderStyle.Primary);
                footerBuilder.AddComponentParameter(19, "Text", "Sil");
                footerBuilder.AddComponentParameter(20, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, deleteReport));
                footerBuilder.CloseComponent();
                footerBuilder.CloseElement();
                footerBuilder.OpenElement(22, "div");
                footerBuilder.OpenComponent<QuavinexTooltipButton>(23);
                footerBuilder.AddComponentParameter(24, "CssClass", "me-3 btn btn-sm btn-light-primary");
                footerBuilder.AddComponentParameter(25, "RenderStyle", ButtonRenderStyle.Primary);
                footerBuilder.AddComponentParameter(26, "Text", "Düzenle");
                footerBuilder.AddComponentParameter(27, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, editReport));
                footerBuilder.CloseComponent();
                footerBuilder.OpenComponent<QuavinexTooltipButton>(29);
                footerBuilder.AddComponentParameter(30, "CssClass", "btn btn-sm btn-light-success");
                footerBuilder.AddComponentParameter(31, "Text", "Seç");
                footerBuilder.AddComponentParameter(32, "RenderStyle", ButtonRenderStyle.Primary);
                // Seç only closes the popup; Init reads the choice from selectedData once its
                // ShowWait await returns.
                footerBuilder.AddComponentParameter(33, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { popup?.Close(); }));
                footerBuilder.CloseComponent();
                footerBuilder.CloseElement();
                footerBuilder.CloseElement();
            }));
            // Captures the popup instance so Init and editReport can show and close it.
            builder.AddComponentReferenceCapture(34, value => popup = (Popup)value);
            builder.CloseComponent();
            builder.OpenComponent<ToastProvider>(36);
            builder.AddComponentReferenceCapture(37, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// raporid is sent to the list endpoint as the id parameter. Returns null when no node was
        /// selected while the popup was shown.
        /// </summary>
        public async Task<ReportSelectPopupResult?> Init(int raporid)
        {
            selectedData = new QUAVINEXModels.Models.Api.RaporModel() { id = -999 };
            // Api.Send is called without await and its status is read at once. On a non-OK status
            // or an unsuccessful DURUM, raporList keeps its previous contents.
            var result = Api.Send<List<QUAVINEXModels.Models.Api.RaporModel>>(EndPoints.RaporList, ("id", raporid.ToString()));
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    raporList = result.Response?.ICERIK ?? new List<QUAVINEXModels.Models.Api.RaporModel>();
                }
            }
            if (raporList == null)
            {
                raporList = new();
            }
            await popup!.ShowWait();
            // Still -999 means SelectionChanged did not fire since the reset above, so the caller
            // gets null.
            if (selectedData.id == -999)
            {
                return null;
            }
            // Each field comes from the list entry whose id matches the selection. For example,
            // selection id 7 with default_rapor true and rapor_id 3 gives report_id 3, id 3 and
            // default_report true, while with default_rapor false report_id becomes 7. If no entry
            // matches, report_name is empty, default_report is false, report_id is the selected id
            // and id is 0.
            return new ReportSelectPopupResult()
            {
                report_name = raporList.FirstOrDefault((l) => l.id == selectedData.id)?.adi ?? "",
                report_id = raporList.FirstOrDefault((l) => l.id == selectedData.id)?.default_rapor == true ? raporList.FirstOrDefault((l) => l.id == selectedData.id)?.rapor_id ?? 0 : selectedData.id,
                default_report = raporList.FirstOrDefault((l) => l.id == selectedData.id)?.default_rapor ?? false,
                id = raporList.FirstOrDefault((l) => l.id == selectedData.id)?.rapor_id ?? 0,
            };
        }

        /// <summary>
        /// Deletes the selected entry unless none is selected or it is a default one. It then
        /// reloads the list by the first entry's rapor_id and clears the selection.
        /// </summary>
        public async Task deleteReport()
        {
            if (selectedData.id == -999)
            {
                return;
            }
            if (selectedData.default_rapor == true)
            {
                Toast?.ShowError("Varsayılan tasarım silinemez.");
                return;
            }
            // The loading indicator is shown only after the guards, and the Hide call at the end
            // runs on every path past this point that doesn't throw.
            await LoadingManager?.Show();

            var result = Api.Send<bool>(EndPoints.RaporDelete, ("id", selectedData.id.ToString()));
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                {
                    // The reload uses the rapor_id of the first entry of the current list, or 0
                    // when that is null. The list must be non-empty here, since First throws
                    // otherwise.
                    var result2 = Api.Send<List<QUAVINEXModels.Models.Api.RaporModel>>(EndPoints.RaporList, ("id", (raporList.First().rapor_id ?? 0).ToString()));
                    if (result2.Status == HttpStatusCode.OK && result2.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        this.raporList = result2.Response?.ICERIK ?? new List<QUAVINEXModels.Models.Api.RaporModel>();
                        selectedData = new QUAVINEXModels.Models.Api.RaporModel() { id = -999 };
                        Toast?.ShowSuccess("Tasarım başarıyla silindi.");
                    }
                    else
                    {
                        // On reload failure the message shown comes from the delete response, with
                        // a fixed text as fallback. The list and selection stay unchanged.
                        Toast?.ShowError(result.Response?.MESAJ ?? "Tasarım silinemedi.");
                    }

                    if (raporList == null)
                    {
                        raporList = new();
                    }
                }
            }
            await LoadingManager?.Hide();
        }

        /// <summary>
        /// Opens the selected entry in an editing tab. It returns without action when nothing is
        /// selected or no tab layout is available.
        /// </summary>
        public async Task editReport()
        {
            if (selectedData.id == -999)
            {
                return;
            }
            var layout = TabPageManager.GetTabLayout();
            if (layout == null)
            {
                return;
            }

            if (selectedData == null)
            {
                return;
            }

            // Resolves dosya_ad inside the QUAVINEXModels assembly. An unknown name yields null,
            // and that null is passed on as Type.
            var type = Type.GetType($"{selectedData.dosya_ad}, QUAVINEXModels") ?? null;
            await popup!.Close();

            // Default entries are opened with a composite key and a prefixed title. For example,
            // default_rapor true with rapor_id 5 and adi X gives Id REPORT-DEFAULT-5 and
            // DisplayName "Düzenlenmiş X". Otherwise Id is the entry's own id and the name is adi
            // unchanged. DataSource is always an empty string.
            await layout.OpenPage<Pages.Rapor.RaporDuzenle>(
                ("DataSource", ""),
                ("Id", selectedData.default_rapor ? "REPORT-DEFAULT-" + selectedData.rapor_id.ToString() : selectedData.id.ToString()),
                ("Type", type),
                ("DisplayName", selectedData.default_rapor ? "Düzenlenmiş " + selectedData.adi : selectedData.adi)
            );

        }

    }
}
