/*
 * Renders a tab page for printing one invoice-style document. Tab parameters pick the record (id,
 * tur) and a report template number, and the template number then picks which print endpoint is
 * called. BuildRenderTree hosts a RaporComponent and a ToastProvider and keeps references to both.
 * OnInitialized builds a footer with print and close buttons. Pressing print fills the shared
 * request model, posts it, and on success opens a RaporAc preview tab before closing this page.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs.Middlewares.Models.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Client.Components.Models;
using System.Net.Http.Json;
using Client.Components.Utilities;
using PermissionManager = Client.Components.Utilities.PermissionManager;
using Client.Components.Resources;
using Microsoft.Extensions.Localization;
using Client.Utilities;
using Client.Pages.Rapor;
using Client.Comps;
using Client.Models.Results;

namespace Client.Pages.SatisDagitim.Fatura.Raporlar
{
    public class FaturaRaporu : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject]
        IStringLocalizer<Resource> Localizer { get; set; }
        [Inject]
        PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }

        [Inject]
        NavigationManager Navigation { get; set; }

        [Inject] ShortcutManager ShortcutManager { get; set; }

        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        /// <summary>
        /// The same instance is passed to RaporComponent as its Model parameter and is posted by
        /// ClickedPrintButton, which writes id and tur onto it just before sending.
        /// </summary>
        FaturaYazdirRequestModel model { get; set; } = new FaturaYazdirRequestModel();
        // Page Fields
        public int reportId { get; set; } = 23;

        // TabPage Settings
        public string Title { get; set; } = "Fatura Yazdır";
        /// <summary>
        /// Also passed to RaporComponent as PageName, so it identifies this page to the report
        /// selector as well as to the tab layout.
        /// </summary>
        public string Id { get; set; } = "satisdagitim_raporlar_faturayazdir";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Create;

        /// <summary>
        /// Stays null until OnInitialized assigns the print/close footer; FooterFragment reads and
        /// writes this field.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;

        // Page Primitives
        private GridView grid { get; set; }
        private ToastProvider Toast { get; set; }
        private Popup HeaderColumnSettingPopup { get; set; }
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it is null until the first
        /// render; ClickedPrintButton reads the chosen report and output options from it.
        /// </summary>
        private RaporComponent raporComponent { get; set; }
        /// <summary>
        /// Record key sent to the print endpoint; set only when both id and tur parameters are
        /// non-zero.
        /// </summary>
        public int id { get; set; }
        public int tur { get; set; }
        /// <summary>
        /// Resolves the record and the template before the page renders; reportId is also a
        /// component parameter, so it must be settled here.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // Text that is missing or does not parse leaves the local at 0, which the checks below
            // treat as not supplied.
            int.TryParse(e.Parameters.FirstOrDefault(p=>p.Key == "id").Value?.ToString(), out int _id);
            int.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out int _tur);
            int.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "rapor_id").Value?.ToString(), out int _rapor_id);
            // An explicit rapor_id replaces the default template 23, but the tur table below still
            // overrides it.
            if (_rapor_id != 0)
            {
                reportId = _rapor_id;
            }
            // Both values must be present; if either is 0, id and tur keep their previous values
            // (0 on a new page) and no tur mapping applies.
            if (_id != 0 && _tur != 0)
            {
                id = _id;
                tur = _tur;
            }
            // Maps document type to template, applied after rapor_id, so tur wins: rapor_id=30
            // with tur=17 ends with reportId 24. A tur not listed keeps rapor_id or 23. No entry
            // yields 27–30, so the order and quote branches of ClickedPrintButton are reached only
            // through rapor_id.
            if (tur == 10) { reportId = 23; }
            if (tur == 11) { reportId = 31; }
            if (tur == 12) { reportId = 32; }
            if (tur == 13) { reportId = 33; }
            if (tur == 14) { reportId = 34; }
            if (tur == 15) { reportId = 35; }
            if (tur == 16) { reportId = 36; }
            if (tur == 70) { reportId = 37; }
            if (tur == 75) { reportId = 38; }
            if (tur == 121) { reportId = 39; }
            if (tur == 123) { reportId = 40; }
            if (tur == 124) { reportId = 41; }

            if (tur == 17) { reportId = 24; }
            if (tur == 18) { reportId = 42; }
            if (tur == 19) { reportId = 43; }
            if (tur == 20) { reportId = 44; }
            if (tur == 21) { reportId = 45; }
            if (tur == 22) { reportId = 46; }
            if (tur == 54) { reportId = 47; }
            if (tur == 71) { reportId = 48; }
            if (tur == 87) { reportId = 49; }
            if (tur == 88) { reportId = 50; }
            if (tur == 122) { reportId = 51; }

            if (tur == 40) { reportId = 25; }
            if (tur == 41) { reportId = 52; }
            if (tur == 42) { reportId = 53; }
            if (tur == 94) { reportId = 54; }
            if (tur == 95) { reportId = 55; }
            if (tur == 96) { reportId = 56; }

            if (tur == 43) { reportId = 26; }
            if (tur == 44) { reportId = 57; }
            if (tur == 69) { reportId = 58; }
            if (tur == 98) { reportId = 59; }
        }
        /// <summary>
        /// Always true for this page; the property has no setter.
        /// </summary>
        public bool SinglePage { get { return true; } }
        public Guid GUID { get; set; }
        public ITabLayoutPage Parent { get; set; }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Exposes the backing field so the tab layout can render the footer built in
        /// OnInitialized.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        /// <summary>
        /// Drops all registered selection callbacks without running them.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Runs each registered callback in order with the selected item and awaits each one, then
        /// clears the list, so a callback fires for only one selection.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var func in PageSelectBox_PopupSelectFunctions)
            {
                await func(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }


        /// <summary>
        /// The template number picks the endpoint: 27/28 for orders, 29/30 for quotes, anything
        /// else for invoices. The three branches differ only in endpoint and result type.
        /// </summary>
        protected virtual async Task ClickedPrintButton()
        {
            await LoadingManager.Show();
            model.id = id;
            model.tur = tur;
            // Read before sending so the preview opens with the template chosen in RaporComponent;
            // this throws if the component has not rendered yet.
            var rapor = raporComponent.SelectedReport();
            if(reportId == 27 || reportId == 28)
            {
                // The result is taken straight from the return value, which carries the HTTP
                // status and the parsed response.
                var result = Api.Send<SiparisYazdirModel>(EndPoints.SiparisYazdir, model);
                // Hidden before the result is checked, so the loader is dismissed on both the
                // success and the error path.
                await LoadingManager.Hide();
                // Success needs all three: HTTP 200, a DURUM equal to the success message text,
                // and a non-null ICERIK payload.
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI) && result.Response?.ICERIK != null)
                {
                    // Only output type 1 opens a preview; any other value ends the click here with
                    // no further action.
                    if (raporComponent.ciktitipi == 1) // Rapor Önizlemesi
                    {
                        var layout = TabPageManager.GetTabLayout();
                        if (layout != null)
                        {
                            // The single payload is wrapped in a one-item list as RaporAc's
                            // DataSource, together with the chosen report, the payload type and
                            // the open-in-browser flag.
                            await layout.OpenPage<RaporAc>((nameof(RaporAc.DataSource), new List<SiparisYazdirModel>() { result.Response?.ICERIK }), (nameof(RaporAc.SelectResult), rapor), (nameof(RaporAc.Type), typeof(SiparisYazdirModel)),
                            (nameof(RaporAc.OpenInNewTab), raporComponent.tarayicidaac));
                            // This page closes only after the preview tab has been opened.
                            await layout.ClosePage(this, true);
                        }
                    }
                }
                else
                {
                    // Shows the server's MESAJ when one came back, otherwise a localized generic
                    // report error.
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["raporolusturulurkenhataolustu"]);
                }
            }else if(reportId == 29 || reportId == 30)
            {
                // Same flow as the order branch, using the quote endpoint and TeklifYazdirModel.
                var result = Api.Send<TeklifYazdirModel>(EndPoints.TeklifYazdir, model);
                await LoadingManager.Hide();
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI) && result.Response?.ICERIK != null)
                {
                    if (raporComponent.ciktitipi == 1) // Rapor Önizlemesi
                    {
                        var layout = TabPageManager.GetTabLayout();
                        if (layout != null)
                        {
                            await layout.OpenPage<RaporAc>((nameof(RaporAc.DataSource), new List<TeklifYazdirModel>() { result.Response?.ICERIK }), (nameof(RaporAc.SelectResult), rapor), (nameof(RaporAc.Type), typeof(TeklifYazdirModel)),
                            (nameof(RaporAc.OpenInNewTab), raporComponent.tarayicidaac));
                            await layout.ClosePage(this, true);
                        }
                    }
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["raporolusturulurkenhataolustu"]);
                }
            }
            else
            {
                // Default branch, covering every template except 27–30, including the default 23.
                var result = Api.Send<FaturaYazdirModel>(EndPoints.FaturaYazdir, model);
                await LoadingManager.Hide();
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI) && result.Response?.ICERIK != null)
                {
                    if (raporComponent.ciktitipi == 1) // Rapor Önizlemesi
                    {
                        var layout = TabPageManager.GetTabLayout();
                        if (layout != null)
                        {
                            await layout.OpenPage<RaporAc>((nameof(RaporAc.DataSource), new List<FaturaYazdirModel>() { result.Response?.ICERIK }), (nameof(RaporAc.SelectResult), rapor), (nameof(RaporAc.Type), typeof(FaturaYazdirModel)),
                            (nameof(RaporAc.OpenInNewTab), raporComponent.tarayicidaac));
                            await layout.ClosePage(this, true);
                        }
                    }
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["raporolusturulurkenhataolustu"]);
                }
            }

        }

        /// <summary>
        /// Written by hand rather than in markup; the fixed sequence numbers let Blazor diff
        /// renders, so they must stay unique and unchanged.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<RaporComponent>(0);
            builder.AddComponentParameter(1, "Model", model);
            builder.AddComponentParameter(2, "PageName", Id);
            // Passes the value resolved in OnCreatingPage; a later change to reportId reaches
            // RaporComponent only after a re-render.
            builder.AddComponentParameter(3, "ReportId", reportId);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(5, "<div class=\"d-flex flex-column gap-3 w-100\"></div>");
            }));
            // Stores the live instance for ClickedPrintButton; the reference is set again whenever
            // the component is re-created.
            builder.AddComponentReferenceCapture(6, value => raporComponent = (RaporComponent)value);
            builder.CloseComponent();
            // Placed after the report component; its captured reference backs the null-safe Toast
            // calls in the error paths.
            builder.OpenComponent<ToastProvider>(8);
            builder.AddComponentReferenceCapture(9, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        // Other Overrided Methods

        protected override void OnInitialized()
        {
            // Overrides the hard-coded title with the localized text before the tab header is
            // shown.
            Title = Localizer["faturayazdir"];

            // Built once here; the tab layout supplies the context and calls the fragment when it
            // renders the footer.
            _footerFragment =
            (context) => builder =>
            {
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(12);
                builder.AddComponentParameter(13, "Text", Localizer["yazdir"].Value);
                builder.AddComponentParameter(14, "TooltipText", Localizer["yazdir"].Value);
                builder.AddComponentParameter(15, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-90px");
                builder.AddComponentParameter(16, "IconCssClass", "fas fa-print");
                // Passing this as the receiver makes the component re-render after the print
                // handler completes.
                builder.AddComponentParameter(17, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedPrintButton()));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(19);
                builder.AddComponentParameter(20, "Text", Localizer["kapat"].Value);
                builder.AddComponentParameter(21, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(22, "CssClass", "btn btn-icon btn-light-danger fs-3 hover-elevate-up me-2 w-90px");
                builder.AddComponentParameter(23, "IconCssClass", "fas fa-times");
                // Closes the tab without printing; nothing happens if no tab layout is available.
                builder.AddComponentParameter(24, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

            // Called after the footer is set up, so the base initialization sees a complete page.
            base.OnInitialized();
        }
        public void Dispose() { }

    }

}
