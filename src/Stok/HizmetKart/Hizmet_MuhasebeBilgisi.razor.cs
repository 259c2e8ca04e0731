/*
 * Renders the accounting-code section of a service card: a tree-content panel holding twelve
 * account pickers, each bound to one account-code field of the Hizmet StokModel. The render tree
 * is built by hand. BuildRenderTree wraps the panel in layout divs and passes
 * RenderMuhasebeKodlari to it as child content, and that method calls AddHesapSecimi once per
 * field. Each picker reads its current code from Hizmet and writes the chosen code back through a
 * setter lambda, so the bound Hizmet instance is edited directly. After the first render the
 * component asks the parent HizmetPage to close its loader.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DevExpress.Blazor;
using QUAVINEXModels.Models.Api;
using Microsoft.JSInterop;
using QUAVINEXModels.Shared.Helper;
using DevExpress.Blazor.RichEdit;
using DevExpress.Data;
using DevExpress.Blazor.Internal;
using Client.Services;
using Client.Components.General;
using QUAVINEXModels.Shared;
using Client.Components.Utilities;
using QUAVINEXModels.Client;
using System.Net.Http.Json;
using System.Text.Json;
using QUAVINEXModels.Models.MicroGrids;
using QUAVINEXModels.Models.Spa;
using Client.Components.Interface;
using Client.Utilities;
using Client.Components.Resources;
using Client.Components.InputGroups;
using Starterkit._keenthemes.libs;
using Starterkit.Utilities;
using DevExpress.XtraReports.Native.NetSerializer;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components.Authorization;
using System.Net;
using System.Net.Http.Headers;
using QUAVINEXModels.Components.Api;

namespace Client.Pages.Stok.HizmetKart
{
    public class Hizmet_MuhasebeBilgisi:ComponentBase
    {
        /// <summary>
        /// Raw markup inserted between consecutive pickers. Each separator gets its own sequence
        /// number so the diff tracks it like the pickers.
        /// </summary>
        private const string HesapAyraci = "\r\n                            ";

        /// <summary>
        /// Parent page, used only to close its loader after the first render, so it has to be
        /// supplied before this component renders.
        /// </summary>
        [Parameter] public Hizmet HizmetPage { get; set; }

        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject] private System.Net.Http.HttpClient HttpClient { get; set; }
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private Client.Services.EnumService EnumService { get; set; }
        [Inject] private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Client.Services.ParametreService parametreler { get; set; }
        [Inject] private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }
        [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject] private Client.Services.ApiService Api { get; set; }
        [Inject] private Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Model whose account-code fields the pickers read and write. It defaults to a new
        /// StokModel so the fields can still be read when no model is passed in.
        /// </summary>
        [Parameter] public QUAVINEXModels.Models.Api.StokModel Hizmet { get; set; } = new();

        /// <summary>
        /// Opens six nested layout divs around one QuavinexTreeContent panel and closes all six at
        /// the end. The CloseElement calls must match the OpenElement calls one for one, or the
        /// render tree is malformed.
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
            // The panel is titled with the localized "muhasebekodlari" text and starts opened
            // through TreeViewOpened. Its ChildContent is a RenderFragment, so the pickers are
            // rendered inside the panel.
            builder.OpenComponent<Client.Components.General.QuavinexTreeContent>(13);
            builder.AddComponentParameter(14, "Title", Localizer["muhasebekodlari"].Value);
            builder.AddComponentParameter(15, "TreeViewOpened", true);
            builder.AddAttribute(16, "ChildContent", (RenderFragment)RenderMuhasebeKodlari);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits twelve pickers, each taking seven sequence numbers: six for AddHesapSecimi
        /// (sequence to sequence+5) and one for the separator after it. For example, the first
        /// picker at 17 uses 17 to 22, its separator uses 23, and the next picker starts at 24. A
        /// new field must keep this stride so that no two frames share a number. The last picker,
        /// at 94, uses up to 99 and has no separator after it.
        /// </summary>
        private void RenderMuhasebeKodlari(RenderTreeBuilder builder)
        {
            AddHesapSecimi(builder, 17, "alimhesabi", "tooltip_hizmet_muhasebebilgisi_alimhesabi", Hizmet.a_malim, value => Hizmet.a_malim = value);
            builder.AddMarkupContent(23, HesapAyraci);
            AddHesapSecimi(builder, 24, "uretimdengiris", "tooltip_hizmet_muhasebebilgisi_uretimdengiris", Hizmet.a_muretim_giris, value => Hizmet.a_muretim_giris = value);
            builder.AddMarkupContent(30, HesapAyraci);
            AddHesapSecimi(builder, 31, "alimiadeler", "tooltip_hizmet_muhasebebilgisi_alimdegerleri", Hizmet.a_malim_iade, value => Hizmet.a_malim_iade = value);
            builder.AddMarkupContent(37, HesapAyraci);
            AddHesapSecimi(builder, 38, "digergirisler", "tooltip_hizmet_muhasebebilgisi_digergirisler", Hizmet.a_mdiger_giris, value => Hizmet.a_mdiger_giris = value);
            builder.AddMarkupContent(44, HesapAyraci);
            AddHesapSecimi(builder, 45, "sarflar", "tooltip_hizmet_muhasebebilgisi_sarflar", Hizmet.a_msarf, value => Hizmet.a_msarf = value);
            builder.AddMarkupContent(51, HesapAyraci);
            AddHesapSecimi(builder, 52, "fireler", "tooltip_hizmet_muhasebebilgisi_fireler", Hizmet.a_mfire, value => Hizmet.a_mfire = value);
            builder.AddMarkupContent(58, HesapAyraci);
            AddHesapSecimi(builder, 59, "satisiadeler", "tooltip_hizmet_muhasebebilgisi_satisiadeler", Hizmet.a_msatis_iade, value => Hizmet.a_msatis_iade = value);
            builder.AddMarkupContent(65, HesapAyraci);
            AddHesapSecimi(builder, 66, "alinfiyatfarki", "tooltip_hizmet_muhasebebilgisi_alimfiyatfarki", Hizmet.a_mafiyatfarki, value => Hizmet.a_mafiyatfarki = value);
            builder.AddMarkupContent(72, HesapAyraci);
            AddHesapSecimi(builder, 73, "verfiyatfarki", "tooltip_hizmet_muhasebebilgisi_verfiyatfarki", Hizmet.a_msfiyatfarki, value => Hizmet.a_msfiyatfarki = value);
            builder.AddMarkupContent(79, HesapAyraci);
            AddHesapSecimi(builder, 80, "alisindirimi", "tooltip_hizmet_muhasebebilgisi_alisindirimi", Hizmet.a_malim_indirim, value => Hizmet.a_malim_indirim = value);
            builder.AddMarkupContent(86, HesapAyraci);
            AddHesapSecimi(builder, 87, "satisindirimi", "tooltip_hizmet_muhasebebilgisi_satisindirimi", Hizmet.a_msatis_indirim, value => Hizmet.a_msatis_indirim = value);
            builder.AddMarkupContent(93, HesapAyraci);
            AddHesapSecimi(builder, 94, "ydsatishesabi", "tooltip_hizmet_muhasebebilgisi_ydsatishesabi", Hizmet.a_mydsatis, value => Hizmet.a_mydsatis = value);
        }

        /// <summary>
        /// Adds one MuhasebeModel picker that uses the sequence numbers sequence to sequence+5.
        /// Label and tooltip come from localizer keys, and each option is shown as "a_adi - a_kod".
        /// The kod argument is the current value. kodChanged is wrapped in an EventCallback with
        /// this component as receiver, so after a selection the setter stores the code in Hizmet.
        /// Blazor then re-renders this component, which passes the new code back in as Kod.
        /// </summary>
        private void AddHesapSecimi(RenderTreeBuilder builder, int sequence, string labelKey, string tooltipKey, string kod, Action<string> kodChanged)
        {
            builder.OpenComponent<Client.Components.InputGroups.QuavinexModernSelectBoxInput<QUAVINEXModels.Models.Api.MuhasebeModel>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", Localizer[labelKey].Value);
            builder.AddComponentParameter(sequence + 2, "InfoTooltip", Localizer[tooltipKey].Value);
            builder.AddComponentParameter(sequence + 3, "DisplayTextExpression",
                (System.Linq.Expressions.Expression<Func<QUAVINEXModels.Models.Api.MuhasebeModel, string>>)(e => e.a_adi + " - " + e.a_kod));
            builder.AddComponentParameter(sequence + 4, "Kod", kod);
            builder.AddComponentParameter(sequence + 5, "KodChanged", EventCallback.Factory.Create<string>(this, kodChanged));
            builder.CloseComponent();
        }

        /// <summary>
        /// Calls the parent's CloseLoader only on the first render, so the loader stays up until
        /// this section has been drawn once. Later re-renders, such as those after a picker change,
        /// do not call it again.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
			{
				HizmetPage.CloseLoader();
			}
        }
    }
}
