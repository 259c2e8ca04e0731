/*
 * Popup for updating the sale prices of one stock item from a purchase invoice, keeping each price
 * and its profit or loss ratio in step. Init loads the item's prices from the API and stores the
 * invoice's gross and net purchase prices on the shared model. It then computes the ratios and
 * opens the popup. The render code binds seven price/ratio pairs so that editing either side
 * recomputes the other through Hesapla, against a cost base picked with a radio group. An editable
 * barcode price grid writes its changes back into the same model. Kaydet posts the whole model and
 * closes the popup on success, so Init must run first for the prices and barcode list to be
 * filled.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Linq.Expressions;
using System.Net;


namespace Client.Comps;
/// <summary>
/// Markup is built by hand in BuildRenderTree instead of a Razor template, and one model instance
/// is shared by every step from loading to saving.
/// </summary>
public class FiyatGuncelle : ComponentBase
{
    #region Inject
    [Microsoft.AspNetCore.Components.Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private HttpClient HttpClient { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Client.Services.EnumService EnumService { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Client.Services.DateTimeService DateTimeService { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Client.Services.ParametreService parametreler { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private NavigationManager Navigation { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Client.Services.ApiService Api { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Client.Services.LoadingManager LoadingManager { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme{ get; set; }

    #region ## Var ##
    /// <summary>
    /// Single source of truth for the form; Init replaces it, the bound inputs and grid mutate it,
    /// Hesapla reads its cost fields, and Kaydet posts it as is.
    /// </summary>
    FiyatGuncelleModel model { get; set; } = new FiyatGuncelleModel();
    #endregion

    #endregion
    #region Components 
    /// <summary>
    /// Captured by reference during render; null until the first render, which the null-conditional
    /// calls in Kaydet allow for.
    /// </summary>
    private Components.General.ToastProvider Toast { get; set; }
    /// <summary>
    /// Captured by reference in BuildRenderTree; Init, ClosePopup, Kaydet and the footer close
    /// button all reach the popup through this field.
    /// </summary>
    private Components.General.Popup pop { get; set; }
    #endregion

    #region function

    /// <summary>
    /// Requests the stock item's price data by id and opens the popup only when the call returns OK
    /// and the response status text matches the message for the purchase-invoice price update. On
    /// any other result the method returns silently, with no error shown and no popup.
    /// </summary>
    public async Task Init(int stokId, double fiyat, double netfiyat)
    {
        var Result = Api.Send<FiyatGuncelleModel>(Client.Utilities.EndPoints.FaturaGetAlisFaturasiFiyatGuncelle, new (string, string)[]
        {
            ("stok_id", stokId.ToString())
        });

        if (Result.Status == HttpStatusCode.OK)
            if (Result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.AlisFaturasiFiyatGuncelle))
            {
                // A matching status with no content still yields an empty model, so the following
                // assignments and the render code have an object to work with.
                model = Result.Response?.ICERIK ?? new FiyatGuncelleModel();
                // The invoice prices come from the caller, not from the API, and are set before
                // the ratios because Hesapla reads them as the cost base when fiyat_hesabi is 1 or
                // 3.
                model.fatura_alis_fiyat = fiyat;
                model.fatura_alis_net_fiyat = netfiyat;

                // Only prices are taken as given here; each ratio is derived from its price, so
                // any ratio the server sent is overwritten.
                model.satis_fiyat_kar = Hesapla(model.satis_fiyat, model.satis_fiyat_kar, "Fiyat2Kar");
                model.ozel_fiyat1_kar = Hesapla(model.ozel_fiyat1, model.ozel_fiyat1_kar, "Fiyat2Kar");
                model.ozel_fiyat2_kar = Hesapla(model.ozel_fiyat2, model.ozel_fiyat2_kar, "Fiyat2Kar");
                model.ozel_fiyat3_kar = Hesapla(model.ozel_fiyat3, model.ozel_fiyat3_kar, "Fiyat2Kar");
                model.ozel_fiyat4_kar = Hesapla(model.ozel_fiyat4, model.ozel_fiyat4_kar, "Fiyat2Kar");
                model.ozel_fiyat5_kar = Hesapla(model.ozel_fiyat5, model.ozel_fiyat5_kar, "Fiyat2Kar");
                model.ozel_fiyat6_kar = Hesapla(model.ozel_fiyat6, model.ozel_fiyat6_kar, "Fiyat2Kar");

                // Re-renders with the loaded values before the popup is shown, so it opens with
                // the new model rather than the previous one.
                StateHasChanged();
                await pop?.Show();
            }
    }

    public async Task ClosePopup()
    {
        await pop?.Close();
    }

    /// <summary>
    /// Called after the cost base changes: the seven prices stay as they are and only their ratios
    /// are recomputed against the new cost.
    /// </summary>
    protected void FiyatHesabiChanged()
    {
        model.satis_fiyat_kar = Hesapla(model.satis_fiyat, model.satis_fiyat_kar, "Fiyat2Kar");
        model.ozel_fiyat1_kar = Hesapla(model.ozel_fiyat1, model.ozel_fiyat1_kar, "Fiyat2Kar");
        model.ozel_fiyat2_kar = Hesapla(model.ozel_fiyat2, model.ozel_fiyat2_kar, "Fiyat2Kar");
        model.ozel_fiyat3_kar = Hesapla(model.ozel_fiyat3, model.ozel_fiyat3_kar, "Fiyat2Kar");
        model.ozel_fiyat4_kar = Hesapla(model.ozel_fiyat4, model.ozel_fiyat4_kar, "Fiyat2Kar");
        model.ozel_fiyat5_kar = Hesapla(model.ozel_fiyat5, model.ozel_fiyat5_kar, "Fiyat2Kar");
        model.ozel_fiyat6_kar = Hesapla(model.ozel_fiyat6, model.ozel_fiyat6_kar, "Fiyat2Kar");
        StateHasChanged();
    }

    /// <summary>
    /// Selects the cost base used by Hesapla: 1 invoice purchase price, 2 stock card purchase
    /// price, 3 invoice net purchase price; any other value makes the cost 0. Starts at 1.
    /// </summary>
    public int fiyat_hesabi { get; set; } = 1;

    /// <summary>
    /// The ids must match the cases in Hesapla and RadioItemTemplate, since the radio group binds
    /// its value to the id field.
    /// </summary>
    protected List<RadioButtonItemClass> radioButtonItems = new()
        {
    new RadioButtonItemClass { id = 1, text = "Fatura Alış Fiyatı" },
    new RadioButtonItemClass { id = 2, text = "Stok Kart Alış Fiyatı" },
    new RadioButtonItemClass { id = 3, text = "Fatura Alış Net Fiyatı" }
};

    /// <summary>
    /// Item type for the radio group; enable is bound through EnabledFieldName and defaults to
    /// true, so all three options start selectable.
    /// </summary>
    protected class RadioButtonItemClass
    {
        public int id { get; set; }
        public string text { get; set; }
        public bool enable { get; set; } = true;
    }


    /// <summary>
    /// Converts between a price and its percentage margin over the cost chosen by fiyat_hesabi.
    /// Fiyat2Kar reads only the price and returns the ratio; Kar2Fiyat reads only the ratio and
    /// returns the price. Results are rounded to two decimals, and an unknown tur returns 0.
    /// </summary>
    protected double Hesapla(double fiyat, double kar, string tur)
    {
        int samount = 2;
        double maliyet = 0;
        double fark = 0;

        // The cost is read fresh on every call, so changing fiyat_hesabi or the invoice prices
        // changes all later results.
        switch (fiyat_hesabi)
        {
            case 1:
                maliyet = model.fatura_alis_fiyat;
                break;
            case 2:
                maliyet = model.kart_alis_fiyat;
                break;
            case 3:
                maliyet = model.fatura_alis_net_fiyat;
                break;
            default:
                break;
        }

        double hesapfiyat = fiyat;
        double hesapkar = kar;
        switch (tur)
        {
            // Ratio is the difference as a percentage of cost: with cost 80 and price 100, fark is
            // 20, cost/100 is 0.8, and 20 / 0.8 gives 25. When the price equals the cost the ratio
            // is 0. With a zero cost and a nonzero price the double division gives an infinite
            // value rather than throwing.
            case "Fiyat2Kar":
                fark = hesapfiyat - maliyet;
                if (fark != 0)
                {
                    hesapkar = maliyet / 100;
                    hesapkar = fark / hesapkar;
                    hesapkar = Math.Round(hesapkar, samount);
                    break;
                }
                hesapkar = 0;
                break;
            // Inverse of Fiyat2Kar: cost 80 with ratio 25 gives 80 + 0.8 * 25 = 100. The ratio is
            // a percentage of cost, not of the sale price.
            case "Kar2Fiyat":
                hesapfiyat = maliyet + maliyet / 100 * hesapkar;
                if (hesapfiyat != 0)
                {
                    hesapfiyat = Math.Round(hesapfiyat, samount);
                    break;
                }
                hesapfiyat = 0;
                break;
            default:
                return 0;
        }

        // The ternary picks which working value is the result; the default case has already
        // returned 0 for any other tur.
        return tur is "Fiyat2Kar" ? hesapkar : hesapfiyat;
    }


    /// <summary>
    /// Writes a cell edit back into model.barkod_list by replacing the original row object at its
    /// index with the edited copy, so Kaydet posts the new values. Rows flagged as new are not
    /// added to the list.
    /// </summary>
    protected virtual Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
    {
        var detay = (FiyatGuncellemeBarkodList)e.EditModel;
        if (!e.IsNew)
        {
            var satir = e.DataItem as FiyatGuncellemeBarkodList;
            // Lookup is by the original DataItem instance, so it relies on the grid handing back
            // the same object that sits in the list.
            model.barkod_list[model.barkod_list.IndexOf(satir)] = detay;
        }
        return Task.CompletedTask;
    }


    /// <summary>
    /// Posts the whole model and waits for the result without awaiting. Success needs both an OK
    /// status and the matching status text; in that case a success toast is shown and the popup
    /// closes.
    /// </summary>
    protected void Kaydet()
    {
        var Result = Api.Send<bool>(EndPoints.FaturaPostAlisFaturasiFiyatGuncelle, model);
        if (Result.Status == HttpStatusCode.OK)
            if (Result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.AlisFaturasiFiyatGuncelle))
            {
                Toast?.ShowSuccess(Localizer["islembasariylaguncellendi"]);
                pop?.Close();
                return;
            }

        // Reached for a non-OK status and also for OK with a different status text. The server's
        // message is preferred, with a generic localized error as the fallback.
        Toast?.ShowError(Result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
    }
    #endregion

    #region Layout

    /// <summary>
    /// Top level holds only the popup and the toast host. Body and footer are supplied as fragments
    /// that ignore the popup context and call BuildBody and BuildFooter, so they re-render from the
    /// current model each time.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Components.General.Popup>(0);
        builder.AddComponentParameter(1, "Width", "70vw");
        builder.AddComponentParameter(2, "Height", "70vh");
        builder.AddComponentParameter(3, "HorizontalAlignment", (HorizontalAlignment?)HorizontalAlignment.Center);
        builder.AddComponentParameter(4, "VerticalAlignment", (VerticalAlignment?)VerticalAlignment.Top);
        builder.AddComponentParameter(5, "Body", (RenderFragment<IPopupElementInfo>)(context => BuildBody));
        builder.AddComponentParameter(6, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => BuildFooter));
        // Assigns pop on render; until then the popup cannot be shown or closed from code.
        builder.AddComponentReferenceCapture(7, value => pop = (Components.General.Popup)value);
        builder.CloseComponent();

        // Stretches radio labels to full width for groups carrying the label-w100 class, which the
        // radio group in BuildBody sets through CssClass.
        builder.AddMarkupContent(8, "<style>\n    dxbl-radio-group dxbl-check.label-w100 label {\n        width: 100%\n    }\n</style>");

        builder.OpenComponent<Components.General.ToastProvider>(9);
        builder.AddComponentReferenceCapture(10, value => Toast = (Components.General.ToastProvider)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out stock code and name, the seven price/ratio rows, the cost-base radio group with
    /// read-only cost figures, and the barcode grid. Each helper opens its own region, so the small
    /// sequence numbers passed here only need to be unique at this level.
    /// </summary>
    private void BuildBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "overflow-auto");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row mt-4 mx-2");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-12 d-flex flex-column flex-md-row fs-7 gap-md-3 mt-4");
        AddTextInput(builder, 6, Localizer["stokkodu"], model.stok_kod, value => model.stok_kod = value, () => model.stok_kod);
        AddTextInput(builder, 7, Localizer["stokadi"], model.stok_adi, value => model.stok_adi = value, () => model.stok_adi);
        builder.CloseElement();
        builder.AddMarkupContent(8, "<hr>");

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "w-100 w-md-50");

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "align-items-center d-flex p-2");
        AddLabel(builder, 13, "", "quavinex-default-input-text col-2");
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "w-100 d-flex p-0 d-flex justify-content-around");
        AddLabel(builder, 16, Localizer["fiyat"], "quavinex-default-input-text");
        AddLabel(builder, 17, Localizer["karzararorani"], "quavinex-default-input-text");
        builder.CloseElement();
        builder.CloseElement();

        // Each setter stores its own field first and then recomputes the partner, so Hesapla sees
        // the new value. Typing a price of 100 on a cost of 80 sets the ratio to 25; typing a
        // ratio of 25 sets the price back to 100.
        AddPriceRow(builder, 18, Localizer["satisfiyati"],
            model.satis_fiyat, value => { model.satis_fiyat = value; model.satis_fiyat_kar = Hesapla(model.satis_fiyat, model.satis_fiyat_kar, "Fiyat2Kar"); }, () => model.satis_fiyat,
            model.satis_fiyat_kar, value => { model.satis_fiyat_kar = value; model.satis_fiyat = Hesapla(model.satis_fiyat, model.satis_fiyat_kar, "Kar2Fiyat"); }, () => model.satis_fiyat_kar);
        AddPriceRow(builder, 19, $"{Localizer["ozelfiyat"]} 1",
            model.ozel_fiyat1, value => { model.ozel_fiyat1 = value; model.ozel_fiyat1_kar = Hesapla(model.ozel_fiyat1, model.ozel_fiyat1_kar, "Fiyat2Kar"); }, () => model.ozel_fiyat1,
            model.ozel_fiyat1_kar, value => { model.ozel_fiyat1_kar = value; model.ozel_fiyat1 = Hesapla(model.ozel_fiyat1, model.ozel_fiyat1_kar, "Kar2Fiyat"); }, () => model.ozel_fiyat1_kar);
        AddPriceRow(builder, 20, $"{Localizer["ozelfiyat"]} 2",
            model.ozel_fiyat2, value => { model.ozel_fiyat2 = value; model.ozel_fiyat2_kar = Hesapla(model.ozel_fiyat2, model.ozel_fiyat2_kar, "Fiyat2Kar"); }, () => model.ozel_fiyat2,
            model.ozel_fiyat2_kar, value => { model.ozel_fiyat2_kar = value; model.ozel_fiyat2 = Hesapla(model.ozel_fiyat2, model.ozel_fiyat2_kar, "Kar2Fiyat"); }, () => model.ozel_fiyat2_kar);
        AddPriceRow(builder, 21, $"{Localizer["ozelfiyat"]} 3",
            model.ozel_fiyat3, value => { model.ozel_fiyat3 = value; model.ozel_fiyat3_kar = Hesapla(model.ozel_fiyat3, model.ozel_fiyat3_kar, "Fiyat2Kar"); }, () => model.ozel_fiyat3,
            model.ozel_fiyat3_kar, value => { model.ozel_fiyat3_kar = value; model.ozel_fiyat3 = Hesapla(model.ozel_fiyat3, model.ozel_fiyat3_kar, "Kar2Fiyat"); }, () => model.ozel_fiyat3_kar);
        AddPriceRow(builder, 22, $"{Localizer["ozelfiyat"]} 4",
            model.ozel_fiyat4, value => { model.ozel_fiyat4 = value; model.ozel_fiyat4_kar = Hesapla(model.ozel_fiyat4, model.ozel_fiyat4_kar, "Fiyat2Kar"); }, () => model.ozel_fiyat4,
            model.ozel_fiyat4_kar, value => { model.ozel_fiyat4_kar = value; model.ozel_fiyat4 = Hesapla(model.ozel_fiyat4, model.ozel_fiyat4_kar, "Kar2Fiyat"); }, () => model.ozel_fiyat4_kar);
        AddPriceRow(builder, 23, $"{Localizer["ozelfiyat"]} 5",
            model.ozel_fiyat5, value => { model.ozel_fiyat5 = value; model.ozel_fiyat5_kar = Hesapla(model.ozel_fiyat5, model.ozel_fiyat5_kar, "Fiyat2Kar"); }, () => model.ozel_fiyat5,
            model.ozel_fiyat5_kar, value => { model.ozel_fiyat5_kar = value; model.ozel_fiyat5 = Hesapla(model.ozel_fiyat5, model.ozel_fiyat5_kar, "Kar2Fiyat"); }, () => model.ozel_fiyat5_kar);
        AddPriceRow(builder, 24, $"{Localizer["ozelfiyat"]} 6",
            model.ozel_fiyat6, value => { model.ozel_fiyat6 = value; model.ozel_fiyat6_kar = Hesapla(model.ozel_fiyat6, model.ozel_fiyat6_kar, "Fiyat2Kar"); }, () => model.ozel_fiyat6,
            model.ozel_fiyat6_kar, value => { model.ozel_fiyat6_kar = value; model.ozel_fiyat6 = Hesapla(model.ozel_fiyat6, model.ozel_fiyat6_kar, "Kar2Fiyat"); }, () => model.ozel_fiyat6_kar);
        builder.CloseElement();

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "w-100 w-md-50");
        builder.OpenComponent<DxRadioGroup<RadioButtonItemClass, int>>(27);
        builder.AddComponentParameter(28, "Items", radioButtonItems);
        builder.AddComponentParameter(29, "ValueFieldName", "id");
        builder.AddComponentParameter(30, "TextFieldName", "text");
        builder.AddComponentParameter(31, "EnabledFieldName", "enable");
        builder.AddComponentParameter(32, "CssClass", "align-items-center label-w100");
        builder.AddComponentParameter(33, "Value", fiyat_hesabi);
        // The chosen id is stored before FiyatHesabiChanged runs, because Hesapla reads
        // fiyat_hesabi to choose the cost.
        builder.AddComponentParameter(34, "ValueChanged", EventCallback.Factory.Create<int>(this, value =>
        {
            fiyat_hesabi = value;
            FiyatHesabiChanged();
        }));
        builder.AddComponentParameter(35, "ValueExpression", (Expression<Func<int>>)(() => fiyat_hesabi));
        // Replaces each option's text with a read-only field showing the cost value it stands for,
        // so the user sees the number being picked.
        builder.AddComponentParameter(36, "ItemTemplate", (RenderFragment<RadioButtonItemClass>)RadioItemTemplate);
        builder.CloseComponent();
        builder.AddMarkupContent(37, "<div class=\"col-12\"><span class=\"bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100\">Stok Kartı Maliyet Bilgileri</span></div>");
        // The FIFO, LIFO, average and production cost figures are display only and take no part in
        // Hesapla.
        AddReadOnlyInput(builder, 38, "FIFO", model.fifo);
        AddReadOnlyInput(builder, 39, "LIFO", model.lifo);
        AddReadOnlyInput(builder, 40, "Yüğ.Ağ.Ort.", model.ortalama_maliyet);
        AddReadOnlyInput(builder, 41, "Üretim Mal.", model.uretim_maliyet);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", "col-12");
        builder.OpenComponent<Components.General.GridView>(44);
        // The grid edits the list held on the model directly, so a new model from Init also gives
        // the grid new data.
        builder.AddComponentParameter(45, "Data", model.barkod_list);
        builder.AddComponentParameter(46, "TextWrapEnabled", false);
        builder.AddComponentParameter(47, "Pager", false);
        builder.AddComponentParameter(48, "style", "height: 30vh");
        builder.AddComponentParameter(49, "VirtualScrollingEnabled", true);
        // Cell editing raises EditModelSaving for each committed cell, which Grid_EditModelSaving
        // uses to update the list.
        builder.AddComponentParameter(50, "EditMode", GridEditMode.EditCell);
        builder.AddComponentParameter(51, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
        builder.AddComponentParameter(52, "Columns", (RenderFragment)BuildColumns);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Each case uses its own sequence number because it renders into the item's own builder; an id
    /// other than 1 to 3 renders nothing.
    /// </summary>
    private RenderFragment RadioItemTemplate(RadioButtonItemClass item) => builder =>
    {
        switch (item.id)
        {
            case 1:
                AddReadOnlyInput(builder, 0, "Fatura Alış Fiyatı", model.fatura_alis_fiyat);
                break;
            case 2:
                AddReadOnlyInput(builder, 1, "Stok Kartı Alış Fiyatı", model.kart_alis_fiyat);
                break;
            case 3:
                AddReadOnlyInput(builder, 2, "Fatura Alış Net Fiyatı", model.fatura_alis_net_fiyat);
                break;
        }
    };

    /// <summary>
    /// Only the price column is editable; AddColumn hides the editor of the other four.
    /// </summary>
    private void BuildColumns(RenderTreeBuilder builder)
    {
        AddColumn(builder, 0, Localizer["barkod"], "barkod", false);
        AddColumn(builder, 1, Localizer["birim"], "birim", false);
        AddColumn(builder, 2, Localizer["carpan"], "carpan", false);
        AddColumn(builder, 3, Localizer["fiyat"], "fiyat", true);
        AddColumn(builder, 4, Localizer["barkodtipi"], "barkod_tip", false);
    }

    /// <summary>
    /// The confirm button saves through Kaydet, which closes the popup only on success; the close
    /// button shuts it without saving, leaving the model as edited until the next Init.
    /// </summary>
    private void BuildFooter(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxButton>(0);
        builder.AddComponentParameter(1, "RenderStyle", ButtonRenderStyle.None);
        builder.AddComponentParameter(2, "CssClass", "btn btn-light-success btn-sm me-2");
        builder.AddComponentParameter(3, "Text", (string)Localizer["onayla"]);
        builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Kaydet));
        builder.CloseComponent();

        builder.OpenComponent<DxButton>(5);
        builder.AddComponentParameter(6, "RenderStyle", ButtonRenderStyle.None);
        builder.AddComponentParameter(7, "CssClass", "btn btn-light-danger btn-sm");
        builder.AddComponentParameter(8, "Text", (string)Localizer["kapat"]);
        builder.AddComponentParameter(9, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => pop?.Close())));
        builder.CloseComponent();
    }

    /// <summary>
    /// Regions give each helper its own sequence space, so callers can place it at any sequence
    /// number without clashes.
    /// </summary>
    private static void AddLabel(RenderTreeBuilder builder, int sequence, string label, string cssClass)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<Components.General.TooltipLabel>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "LabelCssClass", cssClass);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders a read-only text field. A change callback and an expression are still passed, so the
    /// field is bound to the model property it displays.
    /// </summary>
    private void AddTextInput(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<Components.InputGroups.QUAVINEXInput<string>>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "ReadOnly", true);
        builder.AddComponentParameter(3, "Value", value);
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
        builder.AddComponentParameter(5, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// One row: a label then two numeric inputs, price first and ratio second, matching the header
    /// labels rendered above the rows in BuildBody.
    /// </summary>
    private void AddPriceRow(RenderTreeBuilder builder, int sequence, string label,
        double fiyat, Action<double> fiyatChanged, Expression<Func<double>> fiyatExpression,
        double kar, Action<double> karChanged, Expression<Func<double>> karExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "align-items-center d-flex");
        AddLabel(builder, 2, label, "quavinex-default-input-text col-2");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "w-100 d-flex p-0");
        AddNumberInput(builder, 5, fiyat, fiyatChanged, fiyatExpression);
        AddNumberInput(builder, 6, kar, karChanged, karExpression);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Numeric input limited to 15 characters with an empty label; the caller's callback decides
    /// what else is recomputed when the value changes.
    /// </summary>
    private void AddNumberInput(RenderTreeBuilder builder, int sequence, double value, Action<double> valueChanged, Expression<Func<double>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<Components.InputGroups.QUAVINEXInput<double>>(0);
        builder.AddComponentParameter(1, "Label", "");
        builder.AddComponentParameter(2, "InputType", Components.Models.InputGroupType.Numeric);
        builder.AddComponentParameter(3, "MaxLength", (int?)15);
        builder.AddComponentParameter(4, "Value", value);
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
        builder.AddComponentParameter(6, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Display-only number: no change callback is passed, so edits cannot reach the model.
    /// </summary>
    private static void AddReadOnlyInput(RenderTreeBuilder builder, int sequence, string label, double value)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<Components.InputGroups.QUAVINEXInput<double>>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "InputType", Components.Models.InputGroupType.Numeric);
        builder.AddComponentParameter(3, "Value", value);
        builder.AddComponentParameter(4, "ReadOnly", true);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Fixed caption, field binding and a 90 pixel minimum width. For non-editable columns the
    /// editor is hidden, so in cell edit mode those cells cannot be changed.
    /// </summary>
    private static void AddColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName, bool editable)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGridDataColumn>(0);
        builder.AddComponentParameter(1, "Caption", caption);
        builder.AddComponentParameter(2, "FieldName", fieldName);
        builder.AddComponentParameter(3, "Width", "auto");
        builder.AddComponentParameter(4, "MinWidth", 90);
        if (!editable)
            builder.AddComponentParameter(5, "DataRowEditorVisible", false);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    #endregion
}
