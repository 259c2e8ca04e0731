/*
 * Shows a current account's foreign-currency movements in a wide grid and its per-currency balance
 * totals in a narrow grid beside it, with the whole tree built by hand in BuildRenderTree. The
 * left grid's header holds a date-range checkbox, two date inputs that are enabled only while it
 * is checked, a currency combo box filled lazily from the Dovizler property, and a find button
 * that calls HareketGetir. HareketGetir sends the account id, checkbox state, currency id and
 * dates to the server, replaces the grid rows, recomputes the balance fields on the shared Cari
 * object and asks the parent Page to refresh. The right grid is filled only when its own button
 * runs ToplamHareketleriGetir, which filters by account id alone. Page must be set before the
 * first render, because OnAfterRenderAsync closes its loader then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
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

#nullable disable
namespace Client.Pages.FinansYonetimi.Cari.CariKart;
using Components = global::Client.Components;

/// <summary>
///     Represents a component for viewing currency transaction movements of a current account.
/// </summary>
public class Cari_DovizliHareket : ComponentBase
{
    /// <summary>
    ///     Gets or sets the current account whose movements are shown.
    /// </summary>
    [Parameter]
    public CariModel Cari { get; set; }

    /// <summary>
    ///     Gets or sets the parent page hosting this component.
    /// </summary>
    [Parameter]
    public Client.Pages.FinansYonetimi.Cari.CariKart.Cari Page { get; set; }

    /// <summary>
    /// References to the two rendered grids, set by AddComponentReferenceCapture during rendering;
    /// on the first render they are still null when passed to GridViewTemplate, and only later
    /// renders hand the template the live instance.
    /// </summary>
    GridView grid;
    GridView grid_bakiyeToplamlari;

    /// <summary>
    /// Shared by both GridViewTemplate headers so the two panels get the same header styling.
    /// </summary>
    private const string HeaderCssClass = "col-12 d-flex mb-2 bg-gray-300i bg-opacity-25 flex-column flex-md-row";

    #region Services

    /// <summary>
    /// Localizer resolves every caption, label and tooltip key used below, and Api carries the
    /// three server requests.
    /// </summary>
    [Inject] IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
    [Inject] PermissionManager permissionManager { get; set; }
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

    #endregion

    /// <summary>
    /// Start of the date range. Both dates begin as the moment the component is created, but
    /// HareketGetir sends only their date part with a midnight time, so only the day matters.
    /// </summary>
    private DateTime DateHareket1 { get; set; } = DateTime.Now;

    private DateTime DateHareket2 { get; set; } = DateTime.Now;

    /// <summary>
    /// Set by the checkbox; it enables the two date inputs and is sent to the server as the devir
    /// argument.
    /// </summary>
    private bool tarihDevir { get; set; }
    /// <summary>
    /// Id of the currency picked in the combo box; it stays 0 until a choice is made, and 0 is then
    /// sent as doviz_id.
    /// </summary>
    private int doviz { get; set; }
    /// <summary>
    /// Cache behind Dovizler; null means the list has not been requested yet.
    /// </summary>
    List<DovizResultModel> dovizler;

    /// <summary>
    /// Loads the currency list on first read and caches it. Both the HTTP status and the DURUM text
    /// must match success for the server content to be kept. Otherwise, or when the content is
    /// null, an empty list is stored, so a failed load is not retried while this component lives
    /// and the combo box stays empty.
    /// </summary>
    protected virtual List<DovizResultModel> Dovizler
    {
        get
        {
            if (dovizler is not null) return dovizler;
            var dovizRequest = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);
            if (dovizRequest.Status is HttpStatusCode.OK)
                if (dovizRequest.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    dovizler = dovizRequest.Response?.ICERIK ?? new List<DovizResultModel>();
            return dovizler ??= new List<DovizResultModel>();
        }
    }

    /// <summary>
    /// Builds a padded frame of six nested divs holding the two grid panels side by side. Each
    /// panel is a GridViewTemplate that receives its grid reference, the shared header class and
    /// two render fragments, one for the header and one for the body.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
        builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "w-100 overflow-hidden");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "row mx-0");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "row mt-4 mx-2");
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "row w-100");

        // Left panel, three quarters wide: the movement grid with its search header.
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "w-75");
        builder.OpenComponent<GridViewTemplate>(15);
        builder.AddComponentParameter(16, "grid", grid);
        builder.AddComponentParameter(17, "HeaderCssClas", HeaderCssClass);
        builder.AddComponentParameter(18, "GridHeader", (RenderFragment)BuildHareketHeader);
        builder.AddComponentParameter(19, "GridBody", (RenderFragment)BuildHareketGrid);
        builder.CloseComponent();
        builder.CloseElement();

        // Right panel, one quarter wide: the per-currency balance totals.
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "w-25");
        builder.OpenComponent<GridViewTemplate>(22);
        builder.AddComponentParameter(23, "grid", grid_bakiyeToplamlari);
        builder.AddComponentParameter(24, "HeaderCssClas", HeaderCssClass);
        builder.AddComponentParameter(25, "GridHeader", (RenderFragment)BuildBakiyeToplamlariHeader);
        builder.AddComponentParameter(26, "GridBody", (RenderFragment)BuildBakiyeToplamlariGrid);
        builder.CloseComponent();
        builder.CloseElement();

        // Closes the six divs opened at the top, innermost first.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Header of the movement grid: date-range controls, currency picker and the find button, in
    /// one flex container that stacks vertically below the md breakpoint.
    /// </summary>
    private void BuildHareketHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column flex-md-row");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-flex flex-row");
        builder.OpenComponent<QUAVINEXCheckboxInput>(4);
        builder.AddComponentParameter(5, "InfoTooltip", Localizer["tooltip_finans_cari_dovizlihareket_tariharaligi"].Value);
        builder.AddComponentParameter(6, "Label", Localizer["tariharaliği"].Value);
        builder.AddComponentParameter(7, "CheckboxValue", tarihDevir);
        // The EventCallback has this component as receiver, so the component re-renders after the
        // change, and that re-render flips the date inputs' Disabled state.
        builder.AddComponentParameter(8, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, OnCheckedChanged));
        builder.CloseComponent();
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "d-flex flex-column flex-sm-row");
        // Each call gets its own region, so the inner sequence numbers of AddDateInput can repeat;
        // the setter and getter lambdas bind each input to its own property.
        AddDateInput(builder, 11, DateHareket1, value => DateHareket1 = value, () => DateHareket1);
        AddDateInput(builder, 12, DateHareket2, value => DateHareket2 = value, () => DateHareket2);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "align-items-center d-flex mt-2 p-2");
        builder.OpenComponent<DxComboBox<DovizResultModel, int>>(15);
        // Reading Dovizler here triggers the one-time currency request on the first render.
        builder.AddComponentParameter(16, "Data", (IEnumerable<DovizResultModel>)Dovizler);
        // Items are matched by their id field and shown by adi; Value, ValueChanged and
        // ValueExpression together form the two-way binding to doviz.
        builder.AddComponentParameter(17, "ValueFieldName", "id");
        builder.AddComponentParameter(18, "TextFieldName", "adi");
        builder.AddComponentParameter(19, "NullText", "Döviz Cinsi");
        builder.AddComponentParameter(20, "CssClass", "p-1 d-flex me-2 mb-2");
        builder.AddComponentParameter(21, "Value", doviz);
        builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<int>(this, value => doviz = value));
        builder.AddComponentParameter(23, "ValueExpression", (Expression<Func<int>>)(() => doviz));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "d-flex flex-lg-row align-items-center me-2 mb-2 mt-2 col-12 w-lg-auto");
        builder.OpenComponent<DxButton>(26);
        builder.AddComponentParameter(27, "RenderStyle", ButtonRenderStyle.Secondary);
        builder.AddComponentParameter(28, "Text", Localizer["bul"].Value);
        builder.AddComponentParameter(29, "Attributes", new Dictionary<string, object> { ["title"] = "Bul" });
        // Clicking runs HareketGetir, the only path that loads movement rows.
        builder.AddComponentParameter(30, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, HareketGetir));
        builder.AddComponentParameter(31, "IconCssClass", "dxbl-image fs-2x fas fa-magnifying-glass me-1");
        builder.AddComponentParameter(32, "CssClass", "w-100px btn btn-light-primary hover-elevate-up form-control me-2 p-21 d-flex align-items-center justify-content-center");
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Renders one date input bound to the given value. The caller's sequence opens a region, so
    /// every call can reuse the numbers 0 to 8 inside. The input is disabled whenever the
    /// date-range checkbox is unchecked, and its label is empty and hidden by the d-none class.
    /// </summary>
    private void AddDateInput(RenderTreeBuilder builder, int sequence, DateTime value, Action<DateTime> valueChanged, Expression<Func<DateTime>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<QUAVINEXInput<DateTime>>(0);
        builder.AddComponentParameter(1, "Disabled", !tarihDevir);
        builder.AddComponentParameter(2, "InputType", InputGroupType.Date);
        builder.AddComponentParameter(3, "Label", "");
        builder.AddComponentParameter(4, "LabelCssClass", "d-none");
        builder.AddComponentParameter(5, "CssClass", "align-items-center d-flex p-2");
        builder.AddComponentParameter(6, "Value", value);
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, valueChanged));
        builder.AddComponentParameter(8, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// AddGridSettings fills sequence numbers 1 to 10 between the component open at 0 and the
    /// Columns parameter at 11. Any new setting must stay within that gap, or the numbers here must
    /// move.
    /// </summary>
    private void BuildHareketGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridView>(0);
        AddGridSettings(builder, DataSource);
        builder.AddComponentParameter(11, "Columns", (RenderFragment)BuildHareketColumns);
        builder.AddComponentReferenceCapture(12, value => grid = (GridView)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Column set for CariHareketResultModels rows: a selection column fixed on the left, then data
    /// columns. For each data column the first argument is a localizer key for the caption and the
    /// second is the bound field name.
    /// </summary>
    private void BuildHareketColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxGridSelectionColumn>(0);
        builder.AddComponentParameter(1, "FixedPosition", GridColumnFixedPosition.Left);
        builder.AddComponentParameter(2, "Width", "60px");
        builder.CloseComponent();

        // Passing width null skips the Width parameter entirely, unlike the default of auto.
        AddColumn(builder, 3, "id", "a_id", width: null, visible: false);
        AddColumn(builder, 4, "islemyeri", "Islem_Yeri");
        AddColumn(builder, 5, "islemturu", "Islem_Turu");
        AddColumn(builder, 6, "tarih", "Tarih");
        AddColumn(builder, 7, "tutar", "Tutar", alignment: GridTextAlignment.Right, displayFormat: "N2");
        AddColumn(builder, 8, "aciklama", "Aciklama");
        // Borc and Alacak are also the fields HareketGetir sums into the account balance.
        AddColumn(builder, 9, "dovizborc", "Borc", alignment: GridTextAlignment.Right);
        AddColumn(builder, 10, "doviz", "Dov_Cins");
        AddColumn(builder, 11, "dovizalacak", "Alacak", alignment: GridTextAlignment.Right, displayFormat: "N2");
        AddColumn(builder, 12, "dovizbakiye", "Bakiye", alignment: GridTextAlignment.Right, displayFormat: "N2");
        // Both hidden columns share the tur caption key but bind different fields.
        AddColumn(builder, 13, "tur", "Tur", visible: false);
        AddColumn(builder, 14, "tur", "a_tur", visible: false);
        AddColumn(builder, 15, "belgeno", "Belge_No", visible: false);
        AddColumn(builder, 16, "cariadi", "Cari_Adi", visible: false);
        AddColumn(builder, 17, "carikodu", "Cari_Kodu", visible: false);
        AddColumn(builder, 18, "refid", "a_ref_id", visible: false);
        AddColumn(builder, 19, "yerid", "a_yerid", visible: false);
        AddColumn(builder, 20, "yertur", "a_yertur", visible: false);
        AddColumn(builder, 21, "ozelkod1", "ozel_kod1", visible: false);
        AddColumn(builder, 22, "ozelkod2", "ozel_kod2", visible: false);
        AddColumn(builder, 23, "ozelkod3", "ozel_kod3", visible: false);
        AddColumn(builder, 24, "ozelkod4", "ozel_kod4", visible: false);
    }

    /// <summary>
    /// The totals grid's header holds only a button, so totals are loaded on demand, separately
    /// from the movements.
    /// </summary>
    private void BuildBakiyeToplamlariHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column flex-md-row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-flex flex-lg-row align-items-center me-2 mb-2 mt-2 col-12 w-lg-auto");
        builder.OpenComponent<DxButton>(4);
        builder.AddComponentParameter(5, "RenderStyle", ButtonRenderStyle.Secondary);
        builder.AddComponentParameter(6, "Text", Localizer["hareketleribul"].Value);
        builder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ToplamHareketleriGetir));
        builder.AddComponentParameter(8, "IconCssClass", "dxbl-image fs-2x fas fa-magnifying-glass me-1");
        builder.AddComponentParameter(9, "CssClass", "w-100px btn btn-sm btn-light-primary hover-elevate-up form-control me-2 p-21 d-flex align-items-center justify-content-center");
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Same layout as BuildHareketGrid but with the totals list as data; the captured reference
    /// goes to grid_bakiyeToplamlari.
    /// </summary>
    private void BuildBakiyeToplamlariGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridView>(0);
        AddGridSettings(builder, bakiyeToplamlariDataSource);
        builder.AddComponentParameter(11, "Columns", (RenderFragment)BuildBakiyeToplamlariColumns);
        builder.AddComponentReferenceCapture(12, value => grid_bakiyeToplamlari = (GridView)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Columns for DovizliBakiyeToplamlariModel rows: a hidden id, then the kod, bakiye and
    /// bakiyetur fields.
    /// </summary>
    private void BuildBakiyeToplamlariColumns(RenderTreeBuilder builder)
    {
        AddColumn(builder, 0, "id", "id", visible: false);
        AddColumn(builder, 1, "kod", "kod");
        AddColumn(builder, 2, "bakiye", "bakiye", alignment: GridTextAlignment.Right);
        AddColumn(builder, 3, "bakiyetur", "bakiye_tur");
    }

    /// <summary>
    /// Applies the settings both grids share: a fixed height of half the viewport, row selection by
    /// click, a focused row, a filter row, a context menu, no text wrapping, and virtual scrolling
    /// in place of a pager. It uses sequence numbers 1 to 10, so the caller must open the component
    /// at a lower number and add later parameters at 11 or above.
    /// </summary>
    private void AddGridSettings(RenderTreeBuilder builder, object data)
    {
        builder.AddComponentParameter(1, "style", "height: 50vh;");
        builder.AddComponentParameter(2, "Data", data);
        builder.AddComponentParameter(3, "AllowSelectRowByClick", true);
        // Re-renders the component when the selection changes; InvokeAsync keeps the call on the
        // renderer's synchronization context.
        builder.AddComponentParameter(4, "SelectedDataItemsChanged", EventCallback.Factory.Create<IReadOnlyList<object>>(this, () => InvokeAsync(StateHasChanged)));
        builder.AddComponentParameter(5, "FocusedRowEnabled", true);
        builder.AddComponentParameter(6, "ShowFilterRow", true);
        builder.AddComponentParameter(7, "ShowRowContextMenu", true);
        builder.AddComponentParameter(8, "TextWrapEnabled", false);
        builder.AddComponentParameter(9, "VirtualScrollingEnabled", true);
        builder.AddComponentParameter(10, "Pager", false);
    }

    /// <summary>
    /// Adds one data column inside its own region, so the inner numbers 0 to 7 can repeat across
    /// calls. The caption comes from the localizer and MinWidth is always 120. Width, TextAlignment
    /// and DisplayFormat are added only when given, and Visible only when false, so shown columns
    /// keep the grid's default.
    /// </summary>
    private void AddColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName, string width = "auto", bool visible = true, GridTextAlignment? alignment = null, string displayFormat = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGridDataColumn>(0);
        builder.AddComponentParameter(1, "Caption", Localizer[captionKey].Value);
        builder.AddComponentParameter(2, "FieldName", fieldName);
        builder.AddComponentParameter(3, "MinWidth", 120);
        if (width is not null) builder.AddComponentParameter(4, "Width", width);
        if (alignment.HasValue) builder.AddComponentParameter(5, "TextAlignment", alignment.Value);
        if (displayFormat is not null) builder.AddComponentParameter(6, "DisplayFormat", displayFormat);
        if (!visible) builder.AddComponentParameter(7, "Visible", false);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    ///     Handles the date change event for a specified date input and updates the corresponding bound property.
    /// </summary>
    /// <remarks>Use this method to update the appropriate property when a date input changes. The method
    /// matches the 'degisken' parameter to either 'DateHareket1' or 'DateHareket2' and assigns the provided value to that
    /// property. If the name does not match either supported input, the method performs no action.</remarks>
    /// <param name="newValue">The new date value to assign to the specified date input.</param>
    /// <param name="degisken">The name of the date input to update. Must match either 'DateHareket1' or 'DateHareket2'.</param>
    private void OnDateChanged(DateTime newValue, string degisken)
    {
        switch (degisken)
        {
            case "DateHareket1":
                DateHareket1 = newValue;
                break;
            case "DateHareket2":
                DateHareket2 = newValue;
                break;
        }
    }

    /// <summary>
    ///     Handles changes to the checked state of the tariharaligi checkbox.
    /// </summary>
    /// <param name="value">
    ///     <see langword="true" /> if the tariharaligi checkbox is checked; otherwise, <see langword="false" />.
    /// </param>
    private void OnCheckedChanged(bool value)
    {
        // Same effect as assigning value; HareketGetir sends it as devir, and AddDateInput
        // disables the dates while it is false.
        if (value) tarihDevir = true;
        else tarihDevir = false;
    }

    /// <summary>
    /// Loads the movements for the current filters and recalculates the balance on the Cari object
    /// shared with the parent page. The await is used only for Page.ChangeState, because Api.Send
    /// returns its status and response directly. A missing Cari, a non-OK status or a DURUM other
    /// than success ends the method silently and leaves the grid and balances unchanged.
    /// </summary>
    protected virtual async Task HareketGetir()
    {
        if (Cari is not null)
        {
            // Dates are sent as text with the time written as midnight, so the time of the picked
            // values is dropped. devir is the checkbox state as True or False, and doviz_id is 0
            // when no currency is picked.
            var response = Api.Send<List<CariHareketResultModels>>(EndPoints.CariDovizliHareketGet, ("cariID", Cari.id.ToString()), ("devir", tarihDevir.ToString()), ("doviz_id", doviz.ToString()), ("basTarih", DateHareket1.ToString("yyyy-MM-dd 00:00:00")), ("bitTar", DateHareket2.ToString("yyyy-MM-dd 00:00:00")));
            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    // Null content from the server clears the grid instead of breaking the sums
                    // below.
                    DataSource = response.Response.ICERIK ?? [];
                    // abakiye is the Alacak total and bbakiye the Borc total. bakiye is their
                    // difference made positive, and bakiyetur is B when Borc is larger, A when
                    // Alacak is larger and empty when they are equal. Example: a Borc sum of 500
                    // and an Alacak sum of 800 give -300, stored as 300 with A.
                    Cari.abakiye = DataSource.Sum(l => l.Alacak);
                    Cari.bbakiye = DataSource.Sum(l => l.Borc);
                    Cari.bakiye = Cari.bbakiye - Cari.abakiye;
                    Cari.bakiyetur = "B";
                    if (Cari.bakiye < 0)
                    {
                        Cari.bakiye = Cari.bakiye * -1;
                        Cari.bakiyetur = "A";
                    }
                    else if (Cari.bakiye == 0) Cari.bakiyetur = "";
                    // Re-renders this component, then lets the parent page react to the changed
                    // Cari fields through ChangeState.
                    StateHasChanged();
                    await Page.ChangeState();
                }
            }
        }
    }

    /// <summary>
    /// Loads the balance totals into the right grid using only Cari.id, so the date range and
    /// currency picked on the left do not apply. On failure the previous rows stay in place and no
    /// message is shown. Nothing is awaited, so the method completes synchronously.
    /// </summary>
    protected virtual async Task ToplamHareketleriGetir()
    {
        if (Cari is not null)
        {
            var response = Api.Send<List<DovizliBakiyeToplamlariModel>>(EndPoints.CariDovizliBakiyeToplamlari, ("id", Cari.id.ToString()));
            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    // Null content becomes an empty list, so the grid shows no rows instead of
                    // failing.
                    bakiyeToplamlariDataSource = response.Response.ICERIK ?? [];
                    StateHasChanged();
                }
            }
        }
    }


    /// <summary>
    /// On the first render only, closes the parent Page's loader, so Page must already be set at
    /// that point.
    /// </summary>
    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender) Page.CloseLoader();
        return base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Both row lists start empty, so the grids render with no rows until the buttons load data;
    /// each load replaces its list rather than adding to it.
    /// </summary>
    List<CariHareketResultModels> DataSource = [];
    List<DovizliBakiyeToplamlariModel> bakiyeToplamlariDataSource = [];
}
