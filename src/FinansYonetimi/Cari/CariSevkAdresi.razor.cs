/*
 * Sets the localized page title and builds the footer the tab layout renders. The footer holds
 * new, edit, refresh, delete and close buttons, plus a select button in popup mode. Each button
 * forwards to the page's own methods: New, the record editor's Init, LoadGridData,
 * ClickedDeleteButton, the layout's ClosePage and SelectItem. The buttons act on the grid's
 * current selection, so this page only wires the UI to those methods.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Pdf;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net.Http;

namespace Client.Pages.FinansYonetimi.Cari
{
    public partial class CariSevkAdresi : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Page Methods
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            this.Title = Localizer["carihesapsevkiyatadresleri"];
            // The fragment ignores its context argument. It is built once, but its body runs on
            // every footer render, so FromPopup is read at render time.
            this._footerFragment = (context) =>
            {
                return builder =>
                {
                    // Sequence numbers are fixed literals so the renderer can match elements
                    // between renders. They must stay constant and increasing, though gaps such as
                    // the missing 31 are allowed.
                    builder.OpenElement(0, "div");
                    builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                    builder.OpenComponent(2, typeof(QuavinexTooltipButton));
                    builder.AddAttribute(3, "TooltipText", (string)Localizer["yeni"]);
                    builder.AddAttribute(4, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddAttribute(5, "IconCssClass", (object)"fas fa-plus fs-4");
                    // New fills the editor with an empty address for the current account.
                    builder.AddAttribute(6, "Click", (object)new Microsoft.AspNetCore.Components.EventCallback<MouseEventArgs>(this, this.New));
                    builder.CloseComponent();
                    builder.AddContent(7, @"
                ");

                    builder.OpenComponent(8, typeof(QuavinexTooltipButton));
                    builder.AddAttribute(9, "TooltipText", (string)Localizer["duzenle"]);
                    builder.AddAttribute(10, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddAttribute(11, "IconCssClass", (object)"fas fa-edit fs-4");
                    // Edit does nothing without a selection. A selected item that is not
                    // CariAdresModel opens a blank model instead.
                    builder.AddAttribute(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        if (this.grid?.SelectedDataItem != null)
                        {
                            this.CariSevkAdresiKayit?.Init(this.grid?.SelectedDataItem as CariAdresModel ?? new CariAdresModel());
                        }
                    }));
                    builder.CloseComponent();
                    builder.AddContent(13, @"
                ");

                    builder.OpenComponent(14, typeof(QuavinexTooltipButton));
                    builder.AddAttribute(15, "TooltipText", (string)Localizer["yenile"]);
                    builder.AddAttribute(16, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddAttribute(17, "IconCssClass", (object)"fas fa-arrows-rotate fs-4");
                    // Refresh calls LoadGridData synchronously, which fetches the data again
                    // through the API.
                    builder.AddAttribute(18, "Click", (object)new Microsoft.AspNetCore.Components.EventCallback<MouseEventArgs>(this, this.LoadGridData));
                    builder.CloseComponent();
                    builder.AddContent(19, @"
                ");

                    builder.OpenComponent(20, typeof(QuavinexTooltipButton));
                    builder.AddAttribute(21, "TooltipText", (string)Localizer["sil"]);
                    builder.AddAttribute(22, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddAttribute(23, "IconCssClass", (object)"fas fa-trash-alt fs-4");
                    builder.AddAttribute(24, "Click", (object)new Microsoft.AspNetCore.Components.EventCallback<MouseEventArgs>(this, this.ClickedDeleteButton));
                    builder.CloseComponent();
                    builder.AddContent(25, @"
                ");

                    builder.OpenComponent(26, typeof(QuavinexTooltipButton));
                    builder.AddAttribute(27, "TooltipText", (string)Localizer["kapat"]);
                    builder.AddAttribute(28, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                    builder.AddAttribute(29, "IconCssClass", (object)"fas fa-times fs-4");
                    // Close asks the current tab layout to close this page and passes true.
                    // Without a layout, nothing happens.
                    builder.AddAttribute(30, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        TabPageLayout? layout = this.TabPageManager.GetTabLayout();
                        if (layout != null)
                            await layout.ClosePage(this, true);
                    }));
                    builder.CloseComponent();

                    // Only in popup mode does the footer offer a select button.
                    if (this.FromPopup)
                    {
                        builder.OpenComponent(32, typeof(QuavinexTooltipButton));
                        builder.AddAttribute(33, "TooltipText", (string)Localizer["sec"]);
                        builder.AddAttribute(34, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                        builder.AddAttribute(35, "IconCssClass", (object)"fas fa-check-double fs-4");
                        builder.AddAttribute(36, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                        {
                            // The selected row is passed to SelectItem, the same path a
                            // double-click takes, so it is returned to the popup caller.
                            if (this.grid?.SelectedDataItem != null)
                            {
                                CariAdresModel? item = this.grid?.SelectedDataItem as CariAdresModel;
                                if (item != null)
                                    await this.SelectItem(item);
                            }
                        }));
                        builder.CloseComponent();
                    }

                    builder.CloseElement();
                };
            };
        }
        #endregion
    }
}
