/*
 * Shows a bank account card's accounting-code section as one tree panel holding eight select
 * boxes. Each box is bound to one nullable integer field of the BankaHesap parameter.
 * BuildRenderTree lays out the nested divs and hands RenderMuhasebeKodlari to the panel as its
 * child content. That method calls RenderMuhasebeKoduSecimi once per field, passing the current
 * value and a setter lambda. A selection writes straight into the shared BankaHesap instance, so
 * whoever supplied it sees the edit, and nothing here saves it. Of the injected services, only
 * Localizer is used by this class.
 */
using System;
using System.Linq.Expressions;
using System.Net.Http;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.InputGroups;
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
    /// Renders by hand through BuildRenderTree rather than markup, so every element and component
    /// needs a constant sequence number for diffing.
    /// </summary>
    public class BankaHesapKarti_MuhasebeKodlari:ComponentBase
    {
        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources? modernSelectBoxGridDataSources { get; set; }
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
        [Inject] private ShortcutManager  ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }
    
    
        /// <summary>
        /// Defaults to a fresh model so the bindings never see null when no parameter is passed.
        /// When the parent passes its own instance, the setters change that same object.
        /// </summary>
        [Parameter] public BankaHesapModel BankaHesap { get; set; } = new BankaHesapModel();

        /// <summary>
        /// Opens six nested divs and the panel component with sequence numbers 0 to 16, then closes
        /// the component and the six divs in reverse order. An unbalanced Open or Close call here
        /// would corrupt the render tree.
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
            builder.OpenComponent<QuavinexTreeContent>(13);
            builder.AddComponentParameter(14, "Title", (string)Localizer["muhasebekodlari"]);
            builder.AddComponentParameter(15, "TreeViewOpened", true);
            // The method group is cast to RenderFragment, so the panel runs it only when it
            // renders its child content.
            builder.AddAttribute(16, "ChildContent", (RenderFragment)RenderMuhasebeKodlari);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderMuhasebeKodlari(RenderTreeBuilder builder)
        {
            // Each helper call gets its own region, so the helper's sequence numbers 0 to 5 can
            // repeat across the eight calls without clashing. The region numbers 17, 24, 31 and so
            // on only need to stay distinct and constant between renders.
            builder.OpenRegion(17);
            RenderMuhasebeKoduSecimi(builder, "tooltip_finans_banka_bankahesapkarti_muhasebekodlari_muhasebekodu",
                BankaHesap.muhasebe_kodu, value => BankaHesap.muhasebe_kodu = value);
            builder.CloseRegion();

            builder.OpenRegion(24);
            RenderMuhasebeKoduSecimi(builder, "tooltip_finans_banka_bankahesapkarti_muhasebekodlari_komisyonhesapkodu",
                BankaHesap.komisyon_hesap_kodu, value => BankaHesap.komisyon_hesap_kodu = value);
            builder.CloseRegion();

            builder.OpenRegion(31);
            RenderMuhasebeKoduSecimi(builder, "tooltip_finans_banka_bankahesapkarti_muhasebekodlari_hazirdegerhesap",
                BankaHesap.hazir_deger_hesap, value => BankaHesap.hazir_deger_hesap = value);
            builder.CloseRegion();

            builder.OpenRegion(38);
            RenderMuhasebeKoduSecimi(builder, "tooltip_finans_banka_bankahesapkarti_muhasebekodlari_tahsilcekleri",
                BankaHesap.tahsil_cekleri, value => BankaHesap.tahsil_cekleri = value);
            builder.CloseRegion();

            builder.OpenRegion(45);
            RenderMuhasebeKoduSecimi(builder, "tooltip_finans_banka_bankahesapkarti_muhasebekodlari_tahsilsenetleri",
                BankaHesap.tahsil_senetleri, value => BankaHesap.tahsil_senetleri = value);
            builder.CloseRegion();

            builder.OpenRegion(52);
            RenderMuhasebeKoduSecimi(builder, "tooltip_finans_banka_bankahesapkarti_muhasebekodlari_teminatcekleri",
                BankaHesap.teminat_cekleri, value => BankaHesap.teminat_cekleri = value);
            builder.CloseRegion();

            builder.OpenRegion(59);
            RenderMuhasebeKoduSecimi(builder, "tooltip_finans_banka_bankahesapkarti_muhasebekodlari_teminatsenetleri",
                BankaHesap.teminat_senetleri, value => BankaHesap.teminat_senetleri = value);
            builder.CloseRegion();

            builder.OpenRegion(66);
            RenderMuhasebeKoduSecimi(builder, "tooltip_finans_banka_bankahesapkarti_muhasebekodlari_verilencekler",
                BankaHesap.verilen_cekler, value => BankaHesap.verilen_cekler = value);
            builder.CloseRegion();
        }

        /// <summary>
        /// The value argument is a snapshot read at render time. setValue is the only path back to
        /// the model, through a lambda that captures the one field it assigns.
        /// </summary>
        private void RenderMuhasebeKoduSecimi(RenderTreeBuilder builder, string tooltipKey, int? value, Action<int?> setValue)
        {
            // Builds each option's text from the record's name and code. For example, a_adi "X"
            // and a_kod "Y" display as "X - Y".
            Expression<Func<MuhasebeModel, string>> displayText = e => e.a_adi + " - " + e.a_kod;

            builder.OpenComponent<QuavinexModernSelectBoxInput<MuhasebeModel>>(0);
            // All eight boxes share this label, so the localized tooltip is the only visible text
            // that tells them apart.
            builder.AddComponentParameter(1, "Label", (string)Localizer["muhasebekodu"]);
            builder.AddComponentParameter(2, "InfoTooltip", (string)Localizer[tooltipKey]);
            builder.AddComponentParameter(3, "DisplayTextExpression", displayText);
            builder.AddComponentParameter(4, "Value", value);
            // The callback's receiver is this component, so ComponentBase re-renders it after
            // setValue runs. That re-render passes the newly stored value back into the box.
            builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.CloseComponent();
        }
    }
}
