/*
 * Shows a popup listing exit form definitions in a tree view and lets the user pick one, with the
 * pick returned to the caller. Init loads the list from the API into DataSource, resets the pick,
 * then awaits the popup's ShowWait. Node selection records only the picked item's id in
 * selectedData. After ShowWait completes, Init looks that id up again in DataSource.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;

namespace Client.Pages.Uretim.Form;

public class CikisFormSelectFormPopup : ComponentBase
{
    [Inject] IStringLocalizer<Resource> Localizer { get; set; } = default!;
    [Inject] PermissionManager permissionManager { get; set; } = default!;
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
    [Inject] MessageBoxManager messageBoxManager { get; set; } = default!;
    [Inject] AuthenticationStateProvider authProvider { get; set; } = default!;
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

    Components.General.Popup? popup { get; set; }

    /// <summary>
    /// Builds the markup by hand: a Popup whose body is a DxTreeView bound to DataSource, and whose
    /// footer holds a select button. The captured popup reference is what Init uses to show the
    /// dialog.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Popup>(0);
        builder.AddComponentParameter(1, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, () => popup?.Close()));
        builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
        {
            bodyBuilder.OpenComponent<DxTreeView>(3);
            bodyBuilder.AddComponentParameter(4, "Data", (System.Collections.IEnumerable)DataSource);
            bodyBuilder.AddComponentParameter(5, "AnimationType", LayoutAnimationType.Slide);
            bodyBuilder.AddComponentParameter(6, "AllowSelectNodes", true);
            // Each selection replaces selectedData, so only the last node clicked before closing
            // counts.
            bodyBuilder.AddComponentParameter(7, "SelectionChanged", EventCallback.Factory.Create<TreeViewNodeEventArgs>(this, e =>
            {
                selectedData = ((CikisFormTanimlariModel)e.NodeInfo?.DataItem!).id;
            }));
            bodyBuilder.AddAttribute(8, "DataMappings", (RenderFragment)(mappingBuilder =>
            {
                mappingBuilder.OpenComponent<DxTreeViewDataMapping>(9);
                // The node text mapping takes its field name from the localized "aciklama" entry,
                // and nodes are keyed by the id field.
                mappingBuilder.AddComponentParameter(10, "Text", (string)Localizer["aciklama"]);
                mappingBuilder.AddComponentParameter(11, "Key", "id");
                mappingBuilder.CloseComponent();
            }));
            bodyBuilder.CloseComponent();
        }));
        builder.AddAttribute(12, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footerBuilder =>
        {
            footerBuilder.OpenComponent<QuavinexTooltipButton>(13);
            footerBuilder.AddComponentParameter(14, "Text", (string)Localizer["sec"]);
            // The select button only closes the popup, and Init reads selectedData once ShowWait
            // completes.
            footerBuilder.AddComponentParameter(15, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => popup?.Close()));
            footerBuilder.CloseComponent();
        }));
        // popup is assigned here only after the component renders, so Init depends on a prior
        // render to show the dialog.
        builder.AddComponentReferenceCapture(16, value => popup = (Popup)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Clears the previous pick first, so a reopened popup with no new selection does not return
    /// the last choice.
    /// </summary>
    public async Task<CikisFormTanimlariModel> Init()
    {
        selectedData = 0;
        var x = Api.Send<List<CikisFormTanimlariModel>>(EndPoints.UretimCikisFormTanimlariGetList);
        if (x.Status == HttpStatusCode.OK)
        {
            // The list is replaced only when the call returns OK and the response status equals
            // the success message; otherwise the previous DataSource is kept.
            if (x.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                DataSource = x.Response.ICERIK ?? new List<CikisFormTanimlariModel>();
            }
        }
        DataSource ??= new List<CikisFormTanimlariModel>();
        await popup?.ShowWait();
        // Example: if node id 5 was picked and the list holds id 5, that item is returned. With no
        // pick, selectedData stays 0 and an empty model is returned unless some item has id 0.
        if (DataSource.Any(l => l.id == selectedData)) return DataSource.FirstOrDefault(l => l.id == selectedData) ?? new CikisFormTanimlariModel();
        return new CikisFormTanimlariModel();
    }

    List<CikisFormTanimlariModel> DataSource { get; set; } = new();
    /// <summary>
    /// Id of the last selected tree node, with 0 meaning nothing picked.
    /// </summary>
    long selectedData = 0;
}
