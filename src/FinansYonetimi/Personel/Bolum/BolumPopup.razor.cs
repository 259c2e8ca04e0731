/*
 * A popup, built by hand in BuildRenderTree, for entering or editing a BolumModel record through
 * two text inputs and a save button. Callers open it with Init: with no id it shows a blank model,
 * and with an id it loads the record from the API, showing the popup only if the load succeeds.
 * Save checks that adi is filled, then updates or inserts depending on whether item.id is nonzero.
 * It reports the outcome by toast, raises ItemSaved with the record's id and closes the popup. The
 * popup and toast references are captured during rendering, so Init and Save depend on the
 * component having rendered at least once.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting.Models;
using DevExpress.Blazor.Rendering;
using DevExpress.Blazor.Reporting.Internal.Data;
using DevExpress.Utils.Internal;
using DevExpress.Utils.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Web;
using System.Net;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Utilities;
using Client.Services;
using Client.Components.Resources;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.FinansYonetimi.Personel.Bolum;

public class BolumPopupComponent : ComponentBase
{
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

    /// <summary>
    /// Receives the saved record's id: the existing item.id after an update, or the id returned by
    /// the API after an insert.
    /// </summary>
    [Parameter] public EventCallback<int> ItemSaved { get; set; }
    /// <summary>
    /// Both inputs bind to this instance. Init replaces it outright, so unsaved edits from an
    /// earlier opening are dropped.
    /// </summary>
    BolumModel item { get; set; } = new BolumModel();
    Popup popup { get; set; }
    ToastProvider Toast { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The literal sequence numbers let the Blazor diff match frames between renders. They must
        // stay constant and unique within this method, so new frames need fresh numbers.
        builder.OpenComponent<Popup>(0);
        builder.AddComponentParameter(1, "HeaderText", "Bölüm Tanımı");
        builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
        {
            bodyBuilder.OpenComponent<QUAVINEXInput<string>>(3);
            bodyBuilder.AddComponentParameter(4, "Tooltip", (string)Localizer["tooltip_bolumpopup_bolumkodu"]);
            bodyBuilder.AddComponentParameter(5, "Caption", (string)Localizer["bolumkodu"]);
            bodyBuilder.AddComponentParameter(6, "CssClass", "align-items-center d-flex p-2");
            // Value, ValueChanged and ValueExpression together give two-way binding: typing writes
            // straight into item.kod, and the expression identifies that field to the input.
            bodyBuilder.AddComponentParameter(7, "Value", item.kod);
            bodyBuilder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => item.kod = value));
            bodyBuilder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => item.kod));
            bodyBuilder.CloseComponent();
            bodyBuilder.AddMarkupContent(10, "\r\n        ");
            bodyBuilder.OpenComponent<QUAVINEXInput<string>>(11);
            bodyBuilder.AddComponentParameter(12, "Tooltip", (string)Localizer["tooltip_bolumpopup_bolumadi"]);
            bodyBuilder.AddComponentParameter(13, "Caption", (string)Localizer["bolumadi"]);
            bodyBuilder.AddComponentParameter(14, "CssClass", "align-items-center d-flex p-2");
            bodyBuilder.AddComponentParameter(15, "Value", item.adi);
            bodyBuilder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => item.adi = value));
            bodyBuilder.AddComponentParameter(17, "ValueExpression", (Expression<Func<string>>)(() => item.adi));
            bodyBuilder.CloseComponent();
        }));
        builder.AddAttribute(18, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footerBuilder =>
        {
            footerBuilder.OpenComponent<QuavinexTooltipButton>(19);
            footerBuilder.AddComponentParameter(20, "Text", (string)Localizer["bolumukaydet"]);
            // Wrapping Save in an EventCallback with this as receiver makes the component
            // re-render after Save finishes.
            footerBuilder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            footerBuilder.CloseComponent();
        }));
        // popup is assigned only once this frame has rendered, which Init and Save rely on.
        builder.AddComponentReferenceCapture(22, value => popup = (Popup)value);
        builder.CloseComponent();
        builder.AddMarkupContent(23, "\r\n\r\n");
        builder.OpenComponent<ToastProvider>(24);
        builder.AddComponentReferenceCapture(25, value => Toast = (ToastProvider)value);
        builder.CloseComponent();
    }

    public async Task Init(int? id = null)
    {
        // A null id means a new record; any value means an existing record to load.
        if (id is null)
        {
            //Yeni
            this.item = new BolumModel();
            await this.popup?.Show();
        }
        else
        {
            //Duzenle
            var result = Api.Send<BolumModel>(EndPoints.BolumGet, new (string, string)[]
            {
                ("id", id.ToString())
            });
            // A load counts only when three things hold: HTTP OK, DURUM equal to the BASARILI
            // message and non-null content. Otherwise the popup stays hidden and nothing is shown
            // to the user.
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && result.Response.ICERIK != null)
                {
                    this.item = result.Response.ICERIK;
                    await this.popup?.Show();
                }
            }
        }
    }
    async Task Save()
    {
        //kontrol
        if (string.IsNullOrEmpty(item.adi))
        {
            Toast?.ShowError(Localizer["bolumbilgilerinieksiksizdoldurunuz"]);
            return;
        }
        // A nonzero id means the record already exists and is updated. An id of 0 is treated as
        // not yet stored and goes to insert.
        if (item.id != 0)
        {
            //Guncelle
            var result = Api.Send<bool>(EndPoints.BolumUpdate, item);
            if (result.Status == HttpStatusCode.OK)
            {
                // For updates, ICERIK is a bool, and the API must return true for the save to
                // count.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && result.Response.ICERIK)
                {
                    Toast?.ShowSuccess(Localizer["bolumbasariylaiguncellendi"]);
                    // The callback runs before the popup closes, so the parent can react while the
                    // popup is still open.
                    if (ItemSaved.HasDelegate) await ItemSaved.InvokeAsync(item.id);
                    this.popup?.Close();

                }
            }
        }
        else
        {
            //Ekle
            var result = Api.Send<int>(EndPoints.BolumInsert, item);
            if (result.Status == HttpStatusCode.OK)
            {
                // For inserts, ICERIK is the new id, and 0 counts as failure. For example, a
                // returned 42 shows the success toast, raises ItemSaved(42) and closes the popup.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && result.Response.ICERIK != 0)
                {
                    Toast?.ShowSuccess(Localizer["bolumbasariylaeklendi"]);
                    if (ItemSaved.HasDelegate) await ItemSaved.InvokeAsync(result.Response.ICERIK);
                    this.popup?.Close();
                }
            }
        }
    }
}
