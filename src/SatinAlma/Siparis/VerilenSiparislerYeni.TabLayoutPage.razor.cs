/*
 * Supplies the tab-page behaviour of a purchase order editor hosted in a tab layout. It exposes
 * the hosting properties the layout reads, releases the order's document lock on dispose, runs
 * queued popup-selection callbacks, and may ask before the tab closes. SetFooterButtons builds the
 * footer as a render fragment: a context menu of follow-up actions, plus tooltip buttons whose
 * visibility and enabled state come from _belgeKullanimda, BelgeOnay, isFormValid and BelgeKilit.
 * It then asks the layout to refresh so the new footer shows. HandleGridKeyDown sends the Insert
 * key to the detail grid and sets shouldPreventDefault to match.
 */
using System.Net.Http.Json;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Pages.SatisDagitim.Components;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting.Models;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Migration;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using QUAVINEXModels;
using QUAVINEXModels.Models.Entegrator;
using QUAVINEXModels.Models.Membership;
using QUAVINEXModels.Models.SatisDagitim;
using Client.Components.Models;

#nullable disable
namespace Client.Pages.SatinAlma.Siparis;
public partial class VerilenSiparislerYeni : ComponentBase, ITabLayoutPage, IDisposable
{
    #region Service & Parameters

    #region TabPageLayout

    public ITabLayoutPage Parent { get; set; }

    public Guid GUID { get; set; }

    public bool SinglePage => false;

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

    public Dictionary<string, object> PageParameters { get; set; } = null;
    public int id { get; set; }
    public int tur { get; set; }
    
    /// <summary>
    /// Backed by _footerFragment and assigned by SetFooterButtons; the creating context it receives
    /// is not used by the builder given here.
    /// </summary>
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

    public bool FromPopup { get; set; }

    #endregion
    #endregion
    #region Function & Events

    /// <summary>
    /// Unsubscribing first stops the shortcut manager from calling PressedKey on a disposed page.
    /// </summary>
    public void Dispose()
    {
        ShortcutManager.Pressed -= PressedKey;
        
        // A zero id is skipped, so the "SIPARIS" lock release is only requested for an order that
        // has an id, with tur and id converted to int.
        if (Siparis.a_id != 0)
            ApiManager.BelgeKilitKaldir(Api, "SIPARIS", Convert.ToInt32(Siparis.a_tur), Convert.ToInt32(Siparis.a_id));
    }

    /// <summary>
    /// Drops the queued callbacks without running them; there is no await, so the method completes
    /// synchronously.
    /// </summary>
    public async Task ClearPopupSelectedFunctions()
    {
        PageSelectBox_PopupSelectFunctions.Clear();
    }

    /// <summary>
    /// Awaits each queued function in order with the same selected data, then clears the list so a
    /// later selection does not rerun them; if one throws, the clear is not reached and the list
    /// keeps its entries.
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
        // The question is asked only when the caller requests it, a message box exists, the
        // document is not in use elsewhere and is not approved; any answer but Yes cancels, and
        // otherwise e.Cancel is left as the caller set it.
        if (e.AskQuesiton && MessageBox != null && !_belgeKullanimda && !BelgeOnay)
        {
            if (await MessageBox?.ShowQuestion(Client.Utilities.Constants.PageCloseWarningMessage, "Soru") != DialogResult.Yes)
                e.Cancel = true;
            else e.Cancel = false;
        }

