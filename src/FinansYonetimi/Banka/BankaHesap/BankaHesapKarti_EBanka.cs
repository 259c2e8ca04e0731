/*
 * Renders a bank account card section that lets the user set the account's e-banking status
 * through a drop-down bound to BankaHesap.ebanka. The whole markup is built by hand in
 * BuildRenderTree rather than from a Razor template: nested layout divs wrap a collapsible
 * tree-content panel, and inside that panel sits a single combo box. Every edit writes straight
 * back into the BankaHesap model passed in by the parent, so the parent sees the new value without
 * any save call here.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using QUAVINEXModels.Models.Api;
using Client.Components;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.FinansYonetimi.Banka.BankaHesap
{
    /// <summary>
    /// Holds no state of its own; the value being edited lives in the BankaHesap object.
    /// </summary>
    public class BankaHesapKarti_EBanka : ComponentBase
    {
        /// <summary>
        /// Must be set before the first render, because BuildRenderTree reads and writes
        /// BankaHesap.ebanka directly.
        /// </summary>
        [Parameter] public BankaHesapModel BankaHesap { get; set; }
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
        /// Sequence numbers rise from 0 to 28 and are fixed literals, so Blazor's diffing can match
        /// nodes between renders; new nodes need fresh, increasing numbers and should not reuse
        /// existing ones.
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

            // The panel title comes from the "ebanka" resource key, and the panel starts expanded.
            builder.OpenComponent<QuavinexTreeContent>(13);
            builder.AddComponentParameter(14, "Title", Localizer["ebanka"].Value);
            builder.AddComponentParameter(15, "TreeViewOpened", true);
            // The child fragment gets its own builder but keeps the sequence count going from 17,
            // which keeps every number in the method unique.
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(17, "div");
                content.AddAttribute(18, "class", "align-items-center d-flex mb-2 flex-wrap");

                content.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(19);
                content.AddComponentParameter(20, "InfoTooltip", Localizer["tooltip_finans_banka_bankahesapkarti_ebanka_durum"].Value);
                content.AddComponentParameter(21, "Label", Localizer["durum"].Value);
                content.AddComponentParameter(22, "ValueFieldName", "Key");
                content.AddComponentParameter(23, "TextFieldName", "Value");
                content.AddComponentParameter(24, "AllowUserInput", false);
                // The two options map stored integers to labels: 1 shows "Aktif" and 0 shows
                // "Pasif". A new dictionary is built on every render.
                content.AddComponentParameter(25, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string>
                {
                    {1, "Aktif"},
                    {0, "Pasif"}
                });
                // Because ValueFieldName is "Key", picking "Pasif" passes 0 to ValueChanged, so
                // ebanka becomes 0.
                content.AddComponentParameter(26, "Value", BankaHesap.ebanka);
                // This callback, together with Value and ValueExpression, is the manual form of
                // @bind-Value, giving two-way binding to the model field.
                content.AddComponentParameter(27, "ValueChanged",
                    EventCallback.Factory.Create<int?>(this, value => BankaHesap.ebanka = value));
                // The expression names the bound field, which Blazor form components use to find
                // that field's validation state.
                content.AddComponentParameter(28, "ValueExpression",
                    (Expression<Func<int?>>)(() => BankaHesap.ebanka));
                content.CloseComponent();

                content.CloseElement();
            }));
            builder.CloseComponent();

            // These six closes pair with the six divs opened above, innermost first, and must stay
            // matched with them.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
