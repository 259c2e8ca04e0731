/*
 * A Blazor tab page that hosts the DevExpress report designer, with its markup built by hand in
 * BuildRenderTree. The tab layout first calls OnCreatingPage, where a true SuperuserEditor
 * parameter changes which browser callbacks the designer gets for menus and elements. After the
 * first render, OnAfterRender reads PageParameters. When an Id is present, it sets ReportName,
 * wraps the supplied Type in an ObjectDataSource, stores it in Dds and renders again, so the
 * designer picks up the report and its data source. A hidden div carries the report's display name
 * to browser-side code.
 */
using QUAVINEXModels.Models.BaseBussinesModels.BaseModels;
using QUAVINEXModels.Models.BaseBussinesModels.ResultModels;
using QUAVINEXModels.Models.BaseBussinesModels.ViewModels;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net.Http;
using DevExpress.Blazor.Reporting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using QUAVINEXModels.Models.Enums;
using DevExpress.XtraReports.Services;
using DevExpress.DataAccess.ObjectBinding;
using Client.Utilities;

namespace Client.Pages.Rapor
{
    public class RaporDuzenle : ComponentBase, ITabLayoutPage, IDisposable
    {

        /// <summary>
        /// Set on the first render from the dashboard response's superuser value, or 1 when that
        /// value is null. It stays 0 when the response or its ICERIK is null.
        /// </summary>
        protected int superuser = 0;
        /// <summary>
        /// Becomes true only through OnCreatingPage. It decides which customization callback names
        /// are handed to the designer.
        /// </summary>
        protected bool menuActionsShow = false;
        [Inject]
        public IReportProvider reportProvider { get; set; } = null!;

        private DxReportDesigner Designer { get; set; } = null!;
        
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = null!;

        [Inject]
        private PermissionManager permissionManager { get; set; } = null!;

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;

        [Inject]
        private MessageBoxManager messageBoxManager { get; set; } = null!;


        [Inject]
        private AuthenticationStateProvider authProvider { get; set; } = null!;

        [Inject]
        private HttpClient HttpClient { get; set; } = null!;


        [Inject]
        private TabLayoutManager TabPageManager { get; set; } = null!;

        [Inject]
        private EnumService EnumService { get; set; } = null!;

        [Inject]
        private DateTimeService DateTimeService { get; set; } = null!;

        [Inject]
        private IJSRuntime JsRuntime { get; set; } = null!;


        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; } = null!;

        [Inject]
        private ParametreService parametreler { get; set; } = null!;

        [Inject]
        private NavigationManager Navigation { get; set; } = null!;

        [Inject]
        private ShortcutManager ShortcutManager { get; set; } = null!;


        [Inject]
        private ApiService Api { get; set; } = null!;


        [Inject]
        private LoadingManager LoadingManager { get; set; } = null!;

        [Inject]
        private IKTTheme KTTheme { get; set; } = null!;


        /// <summary>
        /// Passed to the designer as its DataSources. On the first render it gains at most one
        /// entry, under the key "DataSource", so Dictionary.Add never meets a duplicate key.
        /// </summary>
        private Dictionary<string, object> Dds { get; set; } = new();

        /// <summary>
        /// Stays empty until the first render finds an Id parameter, then holds id.ToString(). For
        /// example, Id 42 gives "42".
        /// </summary>
        protected string ReportName = "";
        protected string displayName { get; set; } = "";