        // Not awaited, so OnClosingPage returns before this runs, and it runs even when closing
        // was cancelled; InvokeAsync returns to the component's dispatcher, and the order list
        // page is opened only if it is already open.
        Task.Run(() =>
            InvokeAsync(async () =>
            {
                if (await e.TabPageLayout.IsOpen<VerilenSiparisler>())
                    await e.TabPageLayout.OpenPage<VerilenSiparisler>();
            })
        );
    }

    protected DxContextMenu FooterExtraContextMenu { get; set; }

    /// <summary>
    /// Being async void, callers cannot await it and carry on before the layout refresh at the end
    /// has finished.
    /// </summary>
    protected virtual async void SetFooterButtons()
    {
        // Each item uses four consecutive sequence numbers starting at the given value, which is
        // why callers space items 10 apart; every item gets the same icon class.
        void AddMenuItem(RenderTreeBuilder menuBuilder, int sequence, string textKey, EventCallback<ContextMenuItemClickEventArgs> click)
        {
            menuBuilder.OpenComponent<DxContextMenuItem>(sequence);
            menuBuilder.AddComponentParameter(sequence + 1, "Text", (string)Localizer[textKey]);
            menuBuilder.AddComponentParameter(sequence + 2, "IconCssClass", "menu-icon-sort-by menu-icon");
            menuBuilder.AddComponentParameter(sequence + 3, "Click", click);
            menuBuilder.CloseComponent();
        }

        // The fragment reads the flags each time the footer renders, so buttons follow the current
        // BelgeOnay, isFormValid and _belgeKullanimda values without rebuilding.
        FooterFragment = context => __builder =>
        {
            __builder.OpenComponent<DxContextMenu>(0);
            __builder.AddComponentParameter(1, "CssClass", "fs-4 mb-6");
            __builder.AddComponentParameter(2, "PositionTarget", "#section-Overview .target-container");
            __builder.AddAttribute(3, "Items", (RenderFragment)(menuBuilder =>
            {
                AddMenuItem(menuBuilder, 10, "revizyonlar",
                    EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => RevizyonAc()));
                // The invoice item passes 1 and the despatch item 2 to the same popup method, so
                // one popup serves both document types.
                AddMenuItem(menuBuilder, 20, "faturaolustur",
                    EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => BelgeOlusturPopupAc(1)));
                AddMenuItem(menuBuilder, 30, "irsaliyeolustur",
                    EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => BelgeOlusturPopupAc(2)));
                AddMenuItem(menuBuilder, 40, "faturalargoster",
                    EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => FaturalarAc()));
                // The placed-orders item passes 34 and the received-orders item 33 to the same
                // list-opening method.
                AddMenuItem(menuBuilder, 50, "verilensiparisler",
                    EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => SiparislerAc(34)));
                AddMenuItem(menuBuilder, 60, "alinansiparisler",
                    EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => SiparislerAc(33)));
                AddMenuItem(menuBuilder, 70, "stokhareketleri",
                    EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => StokHareketKaydiAc()));
                AddMenuItem(menuBuilder, 80, "eknotlar",
                    EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => EkNotlarAc()));
                AddMenuItem(menuBuilder, 90, "stokyeterlilik",
                    EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () =>
                    {
                        // Passes the Id of every detail row; the null-conditional skips the call
                        // if the stock component has no reference yet.
                        SiparisStokYeterlilik?.Init(SiparisDetDataSource.Select(l => l.Id).ToList());
                    }));
                AddMenuItem(menuBuilder, 100, "teklifaktar",
                    EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () => { await TeklifAktar(); }));
                AddMenuItem(menuBuilder, 110, "tahsilatislemleri",
                    EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => FaturaKapatAc()));
            }));
            // Keeps the menu reference so the details button can open it at the click position
            // through ShowAsync.
            __builder.AddComponentReferenceCapture(4, value => FooterExtraContextMenu = (DxContextMenu)value);
            __builder.CloseComponent();

            __builder.OpenElement(200, "div");
            __builder.AddAttribute(201, "class", "d-flex align-items-center mt-2 py-2 mb-6");
            // While the document is in use, the save, approve and details buttons are left out, so
            // only the info and close buttons remain.
            if (!_belgeKullanimda)
            {
                __builder.OpenComponent<QuavinexTooltipButton>(210);
                __builder.AddComponentParameter(211, "TooltipText", (string)((BelgeOnay) ? Localizer["onaylibelgekaydedilemez"] : Localizer["kaydet"]));
                // Save is allowed only for a valid form on an unapproved order, and the tooltip
                // explains why it is disabled once approved.
                __builder.AddComponentParameter(212, "Enabled", isFormValid && !BelgeOnay);
                __builder.AddComponentParameter(213, "CssClass", !BelgeOnay ? "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2 p-2" : "w-35px h-35px btn btn-icon btn-light-primary disabled me-2 p-2");
                __builder.AddComponentParameter(214, "IconCssClass", "fas fa-save fs-4");
                __builder.AddComponentParameter(215, "Permission", "SatinAlma.VerilenSiparisler.Duzenle");
                __builder.AddComponentParameter(216, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { await SiparisKaydet(true); }));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(220);
                __builder.AddComponentParameter(221, "TooltipText", (string)((BelgeOnay) ? Localizer["onayiptal"] : Localizer["kaydetveonayla"]));
                // Unlike save, this is enabled when the form is valid or BelgeKilit is set;
                // tooltip and icon switch to cancelling approval when BelgeOnay is true.
                __builder.AddComponentParameter(222, "Enabled", isFormValid || BelgeKilit);
                __builder.AddComponentParameter(223, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(224, "IconCssClass", BelgeOnay ? "fas fa-check-double fs-4" : "fas fa-check fs-4");
                __builder.AddComponentParameter(225, "Permission", "SatinAlma.VerilenSiparisler.Onayla");
                __builder.AddComponentParameter(226, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnayIslem()));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(230);
                __builder.AddComponentParameter(231, "TooltipText", (string)Localizer["detaylar"]);
                __builder.AddComponentParameter(232, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(233, "IconCssClass", "fas fa-angle-up fs-4");
                __builder.AddComponentParameter(234, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs e) => await FooterExtraContextMenu?.ShowAsync(e)));
                __builder.CloseComponent();
            }

            // Record info appears only once a creating user is set, and shows creation and
            // modification user, date and time.
            if (Siparis.a_cuser is not null)
            {
                __builder.OpenComponent<QuavinexTooltipButton>(240);
                __builder.AddComponentParameter(241, "TooltipText", (string)Localizer["kayitbilgisi"]);
                __builder.AddComponentParameter(242, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(243, "IconCssClass", "fas fa-circle-info fs-4");
                __builder.AddComponentParameter(244, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    KayitBilgisi?.Init(Siparis.a_cuser, Siparis.a_muser, Siparis.a_cdate, Siparis.a_ctime, Siparis.a_mdate, Siparis.a_mtime);
                }));
                __builder.CloseComponent();
            }

            __builder.OpenComponent<QuavinexTooltipButton>(250);
            __builder.AddComponentParameter(251, "TooltipText", (string)Localizer["kapat"]);
            __builder.AddComponentParameter(252, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            __builder.AddComponentParameter(253, "IconCssClass", "fas fa-times fs-4");
            __builder.AddComponentParameter(254, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                // With no tab layout available the click does nothing.
                TabPageLayout tabPageLayout = TabPageManager.GetTabLayout();
                if (tabPageLayout != null) await tabPageLayout.ClosePage(this, true);
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
        };
        // Refresh runs after the fragment is replaced so the layout re-renders this page with the
        // new footer; with no layout the fragment is stored but not shown until another refresh.
        var parent                     = TabPageManager.GetTabLayout();
        if (parent != null) await parent.RefreshPage(this);
    }

    protected virtual async Task HandleGridKeyDown(KeyboardEventArgs e)
    {
        // Insert sets shouldPreventDefault before Grid_KeyUp runs, passing the detail source, the
        // grid, the "sid" key and its int? type.
        if (e.Key == "Insert")
        {
            shouldPreventDefault = true;
            await Grid_KeyUp(e, SiparisDetDataSource, SiparisGrid, "sid", typeof (int?));
        }
        else
        {
            // Any other key resets the flag so ordinary typing in the grid is not blocked.
            shouldPreventDefault = false;
        }
    }

    #endregion
}
