/*
 * Supplies the tab-layout side of the purchase invoice entry page. It builds the footer toolbar
 * and its context menu as a render fragment, handles the tab host's close request, runs queued
 * popup-selection callbacks, and releases the document lock on disposal. SetFooterButtons rebuilds
 * _footerFragment from the current values of _belgeKullanimda, BelgeOnay, isFormValid and AFat,
 * then asks the active tab layout to refresh, so it has to be called again whenever any of those
 * change. The FooterFragment parameter and SetFooterButtons share the same _footerFragment field.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Pages.SatisDagitim;
using Client.Pages.SatisDagitim.Components;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Stored_Procedures;
using Microsoft.Extensions.Localization;

namespace Client.Pages.SatinAlma.Fatura;

public partial class AlisFaturasiKayit : ComponentBase, ITabLayoutPage, IDisposable
{
    [Parameter] public ITabLayoutPage Parent { get; set; }
    [Parameter] public Guid GUID { get; set; }
    public bool SinglePage => false;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; } = TabLayoutFooterButtonType.None;
    [Parameter] public Dictionary<string, object> PageParameters { get; set; }
    public int id { get; set; }
    public int tur { get; set; }

    /// <summary>
    /// Reads and writes the same field that SetFooterButtons overwrites, so a fragment passed in
    /// here is replaced the next time SetFooterButtons runs.
    /// </summary>
    [Parameter]
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

    public bool FromPopup { get; set; }

    /// <summary>
    /// Detaches the shortcut handler first, so a key press after the page closes no longer reaches
    /// PressedKey.
    /// </summary>
    public void Dispose()
    {
        ShortcutManager.Pressed -= PressedKey;

        // An invoice whose a_id is 0 has no lock to release, so the unlock call is skipped.
        if (AFat.a_id != 0)
        {
            // The lock is identified by the "FATURA" key together with the invoice's type and id,
            // both converted to int.
            ApiManager.BelgeKilitKaldir(Api, "FATURA", Convert.ToInt32(AFat.a_tur), Convert.ToInt32(AFat.a_id));
        }
    }

    /// <summary>
    /// Drops every queued callback without invoking it.
    /// </summary>
    public async Task ClearPopupSelectedFunctions()
    {
        PageSelectBox_PopupSelectFunctions.Clear();
    }

    /// <summary>
    /// Awaits each queued callback in turn with the selected item, then empties the list so each
    /// callback handles one selection only.
    /// </summary>
    public async Task OnPopupItemSelected<TData>(TData data)
    {
        foreach (var func in PageSelectBox_PopupSelectFunctions)
        {
            await func.Invoke(data);
        }

        PageSelectBox_PopupSelectFunctions.Clear();
    }

    public async Task OnClosingPage(TabLayoutClosingPageEventArgs e)
    {
        // The confirmation is shown only when the host asks for it and a message box is available.
        // It is skipped when _belgeKullanimda or BelgeOnay is set, and the close then goes ahead.
        if (e.AskQuesiton && MessageBox is not null)
        {
            if (!_belgeKullanimda && !BelgeOnay)
            {
                var result = await MessageBox?.ShowQuestion(Constants.PageCloseWarningMessage, "Soru");

                // Any answer other than Yes, including dismissing the dialog, cancels the close.
                if (result != Components.Utilities.DialogResult.Yes)
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        // Runs as a fire-and-forget task marshalled back through InvokeAsync, so it executes after
        // this handler returns and whatever e.Cancel ends up being. If an AlisFaturası page is
        // already open in the tab layout, it is opened again.
        _ = Task.Run(() =>
        {
            InvokeAsync(async () =>
            {
                var isOpenIrsaliyeBag = await e.TabPageLayout.IsOpen<AlisFaturası>();
                if (isOpenIrsaliyeBag)
                {
                    await e.TabPageLayout.OpenPage<AlisFaturası>();
                }
            });
        });
    }

    protected DxContextMenu FooterExtraContextMenu { get; set; }

    protected virtual async void SetFooterButtons()
    {
        // The fragment is rebuilt on every call. The context menu's Items are written through
        // their own builder, itemBuilder, inside the Items render fragment.
        _footerFragment = context => __builder =>
        {
            __builder.OpenComponent<DxContextMenu>(0);
            __builder.AddComponentParameter(1, "CssClass", "fs-4 mb-6");
            __builder.AddComponentParameter(2, "PositionTarget", "#section-overview .target-container");
            __builder.AddAttribute(3, "Items", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<DxContextMenuItem>(4);
                itemBuilder.AddComponentParameter(5, "Text", (string)Localizer["faturayabagliirsaliyeler"]);
                itemBuilder.AddComponentParameter(6, "IconCssClass", "menu-icon-sort-by menu-icon");
                // Initialises the FaturaIrsaliyeBag popup with the current invoice's id and type.
                // Nothing happens if the popup reference is null.
                itemBuilder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => { FaturaIrsaliyeBag?.Init(AFat.a_id, AFat.a_tur); }));
                itemBuilder.CloseComponent();

                // The supplier's open waybills, picked in FaturaIrsaliyeBagla, bring their lines (FaturaIrsaliyeBagla_Submit).
                itemBuilder.OpenComponent<DxContextMenuItem>(40);
                itemBuilder.AddComponentParameter(41, "Text", (string)Localizer["irsaliyebagla"]);
                itemBuilder.AddComponentParameter(42, "IconCssClass", "menu-icon-sort-by menu-icon");
                // Uses the selected account's id (AFatCari.id) rather than the invoice id,
                // together with the invoice type.
                itemBuilder.AddComponentParameter(43, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => FaturaIrsaliyeBagla?.Init(AFatCari.id, AFat.a_tur)));
                itemBuilder.CloseComponent();

                itemBuilder.OpenComponent<DxContextMenuItem>(8);
                itemBuilder.AddComponentParameter(9, "Text", (string)Localizer["eknotlar"]);
                itemBuilder.AddComponentParameter(10, "IconCssClass", "menu-icon-sort-by menu-icon");
                itemBuilder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => { EkNotlarAc(); }));
                itemBuilder.CloseComponent();
            }));
            // Stores the rendered menu so the details button below can open it.
            __builder.AddComponentReferenceCapture(12, value => FooterExtraContextMenu = (DxContextMenu)value);
            __builder.CloseComponent();

            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            // When _belgeKullanimda is set, the save, approve and details buttons are left out,
            // and only the record-info and close buttons render.
            if (!_belgeKullanimda)
            {
                __builder.OpenComponent<QuavinexTooltipButton>(15);
                __builder.AddComponentParameter(16, "TooltipText", (string)(BelgeOnay ? Localizer["onaylibelgekaydedilemez"] : Localizer["kaydet"]));
                // Example: with isFormValid true and BelgeOnay true, the button is disabled and
                // shows the approved-document tooltip instead of the save text.
                __builder.AddComponentParameter(17, "Enabled", isFormValid && !BelgeOnay);
                __builder.AddComponentParameter(18, "CssClass", !BelgeOnay ? "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2 p-2" : "w-35px h-35px btn-light-primary btn btn-icon disabled me-2 p-2");
                __builder.AddComponentParameter(19, "IconCssClass", "fas fa-save fs-4");
                __builder.AddComponentParameter(20, "Permission", "SatinAlma.AlisFaturasi.Duzenle");
                // The true argument is passed to FaturaKaydet on every click from this button.
                __builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => FaturaKaydet(true)));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(22);
                // A single button toggles between approving and cancelling approval, and its
                // tooltip and icon follow BelgeOnay. Unlike save, it stays enabled on an approved
                // invoice as long as the form is valid.
                __builder.AddComponentParameter(23, "TooltipText", (string)(BelgeOnay ? Localizer["onayiptal"] : Localizer["kaydetveonayla"]));
                __builder.AddComponentParameter(24, "Enabled", isFormValid);
                __builder.AddComponentParameter(25, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(26, "IconCssClass", BelgeOnay ? "fas fa-check-double fs-4" : "fas fa-check fs-4");
                __builder.AddComponentParameter(27, "Permission", "SatinAlma.AlisFaturasi.Onayla");
                __builder.AddComponentParameter(28, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => FaturaOnayIslem()));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(29);
                __builder.AddComponentParameter(30, "TooltipText", (string)Localizer["detaylar"]);
                __builder.AddComponentParameter(31, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(32, "IconCssClass", "fas fa-angle-up fs-4");
                // Opens the captured context menu using the click's mouse event arguments.
                __builder.AddComponentParameter(33, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) => await FooterExtraContextMenu?.ShowAsync(e)));
                __builder.CloseComponent();
            }

            // The record-info button appears only once the invoice has a creating user.
            if (AFat.a_cuser != null)
            {
                __builder.OpenComponent<QuavinexTooltipButton>(34);
                __builder.AddComponentParameter(35, "TooltipText", (string)Localizer["kayitbilgisi"]);
                __builder.AddComponentParameter(36, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(37, "IconCssClass", "fas fa-circle-info fs-4");
                // Passes the creating and modifying users together with the separate date and time
                // fields to the KayitBilgisi popup.
                __builder.AddComponentParameter(38, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { KayitBilgisi?.Init(AFat.a_cuser, AFat.a_muser, AFat.a_cdate, AFat.a_ctime, AFat.a_mdate, AFat.a_mtime); }));
                __builder.CloseComponent();
            }

            __builder.OpenComponent<QuavinexTooltipButton>(39);
            __builder.AddComponentParameter(40, "TooltipText", "Kapat");
            __builder.AddComponentParameter(41, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            __builder.AddComponentParameter(42, "IconCssClass", "fas fa-times fs-4");
            __builder.AddComponentParameter(43, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                // The close button goes through the tab layout's ClosePage with true, the same
                // path that raises OnClosingPage. If no tab layout is found, the click does
                // nothing.
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout != null)
                {
                    await tabLayout.ClosePage(this, true);
                }
            }));
            __builder.CloseComponent();

            __builder.CloseElement();
        };

		// The refresh makes the tab layout re-render this page, so the newly assigned fragment
		// takes effect.
		var tabLayout = TabPageManager.GetTabLayout();
		if (tabLayout != null)
		{
			await tabLayout.RefreshPage(this);
		}
	}

    /// <summary>
    /// The Insert key adds a new row to FaturaGrid. Every other key resets shouldPreventDefault, so
    /// the flag is true only after an Insert press.
    /// </summary>
    protected virtual async Task HandleGridKeyDown(KeyboardEventArgs e)
    {
        if (e.Key == "Insert")
        {
            shouldPreventDefault = true; // Varsayılan davranışı durdur
            await FaturaGrid?.AddNewRow();
        }
        else
        {
            shouldPreventDefault = false;
        }
    }


}
