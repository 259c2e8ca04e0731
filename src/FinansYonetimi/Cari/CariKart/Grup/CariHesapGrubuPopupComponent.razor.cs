/*
 * Popup form for creating or editing one account group that has a name and a rate. Init either
 * starts a blank model or loads an existing group by name from the API, then shows the popup. Both
 * inputs write straight into the shared item field. The footer button runs Save, which validates
 * the fields, posts the item, and on success raises ItemSaved and closes the popup. The popup and
 * Toast references exist only after the first render.
 */
using System.Linq.Expressions;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Resources;
using Client.Components.Utilities;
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

namespace Client.Pages.FinansYonetimi.Cari.CariKart.Grup;

public class CariHesapGrubuPopupComponent : ComponentBase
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
    /// Set by the reference captures in BuildRenderTree and null until the component has rendered,
    /// hence the null-conditional calls on them.
    /// </summary>
    private Popup popup { get; set; }
    private ToastProvider Toast { get; set; }
    [Parameter]
    public EventCallback<bool> ItemSaved { get; set; }
    /// <summary>
    /// The one model both inputs edit; Init replaces it as a whole, so the next render binds the
    /// inputs to the new object.
    /// </summary>
    CariHesapGrubuModel item { get; set; } = new CariHesapGrubuModel();
    ApiRequestOption InsertOption { get; set; } = EndPoints.CariHesapGrubuInsert;
    ApiRequestOption GetOption { get; set; } = EndPoints.CariHesapGrubuGet;

    /// <summary>
    /// The render tree is built by hand, and Blazor's diffing matches elements across renders by
    /// these sequence numbers, so each must stay fixed and unique for its position.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Popup>(0);
        builder.AddComponentParameter(1, "HeaderText", "Cari Grup Tanımı");
        builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
        {
            bodyBuilder.OpenComponent<QUAVINEXInput<string>>(3);
            bodyBuilder.AddComponentParameter(4, "Tooltip", (string)Localizer["tooltip_finans_cari_carihesapgrubu_hesapgrubuadi"]);
            bodyBuilder.AddComponentParameter(5, "Caption", (string)Localizer["hesapgrubuadi"]);
            bodyBuilder.AddComponentParameter(6, "CssClass", "align-items-center d-flex p-2");
            // Value, ValueChanged and ValueExpression together make a two-way binding: edits flow
            // back into item.adi, and the expression tells the input which field it is bound to.
            bodyBuilder.AddComponentParameter(7, "Value", item.adi);
            bodyBuilder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => item.adi = value));
            bodyBuilder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => item.adi));
            bodyBuilder.CloseComponent();
            bodyBuilder.AddMarkupContent(10, "\r\n        ");
            bodyBuilder.OpenComponent<QUAVINEXInput<double?>>(11);
            bodyBuilder.AddComponentParameter(12, "Tooltip", (string)Localizer["tooltip_finans_cari_carihesapgrubu_hesapgrubuorani"]);
            bodyBuilder.AddComponentParameter(13, "Caption", (string)Localizer["hesaogrubuorani"]);
            bodyBuilder.AddComponentParameter(14, "CssClass", "align-items-center d-flex p-2");
            bodyBuilder.AddComponentParameter(15, "Value", item.oran);
            bodyBuilder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => item.oran = value));
            bodyBuilder.AddComponentParameter(17, "ValueExpression", (Expression<Func<double?>>)(() => item.oran));
            bodyBuilder.CloseComponent();
        }));
        builder.AddAttribute(18, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footerBuilder =>
        {
            footerBuilder.OpenComponent<QuavinexTooltipButton>(19);
            footerBuilder.AddComponentParameter(20, "Text", (string)Localizer["grubukaydet"]);
            footerBuilder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            footerBuilder.CloseComponent();
        }));
        // Captures the Popup instance so Init can show it and Save can close it.
        builder.AddComponentReferenceCapture(22, value => popup = (Popup)value);
        builder.CloseComponent();
        builder.AddMarkupContent(23, "\r\n\r\n");
        builder.OpenComponent<ToastProvider>(24);
        builder.AddComponentReferenceCapture(25, value => Toast = (ToastProvider)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// A null name means a new group; any other value is sent as the "adi" parameter to fetch that
    /// group. If the call is not OK or DURUM is not the success message, item keeps its previous
    /// value and the popup still opens.
    /// </summary>
    public async Task Init(string adi)
    {
        if (adi == null)
        {
            item = new CariHesapGrubuModel();
            await popup?.Show();
        }
        else
        {
            var result = Api.Send<CariHesapGrubuModel>(GetOption, ("adi", adi));

            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success))
                {
                    // A success reply with no content falls back to a blank model.
                    item = result.Response?.ICERIK ?? new CariHesapGrubuModel();
                }
            }
            await popup?.Show();
        }
    }
    private async Task Save()
    {
        // oran is a nullable double, so a missing rate turns into an empty string and is rejected;
        // a rate of 0 becomes "0" and passes.
        if (string.IsNullOrEmpty(item.adi) || string.IsNullOrEmpty(item.oran.ToString()))
        {
            Toast?.ShowError(Localizer["hesapgrububilgilerinieksiksizdoldurunuz"]);
            return;
        }
        // Posts the whole item; the reply's content is a bool that tells whether the insert
        // happened.
        var result = Api.Send<bool>(InsertOption, item);

        if (result.Status == System.Net.HttpStatusCode.OK)
        {
            // Requires both the success DURUM text and a true content; in any other case no
            // message is shown and the popup stays open.
            if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success) && result.Response.ICERIK)
            {
                Toast?.ShowSuccess(Localizer["hesapgrububasarilyaeklendi"]);
                if (ItemSaved.HasDelegate)
                {
                    // The callback always receives true here, since this branch runs only when
                    // ICERIK is true.
                    await ItemSaved.InvokeAsync(result.Response.ICERIK);
                }
                // Runs after the parent's ItemSaved handler has finished.
                popup?.Close();
            }
        }
    }
}
