/*
 * Lets the user copy a source document into another document type through a popup. A parent calls
 * Init with the source type, id and document number; Init stores them and shows the popup. On its
 * first render the component loads numerator entries from the API and filters them down to the
 * allowed target types, which a tree view lists. Selecting a node sets hedefTur, and the footer
 * button runs Kopyala, which posts source and target to the copy endpoint and reports the outcome
 * in a toast. The render tree is built by hand and captures the Popup and ToastProvider references
 * that Init and Kopyala rely on, while closing the popup clears the stored source.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.Localization;
using Client.Services;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.Localization;
using Client.Services;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using System.Net.Http;
using Client.Utilities;
using System.Net;
using DevExpress.DataAccess.Native.Web.ClientControls;
using Client.Components.Resources;
using Microsoft.Extensions.Localization;
using QUAVINEXModels.Models.Api;
using Client.Services;
using Client.Components.Utilities;
using Client.Components.General;
using System.Net.Http;
using Client.Utilities;
using DevExpress.Blazor;
using QUAVINEXModels.Utilities;
using Client.Models.Results;
using QUAVINEXModels.Models.Results;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Client.Utilities;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Utilities;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.General;
using QUAVINEXModels.Models.Enums;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Resources;
using Client.Models.Results;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Authorization;
using System;
using Client.Models.Results;
using Client.Components.General;
using System.Collections.Generic;
using QUAVINEXModels.Models.Api;
using System.Net;
using Client.Utilities;
using QUAVINEXModels.Utilities;
using System.Linq;

namespace Client.Comps
{
    public class EvrakKopyala : ComponentBase
    {
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject]
        private PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }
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
        private ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Both stay null until the reference captures in BuildRenderTree run, which is why every
        /// call on them uses the null-conditional operator.
        /// </summary>
        private ToastProvider? Toast { get; set; }
        private Popup? popup { get; set; }

        /// <summary>
        /// Set by Init and cleared by PopupClosed; Kopyala refuses to run while either is null.
        /// </summary>
        protected int? kaynakId { get; set; }
        protected int? kaynakTur { get; set; }

        protected string? kaynakBelgeNo { get; set; }
        /// <summary>
        /// Zero means no target is selected; the tree's SelectionChanged sets it to the chosen
        /// entry's Id, and PopupClosed does not reset it, so the last selection stays set for the
        /// next Init.
        /// </summary>
        protected int hedefTur { get; set; }
        /// <summary>
        /// Tree view data source; it stays empty until the first-render load succeeds.
        /// </summary>
        protected List<MaxIdModel> MaxIdList { get; set; } = new List<MaxIdModel>();
        /// <summary>
        /// The target list is loaded once, on the first render only; later renders skip straight to
        /// the base call.
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                var result = Api.Send<List<MaxIdModel>>(EndPoints.NumaratorMaxIdList);
                // The list is replaced only when the HTTP status is OK, DURUM equals the success
                // message and ICERIK is non-null; any other outcome leaves it empty.
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                    {
                        if (result.Response.ICERIK != null)
                        {
                            MaxIdList = result.Response.ICERIK;
                            // Only entries whose FP is "P" are kept.
                            MaxIdList = MaxIdList.Where(l => l.FP == "P").ToList();

                            // Keeps the listed Tur values; TEKLIF entries survive only when Kod is
                            // TEKVER or TEKAL. A null Kod is compared as an empty string, so Tur
                            // "TEKLIF" with Kod null is dropped.
                            MaxIdList = MaxIdList.Where(l => l.Tur == "SGFAT" || l.Tur == "SCFAT" || l.Tur == "SCIRS" || l.Tur == "SGIRS" || (l.Tur == "TEKLIF" && new List<string> { "TEKVER", "TEKAL" }.Contains(l.Kod ?? "")) || l.Tur == "SIPFIS").ToList();

                            // The entry with Id 54 is excluded from the targets.
                            MaxIdList = MaxIdList.Where(l => l.Id != 54).ToList();
                        }
                    }
                }
            }
            return base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Stores the source and opens the popup; if the popup has not been captured yet, only the
        /// values are stored. There is no await, so it completes synchronously.
        /// </summary>
        public async Task Init(int tur, int id, string belgeno)
        {
            kaynakId = id;
            kaynakTur = tur;
            kaynakBelgeNo = belgeno;
            popup?.Show();
        }
        /// <summary>
        /// Wired to the popup's Closed callback, so closing by any route forgets the source
        /// document.
        /// </summary>
        protected void PopupClosed()
        {
            kaynakId = null;
            kaynakTur = null;
        }
        /// <summary>
        /// Needs a source from Init and a selected target; otherwise it shows an error toast and
        /// sends nothing.
        /// </summary>
        protected virtual void Kopyala()
        {
            if (!kaynakId.HasValue || !kaynakTur.HasValue || hedefTur == 0)
            {
                Toast?.ShowError("Kaynak ve hedef türü seçiniz.");
                return;
            }

            // Every value goes as a named string parameter; hedefTur is the Id of the MaxIdModel
            // chosen in the tree.
            var response = Api.Send<bool>(EndPoints.EvrakKopyala, ("kaynakTur", kaynakTur.ToString()), ("kaynakId", kaynakId.ToString()), ("hedefTur", hedefTur.ToString()), ("belgeno", kaynakBelgeNo.ToString()));
            // Only HTTP OK with a success DURUM closes the popup; every other case falls through
            // to the error toast below.
            if (response.Status == System.Net.HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    Toast?.ShowSuccess("Evrak kopyalama başarılı.");
                    popup?.Close();
                    return;
                }
            }
            // Shows the server's MESAJ when a response body exists, else a generic error text.
            Toast?.ShowError(response.Response?.MESAJ ?? "Hata oluştu!");

        }
        /// <summary>
        /// Builds a Popup with a Closed handler, a Body holding the tree view and a FooterTemplate
        /// holding the copy button, followed by a ToastProvider. The sequence numbers are fixed
        /// constants, as the renderer's diffing expects.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, () => PopupClosed()));
            builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenComponent<DxTreeView>(3);
                // The tree view binds to MaxIdList as a plain IEnumerable, so it shows whatever
                // the first-render load left in the list.
                body.AddComponentParameter(4, "Data", (IEnumerable)MaxIdList);
                body.AddComponentParameter(5, "AnimationType", LayoutAnimationType.Slide);
                body.AddComponentParameter(6, "AllowSelectNodes", true);
                body.AddComponentParameter(7, "CssClass", "h-300px");
                body.AddComponentParameter(8, "SelectionChanged", EventCallback.Factory.Create<TreeViewNodeEventArgs>(this, e =>
                {
                    // Each node's DataItem is a MaxIdModel from MaxIdList, so the cast holds; its
                    // Id becomes the copy target.
                    hedefTur = ((MaxIdModel)e.NodeInfo.DataItem).Id;
                }));
                body.AddAttribute(9, "DataMappings", (RenderFragment)(mappings =>
                {
                    mappings.OpenComponent<DxTreeViewDataMapping>(10);
                    // Node text comes from the Adi property and node keys from Id, mapped by
                    // property name.
                    mappings.AddComponentParameter(11, "Text", "Adi");
                    mappings.AddComponentParameter(12, "Key", "Id");
                    mappings.CloseComponent();
                }));
                body.CloseComponent();
            }));
            builder.AddAttribute(13, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<QuavinexTooltipButton>(14);
                footer.AddComponentParameter(15, "Text", "Seç");
                footer.AddComponentParameter(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Kopyala()));
                footer.CloseComponent();
            }));
            // Captures the Popup instance after it renders so that Init can show it and Kopyala
            // can close it.
            builder.AddComponentReferenceCapture(17, value => popup = (Popup)value);
            builder.CloseComponent();
            builder.AddMarkupContent(18, "\r\n\r\n");
            builder.OpenComponent<ToastProvider>(19);
            // Captures the toast provider used by Kopyala for its messages.
            builder.AddComponentReferenceCapture(20, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }
    }
}
