/*
 * Shows a mobile payment report as either a single summary card or a pie chart, with a filter
 * drawer holding tarih, sube and tur filters. The parent supplies the rows through DataSource and
 * the dropdown lists, and it does the actual loading. When filters are applied, the component
 * writes the chosen dates, sube ids and tur ids into the request parameter, shows a loading
 * overlay and raises OnDataLoad. The overlay is cleared when the parent sets a non-null
 * DataSource, calls SetLoading(false) or calls RefreshData. Only the first row of DataSource is
 * displayed, and its Nakit, Pos and Cek amounts feed both the card and the chart slices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using Client.Components.FilterComponent;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.BI.FinansYonetimi.FinansYonetimiMobil
{
    /// <summary>
    /// The component renders and reacts to the user, but it never fetches data itself. All loading
    /// is handed to the parent through OnDataLoad, with the criteria placed in request beforehand.
    /// </summary>
    public class OdemeRaporuMobil : Microsoft.AspNetCore.Components.ComponentBase
    {
        /// <summary>
        /// The markup is one FilterComponent with two fragments: FiltersFragment holds the filter
        /// inputs and TargetContent holds the report body. The body shows exactly one state,
        /// checked in this order: the loading overlay while LoadingPanelVisible is set, otherwise
        /// the report when DataSource has rows, otherwise the empty-state message.
        /// </summary>
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::Client.Components.FilterComponent.FilterComponent>(0);
            __builder.AddComponentParameter(1, "GridId", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(gridId));
            __builder.AddComponentParameter(2, "PageId", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(pageId));
            // Applying filters inside the FilterComponent calls ApplyFiltersAndLoadData. The
            // filter names "tarih", "sube" and "tur" given below must match the names that method
            // looks up in GetActiveFilters, or their values are ignored.
            __builder.AddComponentParameter(3, "OnFilterApply", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, ApplyFiltersAndLoadData)));
            __builder.AddAttribute(4, "FiltersFragment", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::Client.Components.FilterComponent.DateFilterComponent>(5);
                __builder2.AddComponentParameter(6, "Caption", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["tarih"]));
                __builder2.AddComponentParameter(7, "Name", (object)"tarih");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(8, "\r\n        ");
                __builder2.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<System.Collections.Generic.KeyValuePair<int, string>>>(9);
                __builder2.AddComponentParameter(10, "Items", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>>(SubeDropdownData));
                __builder2.AddComponentParameter(11, "Caption", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["sube"]));
                __builder2.AddComponentParameter(12, "Name", (object)"sube");
                __builder2.AddComponentParameter(13, "TextFieldName", (object)"Value");
                __builder2.AddComponentParameter(14, "ValueFieldName", (object)"Key");
                // Both dropdowns start on a default item with key -1. ApplyFiltersAndLoadData
                // sends the same -1 when no usable id is selected, so the default item and an
                // empty selection produce the same request.
                __builder2.AddComponentParameter(15, "DefaultValue", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.KeyValuePair<int, string>>(new KeyValuePair<int, string>(-1, Localizer["tumu"])));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(16, "\r\n        ");
                __builder2.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<System.Collections.Generic.KeyValuePair<int, string>>>(17);
                __builder2.AddComponentParameter(18, "Items", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>>(TurDropdownData));
                __builder2.AddComponentParameter(19, "Caption", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["tur"]));
                __builder2.AddComponentParameter(20, "Name", (object)"tur");
                __builder2.AddComponentParameter(21, "TextFieldName", (object)"Value");
                __builder2.AddComponentParameter(22, "ValueFieldName", (object)"Key");
                __builder2.AddComponentParameter(23, "DefaultValue", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.KeyValuePair<int, string>>(new KeyValuePair<int, string>(-1, Localizer["tumu"])));
                __builder2.CloseComponent();
            }
            ));
            __builder.AddAttribute(24, "TargetContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(25, "div");
                __builder2.AddAttribute(26, "class", "mobile-sales-report-container");
                __builder2.AddAttribute(27, "b-x1wz4xbrdg");
                __builder2.OpenElement(28, "div");
                __builder2.AddAttribute(29, "class", "report-header-sticky");
                __builder2.AddAttribute(30, "b-x1wz4xbrdg");
                __builder2.OpenElement(31, "div");
                __builder2.AddAttribute(32, "class", "controls-card");
                __builder2.AddAttribute(33, "b-x1wz4xbrdg");
                __builder2.OpenElement(34, "button");
                // The filterComponent reference is captured only after the component has rendered.
                // On the first render it is null, so the button shows as inactive and a click does
                // nothing until a later render.
                __builder2.AddAttribute(35, "class", "filter-expand-btn " + (filterComponent?.DrawerOpen == true ? "active" : ""));
                __builder2.AddAttribute(36, "onclick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => {
                    if (filterComponent != null)
                    {
                        // Flipping DrawerOpen opens or closes the drawer. On the next render it
                        // also switches the "active" class on this button and the "rotated" class
                        // on the chevron.
                        filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
                    }
                }));
                __builder2.AddAttribute(37, "b-x1wz4xbrdg");
                __builder2.AddMarkupContent(38, "<i class=\"las la-filter\" b-x1wz4xbrdg></i>\r\n                        ");
                __builder2.AddMarkupContent(39, "<span b-x1wz4xbrdg>Filtreler</span>");
                // GetActiveFilterCount is called twice per render, once for this test and once for
                // the badge text. The badge is left out entirely when the count is zero.
                if (GetActiveFilterCount() > 0)
                {
                    __builder2.OpenElement(40, "span");
                    __builder2.AddAttribute(41, "class", "filter-badge");
                    __builder2.AddAttribute(42, "b-x1wz4xbrdg");
                    __builder2.AddContent(43, GetActiveFilterCount());
                    __builder2.CloseElement();
                }
                __builder2.OpenElement(44, "i");
                __builder2.AddAttribute(45, "class", "las la-angle-down chevron " + (filterComponent?.DrawerOpen == true ? "rotated" : ""));
                __builder2.AddAttribute(46, "b-x1wz4xbrdg");
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(47, "\r\n\r\n                    ");
                __builder2.OpenElement(48, "div");
                __builder2.AddAttribute(49, "class", "view-toggle-group");
                __builder2.AddAttribute(50, "b-x1wz4xbrdg");
                __builder2.OpenElement(51, "button");
                // Exactly one of the two toggle buttons gets "active", chosen by ShowChart.
                // Clicking either one goes through ToggleView, which may also trigger a load.
                __builder2.AddAttribute(52, "class", "view-toggle-btn " + (!ShowChart ? "active" : ""));
                __builder2.AddAttribute(53, "onclick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ToggleView(false)));
                __builder2.AddAttribute(54, "b-x1wz4xbrdg");
                __builder2.AddMarkupContent(55, "<i class=\"las la-table\" b-x1wz4xbrdg></i>");
                __builder2.CloseElement();
                __builder2.AddMarkupContent(56, "\r\n                        ");
                __builder2.OpenElement(57, "button");
                __builder2.AddAttribute(58, "class", "view-toggle-btn " + (ShowChart ? "active" : ""));
                __builder2.AddAttribute(59, "onclick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ToggleView(true)));
                __builder2.AddAttribute(60, "b-x1wz4xbrdg");
                __builder2.AddMarkupContent(61, "<i class=\"las la-chart-pie\" b-x1wz4xbrdg></i>");
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                // Loading wins over everything else. While the overlay is visible, neither the
                // report nor the empty state is shown, even if DataSource still holds the previous
                // rows.
                if (LoadingPanelVisible)
                {
                    __builder2.OpenElement(62, "div");
                    __builder2.AddAttribute(63, "class", "loading-overlay");
                    __builder2.AddAttribute(64, "b-x1wz4xbrdg");
                    __builder2.AddMarkupContent(65, "<div class=\"loading-spinner\" b-x1wz4xbrdg><div class=\"spinner-ring\" b-x1wz4xbrdg></div>\r\n                        <div class=\"spinner-ring\" b-x1wz4xbrdg></div>\r\n                        <div class=\"spinner-ring\" b-x1wz4xbrdg></div></div>\r\n                    ");
                    __builder2.OpenElement(66, "p");
                    __builder2.AddAttribute(67, "class", "loading-text");
                    __builder2.AddAttribute(68, "b-x1wz4xbrdg");
                    __builder2.AddContent(69, (string)Localizer["yukleniyor"] + "...");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                else if (DataSource != null && DataSource.Any())
                {
                    // Card view, the default because ShowChart starts false.
                    if (!ShowChart)
                    {
                        __builder2.OpenElement(70, "div");
                        __builder2.AddAttribute(71, "class", "sales-list-container");
                        // uniqueId keeps this element id distinct when more than one instance of
                        // the component is on the page.
                        __builder2.AddAttribute(72, "id", "salesContainer-" + uniqueId);
                        __builder2.AddAttribute(73, "b-x1wz4xbrdg");
                        // Take(1) means the loop body runs at most once, and any rows after the
                        // first are never shown.
                        foreach (var item in DataSource.Take(1))
                        {
                            __builder2.OpenElement(74, "div");
                            __builder2.AddAttribute(75, "class", "sales-card expanded");
                            __builder2.AddAttribute(76, "b-x1wz4xbrdg");
                            __builder2.OpenElement(77, "div");
                            __builder2.AddAttribute(78, "class", "card-header-section");
                            __builder2.AddAttribute(79, "b-x1wz4xbrdg");
                            __builder2.OpenElement(80, "div");
                            __builder2.AddAttribute(81, "class", "card-header-main");
                            __builder2.AddAttribute(82, "b-x1wz4xbrdg");
                            __builder2.OpenElement(83, "div");
                            __builder2.AddAttribute(84, "class", "card-title-row");
                            __builder2.AddAttribute(85, "b-x1wz4xbrdg");
                            __builder2.OpenElement(86, "h3");
                            __builder2.AddAttribute(87, "class", "card-title");
                            __builder2.AddAttribute(88, "b-x1wz4xbrdg");
                            __builder2.AddContent(89, (string)Localizer["odemedetay"]);
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(90, "\r\n\r\n                            ");
                            __builder2.OpenElement(91, "div");
                            __builder2.AddAttribute(92, "class", "card-content");
                            __builder2.AddAttribute(93, "b-x1wz4xbrdg");
                            __builder2.OpenElement(94, "div");
                            __builder2.AddAttribute(95, "class", "detail-grid");
                            __builder2.AddAttribute(96, "b-x1wz4xbrdg");

                            __builder2.OpenElement(97, "div");
                            __builder2.AddAttribute(98, "class", "detail-item");
                            __builder2.AddAttribute(99, "b-x1wz4xbrdg");
                            __builder2.AddMarkupContent(100, "<i class=\"las la-money-bill-wave\" b-x1wz4xbrdg></i>\r\n                                        ");
                            __builder2.OpenElement(101, "div");
                            __builder2.AddAttribute(102, "class", "detail-info");
                            __builder2.AddAttribute(103, "b-x1wz4xbrdg");
                            __builder2.OpenElement(104, "span");
                            __builder2.AddAttribute(105, "class", "detail-label");
                            __builder2.AddAttribute(106, "b-x1wz4xbrdg");
                            __builder2.AddContent(107, (string)Localizer["nakit"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(108, "\r\n                                            ");
                            __builder2.OpenElement(109, "span");
                            __builder2.AddAttribute(110, "class", "detail-value");
                            __builder2.AddAttribute(111, "b-x1wz4xbrdg");
                            // "N2" formats with two decimals and the current culture's group
                            // separator; for example 1234.5 becomes 1,234.50 under an English
                            // culture.
                            __builder2.AddContent(112, item.Nakit.ToString("N2"));
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(113, "\r\n\r\n                                    ");

                            __builder2.OpenElement(114, "div");
                            __builder2.AddAttribute(115, "class", "detail-item");
                            __builder2.AddAttribute(116, "b-x1wz4xbrdg");
                            __builder2.AddMarkupContent(117, "<i class=\"las la-credit-card\" b-x1wz4xbrdg></i>\r\n                                        ");
                            __builder2.OpenElement(118, "div");
                            __builder2.AddAttribute(119, "class", "detail-info");
                            __builder2.AddAttribute(120, "b-x1wz4xbrdg");
                            __builder2.OpenElement(121, "span");
                            __builder2.AddAttribute(122, "class", "detail-label");
                            __builder2.AddAttribute(123, "b-x1wz4xbrdg");
                            __builder2.AddContent(124, (string)Localizer["pos"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(125, "\r\n                                            ");
                            __builder2.OpenElement(126, "span");
                            __builder2.AddAttribute(127, "class", "detail-value");
                            __builder2.AddAttribute(128, "b-x1wz4xbrdg");
                            __builder2.AddContent(129, item.Pos.ToString("N2"));
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(130, "\r\n\r\n                                    ");

                            __builder2.OpenElement(131, "div");
                            __builder2.AddAttribute(132, "class", "detail-item");
                            __builder2.AddAttribute(133, "b-x1wz4xbrdg");
                            __builder2.AddMarkupContent(134, "<i class=\"las la-file-invoice-dollar\" b-x1wz4xbrdg></i>\r\n                                        ");
                            __builder2.OpenElement(135, "div");
                            __builder2.AddAttribute(136, "class", "detail-info");
                            __builder2.AddAttribute(137, "b-x1wz4xbrdg");
                            __builder2.OpenElement(138, "span");
                            __builder2.AddAttribute(139, "class", "detail-label");
                            __builder2.AddAttribute(140, "b-x1wz4xbrdg");
                            __builder2.AddContent(141, (string)Localizer["cek"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(142, "\r\n                                            ");
                            __builder2.OpenElement(143, "span");
                            __builder2.AddAttribute(144, "class", "detail-value");
                            __builder2.AddAttribute(145, "b-x1wz4xbrdg");
                            __builder2.AddContent(146, item.Cek.ToString("N2"));
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(147, "\r\n\r\n                                    ");

                            __builder2.OpenElement(148, "div");
                            __builder2.AddAttribute(149, "class", "detail-item total-item");
                            __builder2.AddAttribute(150, "b-x1wz4xbrdg");
                            __builder2.AddMarkupContent(151, "<i class=\"las la-coins\" b-x1wz4xbrdg></i>\r\n                                        ");
                            __builder2.OpenElement(152, "div");
                            __builder2.AddAttribute(153, "class", "detail-info");
                            __builder2.AddAttribute(154, "b-x1wz4xbrdg");
                            __builder2.OpenElement(155, "span");
                            __builder2.AddAttribute(156, "class", "detail-label");
                            __builder2.AddAttribute(157, "b-x1wz4xbrdg");
                            __builder2.AddContent(158, (string)Localizer["toplam"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(159, "\r\n                                            ");
                            __builder2.OpenElement(160, "span");
                            __builder2.AddAttribute(161, "class", "detail-value total-value");
                            __builder2.AddAttribute(162, "b-x1wz4xbrdg");
                            // The total is computed here from the three shown amounts rather than
                            // read from the model. For example, Nakit 100, Pos 250.5 and Cek 0
                            // display as 350.50.
                            __builder2.AddContent(163, (item.Nakit + item.Pos + item.Cek).ToString("N2"));
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();

                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                        }
                        __builder2.CloseElement();
                    }
                    else
                    {
                        // Chart view. The chart's element id also carries uniqueId, so it stays
                        // distinct across instances.
                        __builder2.OpenElement(164, "div");
                        __builder2.AddAttribute(165, "class", "chart-container");
                        __builder2.AddAttribute(166, "id", "chartContainer-" + uniqueId);
                        __builder2.AddAttribute(167, "b-x1wz4xbrdg");
                        __builder2.OpenElement(168, "div");
                        __builder2.AddAttribute(169, "class", "chart-wrapper");
                        __builder2.AddAttribute(170, "b-x1wz4xbrdg");
                        // PieData drops zero amounts. When all three amounts are zero, this
                        // wrapper renders empty, with no chart and no empty-state message.
                        if (PieData != null && PieData.Any())
                        {
                            // Renders a DevExpress pie chart bound to PieData, sized "100%" by
                            // "400px". The PieData getter runs here and builds a fresh list on
                            // every render.
                            __Blazor.Client.Pages.BI.FinansYonetimi.FinansYonetimiMobil.OdemeRaporuMobil.TypeInference.CreateDxPieChart_0<OdemeRaporuMobil.OdemePieItem>(__builder2, 171, 172, PieData, 173, "100%", 174, "400px", 175, (builder3) => {
                                builder3.OpenComponent<global::DevExpress.Blazor.DxPieChartSeries<OdemeRaporuMobil.OdemePieItem, string, double>>(176);
                                // Each slice is labelled by Tur and sized by Tutar, as built in
                                // the PieData getter.
                                builder3.AddComponentParameter(177, "ArgumentField", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<OdemeRaporuMobil.OdemePieItem, string>>>(i => i.Tur));
                                builder3.AddComponentParameter(178, "ValueField", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<OdemeRaporuMobil.OdemePieItem, double>>>(i => i.Tutar));
                                builder3.AddAttribute(179, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((builder4) => {
                                    builder4.OpenComponent<global::DevExpress.Blazor.DxChartSeriesLabel>(180);
                                    builder4.AddComponentParameter(181, "Visible", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                    builder4.AddComponentParameter(182, "Position", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.RelativePosition>(DevExpress.Blazor.RelativePosition.Outside));
                                    // Slice labels sit outside the pie with connector lines. The
                                    // LDML pattern "#,##0.00" shows values such as 1234.5 as
                                    // 1,234.50.
                                    builder4.AddComponentParameter(183, "Format", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.ChartElementFormat>(DevExpress.Blazor.ChartElementFormat.FromLdmlString("#,##0.00")));
                                    builder4.AddAttribute(184, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((builder5) => {
                                        builder5.OpenComponent<global::DevExpress.Blazor.DxChartSeriesLabelConnector>(185);
                                        builder5.AddComponentParameter(186, "Visible", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                        builder5.CloseComponent();
                                    }
                                    ));
                                    builder4.CloseComponent();
                                }
                                ));
                                builder3.CloseComponent();
                                builder3.AddMarkupContent(187, "\r\n                                    ");
                                builder3.OpenComponent<global::DevExpress.Blazor.DxChartTooltip>(188);
                                builder3.AddComponentParameter(189, "Enabled", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                builder3.CloseComponent();
                                builder3.AddMarkupContent(190, "\r\n                                    ");
                                builder3.OpenComponent<global::DevExpress.Blazor.DxChartLegend>(191);
                                builder3.AddComponentParameter(192, "Visible", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                builder3.AddComponentParameter(193, "Position", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.RelativePosition>(DevExpress.Blazor.RelativePosition.Outside));
                                builder3.AddComponentParameter(194, "HorizontalAlignment", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.HorizontalAlignment>(DevExpress.Blazor.HorizontalAlignment.Center));
                                builder3.AddComponentParameter(195, "Orientation", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.Orientation>(DevExpress.Blazor.Orientation.Horizontal));
                                builder3.CloseComponent();
                            }
                            );
                        }
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                }
                else if (!LoadingPanelVisible)
                {
                    // Reached only when no load is in progress and DataSource is null or has no
                    // rows.
                    __builder2.OpenElement(196, "div");
                    __builder2.AddAttribute(197, "class", "empty-state");
                    __builder2.AddAttribute(198, "b-x1wz4xbrdg");
                    __builder2.AddMarkupContent(199, "<i class=\"las la-inbox\" b-x1wz4xbrdg></i>\r\n                    ");
                    __builder2.OpenElement(200, "h3");
                    __builder2.AddAttribute(201, "b-x1wz4xbrdg");
                    __builder2.AddContent(202, (string)Localizer["veribulunamadi"]);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(203, "\r\n                    ");
                    __builder2.OpenElement(204, "p");
                    __builder2.AddAttribute(205, "b-x1wz4xbrdg");
                    __builder2.AddContent(206, (string)Localizer["secilenkriterleruygunveribulunamadi"]);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
            }
            ));
            // Stores the FilterComponent instance. The drawer button, GetActiveFilterCount and
            // ApplyFiltersAndLoadData all depend on this reference, and each treats null as having
            // no filters or no component.
            __builder.AddComponentReferenceCapture(207, (__value) => {
                filterComponent = (Client.Components.FilterComponent.FilterComponent)__value;
            }
            );
            __builder.CloseComponent();
        }

    /// <summary>
    /// Raised by ApplyFiltersAndLoadData after request has been filled in. ToggleView also raises
    /// it when the chart is chosen while there are no rows. The parent is expected to respond by
    /// supplying DataSource.
    /// </summary>
    [Parameter] public EventCallback OnDataLoad { get; set; }

    /// <summary>
    /// Set to true by ApplyFiltersAndLoadData and ToggleView. Set back to false by
    /// OnParametersSetAsync, SetLoading(false) and RefreshData.
    /// </summary>
    private bool LoadingPanelVisible { get; set; } = false;
    /// <summary>
    /// false shows the summary card and true shows the pie chart. It is changed only through
    /// ToggleView.
    /// </summary>
    private bool ShowChart { get; set; } = false;

    /// <summary>
    /// Assigned through the reference capture at the end of the markup, so it is null until the
    /// first render has completed.
    /// </summary>
    public FilterComponent filterComponent { get; set; }

    /// <summary>
    /// Rebuilt from the first DataSource row on every read, so the slices always match what the
    /// card view would show.
    /// </summary>
    private List<OdemePieItem> PieData
    {
        get
        {
            // With no rows, the chart gets an empty list, and the markup then skips the chart.
            if (DataSource == null || !DataSource.Any())
            {
                return new List<OdemePieItem>();
            }

            // Uses the same first row as the card view; any other rows play no part.
            var item = DataSource.First();
            var pieItems = new List<OdemePieItem>();

            // Nakit ödeme varsa ekle
            if (item.Nakit != 0)
            {
                // The != 0 test keeps negative amounts and drops only zeros. Slices always come in
                // the order Nakit, Pos, Cek. For example, Nakit 100, Pos 0 and Cek 50 give two
                // slices, Nakit then Cek.
                pieItems.Add(new OdemePieItem 
                { 
                    Tur = Localizer["nakit"], 
                    Tutar = item.Nakit 
                });
            }

            // POS ödeme varsa ekle
            if (item.Pos != 0)
            {
                pieItems.Add(new OdemePieItem 
                { 
                    Tur = Localizer["pos"], 
                    Tutar = item.Pos 
                });
            }

            // Çek ödeme varsa ekle
            if (item.Cek != 0)
            {
                pieItems.Add(new OdemePieItem 
                { 
                    Tur = Localizer["cek"], 
                    Tutar = item.Cek 
                });
            }

            return pieItems;
        }
    }

    /// <summary>
    /// Runs each time the parent supplies parameters. Any non-null DataSource, even an empty list,
    /// ends the loading state. DataSource defaults to an empty list, so only an explicit null from
    /// the parent keeps the overlay up.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        if (DataSource is not null)
        {
            LoadingPanelVisible = false;
        }


        await base.OnParametersSetAsync();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await Task.CompletedTask;
        }
    }

    /// <summary>
    /// Turns the active filters into request fields and then hands loading to the parent. The steps
    /// run in order: show the overlay, read the filters, fill request, and raise OnDataLoad.
    /// </summary>
    private async Task ApplyFiltersAndLoadData()
    {
        // Without a captured FilterComponent there are no filters to read, so nothing happens and
        // the overlay is not shown.
        if (filterComponent is null) return;

        // The overlay is rendered before the filters are read, so the spinner appears before the
        // parent's load begins.
        LoadingPanelVisible = true;
        await InvokeAsync(StateHasChanged);

        var filters = filterComponent?.GetActiveFilters();
        // Dates are set only when both values are present. Otherwise BaslangicTarihi and
        // BitisTarihi keep whatever request already held. DateTime.Parse reads the text using the
        // current culture.
        var tarihFilter = filters.FirstOrDefault(l => l.FilterName == "tarih");
        if (tarihFilter is not null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) && !string.IsNullOrEmpty(tarihFilter.FilterValue2))
        {
            request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
            request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
        }

        // The sube value may list several ids, separated by commas, in one string.
        var subeFilter = filters.FirstOrDefault(l => l.FilterName == "sube");
        if (subeFilter is not null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
        {
            // Each piece is trimmed of spaces and single quotes, and pieces that are not integers
            // are dropped. For example, "'3', '5',x" becomes [3, 5].
            var subeIds = subeFilter.FilterValue1.Split(',')
                .Select(x => x.Trim().Trim('\''))
                .Where(x => int.TryParse(x, out _))
                .Select(x => int.Parse(x))
                .ToList();
            // If every piece was dropped, the list falls back to [-1], the same key as the
            // dropdown's default item.
            request.Subeler = subeIds.Any() ? subeIds : new List<int> { -1 };
        }
        else
        {
            // With no sube filter or an empty value, the request also gets [-1].
            request.Subeler = new List<int> { -1 };
        }

        // The tur filter follows the same parsing and the same -1 fallback as sube.
        var turFilter = filters.FirstOrDefault(l => l.FilterName == "tur");
        if (turFilter is not null && !string.IsNullOrEmpty(turFilter.FilterValue1))
        {
            var turIds = turFilter.FilterValue1.Split(',')
                .Select(x => x.Trim().Trim('\''))
                .Where(x => int.TryParse(x, out _))
                .Select(x => int.Parse(x))
                .ToList();
            // For example, "'2','7'" gives [2, 7], while "abc" gives [-1].
            request.Turler = turIds.Any() ? turIds : new List<int> { -1 };
        }
        else
        {
            request.Turler = new List<int> { -1 };
        }

        // The event is raised only when the parent bound a handler. Without one, nothing ends the
        // overlay until the parent sets parameters or calls SetLoading or RefreshData.
        if (OnDataLoad.HasDelegate)
        {
            await OnDataLoad.InvokeAsync();
        }
    }

    /// <summary>
    /// Switches between card and chart. Only a switch to the chart while there are no rows triggers
    /// a load; switching to the card never does.
    /// </summary>
    private async Task ToggleView(bool showChart)
    {
        ShowChart = showChart;
        
        // The overlay is rendered before OnDataLoad is raised, matching the order used in
        // ApplyFiltersAndLoadData.
        if (showChart && (DataSource == null || !DataSource.Any()))
        {
            LoadingPanelVisible = true;
            await InvokeAsync(StateHasChanged);
            
            if (OnDataLoad.HasDelegate)
            {
                await OnDataLoad.InvokeAsync();
            }
        }
        
        // The final re-render applies the new ShowChart value. It also shows any data the parent
        // set while OnDataLoad was being handled.
        await InvokeAsync(StateHasChanged);
    }

  
    /// <summary>
    /// Returns how many filters the FilterComponent reports as active, or 0 before the reference is
    /// captured. The count drives the badge on the filter button.
    /// </summary>
    private int GetActiveFilterCount()
    {
        if (filterComponent == null) return 0;
        var filters = filterComponent.GetActiveFilters();
        return filters.Count;
    }

    /// <summary>
    /// Lets the parent show or hide the overlay directly. InvokeAsync allows this call to come from
    /// outside the component's render context.
    /// </summary>
    public async Task SetLoading(bool loading)
    {
        LoadingPanelVisible = loading;
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Only hides the overlay and re-renders. It does not reload data or change DataSource.
    /// </summary>
    public async Task RefreshData()
    {
        LoadingPanelVisible = false;
        await InvokeAsync(StateHasChanged);
    }
    #region Depedency Injection

    [Inject] private Microsoft.JSInterop.IJSRuntime JSRuntime { get; set; }
    [Inject] IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] PermissionManager permissionManager { get; set; }
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] MessageBoxManager messageBoxManager { get; set; }
   
    [Inject] AuthenticationStateProvider authProvider { get; set; }
    [Inject] HttpClient HttpClient { get; set; }
    [Inject] TabLayoutManager TabPageManager { get; set; }
    [Inject] EnumService EnumService { get; set; }
    [Inject] DateTimeService DateTimeService { get; set; }
    [Inject] IJSRuntime JsRuntime { get; set; }
    [Inject] AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] Client.Services.ParametreService parametreler { get; set; }
    [Inject] NavigationManager Navigation { get; set; }
    [Inject] ShortcutManager ShortcutManager { get; set; }
    [Inject] ApiService Api { get; set; }
    [Inject] LoadingManager LoadingManager { get; set; }
    [Inject] IKTTheme KTTheme { get; set; }
    #endregion
    /// <summary>
    /// Rows supplied by the parent; only the first element is ever displayed. A non-null value
    /// arriving through parameters ends the loading state.
    /// </summary>
    [Parameter] public List<OdemeRaporuModel> DataSource { get; set; } = new();
    /// <summary>
    /// Filled in place by ApplyFiltersAndLoadData before OnDataLoad is raised. Fields that no
    /// filter covers keep their existing values.
    /// </summary>
    [Parameter] public OdemeRaporuRequestModel request { get; set; } = new();
    /// <summary>
    /// Items for the sube dropdown. Key is the id that ends up in request.Subeler, and Value is the
    /// text shown.
    /// </summary>
    [Parameter] public List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new();
    /// <summary>
    /// Items for the tur dropdown. Key is the id that ends up in request.Turler.
    /// </summary>
    [Parameter] public List<KeyValuePair<int, string>> TurDropdownData { get; set; } = new();
    [Parameter] public IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

    /// <summary>
    /// Formatted as 32 hex digits without dashes and created anew for each component instance. It
    /// suffixes the container ids.
    /// </summary>
    private string uniqueId = Guid.NewGuid().ToString("N");
    
    /// <summary>
    /// Passed to the FilterComponent as GridId; pageId below is passed as PageId.
    /// </summary>
    public string gridId { get; set; } = "odeme-raporu-mobil";
    public string pageId { get; set; } = "rapor_odemeraporumobil";

    /// <summary>
    /// One pie slice: Tur is the localized label and Tutar is the amount that sizes the slice.
    /// </summary>
    public class OdemePieItem
    {
        public string Tur { get; set; }
        public double Tutar { get; set; }
    }
    }
}
