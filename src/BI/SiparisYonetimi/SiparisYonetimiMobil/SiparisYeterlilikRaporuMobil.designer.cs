using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Net.Http;
using global::System.Threading.Tasks;
using global::Microsoft.AspNetCore.Components;
using global::Microsoft.AspNetCore.Components.Authorization;
using global::Microsoft.AspNetCore.Components.Web;
using global::Microsoft.Extensions.Localization;
using global::Microsoft.JSInterop;
using global::DevExpress.Blazor;

namespace Client.Pages.BI.SiparisYonetimi.SiparisYonetimiMobil
{
    public class SiparisYeterlilikRaporuMobil : global::Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::Client.Components.FilterComponent.FilterComponent>(0);
            __builder.AddComponentParameter(1, "GridId", gridId);
            __builder.AddComponentParameter(2, "PageId", pageId);
            __builder.AddComponentParameter(3, "OnFilterApply", EventCallback.Factory.Create(this, ApplyFiltersAndLoadData));
            __builder.AddAttribute(4, "FiltersFragment", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::Client.Components.FilterComponent.DateFilterComponent>(5);
                __builder2.AddComponentParameter(6, "Caption", (string)(Localizer["tarih"]));
                __builder2.AddComponentParameter(7, "Name", "tarih");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(8, "\r\n        ");
                __builder2.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(9);
                __builder2.AddComponentParameter(10, "Items", SubeDropdownData);
                __builder2.AddComponentParameter(11, "Caption", Localizer["sube"].Value);
                __builder2.AddComponentParameter(12, "Name", "sube");
                __builder2.AddComponentParameter(13, "TextFieldName", "Value");
                __builder2.AddComponentParameter(14, "ValueFieldName", "Key");
                __builder2.AddComponentParameter(15, "DefaultValue", new KeyValuePair<int, string>(-1, Localizer["tumu"].Value));
                __builder2.CloseComponent();
            }
            ));
            __builder.AddAttribute(16, "TargetContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(17, "div");
                __builder2.AddAttribute(18, "class", "mobile-sales-report-container");
                __builder2.AddAttribute(19, "b-jv036zq7df");
                __builder2.OpenElement(20, "div");
                __builder2.AddAttribute(21, "class", "report-header-sticky");
                __builder2.AddAttribute(22, "b-jv036zq7df");
                __builder2.OpenElement(23, "div");
                __builder2.AddAttribute(24, "class", "controls-card");
                __builder2.AddAttribute(25, "b-jv036zq7df");
                __builder2.OpenElement(26, "button");
                __builder2.AddAttribute(27, "class", "filter-expand-btn " + (filterComponent?.DrawerOpen ?? false ? "active" : ""));
                __builder2.AddAttribute(28, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this,
                    () => { if (filterComponent != null) filterComponent.DrawerOpen = !filterComponent.DrawerOpen; }));
                __builder2.AddAttribute(29, "b-jv036zq7df");
                __builder2.AddMarkupContent(30, "<i class=\"las la-filter\" b-jv036zq7df></i>\r\n                        ");
                __builder2.AddMarkupContent(31, "<span b-jv036zq7df>Filtreler</span>");
                if (GetActiveFilterCount() > 0)
                {
                    __builder2.OpenElement(32, "span");
                    __builder2.AddAttribute(33, "class", "filter-badge");
                    __builder2.AddAttribute(34, "b-jv036zq7df");
                    __builder2.AddContent(35, GetActiveFilterCount());
                    __builder2.CloseElement();
                }
                __builder2.OpenElement(36, "i");
                __builder2.AddAttribute(37, "class", "las la-angle-down chevron " + (filterComponent?.DrawerOpen ?? false ? "rotated" : ""));
                __builder2.AddAttribute(38, "b-jv036zq7df");
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(39, "\r\n\r\n                    ");
                __builder2.OpenElement(40, "div");
                __builder2.AddAttribute(41, "class", "view-toggle-group");
                __builder2.AddAttribute(42, "b-jv036zq7df");
                __builder2.OpenElement(43, "button");
                __builder2.AddAttribute(44, "class", "view-toggle-btn " + (!ShowChart ? "active" : ""));
                __builder2.AddAttribute(45, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ToggleView(false)));
                __builder2.AddAttribute(46, "b-jv036zq7df");
                __builder2.AddMarkupContent(47, "<i class=\"las la-table\" b-jv036zq7df></i>");
                __builder2.CloseElement();
                __builder2.AddMarkupContent(48, "\r\n                        ");
                __builder2.OpenElement(49, "button");
                __builder2.AddAttribute(50, "class", "view-toggle-btn " + (ShowChart ? "active" : ""));
                __builder2.AddAttribute(51, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ToggleView(true)));
                __builder2.AddAttribute(52, "b-jv036zq7df");
                __builder2.AddMarkupContent(53, "<i class=\"las la-chart-bar\" b-jv036zq7df></i>");
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                if (LoadingPanelVisible)
                {
                    __builder2.OpenElement(54, "div");
                    __builder2.AddAttribute(55, "class", "loading-overlay");
                    __builder2.AddAttribute(56, "b-jv036zq7df");
                    __builder2.AddMarkupContent(57, "<div class=\"loading-spinner\" b-jv036zq7df><div class=\"spinner-ring\" b-jv036zq7df></div>\r\n                        <div class=\"spinner-ring\" b-jv036zq7df></div>\r\n                        <div class=\"spinner-ring\" b-jv036zq7df></div></div>\r\n                    ");
                    __builder2.OpenElement(58, "p");
                    __builder2.AddAttribute(59, "class", "loading-text");
                    __builder2.AddAttribute(60, "b-jv036zq7df");
                    __builder2.AddContent(61, (string)Localizer["yukleniyor"] + "...");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                else if (DataSource != null && DataSource.Any())
                {
                    if (!ShowChart)
                    {
                        __builder2.OpenElement(62, "div");
                        __builder2.AddAttribute(63, "class", "sales-list-container");
                        __builder2.AddAttribute(64, "id", "salesContainer-" + uniqueId);
                        __builder2.AddAttribute(65, "b-jv036zq7df");
                        foreach (var item in PagedDataList)
                        {
                            __builder2.OpenElement(66, "div");
                            __builder2.AddAttribute(67, "class", "sales-card " + (IsExpanded(item) ? "expanded" : ""));
                            __builder2.AddAttribute(68, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ToggleExpand(item)));
                            __builder2.AddAttribute(69, "b-jv036zq7df");
                            __builder2.OpenElement(70, "div");
                            __builder2.AddAttribute(71, "class", "card-header-section");
                            __builder2.AddAttribute(72, "b-jv036zq7df");
                            __builder2.OpenElement(73, "div");
                            __builder2.AddAttribute(74, "class", "card-header-main");
                            __builder2.AddAttribute(75, "b-jv036zq7df");
                            __builder2.OpenElement(76, "div");
                            __builder2.AddAttribute(77, "class", "card-title-row");
                            __builder2.AddAttribute(78, "b-jv036zq7df");
                            __builder2.OpenElement(79, "h3");
                            __builder2.AddAttribute(80, "class", "card-title");
                            __builder2.AddAttribute(81, "b-jv036zq7df");
                            __builder2.AddContent(82, item.Sube);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(83, "\r\n                                            <i class=\"las la-chevron-down expand-icon\" b-jv036zq7df></i>");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(84, "\r\n                                        ");
                            __builder2.OpenElement(85, "div");
                            __builder2.AddAttribute(86, "class", "card-quick-stats");
                            __builder2.AddAttribute(87, "b-jv036zq7df");
                            __builder2.OpenElement(88, "div");
                            __builder2.AddAttribute(89, "class", "quick-stat primary");
                            __builder2.AddAttribute(90, "b-jv036zq7df");
                            __builder2.OpenElement(91, "span");
                            __builder2.AddAttribute(92, "class", "stat-label");
                            __builder2.AddAttribute(93, "b-jv036zq7df");
                            __builder2.AddContent(94, (string)Localizer["miktar"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(95, "\r\n                                                ");
                            __builder2.OpenElement(96, "span");
                            __builder2.AddAttribute(97, "class", "stat-value");
                            __builder2.AddAttribute(98, "b-jv036zq7df");
                            __builder2.AddContent(99, item.Miktar.ToString("N2"));
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(100, "\r\n                                            ");
                            __builder2.OpenElement(101, "div");
                            __builder2.AddAttribute(102, "class", "quick-stat secondary");
                            __builder2.AddAttribute(103, "b-jv036zq7df");
                            __builder2.OpenElement(104, "span");
                            __builder2.AddAttribute(105, "class", "stat-label");
                            __builder2.AddAttribute(106, "b-jv036zq7df");
                            __builder2.AddContent(107, (string)Localizer["geneltutar"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(108, "\r\n                                                ");
                            __builder2.OpenElement(109, "span");
                            __builder2.AddAttribute(110, "class", "stat-value");
                            __builder2.AddAttribute(111, "b-jv036zq7df");
                            __builder2.AddContent(112, item.GenelTutar.ToString("N2"));
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            if (IsExpanded(item))
                            {
                                __builder2.OpenElement(113, "div");
                                __builder2.AddAttribute(114, "class", "card-content");
                                __builder2.AddEventStopPropagationAttribute(115, "onclick", true);
                                __builder2.AddAttribute(116, "b-jv036zq7df");
                                __builder2.OpenElement(117, "div");
                                __builder2.AddAttribute(118, "class", "detail-grid");
                                __builder2.AddAttribute(119, "b-jv036zq7df");
                                __builder2.OpenElement(120, "div");
                                __builder2.AddAttribute(121, "class", "detail-item");
                                __builder2.AddAttribute(122, "b-jv036zq7df");
                                __builder2.AddMarkupContent(123, "<i class=\"las la-boxes\" b-jv036zq7df></i>\r\n                                                ");
                                __builder2.OpenElement(124, "div");
                                __builder2.AddAttribute(125, "class", "detail-info");
                                __builder2.AddAttribute(126, "b-jv036zq7df");
                                __builder2.OpenElement(127, "span");
                                __builder2.AddAttribute(128, "class", "detail-label");
                                __builder2.AddAttribute(129, "b-jv036zq7df");
                                __builder2.AddContent(130, (string)Localizer["miktar"]);
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(131, "\r\n                                                    ");
                                __builder2.OpenElement(132, "span");
                                __builder2.AddAttribute(133, "class", "detail-value");
                                __builder2.AddAttribute(134, "b-jv036zq7df");
                                __builder2.AddContent(135, item.Miktar.ToString("N2"));
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(136, "\r\n\r\n                                            ");
                                __builder2.OpenElement(137, "div");
                                __builder2.AddAttribute(138, "class", "detail-item");
                                __builder2.AddAttribute(139, "b-jv036zq7df");
                                __builder2.AddMarkupContent(140, "<i class=\"las la-undo\" b-jv036zq7df></i>\r\n                                                ");
                                __builder2.OpenElement(141, "div");
                                __builder2.AddAttribute(142, "class", "detail-info");
                                __builder2.AddAttribute(143, "b-jv036zq7df");
                                __builder2.OpenElement(144, "span");
                                __builder2.AddAttribute(145, "class", "detail-label");
                                __builder2.AddAttribute(146, "b-jv036zq7df");
                                __builder2.AddContent(147, (string)Localizer["iademiktar"]);
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(148, "\r\n                                                    ");
                                __builder2.OpenElement(149, "span");
                                __builder2.AddAttribute(150, "class", "detail-value");
                                __builder2.AddAttribute(151, "b-jv036zq7df");
                                __builder2.AddContent(152, item.IadeMiktar.ToString("N2"));
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(153, "\r\n\r\n                                            ");
                                __builder2.OpenElement(154, "div");
                                __builder2.AddAttribute(155, "class", "detail-item");
                                __builder2.AddAttribute(156, "b-jv036zq7df");
                                __builder2.AddMarkupContent(157, "<i class=\"las la-balance-scale\" b-jv036zq7df></i>\r\n                                                ");
                                __builder2.OpenElement(158, "div");
                                __builder2.AddAttribute(159, "class", "detail-info");
                                __builder2.AddAttribute(160, "b-jv036zq7df");
                                __builder2.OpenElement(161, "span");
                                __builder2.AddAttribute(162, "class", "detail-label");
                                __builder2.AddAttribute(163, "b-jv036zq7df");
                                __builder2.AddContent(164, (string)Localizer["netmiktar"]);
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(165, "\r\n                                                    ");
                                __builder2.OpenElement(166, "span");
                                __builder2.AddAttribute(167, "class", "detail-value");
                                __builder2.AddAttribute(168, "b-jv036zq7df");
                                __builder2.AddContent(169, item.NetMiktar.ToString("N2"));
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(170, "\r\n\r\n                                            ");
                                __builder2.OpenElement(171, "div");
                                __builder2.AddAttribute(172, "class", "detail-item");
                                __builder2.AddAttribute(173, "b-jv036zq7df");
                                __builder2.AddMarkupContent(174, "<i class=\"las la-calculator\" b-jv036zq7df></i>\r\n                                                ");
                                __builder2.OpenElement(175, "div");
                                __builder2.AddAttribute(176, "class", "detail-info");
                                __builder2.AddAttribute(177, "b-jv036zq7df");
                                __builder2.OpenElement(178, "span");
                                __builder2.AddAttribute(179, "class", "detail-label");
                                __builder2.AddAttribute(180, "b-jv036zq7df");
                                __builder2.AddContent(181, (string)Localizer["kdvharicnettutar"]);
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(182, "\r\n                                                    ");
                                __builder2.OpenElement(183, "span");
                                __builder2.AddAttribute(184, "class", "detail-value");
                                __builder2.AddAttribute(185, "b-jv036zq7df");
                                __builder2.AddContent(186, item.KdvHaricNetTutar.ToString("N2"));
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(187, "\r\n\r\n                                            ");
                                __builder2.OpenElement(188, "div");
                                __builder2.AddAttribute(189, "class", "detail-item");
                                __builder2.AddAttribute(190, "b-jv036zq7df");
                                __builder2.AddMarkupContent(191, "<i class=\"las la-percentage\" b-jv036zq7df></i>\r\n                                                ");
                                __builder2.OpenElement(192, "div");
                                __builder2.AddAttribute(193, "class", "detail-info");
                                __builder2.AddAttribute(194, "b-jv036zq7df");
                                __builder2.OpenElement(195, "span");
                                __builder2.AddAttribute(196, "class", "detail-label");
                                __builder2.AddAttribute(197, "b-jv036zq7df");
                                __builder2.AddContent(198, (string)Localizer["kdvtutari"]);
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(199, "\r\n                                                    ");
                                __builder2.OpenElement(200, "span");
                                __builder2.AddAttribute(201, "class", "detail-value");
                                __builder2.AddAttribute(202, "b-jv036zq7df");
                                __builder2.AddContent(203, item.KdvTutari.ToString("N2"));
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(204, "\r\n\r\n                                            ");
                                __builder2.OpenElement(205, "div");
                                __builder2.AddAttribute(206, "class", "detail-item");
                                __builder2.AddAttribute(207, "b-jv036zq7df");
                                __builder2.AddMarkupContent(208, "<i class=\"las la-coins\" b-jv036zq7df></i>\r\n                                                ");
                                __builder2.OpenElement(209, "div");
                                __builder2.AddAttribute(210, "class", "detail-info");
                                __builder2.AddAttribute(211, "b-jv036zq7df");
                                __builder2.OpenElement(212, "span");
                                __builder2.AddAttribute(213, "class", "detail-label");
                                __builder2.AddAttribute(214, "b-jv036zq7df");
                                __builder2.AddContent(215, (string)Localizer["geneltutar"]);
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(216, "\r\n                                                    ");
                                __builder2.OpenElement(217, "span");
                                __builder2.AddAttribute(218, "class", "detail-value");
                                __builder2.AddAttribute(219, "b-jv036zq7df");
                                __builder2.AddContent(220, item.GenelTutar.ToString("N2"));
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                            }
                            __builder2.CloseElement();
                        }
                        if (totalPages > 1)
                        {
                            __builder2.OpenElement(221, "div");
                            __builder2.AddAttribute(222, "class", "pagination-footer");
                            __builder2.AddAttribute(223, "id", "paginationFooter-" + uniqueId);
                            __builder2.AddAttribute(224, "b-jv036zq7df");
                            __builder2.OpenElement(225, "div");
                            __builder2.AddAttribute(226, "class", "pagination-controls");
                            __builder2.AddAttribute(227, "b-jv036zq7df");
                            __builder2.OpenElement(228, "button");
                            __builder2.AddAttribute(229, "class", "pagination-btn");
                            __builder2.AddAttribute(230, "disabled", currentPage <= 1);
                            __builder2.AddAttribute(231, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ChangePage(1)));
                            __builder2.AddAttribute(232, "b-jv036zq7df");
                            __builder2.AddMarkupContent(233, "<i class=\"las la-angle-double-left\" b-jv036zq7df></i>");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(234, "\r\n\r\n                                    ");
                            __builder2.OpenElement(235, "button");
                            __builder2.AddAttribute(236, "class", "pagination-btn");
                            __builder2.AddAttribute(237, "disabled", currentPage <= 1);
                            __builder2.AddAttribute(238, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ChangePage(currentPage - 1)));
                            __builder2.AddAttribute(239, "b-jv036zq7df");
                            __builder2.AddMarkupContent(240, "<i class=\"las la-angle-left\" b-jv036zq7df></i>");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(241, "\r\n\r\n                                    ");
                            __builder2.OpenElement(242, "div");
                            __builder2.AddAttribute(243, "class", "pagination-info");
                            __builder2.AddAttribute(244, "b-jv036zq7df");
                            __builder2.OpenElement(245, "span");
                            __builder2.AddAttribute(246, "class", "current-page");
                            __builder2.AddAttribute(247, "b-jv036zq7df");
                            __builder2.AddContent(248, currentPage);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(249, "\r\n                                        ");
                            __builder2.AddMarkupContent(250, "<span class=\"separator\" b-jv036zq7df>/</span>\r\n                                        ");
                            __builder2.OpenElement(251, "span");
                            __builder2.AddAttribute(252, "class", "total-pages");
                            __builder2.AddAttribute(253, "b-jv036zq7df");
                            __builder2.AddContent(254, totalPages);
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(255, "\r\n\r\n                                    ");
                            __builder2.OpenElement(256, "button");
                            __builder2.AddAttribute(257, "class", "pagination-btn");
                            __builder2.AddAttribute(258, "disabled", currentPage >= totalPages);
                            __builder2.AddAttribute(259, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ChangePage(currentPage + 1)));
                            __builder2.AddAttribute(260, "b-jv036zq7df");
                            __builder2.AddMarkupContent(261, "<i class=\"las la-angle-right\" b-jv036zq7df></i>");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(262, "\r\n\r\n                                    ");
                            __builder2.OpenElement(263, "button");
                            __builder2.AddAttribute(264, "class", "pagination-btn");
                            __builder2.AddAttribute(265, "disabled", currentPage >= totalPages);
                            __builder2.AddAttribute(266, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ChangePage(totalPages)));
                            __builder2.AddAttribute(267, "b-jv036zq7df");
                            __builder2.AddMarkupContent(268, "<i class=\"las la-angle-double-right\" b-jv036zq7df></i>");
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(269, "\r\n\r\n                                ");
                            __builder2.OpenElement(270, "div");
                            __builder2.AddAttribute(271, "class", "pagination-details");
                            __builder2.AddAttribute(272, "b-jv036zq7df");
                            __builder2.OpenElement(273, "select");
                            __builder2.AddAttribute(274, "class", "page-size-selector");
                            __builder2.AddAttribute(275, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnPageSizeChanged));
                            __builder2.AddAttribute(276, "b-jv036zq7df");
                            __builder2.OpenElement(277, "option");
                            __builder2.AddAttribute(278, "value", "10");
                            __builder2.AddAttribute(279, "selected", pageSize == 10);
                            __builder2.AddAttribute(280, "b-jv036zq7df");
                            __builder2.AddMarkupContent(281, "10 kayıt");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(282, "\r\n                                        ");
                            __builder2.OpenElement(283, "option");
                            __builder2.AddAttribute(284, "value", "20");
                            __builder2.AddAttribute(285, "selected", pageSize == 20);
                            __builder2.AddAttribute(286, "b-jv036zq7df");
                            __builder2.AddMarkupContent(287, "20 kayıt");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(288, "\r\n                                        ");
                            __builder2.OpenElement(289, "option");
                            __builder2.AddAttribute(290, "value", "50");
                            __builder2.AddAttribute(291, "selected", pageSize == 50);
                            __builder2.AddAttribute(292, "b-jv036zq7df");
                            __builder2.AddMarkupContent(293, "50 kayıt");
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(294, "\r\n\r\n                                    ");
                            __builder2.OpenElement(295, "span");
                            __builder2.AddAttribute(296, "class", "pagination-text");
                            __builder2.AddAttribute(297, "b-jv036zq7df");
                            __builder2.AddContent(298, (currentPage - 1) * pageSize + 1);
                            __builder2.AddContent(299, "-");
                            __builder2.AddContent(300, Math.Min(currentPage * pageSize, totalRowCount));
                            __builder2.AddContent(301, " ");
                            __builder2.AddMarkupContent(302, "<span class=\"seperator\" b-jv036zq7df>/</span> ");
                            __builder2.AddContent(303, totalRowCount);
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                        }
                        __builder2.CloseElement();
                    }
                    else
                    {
                        __builder2.OpenElement(304, "div");
                        __builder2.AddAttribute(305, "class", "chart-container");
                        __builder2.AddAttribute(306, "id", "chartContainer-" + uniqueId);
                        __builder2.AddAttribute(307, "b-jv036zq7df");
                        __builder2.OpenElement(308, "div");
                        __builder2.AddAttribute(309, "class", "chart-wrapper");
                        __builder2.AddAttribute(310, "b-jv036zq7df");
                        if (DataSource != null && DataSource.Any())
                        {
                            __builder2.OpenComponent<global::DevExpress.Blazor.DxChart<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel>>(311);
                            __builder2.AddComponentParameter(312, "Data", DataSource.OrderByDescending(a => a.Miktar).Take(10));
                            __builder2.AddComponentParameter(313, "Width", "100%");
                            __builder2.AddComponentParameter(314, "Height", "500px");
                            __builder2.AddComponentParameter(315, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                __builder3.OpenComponent<global::DevExpress.Blazor.DxChartLegend>(316);
                                __builder3.AddComponentParameter(317, "Visible", true);
                                __builder3.AddComponentParameter(318, "Position", RelativePosition.Outside);
                                __builder3.AddComponentParameter(319, "HorizontalAlignment", HorizontalAlignment.Center);
                                __builder3.AddComponentParameter(320, "Orientation", Orientation.Horizontal);
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(321, "\r\n                                    ");
                                __builder3.OpenComponent<global::DevExpress.Blazor.DxChartTooltip>(322);
                                __builder3.AddComponentParameter(323, "Enabled", true);
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(324, "\r\n\r\n                                    ");
                                __builder3.OpenComponent<global::DevExpress.Blazor.DxChartBarSeries<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, string, double>>(325);
                                __builder3.AddComponentParameter(326, "Name", (string)(Localizer["miktar"]));
                                __builder3.AddComponentParameter(327, "ArgumentField", (global::System.Linq.Expressions.Expression<global::System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, string>>)(item => item.Sube));
                                __builder3.AddComponentParameter(328, "ValueField", (global::System.Linq.Expressions.Expression<global::System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, double>>)(item => item.Miktar));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(329, "\r\n\r\n                                    ");
                                __builder3.OpenComponent<global::DevExpress.Blazor.DxChartBarSeries<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, string, double>>(330);
                                __builder3.AddComponentParameter(331, "Name", (string)(Localizer["iademiktar"]));
                                __builder3.AddComponentParameter(332, "ArgumentField", (global::System.Linq.Expressions.Expression<global::System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, string>>)(item => item.Sube));
                                __builder3.AddComponentParameter(333, "ValueField", (global::System.Linq.Expressions.Expression<global::System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, double>>)(item => item.IadeMiktar));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(334, "\r\n\r\n                                    ");
                                __builder3.OpenComponent<global::DevExpress.Blazor.DxChartBarSeries<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, string, double>>(335);
                                __builder3.AddComponentParameter(336, "Name", (string)(Localizer["netmiktar"]));
                                __builder3.AddComponentParameter(337, "ArgumentField", (global::System.Linq.Expressions.Expression<global::System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, string>>)(item => item.Sube));
                                __builder3.AddComponentParameter(338, "ValueField", (global::System.Linq.Expressions.Expression<global::System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, double>>)(item => item.NetMiktar));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(339, "\r\n\r\n                                    ");
                                __builder3.OpenComponent<global::DevExpress.Blazor.DxChartBarSeries<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, string, double>>(340);
                                __builder3.AddComponentParameter(341, "Name", (string)(Localizer["kdvharicnettutar"]));
                                __builder3.AddComponentParameter(342, "ArgumentField", (global::System.Linq.Expressions.Expression<global::System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, string>>)(item => item.Sube));
                                __builder3.AddComponentParameter(343, "ValueField", (global::System.Linq.Expressions.Expression<global::System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, double>>)(item => item.KdvHaricNetTutar));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(344, "\r\n\r\n                                    ");
                                __builder3.OpenComponent<global::DevExpress.Blazor.DxChartBarSeries<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, string, double>>(345);
                                __builder3.AddComponentParameter(346, "Name", (string)(Localizer["kdvtutari"]));
                                __builder3.AddComponentParameter(347, "ArgumentField", (global::System.Linq.Expressions.Expression<global::System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, string>>)(item => item.Sube));
                                __builder3.AddComponentParameter(348, "ValueField", (global::System.Linq.Expressions.Expression<global::System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, double>>)(item => item.KdvTutari));
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(349, "\r\n\r\n                                    ");
                                __builder3.OpenComponent<global::DevExpress.Blazor.DxChartBarSeries<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, string, double>>(350);
                                __builder3.AddComponentParameter(351, "Name", (string)(Localizer["geneltutar"]));
                                __builder3.AddComponentParameter(352, "ArgumentField", (global::System.Linq.Expressions.Expression<global::System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, string>>)(item => item.Sube));
                                __builder3.AddComponentParameter(353, "ValueField", (global::System.Linq.Expressions.Expression<global::System.Func<global::QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel, double>>)(item => item.GenelTutar));
                                __builder3.CloseComponent();
                            }
                            ));
                            __builder2.CloseComponent();
                        }
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                }
                else if (!LoadingPanelVisible)
                {
                    __builder2.OpenElement(354, "div");
                    __builder2.AddAttribute(355, "class", "empty-state");
                    __builder2.AddAttribute(356, "b-jv036zq7df");
                    __builder2.AddMarkupContent(357, "<i class=\"las la-inbox\" b-jv036zq7df></i>\r\n                    ");
                    __builder2.OpenElement(358, "h3");
                    __builder2.AddAttribute(359, "b-jv036zq7df");
                    __builder2.AddContent(360, (string)Localizer["veribulunamadi"]);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(361, "\r\n                    ");
                    __builder2.OpenElement(362, "p");
                    __builder2.AddAttribute(363, "b-jv036zq7df");
                    __builder2.AddContent(364, (string)Localizer["secilenkriterleruygunveribulunamadi"]);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
            }
            ));
            __builder.AddComponentReferenceCapture(365, (__value) => {
                filterComponent = (Client.Components.FilterComponent.FilterComponent)__value;
            }
            );
            __builder.CloseComponent();
        }

        #region Veri Alanı

        // Girdi
        [Parameter]
        public List<QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel> DataSource { get; set; } = new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel>();
        [Parameter]
        public EventCallback OnDataLoad { get; set; }
        [Parameter]
        public QUAVINEXModels.Models.Rapor.Bi.BiRequest.SiparisYeterlilikRaporuRequestModel request { get; set; } = new QUAVINEXModels.Models.Rapor.Bi.BiRequest.SiparisYeterlilikRaporuRequestModel();
        [Parameter]
        public List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new List<KeyValuePair<int, string>>();

        [Parameter]
        public IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();
        #endregion

        #region Private/Protected Parametreler

        // Varsayılan Bilgiler
        private bool LoadingPanelVisible { get; set; } = false;
        private bool ShowChart { get; set; } = false;

        private HashSet<QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel> expandedItems = new HashSet<QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel>();

        private string uniqueId = Guid.NewGuid().ToString("N");
        private int currentPage = 1;
        private int pageSize = 10;
        private int totalRowCount => DataSource?.Count ?? 0;
        private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;
        private List<QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel> PagedDataList =>
            DataSource != null && DataSource.Any()
            ? DataSource.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList()
            : new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel>();
        #endregion

        #region Servisler
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        
        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }


        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }

        [Inject]
        private HttpClient HttpClient { get; set; }

        [Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private Client.Services.EnumService EnumService { get; set; }

        [Inject]
        private Client.Services.DateTimeService DateTimeService { get; set; }


        [Inject] private IJSRuntime JsRuntime { get; set; }


        [Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }


        [Inject]
        private Client.Services.ParametreService parametreler { get; set; }

        [Inject] private NavigationManager Navigation { get; set; }


        [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }


        [Inject]
        private Client.Services.ApiService Api { get; set; }

        [Inject] private Client.Services.LoadingManager LoadingManager { get; set; }


        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        #endregion

        #region Component Referansları
        public Client.Components.FilterComponent.FilterComponent filterComponent { get; set; }

        #endregion

        #region Public Properties - Page Identity
        public string gridId { get; set; } = "siparis-yeterlilik-mobil";
        public string pageId { get; set; } = "rapor_siparisyeterlilikmobil";
        #endregion

        #region Lifecycle Methods
        protected override async Task OnParametersSetAsync()
        {

            if (DataSource != null)
            {
                LoadingPanelVisible = false;
            }

            await base.OnParametersSetAsync();
        }

        #endregion

        #region FilterComponent Event Handler

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await Task.CompletedTask;
            }
        }

        private async Task ApplyFiltersAndLoadData()
        {
            if (filterComponent == null)
                return;

            // ⭐ ÖNCE Loading'i aç - veri yüklemesi başlıyor
            LoadingPanelVisible = true;
            await InvokeAsync(StateHasChanged);

            // FilterComponent'ten aktif filtreleri al
            var filters = filterComponent?.GetActiveFilters();

            // Tarih filtresi kontrolü
            var tarihFiltre = filters.FirstOrDefault(l => l.FilterName == "tarih");
            if (tarihFiltre != null && !string.IsNullOrEmpty(tarihFiltre.FilterValue1) && !string.IsNullOrEmpty(tarihFiltre.FilterValue2))
            {
                request.BaslangicTarihi = DateTime.Parse(tarihFiltre.FilterValue1);
                request.BitisTarihi = DateTime.Parse(tarihFiltre.FilterValue2);
            }

            // Şube filtresi kontrolü
            var subeFiltre = filters.FirstOrDefault(l => l.FilterName == "sube");
            if (subeFiltre != null && !string.IsNullOrEmpty(subeFiltre.FilterValue1))
            {
                // Virgülle ayrılmış string'i List<int>'e çevir
                // Format: "'3','5','6','6','7'" -> [3, 5, 6, 6, 7]
                var subeIdleri = subeFiltre.FilterValue1
                    .Split(',')
                    .Select(x => x.Trim().Trim('\''))  // Tırnak işaretlerini kaldır
                    .Where(x => int.TryParse(x, out _))  // Sadece sayısal olanları al
                    .Select(x => int.Parse(x))
                    .ToList();

                request.Subeler = subeIdleri.Any() ? subeIdleri : new List<int> { -1 };
            }
            else
            {
                request.Subeler = new List<int> { -1 }; // Tüm şubeler
            }

            // Bilgileri parent'a ilet - parent kendi veri çekme işlemini yapacak
            if (OnDataLoad.HasDelegate)
            {
                await OnDataLoad.InvokeAsync();
            }

        }
        #endregion

        #region View Toggle ve UI Methods
        private async Task ToggleView(bool showChart)
        {
            ShowChart = showChart;

            expandedItems.Clear();

            // Eğer chart göstereceksek ve henüz data yoksa
            if (showChart)
            {
                if (DataSource == null || !DataSource.Any())
                {
                    // ⭐ SHOW LOADING STATE
                    LoadingPanelVisible = true;
                    await InvokeAsync(StateHasChanged);

                    // Chart için veri yükle
                    if (OnDataLoad.HasDelegate)
                    {
                        await OnDataLoad.InvokeAsync();
                    }
                }
            }

            // ⭐ FORCE STATE CHANGE - İMMEDİATE UI UPDATE
            await InvokeAsync(StateHasChanged);
        }
        private bool IsExpanded(QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel item)
        {
            return expandedItems.Contains(item);
        }

        private void ToggleExpand(QUAVINEXModels.Models.Rapor.Bi.BiModel.SiparisYeterlilikRaporuModel item)
        {
            // Eğer bu item açıksa kapat, değilse aç
            if (expandedItems.Contains(item))
            {
                expandedItems.Remove(item);
            }
            else
            {
                expandedItems.Add(item);
            }

            // UI'ı güncelle
            StateHasChanged();
        }

        private int GetActiveFilterCount()
        {
            if (filterComponent == null)
                return 0;

            var activeFilters = filterComponent.GetActiveFilters();
            return activeFilters.Count;
        }
        #endregion

        #region Public Methods
        public async Task SetLoading(bool loading)
        {
            LoadingPanelVisible = loading;
            await InvokeAsync(StateHasChanged);

        }

        public async Task RefreshData()
        {
            // Sayfayı ilk sayfaya getir
            currentPage = 1;

            // Açık kartları temizle
            expandedItems.Clear();

            // Loading'i kaldır ve UI'ı güncelle
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }


        #endregion

        #region Helper Methods
        private async Task ChangePage(int newPage)
        {
            if (newPage >= 1 && newPage <= totalPages && newPage != currentPage)
            {
                currentPage = newPage;
                expandedItems.Clear();

                await InvokeAsync(StateHasChanged);
            }
        }

        private async Task OnPageSizeChanged(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            if (int.TryParse(e.Value?.ToString(), out int newSize))
            {
                pageSize = newSize;
                currentPage = 1;
                expandedItems.Clear();

                await InvokeAsync(StateHasChanged);
            }
        }
        #endregion
    }
}
