/*
 * Renders a mobile monthly sales report inside a filter component. The filter drawer holds a
 * single-select year filter. The report area shows one of four things: a loading overlay, a paged
 * list of expandable monthly cards, a bar chart, or an empty-state message. Rows arrive only
 * through the DataSource parameter. The component loads nothing itself; it raises OnDataLoad when
 * filters are applied or when the chart view opens with no rows, and new rows must come back as
 * parameters. Paging and card expansion are local state: currentPage and pageSize slice
 * DataSource, and expandedItems is cleared when the view, page or page size changes. The filter
 * component reference is captured during rendering, so every reader of filterComponent copes with
 * it being null before the first render has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.BI.SatisYonetimi.SatisYonetimiMobil
{
	/// <summary>
	/// Blazor component holding the parameters, paging and expansion state, and the handlers that
	/// BuildRenderTree wires to buttons. SetLoading and RefreshData are public so code holding a
	/// reference to this component can drive the overlay and reset paging.
	/// </summary>
	public class AylaraGoreSatisRaporuMobil : Microsoft.AspNetCore.Components.ComponentBase
	{
		/// <summary>
		/// Builds all markup by hand with RenderTreeBuilder. Each Open or Add call carries a fixed
		/// sequence number that the renderer uses to match frames between renders. A newly added
		/// frame therefore needs a number not used elsewhere in this method, and every OpenElement
		/// or OpenComponent must be closed in the same nesting order.
		/// </summary>
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// The filter component is the outer shell of the page. Its FiltersFragment fills the
			// drawer and its TargetContent is the report body, so all report markup below is
			// passed into it as fragments.
			__builder.OpenComponent<Client.Components.FilterComponent.FilterComponent>(0);
			__builder.AddComponentParameter(1, "GridId", gridId);
			__builder.AddComponentParameter(2, "PageId", pageId);
			// Applying filters in the drawer calls ApplyFiltersAndLoadData, which reads the chosen
			// year and then raises OnDataLoad.
			__builder.AddComponentParameter(3, "OnFilterApply", EventCallback.Factory.Create(this, ApplyFiltersAndLoadData));
			__builder.AddAttribute(4, "FiltersFragment", (RenderFragment)((__builder2) => {
				// Single year picker over the YilListesi pairs. Key is the numeric year used as
				// the value and Value is the shown text. MultipleSelect false limits it to one
				// year.
				__builder2.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<System.Collections.Generic.KeyValuePair<int, string>>>(5);
				__builder2.AddComponentParameter(6, "Items", YilListesi);
				__builder2.AddComponentParameter(7, "Caption", (string)Localizer["yil"]);
				__builder2.AddComponentParameter(8, "Name", "yil");
				__builder2.AddComponentParameter(9, "MultipleSelect", false);
				__builder2.AddComponentParameter(10, "ValueFieldName", "Key");
				__builder2.AddComponentParameter(11, "TextFieldName", "Value");
				// The default pair uses DateTime.Now.Year for both key and text, matching the
				// starting value of _selectedYear.
				__builder2.AddComponentParameter(12, "DefaultValue", new System.Collections.Generic.KeyValuePair<int, string>(DateTime.Now.Year, DateTime.Now.Year.ToString()));
				__builder2.CloseComponent();
			}
			));
			// Report body. The header with the filter button and view toggles always renders.
			// After it comes exactly one of the loading, data or empty blocks, and the data block
			// then shows either the list or the chart.
			__builder.AddAttribute(13, "TargetContent", (RenderFragment)(__builder2 => {
				__builder2.OpenElement(14, "div");
				__builder2.AddAttribute(15, "class", "mobile-sales-report-container");
				__builder2.AddAttribute(16, "b-xm4d516cxb");
				__builder2.OpenElement(17, "div");
				__builder2.AddAttribute(18, "class", "report-header-sticky");
				__builder2.AddAttribute(19, "b-xm4d516cxb");
				__builder2.OpenElement(20, "div");
				__builder2.AddAttribute(21, "class", "controls-card");
				__builder2.AddAttribute(22, "b-xm4d516cxb");

				__builder2.OpenElement(23, "button");
				// filterComponent is null until the reference capture has run after the first
				// render. The null-conditional check makes the button render inactive on that
				// first pass instead of throwing.
				__builder2.AddAttribute(24, "class", "filter-expand-btn " + (filterComponent?.DrawerOpen == true ? "active" : ""));
				// Opens or closes the drawer by flipping the child's DrawerOpen directly. The
				// event callback re-renders this component, so the active class and chevron
				// rotation follow the new value.
				__builder2.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { if (filterComponent != null) filterComponent.DrawerOpen = !filterComponent.DrawerOpen; }));
				__builder2.AddAttribute(26, "b-xm4d516cxb");
				__builder2.AddMarkupContent(27, "<i class=\"las la-filter\" b-xm4d516cxb></i>\r\n                        ");
				__builder2.AddMarkupContent(28, "<span b-xm4d516cxb>Filtreler</span>");
				// The badge appears only when at least one filter is active. GetActiveFilterCount
				// is evaluated twice here, once for the test and once for the shown number, and it
				// returns 0 before the filter reference exists.
				if (GetActiveFilterCount() > 0)
				{
					__builder2.OpenElement(29, "span");
					__builder2.AddAttribute(30, "class", "filter-badge");
					__builder2.AddAttribute(31, "b-xm4d516cxb");
					__builder2.AddContent(32, GetActiveFilterCount());
					__builder2.CloseElement();
				}
				__builder2.OpenElement(33, "i");
				// The chevron gets the rotated class from the same null-safe DrawerOpen test as
				// the button's active class.
				__builder2.AddAttribute(34, "class", "las la-angle-left chevron " + (filterComponent?.DrawerOpen == true ? "rotated" : ""));
				__builder2.AddAttribute(35, "b-xm4d516cxb");
				__builder2.CloseElement();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(36, "\r\n\r\n                    ");

				__builder2.OpenElement(37, "div");
				__builder2.AddAttribute(38, "class", "view-toggle-group");
				__builder2.AddAttribute(39, "b-xm4d516cxb");
				__builder2.OpenElement(40, "button");
				// The table button is active while ShowChart is false and the chart button while
				// it is true. Both call ToggleView, which also collapses any open cards.
				__builder2.AddAttribute(41, "class", "view-toggle-btn " + (!ShowChart ? "active" : ""));
				__builder2.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(false)));
				__builder2.AddAttribute(43, "b-xm4d516cxb");
				__builder2.AddMarkupContent(44, "<i class=\"las la-table\" b-xm4d516cxb></i>");
				__builder2.CloseElement();
				__builder2.AddMarkupContent(45, "\r\n                        ");
				__builder2.OpenElement(46, "button");
				__builder2.AddAttribute(47, "class", "view-toggle-btn " + (ShowChart ? "active" : ""));
				__builder2.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleView(true)));
				__builder2.AddAttribute(49, "b-xm4d516cxb");
				__builder2.AddMarkupContent(50, "<i class=\"las la-chart-bar\" b-xm4d516cxb></i>");
				__builder2.CloseElement();
				__builder2.CloseElement();
				__builder2.CloseElement();
				__builder2.CloseElement();

				// Loading takes priority: while LoadingPanelVisible is true, none of the list,
				// chart or empty state render, even if DataSource already holds rows.
				if (LoadingPanelVisible)
				{
					__builder2.OpenElement(51, "div");
					__builder2.AddAttribute(52, "class", "loading-overlay");
					__builder2.AddAttribute(53, "b-xm4d516cxb");
					__builder2.AddMarkupContent(54, "<div class=\"loading-spinner\" b-xm4d516cxb><div class=\"spinner-ring\" b-xm4d516cxb></div>\r\n                        <div class=\"spinner-ring\" b-xm4d516cxb></div>\r\n                        <div class=\"spinner-ring\" b-xm4d516cxb></div></div>\r\n                    ");
					__builder2.OpenElement(55, "p");
					__builder2.AddAttribute(56, "class", "loading-text");
					__builder2.AddAttribute(57, "b-xm4d516cxb");
					// The localized loading caption is shown with three dots appended.
					__builder2.AddContent(58, (string)Localizer["yukleniyor"] + "...");
					__builder2.CloseElement();
					__builder2.CloseElement();
				}
				else if (DataSource != null && DataSource.Any())
				{
					// Inside the data branch, ShowChart picks between the paged card list and the
					// chart; only one of them is ever in the tree.
					if (!ShowChart)
					{
						__builder2.OpenElement(59, "div");
						__builder2.AddAttribute(60, "class", "sales-list-container");
						// uniqueId keeps element ids distinct when several instances of this
						// component are on one page.
						__builder2.AddAttribute(61, "id", "salesContainer-" + uniqueId);
						__builder2.AddAttribute(62, "b-xm4d516cxb");

						// Only the current page's rows are rendered. PagedDataList builds a new
						// slice on every read, so the list always reflects the current currentPage
						// and pageSize.
						foreach (var item in PagedDataList)
						{
							__builder2.OpenElement(63, "div");
							// A card gets the expanded class when its item is in expandedItems. A
							// click anywhere on the card toggles it, and the lambda captures this
							// loop iteration's item, so each card toggles its own row.
							__builder2.AddAttribute(64, "class", "sales-card " + (IsExpanded(item) ? "expanded" : ""));
							__builder2.AddAttribute(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(item)));
							__builder2.AddAttribute(66, "b-xm4d516cxb");
							__builder2.OpenElement(67, "div");
							__builder2.AddAttribute(68, "class", "card-header-section");
							__builder2.AddAttribute(69, "b-xm4d516cxb");
							__builder2.OpenElement(70, "div");
							__builder2.AddAttribute(71, "class", "card-header-main");
							__builder2.AddAttribute(72, "b-xm4d516cxb");
							__builder2.OpenElement(73, "div");
							__builder2.AddAttribute(74, "class", "card-title-row");
							__builder2.AddAttribute(75, "b-xm4d516cxb");
							__builder2.OpenElement(76, "h3");
							__builder2.AddAttribute(77, "class", "card-title");
							__builder2.AddAttribute(78, "b-xm4d516cxb");
							__builder2.AddContent(79, item.AyString);
							__builder2.CloseElement();
							__builder2.AddMarkupContent(80, "\r\n                                            <i class=\"las la-chevron-down expand-icon\" b-xm4d516cxb></i>");
							__builder2.CloseElement();
							__builder2.AddMarkupContent(81, "\r\n                                        ");
							__builder2.OpenElement(82, "div");
							__builder2.AddAttribute(83, "class", "card-quick-stats");
							__builder2.AddAttribute(84, "b-xm4d516cxb");
							__builder2.OpenElement(85, "div");
							__builder2.AddAttribute(86, "class", "quick-stat primary");
							__builder2.AddAttribute(87, "b-xm4d516cxb");
							__builder2.OpenElement(88, "span");
							__builder2.AddAttribute(89, "class", "stat-label");
							__builder2.AddAttribute(90, "b-xm4d516cxb");
							__builder2.AddContent(91, (string)Localizer["toplamtutar"]);
							__builder2.CloseElement();
							__builder2.AddMarkupContent(92, "\r\n                                                ");
							__builder2.OpenElement(93, "span");
							__builder2.AddAttribute(94, "class", "stat-value");
							__builder2.AddAttribute(95, "b-xm4d516cxb");
							// Quick stats format GenelTutar and Miktar with N2, which uses the
							// current culture's group separator and two decimals. For example,
							// 12345.6 shows as 12,345.60 under an English culture.
							__builder2.AddContent(96, item.GenelTutar.ToString("N2"));
							__builder2.CloseElement();
							__builder2.CloseElement();
							__builder2.AddMarkupContent(97, "\r\n                                            ");
							__builder2.OpenElement(98, "div");
							__builder2.AddAttribute(99, "class", "quick-stat secondary");
							__builder2.AddAttribute(100, "b-xm4d516cxb");
							__builder2.OpenElement(101, "span");
							__builder2.AddAttribute(102, "class", "stat-label");
							__builder2.AddAttribute(103, "b-xm4d516cxb");
							__builder2.AddContent(104, (string)Localizer["toplammiktar"]);
							__builder2.CloseElement();
							__builder2.AddMarkupContent(105, "\r\n                                                ");
							__builder2.OpenElement(106, "span");
							__builder2.AddAttribute(107, "class", "stat-value");
							__builder2.AddAttribute(108, "b-xm4d516cxb");
							__builder2.AddContent(109, item.Miktar.ToString("N2"));
							__builder2.CloseElement();
							__builder2.CloseElement();
							__builder2.CloseElement();
							__builder2.CloseElement();
							__builder2.CloseElement();

							// The detail grid exists only for expanded items; a collapsed card
							// renders just its header and quick stats.
							if (IsExpanded(item))
							{
								__builder2.OpenElement(110, "div");
								__builder2.AddAttribute(111, "class", "card-content");
								// Stops clicks inside the details from bubbling to the card's
								// onclick, so tapping a value does not collapse the card.
								__builder2.AddEventStopPropagationAttribute(112, "onclick", true);
								__builder2.AddAttribute(113, "b-xm4d516cxb");
								__builder2.OpenElement(114, "div");
								__builder2.AddAttribute(115, "class", "detail-grid");
								__builder2.AddAttribute(116, "b-xm4d516cxb");

								__builder2.OpenElement(117, "div");
								__builder2.AddAttribute(118, "class", "detail-item");
								__builder2.AddAttribute(119, "b-xm4d516cxb");
								__builder2.AddMarkupContent(120, "<i class=\"las la-box\" b-xm4d516cxb></i>\r\n                                                ");
								__builder2.OpenElement(121, "div");
								__builder2.AddAttribute(122, "class", "detail-info");
								__builder2.AddAttribute(123, "b-xm4d516cxb");
								__builder2.OpenElement(124, "span");
								__builder2.AddAttribute(125, "class", "detail-label");
								__builder2.AddAttribute(126, "b-xm4d516cxb");
								__builder2.AddContent(127, (string)Localizer["miktar"]);
								__builder2.CloseElement();
								__builder2.AddMarkupContent(128, "\r\n                                                    ");
								__builder2.OpenElement(129, "span");
								__builder2.AddAttribute(130, "class", "detail-value");
								__builder2.AddAttribute(131, "b-xm4d516cxb");
								__builder2.AddContent(132, item.Miktar.ToString("N2"));
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.AddMarkupContent(133, "\r\n\r\n                                            ");

								__builder2.OpenElement(134, "div");
								__builder2.AddAttribute(135, "class", "detail-item");
								__builder2.AddAttribute(136, "b-xm4d516cxb");
								__builder2.AddMarkupContent(137, "<i class=\"las la-undo-alt\" b-xm4d516cxb></i>\r\n                                                ");
								__builder2.OpenElement(138, "div");
								__builder2.AddAttribute(139, "class", "detail-info");
								__builder2.AddAttribute(140, "b-xm4d516cxb");
								__builder2.OpenElement(141, "span");
								__builder2.AddAttribute(142, "class", "detail-label");
								__builder2.AddAttribute(143, "b-xm4d516cxb");
								__builder2.AddContent(144, (string)Localizer["iademiktar"]);
								__builder2.CloseElement();
								__builder2.AddMarkupContent(145, "\r\n                                                    ");
								__builder2.OpenElement(146, "span");
								__builder2.AddAttribute(147, "class", "detail-value warning");
								__builder2.AddAttribute(148, "b-xm4d516cxb");
								// IadeMiktar is the only detail value given the warning class.
								__builder2.AddContent(149, item.IadeMiktar.ToString("N2"));
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.AddMarkupContent(150, "\r\n\r\n                                            ");

								__builder2.OpenElement(151, "div");
								__builder2.AddAttribute(152, "class", "detail-item");
								__builder2.AddAttribute(153, "b-xm4d516cxb");
								__builder2.AddMarkupContent(154, "<i class=\"las la-check-circle\" b-xm4d516cxb></i>\r\n                                                ");
								__builder2.OpenElement(155, "div");
								__builder2.AddAttribute(156, "class", "detail-info");
								__builder2.AddAttribute(157, "b-xm4d516cxb");
								__builder2.OpenElement(158, "span");
								__builder2.AddAttribute(159, "class", "detail-label");
								__builder2.AddAttribute(160, "b-xm4d516cxb");
								__builder2.AddContent(161, (string)Localizer["netmiktar"]);
								__builder2.CloseElement();
								__builder2.AddMarkupContent(162, "\r\n                                                    ");
								__builder2.OpenElement(163, "span");
								__builder2.AddAttribute(164, "class", "detail-value success");
								__builder2.AddAttribute(165, "b-xm4d516cxb");
								// NetMiktar gets the success class. The component only displays
								// the value and does not compute it from Miktar and IadeMiktar.
								__builder2.AddContent(166, item.NetMiktar.ToString("N2"));
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.AddMarkupContent(167, "\r\n\r\n                                            ");

								__builder2.OpenElement(168, "div");
								__builder2.AddAttribute(169, "class", "detail-item");
								__builder2.AddAttribute(170, "b-xm4d516cxb");
								__builder2.AddMarkupContent(171, "<i class=\"las la-receipt\" b-xm4d516cxb></i>\r\n                                                ");
								__builder2.OpenElement(172, "div");
								__builder2.AddAttribute(173, "class", "detail-info");
								__builder2.AddAttribute(174, "b-xm4d516cxb");
								__builder2.OpenElement(175, "span");
								__builder2.AddAttribute(176, "class", "detail-label");
								__builder2.AddAttribute(177, "b-xm4d516cxb");
								__builder2.AddContent(178, (string)Localizer["kdvharicnettutar"]);
								__builder2.CloseElement();
								__builder2.AddMarkupContent(179, "\r\n                                                    ");
								__builder2.OpenElement(180, "span");
								__builder2.AddAttribute(181, "class", "detail-value");
								__builder2.AddAttribute(182, "b-xm4d516cxb");
								__builder2.AddContent(183, item.KdvHaricNetTutar.ToString("N2"));
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.AddMarkupContent(184, "\r\n\r\n                                            ");

								__builder2.OpenElement(185, "div");
								__builder2.AddAttribute(186, "class", "detail-item");
								__builder2.AddAttribute(187, "b-xm4d516cxb");
								__builder2.AddMarkupContent(188, "<i class=\"las la-percentage\" b-xm4d516cxb></i>\r\n                                                ");
								__builder2.OpenElement(189, "div");
								__builder2.AddAttribute(190, "class", "detail-info");
								__builder2.AddAttribute(191, "b-xm4d516cxb");
								__builder2.OpenElement(192, "span");
								__builder2.AddAttribute(193, "class", "detail-label");
								__builder2.AddAttribute(194, "b-xm4d516cxb");
								__builder2.AddContent(195, (string)Localizer["kdvtutari"]);
								__builder2.CloseElement();
								__builder2.AddMarkupContent(196, "\r\n                                                    ");
								__builder2.OpenElement(197, "span");
								__builder2.AddAttribute(198, "class", "detail-value");
								__builder2.AddAttribute(199, "b-xm4d516cxb");
								__builder2.AddContent(200, item.KdvTutari.ToString("N2"));
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.AddMarkupContent(201, "\r\n\r\n                                            ");

								__builder2.OpenElement(202, "div");
								__builder2.AddAttribute(203, "class", "detail-item highlight");
								__builder2.AddAttribute(204, "b-xm4d516cxb");
								__builder2.AddMarkupContent(205, "<i class=\"las la-money-bill-wave\" b-xm4d516cxb></i>\r\n                                                ");
								__builder2.OpenElement(206, "div");
								__builder2.AddAttribute(207, "class", "detail-info");
								__builder2.AddAttribute(208, "b-xm4d516cxb");
								__builder2.OpenElement(209, "span");
								__builder2.AddAttribute(210, "class", "detail-label");
								__builder2.AddAttribute(211, "b-xm4d516cxb");
								__builder2.AddContent(212, (string)Localizer["geneltutar"]);
								__builder2.CloseElement();
								__builder2.AddMarkupContent(213, "\r\n                                                    ");
								__builder2.OpenElement(214, "span");
								__builder2.AddAttribute(215, "class", "detail-value primary");
								__builder2.AddAttribute(216, "b-xm4d516cxb");
								// GenelTutar appears both here and in the quick stats on the card
								// header.
								__builder2.AddContent(217, item.GenelTutar.ToString("N2"));
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.CloseElement();
								__builder2.CloseElement();
							}
							__builder2.CloseElement();
						}

						// The footer appears only when there is more than one page. For example,
						// 10 rows at page size 10 make a single page, so no footer is shown.
						if (totalPages > 1)
						{
							__builder2.OpenElement(218, "div");
							__builder2.AddAttribute(219, "class", "pagination-footer");
							__builder2.AddAttribute(220, "id", "paginationFooter-" + uniqueId);
							__builder2.AddAttribute(221, "b-xm4d516cxb");
							__builder2.OpenElement(222, "div");
							__builder2.AddAttribute(223, "class", "pagination-controls");
							__builder2.AddAttribute(224, "b-xm4d516cxb");

							__builder2.OpenElement(225, "button");
							__builder2.AddAttribute(226, "class", "pagination-btn");
							// First and previous are disabled on page 1. ChangePage also rejects
							// out-of-range targets, so the bounds hold even without the disabled
							// attribute.
							__builder2.AddAttribute(227, "disabled", currentPage <= 1);
							__builder2.AddAttribute(228, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(1)));
							__builder2.AddAttribute(229, "b-xm4d516cxb");
							__builder2.AddMarkupContent(230, "<i class=\"las la-angle-double-left\" b-xm4d516cxb></i>");
							__builder2.CloseElement();
							__builder2.AddMarkupContent(231, "\r\n\r\n                                    ");

							__builder2.OpenElement(232, "button");
							__builder2.AddAttribute(233, "class", "pagination-btn");
							__builder2.AddAttribute(234, "disabled", currentPage <= 1);
							// currentPage - 1 is read inside the lambda when the click happens,
							// not when the button is rendered.
							__builder2.AddAttribute(235, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage - 1)));
							__builder2.AddAttribute(236, "b-xm4d516cxb");
							__builder2.AddMarkupContent(237, "<i class=\"las la-angle-left\" b-xm4d516cxb></i>");
							__builder2.CloseElement();
							__builder2.AddMarkupContent(238, "\r\n\r\n                                    ");

							__builder2.OpenElement(239, "div");
							__builder2.AddAttribute(240, "class", "pagination-info");
							__builder2.AddAttribute(241, "b-xm4d516cxb");
							__builder2.OpenElement(242, "span");
							__builder2.AddAttribute(243, "class", "current-page");
							__builder2.AddAttribute(244, "b-xm4d516cxb");
							__builder2.AddContent(245, currentPage);
							__builder2.CloseElement();
							__builder2.AddMarkupContent(246, "\r\n                                        ");
							__builder2.AddMarkupContent(247, "<span class=\"separator\" b-xm4d516cxb>/</span>\r\n                                        ");
							__builder2.OpenElement(248, "span");
							__builder2.AddAttribute(249, "class", "total-pages");
							__builder2.AddAttribute(250, "b-xm4d516cxb");
							__builder2.AddContent(251, totalPages);
							__builder2.CloseElement();
							__builder2.CloseElement();
							__builder2.AddMarkupContent(252, "\r\n\r\n                                    ");

							__builder2.OpenElement(253, "button");
							__builder2.AddAttribute(254, "class", "pagination-btn");
							// Next and last are disabled on the final page. The last button passes
							// totalPages, so ChangePage jumps straight there.
							__builder2.AddAttribute(255, "disabled", currentPage >= totalPages);
							__builder2.AddAttribute(256, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage + 1)));
							__builder2.AddAttribute(257, "b-xm4d516cxb");
							__builder2.AddMarkupContent(258, "<i class=\"las la-angle-right\" b-xm4d516cxb></i>");
							__builder2.CloseElement();
							__builder2.AddMarkupContent(259, "\r\n\r\n                                    ");

							__builder2.OpenElement(260, "button");
							__builder2.AddAttribute(261, "class", "pagination-btn");
							__builder2.AddAttribute(262, "disabled", currentPage >= totalPages);
							__builder2.AddAttribute(263, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(totalPages)));
							__builder2.AddAttribute(264, "b-xm4d516cxb");
							__builder2.AddMarkupContent(265, "<i class=\"las la-angle-double-right\" b-xm4d516cxb></i>");
							__builder2.CloseElement();
							__builder2.CloseElement();
							__builder2.AddMarkupContent(266, "\r\n\r\n                                ");

							__builder2.OpenElement(267, "div");
							__builder2.AddAttribute(268, "class", "pagination-details");
							__builder2.AddAttribute(269, "b-xm4d516cxb");
							__builder2.OpenElement(270, "select");
							__builder2.AddAttribute(271, "class", "page-size-selector");
							// Page-size choices are 10, 20 and 50. OnPageSizeChanged parses the
							// chosen option's value text and returns to page 1.
							__builder2.AddAttribute(272, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
							__builder2.AddAttribute(273, "b-xm4d516cxb");
							__builder2.OpenElement(274, "option");
							__builder2.AddAttribute(275, "value", "10");
							// selected marks the option that matches the current pageSize, so the
							// dropdown shows the right size after each re-render.
							__builder2.AddAttribute(276, "selected", pageSize == 10);
							__builder2.AddAttribute(277, "b-xm4d516cxb");
							__builder2.AddMarkupContent(278, "10 kayıt");
							__builder2.CloseElement();
							__builder2.AddMarkupContent(279, "\r\n                                        ");
							__builder2.OpenElement(280, "option");
							__builder2.AddAttribute(281, "value", "20");
							__builder2.AddAttribute(282, "selected", pageSize == 20);
							__builder2.AddAttribute(283, "b-xm4d516cxb");
							__builder2.AddMarkupContent(284, "20 kayıt");
							__builder2.CloseElement();
							__builder2.AddMarkupContent(285, "\r\n                                        ");
							__builder2.OpenElement(286, "option");
							__builder2.AddAttribute(287, "value", "50");
							__builder2.AddAttribute(288, "selected", pageSize == 50);
							__builder2.AddAttribute(289, "b-xm4d516cxb");
							__builder2.AddMarkupContent(290, "50 kayıt");
							__builder2.CloseElement();
							__builder2.CloseElement();
							__builder2.AddMarkupContent(291, "\r\n\r\n                                    ");

							__builder2.OpenElement(292, "span");
							__builder2.AddAttribute(293, "class", "pagination-text");
							__builder2.AddAttribute(294, "b-xm4d516cxb");
							// Range text example: with 23 rows, page size 10 and page 3, the first
							// number is (3 - 1) * 10 + 1 = 21. The last number is Math.Min(30, 23)
							// = 23, so the text reads 21-23 / 23.
							__builder2.AddContent(295, (currentPage - 1) * pageSize + 1);
							__builder2.AddContent(296, "-");
							__builder2.AddContent(297, Math.Min(currentPage * pageSize, totalRowCount));
							__builder2.AddContent(298, " ");
							__builder2.AddMarkupContent(299, "<span class=\"seperator\" b-xm4d516cxb>/</span> ");
							__builder2.AddContent(300, totalRowCount);
							__builder2.CloseElement();
							__builder2.CloseElement();
							__builder2.CloseElement();
						}
						__builder2.CloseElement();
					}
					else
					{
						__builder2.OpenElement(301, "div");
						__builder2.AddAttribute(302, "class", "chart-container");
						// The chart view replaces both the card list and the pagination footer.
						// The chart receives the whole DataSource, not the current page.
						__builder2.AddAttribute(303, "id", "chartContainer-" + uniqueId);
						__builder2.AddAttribute(304, "b-xm4d516cxb");
						__builder2.OpenElement(305, "div");
						__builder2.AddAttribute(306, "class", "chart-wrapper");
						__builder2.AddAttribute(307, "b-xm4d516cxb");
						if (DataSource != null && DataSource.Any())
						{
							// DxChart bound to every month in DataSource with a fixed 500px
							// height. Its child content declares the legend, the tooltip and two
							// bar series.
							__builder2.OpenComponent<DevExpress.Blazor.DxChart<AylaraGoreSatisRaporuModel>>(308);
							__builder2.AddComponentParameter(309, "Data", DataSource);
							__builder2.AddComponentParameter(310, "Width", "100%");
							__builder2.AddComponentParameter(311, "Height", "500px");
							__builder2.AddAttribute(312, "ChildContent", (RenderFragment)(__builder3 => {
								__builder3.OpenComponent<DevExpress.Blazor.DxChartLegend>(313);
								__builder3.AddComponentParameter(314, "Visible", true);
								// The legend sits inside the plot area, aligned left and laid out
								// horizontally, and names each series by its localized caption.
								__builder3.AddComponentParameter(315, "Position", DevExpress.Blazor.RelativePosition.Inside);
								__builder3.AddComponentParameter(316, "HorizontalAlignment", DevExpress.Blazor.HorizontalAlignment.Left);
								__builder3.AddComponentParameter(317, "Orientation", DevExpress.Blazor.Orientation.Horizontal);
								__builder3.CloseComponent();
								__builder3.AddMarkupContent(318, "\r\n                                    ");
								__builder3.OpenComponent<DevExpress.Blazor.DxChartTooltip>(319);
								__builder3.AddComponentParameter(320, "Enabled", true);
								__builder3.CloseComponent();
								__builder3.AddMarkupContent(321, "\r\n\r\n                                    ");

								// Toplam Miktar - Bar Series
								__builder3.OpenComponent<DevExpress.Blazor.DxChartBarSeries<AylaraGoreSatisRaporuModel, string, double>>(322);
								// Both series share AyString as the argument, so each month forms
								// one category holding a quantity bar and an amount bar.
								__builder3.AddComponentParameter(323, "Name", (string)Localizer["toplammiktar"]);
								__builder3.AddComponentParameter(324, "ArgumentField", (Expression<Func<AylaraGoreSatisRaporuModel, string>>)(item => item.AyString));
								// The quantity series reads Miktar, the same value shown under the
								// total-quantity label on the cards.
								__builder3.AddComponentParameter(325, "ValueField", (Expression<Func<AylaraGoreSatisRaporuModel, double>>)(item => item.Miktar));
								__builder3.CloseComponent();
								__builder3.AddMarkupContent(326, "\r\n\r\n                                    ");

								// Toplam Tutar - Bar Series
								__builder3.OpenComponent<DevExpress.Blazor.DxChartBarSeries<AylaraGoreSatisRaporuModel, string, double>>(327);
								__builder3.AddComponentParameter(328, "Name", (string)Localizer["toplamtutar"]);
								__builder3.AddComponentParameter(329, "ArgumentField", (Expression<Func<AylaraGoreSatisRaporuModel, string>>)(item => item.AyString));
								// The amount series reads GenelTutar, matching the total-amount
								// figure on each card.
								__builder3.AddComponentParameter(330, "ValueField", (Expression<Func<AylaraGoreSatisRaporuModel, double>>)(item => item.GenelTutar));
								__builder3.CloseComponent();
							}));
							__builder2.CloseComponent();
						}
						__builder2.CloseElement();
						__builder2.CloseElement();
					}
				}
				else if (DataSource == null || !DataSource.Any())
				{
					// Reached whenever loading is off and DataSource is null or empty. This
					// includes the default empty list before the parent supplies any rows.
					__builder2.OpenElement(331, "div");
					__builder2.AddAttribute(332, "class", "empty-state");
					__builder2.AddAttribute(333, "b-xm4d516cxb");
					__builder2.AddMarkupContent(334, "<i class=\"las la-inbox\" b-xm4d516cxb></i>\r\n                    ");
					__builder2.OpenElement(335, "h3");
					__builder2.AddAttribute(336, "b-xm4d516cxb");
					__builder2.AddContent(337, (string)Localizer["veribulunamadi"]);
					__builder2.CloseElement();
					__builder2.AddMarkupContent(338, "\r\n                    ");
					__builder2.OpenElement(339, "p");
					__builder2.AddAttribute(340, "b-xm4d516cxb");
					__builder2.AddContent(341, (string)Localizer["secilenkriterlereuygunkayitbulunamadi"]);
					__builder2.CloseElement();
					__builder2.CloseElement();
				}
				__builder2.CloseElement();
			}
			));
			// Stores the rendered FilterComponent instance in filterComponent. Until this has run,
			// the header, GetActiveFilterCount and ApplyFiltersAndLoadData all see null.
			__builder.AddComponentReferenceCapture(342, (__value) => {
				filterComponent = (Client.Components.FilterComponent.FilterComponent)__value;
			}
			);
			__builder.CloseComponent();
		}

    /// <summary>
    /// One row per month. It defaults to an empty list, and every read in this component checks for
    /// null, so a null value also leads to the empty state.
    /// </summary>
    [Parameter] 
    public List<QUAVINEXModels.Models.Rapor.Bi.BiModel.AylaraGoreSatisRaporuModel> DataSource { get; set; } = new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.AylaraGoreSatisRaporuModel>();

    /// <summary>
    /// Year options for the drawer filter. Key is the year number and Value is its display text.
    /// </summary>
    [Parameter]
    public List<KeyValuePair<int, string>> YilListesi { get; set; } = new();

    /// <summary>
    /// Raised after filters are applied, and when the chart view opens with no rows. The component
    /// loads nothing itself, so fresh rows must arrive back through DataSource.
    /// </summary>
    [Parameter] 
    public EventCallback OnDataLoad { get; set; }

    // UI State
    private bool LoadingPanelVisible { get; set; } = false;
    /// <summary>
    /// Cards currently open. Membership relies on the model's Equals and GetHashCode. It is cleared
    /// on a view change, a page change, a page-size change and RefreshData, but not when new
    /// parameters arrive.
    /// </summary>
    private HashSet<QUAVINEXModels.Models.Rapor.Bi.BiModel.AylaraGoreSatisRaporuModel> expandedItems = new HashSet<QUAVINEXModels.Models.Rapor.Bi.BiModel.AylaraGoreSatisRaporuModel>();
    /// <summary>
    /// A Guid in "N" format, which is 32 hex digits without dashes. It is created once per instance
    /// and used as the suffix of element ids.
    /// </summary>
    private string uniqueId = Guid.NewGuid().ToString("N");
    /// <summary>
    /// The year chosen in the filter, starting at the current year. ApplyFiltersAndLoadData updates
    /// it and GetSelectedYear returns it as text.
    /// </summary>
    private int _selectedYear = DateTime.Now.Year;
    /// <summary>
    /// false shows the card list and true shows the chart. Only ToggleView changes it.
    /// </summary>
    private bool ShowChart { get; set; } = false;

    // Pagination State
    private int currentPage = 1;
    /// <summary>
    /// Rows per page. Only OnPageSizeChanged changes it, and the option values it accepts are 10,
    /// 20 and 50.
    /// </summary>
    private int pageSize = 10;
    /// <summary>
    /// Counts every row in DataSource, or 0 when DataSource is null.
    /// </summary>
    private int totalRowCount => DataSource?.Count ?? 0;
    /// <summary>
    /// Ceiling division with a minimum of one page. For example, 23 rows at 10 per page give
    /// ceil(2.3) = 3 pages. An empty source gives 1 page, so ChangePage's bounds and the disabled
    /// tests stay valid.
    /// </summary>
    private int totalPages => totalRowCount > 0 ? (int)Math.Ceiling((double)totalRowCount / pageSize) : 1;

    // Computed property to get paged data
    private List<QUAVINEXModels.Models.Rapor.Bi.BiModel.AylaraGoreSatisRaporuModel> PagedDataList
    {
        get
        {
            if (DataSource == null || !DataSource.Any())
                return new List<QUAVINEXModels.Models.Rapor.Bi.BiModel.AylaraGoreSatisRaporuModel>();
            
            // Skip/Take slice for the current page. Page 2 at size 10 skips 10 rows and takes up
            // to 10. A page beyond the last row yields an empty list.
            return DataSource.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList();
        }
    }

    // FilterComponent Reference
    public Client.Components.FilterComponent.FilterComponent filterComponent { get; set; }

    /// <summary>
    /// Runs each time the parent passes parameters. Non-empty rows hide the overlay; an empty list
    /// leaves it unchanged, so SetLoading or RefreshData must clear it in that case. currentPage is
    /// not touched here; RefreshData is what returns to page 1.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        // Data geldiğinde loading'i kapat
        if (DataSource != null && DataSource.Any())
        {
            LoadingPanelVisible = false;
        }

        // Calls the base implementation after the overlay flag has been settled.
        await base.OnParametersSetAsync();
    }

    /// <summary>
    /// Selected year'ı döndürür (string olarak)
    /// </summary>
    private string GetSelectedYear()
    {
        // Formats the stored year with the current culture's integer formatting, which gives plain
        // digits.
        return _selectedYear.ToString();
    }
    
    /// <summary>
    /// On the first render it only awaits an already completed task; no script call or data request
    /// is made here.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
          await Task.CompletedTask;
        }
    }

    /// <summary>
    /// Invoked through OnFilterApply when the user applies the drawer filters.
    /// </summary>
    private async Task ApplyFiltersAndLoadData()
    {
        // Without a filter reference there is nothing to read, so OnDataLoad is not raised either.
        if (filterComponent==null) { return; }
        var activeFilters = filterComponent.GetActiveFilters(false);
        // The year filter is found by the name "yil", the same Name given to the
        // CustomFilterComponent in the drawer.
        var yearFilter = activeFilters.FirstOrDefault(l => l.FilterName == "yil");
        if (yearFilter != null && !string.IsNullOrEmpty(yearFilter.FilterValue1))
        {
            // Trims whitespace first and then single quotes, so a value such as '42' with
            // surrounding quotes parses as 42. A value that does not parse leaves _selectedYear at
            // its previous year.
            var trimmedValue = yearFilter.FilterValue1.Trim().Trim('\'');
            if (int.TryParse(trimmedValue, out int selectedYear))
            {
                _selectedYear = selectedYear;
            }
        }

        // OnDataLoad event'ini tetikle
        if (OnDataLoad.HasDelegate)
        {
            // Raised whether or not a year was found, so applying without a year filter still
            // requests data.
            await OnDataLoad.InvokeAsync();
        }
    }


    /// <summary>
    /// Sets the view and always clears open cards, because the chart has no cards and the list
    /// starts collapsed again.
    /// </summary>
    private async Task ToggleView(bool showChart)
    {
        ShowChart = showChart;
        expandedItems.Clear();
        if (showChart)
        {
            // Only switching to the chart requests data, and only when no rows are present;
            // switching to the list never raises OnDataLoad.
            if ( DataSource is null || !DataSource.Any())
            {
                LoadingPanelVisible = true;
                // Re-renders first so the overlay is on screen while the parent handles
                // OnDataLoad.
                await InvokeAsync(StateHasChanged);

                // OnDataLoad event'ini tetikle
                if (OnDataLoad.HasDelegate)
                {
                    await OnDataLoad.InvokeAsync();
                }
            }
        }

        // Final re-render. If the overlay was turned on and nothing has cleared it yet, it stays
        // visible.
        await InvokeAsync(StateHasChanged);
    }


    /// <summary>
    /// A card is expanded when its item is in expandedItems, using the same equality the set uses.
    /// </summary>
    private bool IsExpanded(QUAVINEXModels.Models.Rapor.Bi.BiModel.AylaraGoreSatisRaporuModel item)
    {
        return expandedItems.Contains(item);
    }

    /// <summary>
    /// Adds the item when it is absent and removes it when present, so one click opens a card and a
    /// second click closes it.
    /// </summary>
    private void ToggleExpand(QUAVINEXModels.Models.Rapor.Bi.BiModel.AylaraGoreSatisRaporuModel item)
    {
        if (expandedItems.Contains(item))
            expandedItems.Remove(item);
        else
            expandedItems.Add(item);

        // StateHasChanged is called directly here because this runs from the card's click callback
        // on the renderer's context.
        StateHasChanged();
    }


    /// <summary>
    /// Returns 0 until the filter reference has been captured, so the badge stays hidden on the
    /// first render.
    /// </summary>
    private int GetActiveFilterCount()
    {
        if (filterComponent == null)
            return 0;

        // Counts the entries from GetActiveFilters(false), the same call ApplyFiltersAndLoadData
        // uses to find the year.
        return filterComponent.GetActiveFilters(false).Count;
    }


    /// <summary>
    /// Belirtilen sayfaya gider
    /// </summary>
    private async Task ChangePage(int newPage)
    {
        // Rejects pages below 1, above totalPages, and the current page, so a no-op click causes
        // no re-render and keeps the open cards.
        if (newPage < 1 || newPage > totalPages || newPage == currentPage)
            return;

        currentPage = newPage;
        expandedItems.Clear(); // Sayfa değiştiğinde expanded items'ları temizle
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Sayfa boyutunu değiştirir
    /// </summary>
    private async Task OnPageSizeChanged(ChangeEventArgs e)
    {
        // e.Value holds the chosen option's value text. Anything that does not parse leaves both
        // page size and page unchanged.
        if (int.TryParse(e.Value?.ToString(), out var newSize))
        {
            pageSize = newSize;
            // Returns to page 1 because the old page number may not exist at the new size. For
            // example, page 3 of 23 rows at size 10 has no match at size 50, which has a single
            // page.
            currentPage = 1; // Sayfa boyutu değiştiğinde ilk sayfaya dön
            expandedItems.Clear(); // Sayfa boyutu değiştiğinde expanded items'ları temizle
            await InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// Loading state'i ayarlar
    /// </summary>
    public async Task SetLoading(bool loading)
    {
        // Sets the overlay flag and re-renders through InvokeAsync, so callers outside the
        // renderer's context can use it.
        LoadingPanelVisible = loading;
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Veri ve pagination'ı yeniler
    /// </summary>
    public async Task RefreshData()
    {
        // Resets paging and expansion and hides the overlay. DataSource is not changed here.
        currentPage = 1;
        expandedItems.Clear();
        LoadingPanelVisible = false;
        await InvokeAsync(StateHasChanged);
    }


    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    /// <summary>
    /// Supplies every caption key used in the markup, such as the total, quantity and empty-state
    /// texts.
    /// </summary>
    [Inject]
    private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }

    [Inject]
    Client.Components.Utilities.PermissionManager permissionManager { get; set; }

    [Inject]
    Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

    [Inject]
    Client.Services.MessageBoxManager messageBoxManager { get; set; }

    [Inject]
    Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }

    [Inject]
    HttpClient HttpClient { get; set; }

    [Inject]
    Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }

    [Inject]
    Client.Services.EnumService EnumService { get; set; }

    [Inject]
    Client.Services.DateTimeService DateTimeService { get; set; }

    [Inject]
    IJSRuntime JsRuntime { get; set; }

    [Inject]
    Client.Services.AuthStateMonitorService AuthMonitor { get; set; }

    [Inject]
    Client.Services.ParametreService parametreler { get; set; }
   

    [Inject]
    NavigationManager Navigation { get; set; }

    [Inject]
    Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
    [Inject]
    Client.Services.ApiService Api { get; set; }

    [Inject]
    Client.Services.LoadingManager LoadingManager { get; set; }
    [Inject]
    Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
    /// <summary>
    /// gridId and pageId are passed to FilterComponent as its GridId and PageId parameters in the
    /// render tree.
    /// </summary>
    public string gridId { get; set; } = "aylara-gore-satis-mobil";
    public string pageId { get; set; } = "rapor_aylaragoresatis_mobil";
    }
}