        /// <summary>
        /// The sequence numbers 0 to 20 are fixed literals, so Blazor's diff matches each frame
        /// across renders, including the second render triggered from OnAfterRender.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxReportDesigner>(0);
            builder.AddComponentParameter(1, "Height", "70vh");
            builder.AddComponentParameter(2, "AllowMDI", false);
            builder.AddComponentParameter(3, "DataSources", Dds);
            builder.AddComponentParameter(4, "ReportName", ReportName);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DxReportDesignerWizardSettings>(6);
                content.AddComponentParameter(7, "UseFullscreenWizard", false);
                content.CloseComponent();
                content.AddMarkupContent(8, "\r\n\r\n\r\n    ");
                content.OpenComponent<DxReportDesignerCallbacks>(9);
                content.AddComponentParameter(10, "CustomizeLocalization", "window.ReportingDesignerCustomization.onCustomizeLocalization");
                // With the menu actions enabled, an empty name is passed, so no element
                // customization callback is set.
                content.AddComponentParameter(11, "CustomizeElements", menuActionsShow ? "" : "window.ReportingDesignerCustomization.onCustomizeElements");
                // Picks between the full and the default menu action callbacks depending on
                // menuActionsShow.
                content.AddComponentParameter(12, "CustomizeMenuActions", menuActionsShow ? "window.ReportingDesignerCustomization.onCustomizeMenuActions" : "window.ReportingDesignerCustomization.onDefaultCustomizeMenuActions");
                content.AddComponentParameter(13, "CustomizeSaveAsDialog", "window.ReportingDesignerCustomization.onCustomizeSaveAsDialog");
                content.CloseComponent();
            }));
            // Reassigns Designer to the live designer instance each time it is rendered.
            builder.AddComponentReferenceCapture(14, value => Designer = (DxReportDesigner)value);
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\r\n\r\n");
            // A template for the save-as dialog content: a text box whose data-bind expressions
            // are resolved in the browser, not by Blazor.
            builder.AddMarkupContent(16, "<script type=\"text/html\" id=\"custom-save-as-dialog\"><div class=\"dxrd-reportdialog-content\"><div style=\"margin-bottom: 10px;\" data-bind=\"dxTextBox: {\r\n                 height: 36,\r\n                 value: inputValue,\r\n                 valueChangeEvent: 'keyup',\r\n                 onValueChanged: onReportNameChanged,\r\n                 placeholder: 'Kaydetmek için rapor ismi giriniz.',\r\n                 showClearButton: true\r\n        }\"></div></div></script>\r\n\r\n");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "id", "report-name-l-quavinex");
            builder.AddAttribute(19, "class", "d-none");
            // Falls back to the localized "ozelgorunumlurapor" text when no DisplayName was
            // supplied.
            builder.AddContent(20, string.IsNullOrEmpty(displayName) ? (string)Localizer["ozelgorunumlurapor"] : displayName);
            builder.CloseElement();
        }

        /// <summary>
        /// It creates an empty dictionary when Parameters is null. A missing key yields a default
        /// pair whose null Value casts to a null bool?, so only an explicit true enables the menu
        /// actions.
        /// </summary>
        public async System.Threading.Tasks.Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            e.Parameters ??= new Dictionary<string, object?>();

            var superusereditor = e.Parameters.FirstOrDefault(p => p.Key == "SuperuserEditor").Value as bool?;
            if (superusereditor != null && (bool)superusereditor)
            {
                menuActionsShow = true;
            }
        }


        /// <summary>
        /// Runs its setup once, on the first render, and calls the API synchronously before reading
        /// the page parameters.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                var response  = Api.Send<DashboardResultModel>(EndPoints.DashboardGet);
                if (response.Response != null && response.Response.ICERIK != null)
                {

                    this.superuser = response.Response?.ICERIK.superuser ?? 1;
                 
                }
                var dataSource = PageParameters.FirstOrDefault(p => p.Key == "DataSource").Value;
                var id = PageParameters.FirstOrDefault(p => p.Key == "Id").Value;
                // A value that is not a Type becomes null here.
                var type = PageParameters.FirstOrDefault(p => p.Key == "Type").Value as Type;
                displayName = PageParameters.FirstOrDefault(p => p.Key == "DisplayName").Value?.ToString() ?? "";
				// Without an Id, the designer keeps an empty ReportName and receives no data
				// source.
				if (id != null)
                {
					ReportName = id.ToString();
					// Builds a data source from the Type passed in the parameters. It is named
					// "type", and Fill() populates it from that Type.
					var objectDataSource = new ObjectDataSource();
					objectDataSource.Name = "type";
					objectDataSource.DataSource = type;
					objectDataSource.Fill();

					Dds.Add("DataSource", objectDataSource);
					// A re-render is required because this runs after rendering. Without it, the
					// new ReportName and data source would not reach the designer until something
					// else triggered a render.
					StateHasChanged();
				}


            }
            base.OnAfterRender(firstRender);
        }


        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => false;
        public TabPageFooterType FooterType { get; set; }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <summary>
        /// Read on the first render for the keys DataSource, Id, Type and DisplayName. Absent keys
        /// yield null values.
        /// </summary>
        public Dictionary<string, object?> PageParameters { get; set; } = new Dictionary<string, object?>();
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }
        public string Title { get; set; } = "Rapor Düzenleyici";
        public string Id { get; set; } = "report_editor";
        /// <summary>
        /// Required by IDisposable; the body does no work.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
