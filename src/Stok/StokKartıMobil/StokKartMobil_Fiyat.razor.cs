/*
 * A Blazor component that builds its markup by hand rather than from a template, and lets the user
 * edit the sales and purchase pricing of the bound Stok model. BuildRenderTree draws two identical
 * cards through RenderFiyatKarti, each passed getter and setter lambdas for its own Stok fields.
 * Each card holds a price input, two fixed-option selects and a currency select. OnInitialized
 * fetches the currency list in the background, stores it in dovizler, re-renders, and then closes
 * the loader on whichever parent page reference was supplied.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.Stok.HizmetKart;
using Client.Pages.Stok.MasrafKart;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.Stok.StokKartıMobil;

public class StokKartMobil_Fiyat : ComponentBase
{
    /// <summary>
    /// Every rendered element gets this marker as a bare attribute, so the elements built here
    /// carry the same attribute that the component's scoped styles are matched against.
    /// </summary>
    private const string ScopeAttribute = "b-0f8ou42ozt";

    /// <summary>
    /// This stays null until the currency request finishes. The Dovizler property below covers that
    /// window.
    /// </summary>
    private List<DovizResultModel> dovizler;

    #region Inject Bindings
    [Inject]
    private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }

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
    private global::Client.Services.DateTimeService DateTimeService { get; set; }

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
    private global::Client.Services.LoadingManager LoadingManager { get; set; }

    [Inject]
    private IKTTheme KTTheme { get; set; }
    #endregion Inject Bindings

    [Parameter]
    public StokKart.Stok StokPage { get; set; }
    [Parameter]
    public MasrafKart.Masraf MasrafPage { get; set; }
    [Parameter]
    public HizmetKart.Hizmet HizmetPage { get; set; }

    /// <summary>
    /// When no StokPage is passed, editing is enabled. Otherwise it follows that page's Kilit
    /// value, and false disables every input and select.
    /// </summary>
    private bool IsEditEnabled => StokPage?.Kilit ?? true;


    [Parameter]
    public StokModel Stok { get; set; } = new StokModel();

    protected List<DovizResultModel> Dovizler
    {
        // Creates an empty list on first read, so the currency select can render before the fetch
        // returns. In that case it has no options.
        get => dovizler ?? (dovizler = new List<DovizResultModel>());
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mobil-genel-container");
        builder.AddAttribute(2, ScopeAttribute);

        // Each card gets its own top-level sequence number (3 and 4). Its contents sit in a
        // region, so both calls can reuse the same inner sequence numbers without clashing.
        RenderFiyatKarti(builder, 3, "fas fa-tags", "satisbilgileri",
            () => Stok.a_sfiyat, value => Stok.a_sfiyat = value,
            () => Stok.a_kdvdh, value => Stok.a_kdvdh = value,
            () => Stok._saKdvOran, value => Stok._saKdvOran = value,
            () => Stok._sfkurid, value => Stok._sfkurid = value);

        RenderFiyatKarti(builder, 4, "fas fa-shopping-cart", "alisbilgileri",
            () => Stok.a_afiyat, value => Stok.a_afiyat = value,
            () => Stok.a_akdvdh, value => Stok.a_akdvdh = value,
            () => Stok._alKdvOran, value => Stok._alKdvOran = value,
            () => Stok._afkurid, value => Stok._afkurid = value);

        builder.CloseElement();
    }

    private void RenderFiyatKarti(RenderTreeBuilder builder, int sequence, string icon, string baslikKey,
        Func<double?> getFiyat, Action<double?> setFiyat,
        Func<string> getKdvDH, Action<string> setKdvDH,
        Func<string> getKdvOran, Action<string> setKdvOran,
        Func<int> getKurId, Action<int> setKurId)
    {
        // The region gives this card its own sequence space. Sequences 0–16 below are therefore
        // local to each call.
        builder.OpenRegion(sequence);

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mobile-card");
        builder.AddAttribute(2, ScopeAttribute);

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "mobile-card-header");
        builder.AddAttribute(5, ScopeAttribute);
        builder.AddMarkupContent(6, $"<i class=\"{icon}\" {ScopeAttribute}></i> ");
        builder.OpenElement(7, "span");
        builder.AddAttribute(8, ScopeAttribute);
        builder.AddContent(9, Localizer[baslikKey].Value);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "mobile-card-body");
        builder.AddAttribute(12, ScopeAttribute);

        RenderFiyatAlani(builder, 13, getFiyat, setFiyat);
        // Passing the field dictionaries at render time means both cards show the same option
        // lists.
        RenderSecimAlani(builder, 14, "kdvdahilharic", getKdvDH, setKdvDH, kdvDH);
        RenderSecimAlani(builder, 15, "kdvorani", getKdvOran, setKdvOran, kdvOran);
        RenderDovizAlani(builder, 16, getKurId, setKurId);

        builder.CloseElement();
        builder.CloseElement();

        builder.CloseRegion();
    }

    /// <summary>
    /// Opens the wrapper div and its label but leaves the div open. Each caller must add its
    /// control and then close the div itself, which is the extra CloseElement near the end of each
    /// field method. The caller's control sequences start at 10 to stay clear of the 0–7 used here.
    /// </summary>
    private void OpenFormGroup(RenderTreeBuilder builder, string labelKey)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-group-mobile");
        builder.AddAttribute(2, ScopeAttribute);
        builder.OpenElement(3, "label");
        builder.AddAttribute(4, "class", "form-label-mobile");
        builder.AddAttribute(5, ScopeAttribute);
        builder.AddContent(6, Localizer[labelKey].Value);
        builder.CloseElement();
        builder.AddMarkupContent(7, " ");
    }

    private void RenderFiyatAlani(RenderTreeBuilder builder, int sequence, Func<double?> getFiyat, Action<double?> setFiyat)
    {
        // A separate region per field keeps the local sequences 10–18 from colliding with the
        // other fields rendered in the same card body.
        builder.OpenRegion(sequence);
        OpenFormGroup(builder, "fiyat");

        builder.OpenElement(10, "input");
        builder.AddAttribute(11, "type", "number");
        builder.AddAttribute(12, "class", "form-control-mobile");
        builder.AddAttribute(13, "step", "0.01");
        builder.AddAttribute(14, "quavinex-on-focus-select-all");
        builder.AddAttribute(15, "disabled", !IsEditEnabled);
        // The value is written with the invariant culture, and the binder below parses with it
        // too. A price of 12.5 therefore round-trips as "12.5" whatever the user's locale.
        builder.AddAttribute(16, "value", BindConverter.FormatValue(getFiyat(), CultureInfo.InvariantCulture));
        builder.AddAttribute(17, "onchange", EventCallback.Factory.CreateBinder(this, setFiyat, getFiyat(), CultureInfo.InvariantCulture));
        // This marks the value attribute as one the onchange binder updates, so the renderer keeps
        // the DOM value in sync after the user edits it.
        builder.SetUpdatesAttributeName("value");
        builder.AddAttribute(18, ScopeAttribute);
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseRegion();
    }

    private void RenderSecimAlani(RenderTreeBuilder builder, int sequence, string labelKey, Func<string> getDeger, Action<string> setDeger, Dictionary<int, string> secenekler)
    {
        builder.OpenRegion(sequence);
        OpenFormGroup(builder, labelKey);

        builder.OpenElement(10, "select");
        builder.AddAttribute(11, "class", "form-control-mobile");
        builder.AddAttribute(12, "disabled", !IsEditEnabled);
        builder.AddAttribute(13, "value", BindConverter.FormatValue(getDeger()));
        // The binder stores the selected option's text value, not its dictionary key. Picking the
        // "18" option sets the field to the string "18".
        builder.AddAttribute(14, "onchange", EventCallback.Factory.CreateBinder(this, setDeger, getDeger()));
        builder.SetUpdatesAttributeName("value");
        builder.AddAttribute(15, ScopeAttribute);
        foreach (var secenek in secenekler)
        {
            builder.OpenElement(16, "option");
            // The option value and its label are both the dictionary value, so the keys only fix
            // which entries exist.
            builder.AddAttribute(17, "value", secenek.Value);
            builder.AddAttribute(18, ScopeAttribute);
            builder.AddContent(19, secenek.Value);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseRegion();
    }

    private void RenderDovizAlani(RenderTreeBuilder builder, int sequence, Func<int> getKurId, Action<int> setKurId)
    {
        builder.OpenRegion(sequence);
        OpenFormGroup(builder, "doviz");

        builder.OpenElement(10, "select");
        builder.AddAttribute(11, "class", "form-control-mobile");
        builder.AddAttribute(12, "disabled", !IsEditEnabled);
        // The selected currency is matched on the integer id. If the model's id is not in
        // Dovizler, the browser shows whichever option it defaults to.
        builder.AddAttribute(13, "value", BindConverter.FormatValue(getKurId()));
        builder.AddAttribute(14, "onchange", EventCallback.Factory.CreateBinder(this, setKurId, getKurId()));
        builder.SetUpdatesAttributeName("value");
        builder.AddAttribute(15, ScopeAttribute);
        foreach (var doviz in Dovizler)
        {
            builder.OpenElement(16, "option");
            // Option values are currency ids and labels are currency codes, so the binder parses
            // the chosen id back to an int.
            builder.AddAttribute(17, "value", doviz.id);
            builder.AddAttribute(18, ScopeAttribute);
            builder.AddContent(19, doviz.kod);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Does not wait for the fetch. The first render happens with an empty currency list, and
    /// base.OnInitialized runs right after the work is queued.
    /// </summary>
    protected override void OnInitialized()
    {
        Task.Run(() =>
        {
            // Api.Send is called on a thread-pool thread, which keeps the blocking request off the
            // render path.
            var result = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);

            // State changes and StateHasChanged must go through InvokeAsync, because this code
            // runs outside the renderer's synchronization context.
            InvokeAsync(() =>
            {
                // The response is accepted only if the HTTP status is OK and its DURUM matches the
                // message for NUMARATOR.TOAST_000. Any other response leaves dovizler as it was.
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.TOAST_000))
                {
                    dovizler = result.Response?.ICERIK;
                }
                // Covers a rejected response and a successful one whose ICERIK is null. In both
                // cases the list ends up empty rather than null.
                if (dovizler == null)
                {
                    dovizler = new List<DovizResultModel>();
                }

                StateHasChanged();
                // The loader is closed only after the currency list is in place and a re-render
                // has been requested.
                CloseLoaderForCurrentPage();
            });
        });
        base.OnInitialized();
    }

    /// <summary>
    /// Calls CloseLoader on each parent reference that is not null, so it works whichever of the
    /// three hosts this component.
    /// </summary>
    private void CloseLoaderForCurrentPage()
    {
        StokPage?.CloseLoader();
        MasrafPage?.CloseLoader();
        HizmetPage?.CloseLoader();
    }

    /// <summary>
    /// The VAT rate choices, shown and stored as their string values in the order they are listed
    /// here.
    /// </summary>
    private Dictionary<int, string> kdvOran = new Dictionary<int, string>
{
    { 0, "0" },
    { 1, "1" },
    { 2, "5" },
    { 3, "8" },
    { 4, "10" },
    { 5, "18" },
    { 6, "20" },

};

    /// <summary>
    /// The two choices for the included/excluded select, stored as the single-letter strings shown.
    /// </summary>
    private Dictionary<int, string> kdvDH = new Dictionary<int, string>
{
    { 0, "D" },
    { 1, "H" },
   
};



}
