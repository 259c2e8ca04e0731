/*
 * Wires the purchase waybill entry page into the tab layout: it supplies the ITabLayoutPage
 * members, builds the footer buttons, and handles closing and disposal. SetFooterButtons stores a
 * render fragment in _footerFragment, which the layout reads through FooterFragment, and then asks
 * the layout to refresh this page so the new footer shows. Popup selections go to callbacks queued
 * in PageSelectBox_PopupSelectFunctions, each run once. Dispose undoes the shortcut subscription
 * and releases the document lock taken for a waybill with an id.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Pages.FinansYonetimi.Personel;
using Client.Pages.SatisDagitim.Components;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.Xpo.DB.Exceptions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Localization;

namespace Client.Pages.SatinAlma.İrsaliye;

public partial class AlisIrsaliyesiYeni : ITabLayoutPage, IDisposable
{
    protected QuavinexPageSelectBox<PersonelModel, PersonelAra> Temp_Personel { get; set; }

    #region TabPage

    public ITabLayoutPage Parent { get; set; }
    public Guid GUID { get; set; }
    public bool SinglePage => false;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object> PageParameters { get; set; }
    /// <summary>
    /// Backed by _footerFragment, which SetFooterButtons replaces on each call; the layout sees the
    /// new footer only after a refresh.
    /// </summary>
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
    public bool FromPopup { get; set; }

    #endregion

    /// <summary>
    /// Unsubscribes PressedKey so a disposed page stops reacting to shortcuts, then releases the
    /// "IRSALIYE" lock only when a_id is nonzero, passing type and id converted to int.
    /// </summary>
    public void Dispose()
    {
        ShortcutManager.Pressed -= PressedKey;
        if (Irsaliye.a_id != 0)
        {
            ApiManager.BelgeKilitKaldir(Api, "IRSALIYE", Convert.ToInt32(Irsaliye.a_tur), Convert.ToInt32(Irsaliye.a_id));
        }
    }
    /// <summary>
    /// Drops the queued callbacks without running them.
    /// </summary>
    public async Task ClearPopupSelectedFunctions()
    {
        PageSelectBox_PopupSelectFunctions.Clear();
    }

    /// <summary>
    /// Awaits each queued callback in order with the selected item, then empties the queue so a
    /// later selection does not run them again; if a callback throws, the clear is skipped.
    /// </summary>
    public async Task OnPopupItemSelected<TData>(TData data)
    {
        foreach (var func in PageSelectBox_PopupSelectFunctions)
        {
            await func(data);
        }
        PageSelectBox_PopupSelectFunctions.Clear();
    }

    public async Task OnClosingPage(TabLayoutClosingPageEventArgs e)
    {
        if (e.AskQuesiton)
        {
            // The question is asked only when the caller requests it, a message box exists, the
            // document is not in use elsewhere and not approved; otherwise e.Cancel is left as it
            // came in.
            if (MessageBox != null && !_belgeKullanimda && !BelgeOnay)
            {
                DialogResult result;
                result = await MessageBox?.ShowQuestion(Constants.PageCloseWarningMessage, "Soru");
                if (result == DialogResult.Yes)
                {
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
        // Runs in the background after this method returns and goes back through InvokeAsync to
        // the component's context; if the AlisIrsaliyesi list page is open it is brought forward,
        // whatever e.Cancel ends as.
        _ = Task.Run(() => InvokeAsync(async () =>
        {
            if (await e.TabPageLayout.IsOpen<AlisIrsaliyesi>())
            {
                await e.TabPageLayout.OpenPage<AlisIrsaliyesi>();
            }
            return;
        }));
    }

    protected virtual void DeleteTahsilatDet(int index)
    {
        // Takes the row at the grid's index and removes that object from TahsilatDataSource.
        TahsilatDataSource.Remove((ReceteDetModel)TahsilatGrid?.GetDataItem(index));
    }

    protected DevExpress.Blazor.DxContextMenu FooterExtraContextMenu { get; set; }
    /// <summary>
    /// Builds the footer as two parts: a context menu holding extra actions, and a row of icon
    /// buttons. The save, approve and details buttons are left out while _belgeKullanimda is set,
    /// so only record info and close remain.
    /// </summary>
    protected virtual async void SetFooterButtons()
    {
        _footerFragment = context => __builder =>
        {
            __builder.OpenComponent<DxContextMenu>(0);
            __builder.AddComponentParameter(1, "CssClass", "fs-4 mb-6");
            __builder.AddComponentParameter(2, "PositionTarget", "#section-Overview .target-container");
            __builder.AddAttribute(3, "Items", (RenderFragment)(itemsBuilder =>
            {
                // The supplier's order lines, picked in SiparisBagla, come onto the waybill (SiparisAktar_Submit).
                itemsBuilder.OpenComponent<DxContextMenuItem>(40);
                itemsBuilder.AddComponentParameter(41, "Text", (string)Localizer["siparisbagla"]);
                itemsBuilder.AddComponentParameter(42, "IconCssClass", "menu-icon-sort-by menu-icon");
                // Opens the order-link dialog for the waybill's account and date, with 0 and
                // today's date used when those are null.
                itemsBuilder.AddComponentParameter(43, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => SiparisBagla?.Init(0, Irsaliye.a_cari_id ?? 0, Irsaliye.a_tarih ?? DateTime.Today)));
                itemsBuilder.CloseComponent();

                itemsBuilder.OpenComponent<DxContextMenuItem>(4);
                itemsBuilder.AddComponentParameter(5, "Text", (string)Localizer["eknotlar"]);
                itemsBuilder.AddComponentParameter(6, "IconCssClass", "menu-icon-sort-by menu-icon");
                itemsBuilder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => EkNotlarAc()));
                itemsBuilder.CloseComponent();
            }));
            // Keeps the menu instance so the details button below can open it at the click
            // position.
            __builder.AddComponentReferenceCapture(8, value => FooterExtraContextMenu = (DxContextMenu)value);
            __builder.CloseComponent();

            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "d-flex align-items-center mt-2 py-2 mb-6");
            if (!_belgeKullanimda)
            {
                __builder.OpenComponent<QuavinexTooltipButton>(11);
                // Saving is enabled only for a valid form on an unapproved document; the tooltip
                // changes to say why it is disabled once approved.
                __builder.AddComponentParameter(12, "TooltipText", (string)(BelgeOnay ? Localizer["onaylibelgekaydedilemez"] : Localizer["kaydet"]));
                __builder.AddComponentParameter(13, "Enabled", isFormValid && !BelgeOnay);
                __builder.AddComponentParameter(14, "CssClass", !BelgeOnay ? "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2 p-2" : "w-35px h-35px btn-light-primary btn btn-icon disabled me-2 p-2");
                __builder.AddComponentParameter(15, "IconCssClass", "fas fa-save fs-4");
                __builder.AddComponentParameter(16, "Permission", "SatinAlma.AlisIrsaliyesi.Duzenle");
                __builder.AddComponentParameter(17, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => FaturaKaydet(true)));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(18);
                // One button does both directions: when BelgeOnay is true it offers cancelling
                // approval, otherwise save-and-approve, and it is enabled on form validity alone.
                __builder.AddComponentParameter(19, "TooltipText", (string)(BelgeOnay ? Localizer["onayiptal"] : Localizer["kaydetveonayla"]));
                __builder.AddComponentParameter(20, "Enabled", isFormValid);
                __builder.AddComponentParameter(21, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(22, "IconCssClass", BelgeOnay ? "fas fa-check-double fs-4" : "fas fa-check fs-4");
                __builder.AddComponentParameter(23, "Permission", "SatinAlma.AlisIrsaliyesi.Onayla");
                __builder.AddComponentParameter(24, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => FaturaOnayIslem()));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(25);
                __builder.AddComponentParameter(26, "TooltipText", (string)Localizer["detaylar"]);
                __builder.AddComponentParameter(27, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(28, "IconCssClass", "fas fa-angle-up fs-4");
                __builder.AddComponentParameter(29, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) => { await FooterExtraContextMenu?.ShowAsync(e); }));
                __builder.CloseComponent();
            }
            // The record info button appears only once the document has a creating user, that is,
            // after it has been stored.
            if (Irsaliye.a_cuser != null)
            {
                __builder.OpenComponent<QuavinexTooltipButton>(30);
                __builder.AddComponentParameter(31, "TooltipText", (string)Localizer["kayitbilgisi"]);
                __builder.AddComponentParameter(32, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(33, "IconCssClass", "fas fa-circle-info fs-4");
                __builder.AddComponentParameter(34, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { KayitBilgisi?.Init(Irsaliye.a_cuser, Irsaliye.a_muser, Irsaliye.a_cdate, Irsaliye.a_ctime, Irsaliye.a_mdate, Irsaliye.a_mtime); }));
                __builder.CloseComponent();
            }
            __builder.OpenComponent<QuavinexTooltipButton>(35);
            __builder.AddComponentParameter(36, "TooltipText", (string)Localizer["kapat"]);
            __builder.AddComponentParameter(37, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            __builder.AddComponentParameter(38, "IconCssClass", "fas fa-times fs-4");
            // Closes through the current tab layout and does nothing when there is none.
            __builder.AddComponentParameter(39, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var layout = TabPageManager.GetTabLayout(); if (layout != null) { await layout.ClosePage(this, true); } }));
            __builder.CloseComponent();
            __builder.CloseElement();
        };

        // Re-renders this page in the layout so the footer built above takes effect; with no
        // layout the fragment is only stored.
        var task = TabPageManager.GetTabLayout();
        if (task != null)
        {
            await task.RefreshPage(this);
        }
    }

    protected virtual async Task HandleGridKeyDown(KeyboardEventArgs e)
    {
        // Insert sets shouldPreventDefault and hands the key to Grid_KeyUp with the detail rows,
        // the grid, the key field "sid" and its type int?.
        if (e.Key == "Insert")
        {
            shouldPreventDefault = true;
            await this.Grid_KeyUp<AlisIrsaliyesiDetayModel>(e, IrsaliyeDetDataSource, IrsaliyeGrid, "sid", typeof(int?));
        }
        else
        {
            // Any other key clears the flag so its default browser handling is not suppressed.
            shouldPreventDefault = false;
        }
    }

}
