/*
 * Implements the tab-page contract for the new sales invoice page. The tab layout reads the footer
 * through FooterFragment, calls OnClosingPage before closing, and passes popup selections to
 * OnPopupItemSelected. SetFooterButtons installs a footer fragment that reads SFat, BelgeOnay,
 * _belgeKullanimda and isFormValid each time it renders, then asks the layout to refresh. Dispose
 * unhooks the shortcut handler and releases the document lock of a saved invoice.
 * HandleGridKeyDown lets the Insert key add an invoice grid row.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.SatisDagitim.Components;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Linq.Expressions;
using System.Net.Http.Json;

namespace Client.Pages.SatisDagitim.Fatura;

public partial class SatisFaturasiYeni : IDisposable,ITabLayoutPage
{
    #region Parameters
    public ITabLayoutPage Parent { get; set; }

    #endregion

    #region Page Variables

    // Page Events    
    public Guid GUID { get; set; }
    /// <summary>
    /// Fixed to false for this page, whatever the caller sets elsewhere.
    /// </summary>
    public bool SinglePage => false;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object> PageParameters { get; set; }
    public int id { get; set; }
    public int tur { get; set; }
    /// <summary>
    /// Exposes the same backing field that SetFooterButtons replaces, so the layout sees the latest
    /// footer after a refresh.
    /// </summary>
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get { return _footerFragment; }
        set { _footerFragment = value; }
    }
    public bool FromPopup { get; set; }
    #endregion Page Variables

    #region Cascade Functions
    /// <summary>
    /// Must run when the page is torn down; otherwise the shortcut event keeps a reference to this
    /// page.
    /// </summary>
    public void Dispose()
    {
        // Event'ı temizleyin
        ShortcutManager.Pressed -= PressedKey;

        // An a_id of 0 means the invoice was never saved, so there is no lock to release.
        // Otherwise the lock on the FATURA document with this type and id is released.
        if (SFat.a_id != 0)
            ApiManager.BelgeKilitKaldir(Api, "FATURA", Convert.ToInt32(SFat.a_tur), Convert.ToInt32(SFat.a_id));
    }

    /// <summary>
    /// Drops the pending callbacks without invoking them.
    /// </summary>
    public async Task ClearPopupSelectedFunctions() => PageSelectBox_PopupSelectFunctions.Clear();
    #region OnPopupItemSelected
    /// <summary>
    /// Invokes every registered popup callback with the selected data, then clears the list, so
    /// each callback fires at most once per selection.
    /// </summary>
    public async Task OnPopupItemSelected<TData>(TData data)
    {
        foreach (var function in PageSelectBox_PopupSelectFunctions)
        {
            var targetType = function.Target.GetType();
            var genericType = targetType.GenericTypeArguments[0];

            // Before each callback runs, the search text is stored under StokModel_Search. It is
            // removed first because Dictionary.Add throws on a duplicate key. A single StokModel
            // stores its adi; a null or unmatched item stores an empty string.
            if (typeof(TData) == typeof(StokModel))
            {
                if (PageParameters.ContainsKey("StokModel_Search"))
                    PageParameters.Remove("StokModel_Search");

                PageParameters.Add("StokModel_Search", (data as StokModel)?.adi ?? "");
            }
            else if (typeof(TData) == typeof(List<StokModel>))
            {
                if (PageParameters.ContainsKey("StokModel_Search"))
                    PageParameters.Remove("StokModel_Search");

                // For a list, only the first item's adi is kept; an empty list stores an empty
                // string.
                PageParameters.Add("StokModel_Search", (data as List<StokModel>)?.FirstOrDefault()?.adi ?? "");
            }


            await function.Invoke(data);
        }

        PageSelectBox_PopupSelectFunctions.Clear();
    }
    #endregion OnPopupItemSelected
    #region OnClosingPage
    /// <summary>
    /// Sets e.Cancel only when the question is shown. Yes lets the page close and any other answer
    /// cancels. If the page is in use, approved, has no MessageBox, or no question was requested,
    /// e.Cancel is left as the caller set it.
    /// </summary>
    public async Task OnClosingPage(TabLayoutClosingPageEventArgs e)
    {
        if (e.AskQuesiton && MessageBox != null && !_belgeKullanimda && !BelgeOnay)
        {
            var result = await MessageBox?.ShowQuestion(Constants.PageCloseWarningMessage, "Soru");
            if (result == DialogResult.Yes)
                e.Cancel = false;
            else
                e.Cancel = true;
        }

        // Runs without being awaited, whether or not closing was cancelled. InvokeAsync brings the
        // work back onto the component's dispatcher before it touches the tab layout. If the
        // SatisFaturasi list page is still open, it is brought forward.
        _ = Task.Run(() =>
        {
            _ = InvokeAsync(async () =>
            {
                var SatisFaturasiIsOpen = await e.TabPageLayout.IsOpen<SatisFaturasi>();
                if (SatisFaturasiIsOpen)
                    await e.TabPageLayout.OpenPage<SatisFaturasi>();
            });
        });
    }
    #endregion OnClosingPage
    #endregion Page Events

    #region Extra Functions
    protected DxContextMenu FooterExtraContextMenu { get; set; }
    #region SetFooterButtons
    /// <summary>
    /// Sayfa Footer bilgisinin güncellenmesini sağlar
    /// </summary>
    protected virtual async Task SetFooterButtons()
    {
        // The fragment is a closure over this page, so every render reads the current invoice
        // state rather than the values at the time SetFooterButtons ran. Sequence numbers are
        // unique literals within the fragment, which lets Blazor diff the elements between
        // renders.
        _footerFragment = context => __builder =>
        {
            __builder.OpenComponent<DxContextMenu>(0);
            __builder.AddComponentParameter(1, "CssClass", "fs-4 mb-6");
            __builder.AddComponentParameter(2, "PositionTarget", "#section-overview .target-container");
            __builder.AddAttribute(3, "Items", (RenderFragment)(itemsBuilder =>
            {
                itemsBuilder.OpenComponent<DxContextMenuItem>(4);
                itemsBuilder.AddComponentParameter(5, "Text", (string)Localizer["faturayabagliirsaliyeler"]);
                itemsBuilder.AddComponentParameter(6, "IconCssClass", "menu-icon-sort-by menu-icon");
                itemsBuilder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () =>
                {
                    // Opens the linked-waybill dialog for the current invoice id and type.
                    FaturaIrsaliyeBag?.Init(SFat.a_id, SFat.a_tur);
                }));
                itemsBuilder.CloseComponent();

                itemsBuilder.OpenComponent<DxContextMenuItem>(44);
                itemsBuilder.AddComponentParameter(45, "Text", (string)Localizer["faturayabaglisiparisler"]);
                itemsBuilder.AddComponentParameter(46, "IconCssClass", "menu-icon-sort-by menu-icon");
                itemsBuilder.AddComponentParameter(47, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => FaturaSiparisBag?.Init(SFat.a_id, SFat.a_tur)));
                itemsBuilder.CloseComponent();

                itemsBuilder.OpenComponent<DxContextMenuItem>(8);
                itemsBuilder.AddComponentParameter(9, "Text", (string)Localizer["eknotlar"]);
                itemsBuilder.AddComponentParameter(10, "IconCssClass", "menu-icon-sort-by menu-icon");
                itemsBuilder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () =>
                {
                    EkNotlarAc();
                }));
                itemsBuilder.CloseComponent();
            }));
            // Stores the rendered menu so the details button can open it. The reference is set
            // only after the fragment has rendered.
            __builder.AddComponentReferenceCapture(12, value => FooterExtraContextMenu = (DxContextMenu)value);
            __builder.CloseComponent();

            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            // When the document is in use, only the close button and the record-info button are
            // rendered.
            if (!_belgeKullanimda)
            {
                __builder.OpenComponent<QuavinexTooltipButton>(15);
                __builder.AddComponentParameter(16, "TooltipText", (string)((BelgeOnay) ? (Localizer["onaylibelgekaydedilemez"]) : (Localizer["kaydet"])));
                // Example: a valid form on an approved invoice gives Enabled = true && !true =
                // false, and the tooltip then says an approved document cannot be saved.
                __builder.AddComponentParameter(17, "Enabled", isFormValid && !BelgeOnay);
                __builder.AddComponentParameter(18, "CssClass", (!BelgeOnay) ? ("w-30px h-30px btn btn-icon btn-light-primary hover-elevate-up me-2 p-2") : "w-30px h-30px btn-light-primary btn btn-icon disabled me-2 p-2");
                __builder.AddComponentParameter(19, "IconCssClass", "fas fa-save fs-4");
                __builder.AddComponentParameter(20, "Permission", "SatisDagitim.SatisFaturasi.Duzenle");
                __builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { return FaturaKaydet(true); }));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(22);
                __builder.AddComponentParameter(23, "TooltipText", (string)((BelgeOnay) ? (Localizer["onayiptal"]) : (Localizer["kaydetveonayla"])));
                // Stays enabled on an approved invoice even if the form is invalid, so approval
                // can still be cancelled. The icon switches to a double check in that state.
                __builder.AddComponentParameter(24, "Enabled", BelgeOnay || isFormValid);
                __builder.AddComponentParameter(25, "CssClass", "w-30px h-30px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(26, "IconCssClass", (BelgeOnay) ? "fas fa-check-double fs-4" : "fas fa-check fs-4");
                __builder.AddComponentParameter(27, "Permission", "SatisDagitim.SatisFaturasi.Onayla");
                __builder.AddComponentParameter(28, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { return FaturaOnayIslem(); }));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(29);
                __builder.AddComponentParameter(30, "TooltipText", (string)Localizer["detaylar"]);
                __builder.AddComponentParameter(31, "CssClass", "w-30px h-30px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(32, "IconCssClass", "fas fa-angle-up fs-4");
                __builder.AddComponentParameter(33, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) =>
                {
                    // Opens the context menu built above at the click position.
                    await FooterExtraContextMenu?.ShowAsync(e);
                }));
                __builder.CloseComponent();
            }

            __builder.OpenComponent<QuavinexTooltipButton>(34);
            __builder.AddComponentParameter(35, "TooltipText", (string)Localizer["kapat"]);
            __builder.AddComponentParameter(36, "CssClass", "w-30px h-30px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            __builder.AddComponentParameter(37, "IconCssClass", "fas fa-times fs-4");
            __builder.AddComponentParameter(38, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                // Closes this page through the layout. Nothing happens if no layout is available.
                var pageLayout = TabPageManager.GetTabLayout();
                if (pageLayout != null)
                {
                    await pageLayout.ClosePage(this, true);
                }
            }));
            __builder.CloseComponent();

            // Shown only when the invoice has creator information, which it would not have before
            // being saved.
            if (SFat.a_cuser != null)
            {
                __builder.OpenComponent<QuavinexTooltipButton>(39);
                __builder.AddComponentParameter(40, "TooltipText", (string)Localizer["kayitbilgisi"]);
                __builder.AddComponentParameter(41, "CssClass", "w-30px h-30px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(42, "IconCssClass", "fas fa-circle-info fs-4");
                __builder.AddComponentParameter(43, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    KayitBilgisi?.Init(SFat.a_cuser, SFat.a_muser, SFat.a_cdate, SFat.a_ctime, SFat.a_mdate, SFat.a_mtime);
                }));
                __builder.CloseComponent();
            }

            __builder.CloseElement();
        };

        // Replacing the fragment alone does not redraw the footer, so the page is refreshed here.
        // Without a layout, the new fragment waits for the next render.
        var tabLayout = TabPageManager.GetTabLayout();
        if (tabLayout != null)
        {
            await tabLayout.RefreshPage(this);
        }
    }
    #endregion SetFooterButtons

    /// <summary>
    /// Grid üzerinde bir tuşa basıldığı event fonksiyonu
    /// </summary>
    protected virtual async Task HandleGridKeyDown(KeyboardEventArgs e)
    {
        // Only Insert sets shouldPreventDefault and appends a row through FaturaGrid. Every other
        // key resets the flag to false.
        if (e.Key == "Insert")
        {
            shouldPreventDefault = true;
            await FaturaGrid?.AddNewRow();
        }
        else
        {
            shouldPreventDefault = false;
        }
    }
    #endregion Extra Functions
}
