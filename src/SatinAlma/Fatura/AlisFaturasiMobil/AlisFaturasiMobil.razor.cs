/*
 * Renders invoice records as expandable cards inside a FilterComponent that owns the filter
 * drawer. It fetches the records by POSTing filters to the /fatura/alisfaturasilistpager endpoint.
 * BuildRenderTree hands that component two fragments. RenderFilters builds the drawer's controls
 * from option lists read out of the FilterCache parameter. RenderTargetContent builds the search
 * bar and then either a spinner, the cards with a pagination footer, or an empty-state message.
 * Each change of search text, filters, page or page size sets currentPage and calls
 * LoadMobileData, which replaces mobileFaturaList and totalRowCount; PagedFaturaList then sorts
 * that list and cuts the current page out of it on the client, and card buttons only pass an
 * action name and the record to the parent through OnItemClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Net.Http.Json;
using System.Reflection;
using QUAVINEXModels.Models.Api;
using Newtonsoft.Json.Linq;

namespace Client.Pages.SatinAlma.Fatura.AlisFaturasiMobil
{
    public class AlisFaturasiMobil : ComponentBase
    {
        /// <summary>
        /// Scope attribute added to every element so the component's isolated stylesheet rules
        /// match; the raw markup strings below carry the same literal written out by hand, so a
        /// change here has to be copied into each of them.
        /// </summary>
        private const string CssScope = "b-he7zzx3d5l";

        /// <summary>
        /// Option lists for the filter drawer, each found by its adi name; the getters below read
        /// it on every render, so a new parameter value changes the choices on the next render.
        /// </summary>
        [Parameter] public List<QUAVINEXModels.Models.Api.FiltreDegerListesi> FilterCache { get; set; } = new();
        /// <summary>
        /// Receives the action name chosen on an expanded card ("open", "backup", "tracking" or
        /// "delete") together with that card's record.
        /// </summary>
        [Parameter] public EventCallback<(string Action, AlisFaturasiListModel Item)> OnItemClick { get; set; }
        [Parameter] public EventCallback<AlisFaturasiListModel> OnSelect { get; set; }
        [Parameter] public bool FromPopup { get; set; } = false;

        /// <summary>
        /// Set by the reference capture in BuildRenderTree and null until the FilterComponent has
        /// been rendered; every use below checks for null first.
        /// </summary>
        private Client.Components.FilterComponent.FilterComponent? filterComponent { get; set; }

        /// <summary>
        /// Each of these getters finds the FilterCache entry with the given name and turns its
        /// values into model objects with JObject.ToObject. A missing entry or a null values list
        /// yields an empty list, while an element that is not a JObject makes Cast throw. The lists
        /// are rebuilt on every access, so each render deserializes them again.
        /// </summary>
        private List<MaxIdModel> turItems =>
            FilterCache.FirstOrDefault(l => l.adi == "tur")?.degerleri?.Cast<JObject>()
            .Select(l => l.ToObject<MaxIdModel>()).ToList() ?? new();

        private List<SubeModel> subeItems =>
            FilterCache.FirstOrDefault(l => l.adi == "sube")?.degerleri?.Cast<JObject>()
            .Select(l => l.ToObject<SubeModel>()).ToList() ?? new();

        private List<AmbarModel> depoItems =>
            FilterCache.FirstOrDefault(l => l.adi == "depo")?.degerleri?.Cast<JObject>()
            .Select(l => l.ToObject<AmbarModel>()).ToList() ?? new();

        private List<FaturaTurModel> fatturItems =>
            FilterCache.FirstOrDefault(l => l.adi == "fattur")?.degerleri?.Cast<JObject>()
            .Select(l => l.ToObject<FaturaTurModel>()).ToList() ?? new();

        private List<PersonelModel> personelItems =>
            FilterCache.FirstOrDefault(l => l.adi == "personel")?.degerleri?.Cast<JObject>()
            .Select(l => l.ToObject<PersonelModel>()).ToList() ?? new();

        /// <summary>
        /// Unlike the other lists, these values are taken as plain strings, so each element must
        /// already be a string for Cast to succeed.
        /// </summary>
        private List<string> carihgItems =>
            FilterCache.FirstOrDefault(l => l.adi == "carihg")?.degerleri?.Cast<string>()?.ToList() ?? new();

        private List<GruplarModel> ozelkod1Items =>
            FilterCache.FirstOrDefault(l => l.adi == "ozelkod1")?.degerleri?.Cast<JObject>()
            .Select(l => l.ToObject<GruplarModel>()).ToList() ?? new();

        private List<GruplarModel> ozelkod2Items =>
            FilterCache.FirstOrDefault(l => l.adi == "ozelkod2")?.degerleri?.Cast<JObject>()
            .Select(l => l.ToObject<GruplarModel>()).ToList() ?? new();

        private List<GruplarModel> ozelkod3Items =>
            FilterCache.FirstOrDefault(l => l.adi == "ozelkod3")?.degerleri?.Cast<JObject>()
            .Select(l => l.ToObject<GruplarModel>()).ToList() ?? new();

        private List<GruplarModel> ozelkod4Items =>
            FilterCache.FirstOrDefault(l => l.adi == "ozelkod4")?.degerleri?.Cast<JObject>()
            .Select(l => l.ToObject<GruplarModel>()).ToList() ?? new();

        /// <summary>
        /// Hand-written render tree: the number passed to each builder call is the sequence number
        /// Blazor uses to match output between renders, so it must stay fixed for its call site.
        /// Gaps in the numbering are harmless, but renumbering existing calls or computing numbers
        /// at run time defeats the diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Components.FilterComponent.FilterComponent>(0);
            // Lets the filter component start a reload; OnFilterApply resets to page 1 and closes
            // open cards first.
            builder.AddComponentParameter(1, "OnFilterApply", EventCallback.Factory.Create(this, OnFilterApply));
            builder.AddComponentParameter(2, "GridId", gridId);
            builder.AddComponentParameter(3, "PageId", pageId);
            // Both content slots are passed as RenderFragment delegates, so the methods run
            // whenever FilterComponent renders them and always read this component's current
            // fields.
            builder.AddAttribute(4, "FiltersFragment", (RenderFragment)RenderFilters);
            builder.AddAttribute(84, "TargetContent", (RenderFragment)RenderTargetContent);
            // Stores the rendered FilterComponent instance so this class can read its active
            // filters and toggle its drawer.
            builder.AddComponentReferenceCapture(346, value => filterComponent = (Client.Components.FilterComponent.FilterComponent)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the drawer's controls: one date filter and one CustomFilterComponent per filter.
        /// TextFieldName and ValueFieldName are property names given as strings, so renaming a
        /// property on an item model does not update them.
        /// </summary>
        private void RenderFilters(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Components.FilterComponent.DateFilterComponent>(5);
            builder.AddComponentParameter(6, "Caption", Localizer["tarih"].Value);
            builder.AddComponentParameter(7, "Name", "a_tarih");
            builder.CloseComponent();

            // Approval choices, with key 1 for approved and 0 for not approved; the defaults list
            // repeats both pairs, so the control starts with both as its default values.
            var onayItems = new Dictionary<int, string>
            {
                { 1, Localizer["onayli"].Value },
                { 0, Localizer["onaysiz"].Value }
            }.ToList();
            var onayDefaults = new List<KeyValuePair<int, string>>
            {
                new(1, Localizer["onayli"].Value),
                new(0, Localizer["onaysiz"].Value)
            };

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<KeyValuePair<int, string>>>(9);
            builder.AddComponentParameter(10, "Items", onayItems);
            builder.AddComponentParameter(11, "DefaultValues", onayDefaults);
            builder.AddComponentParameter(12, "TextFieldName", "Value");
            builder.AddComponentParameter(13, "ValueFieldName", "Key");
            builder.AddComponentParameter(14, "Caption", Localizer["onaydurumu"].Value);
            builder.AddComponentParameter(15, "Name", "onay");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<MaxIdModel>>(17);
            builder.AddComponentParameter(18, "Items", turItems);
            builder.AddComponentParameter(19, "Caption", Localizer["faturaturu"].Value);
            builder.AddComponentParameter(20, "Name", "a_tur");
            builder.AddComponentParameter(21, "TextFieldName", "Adi");
            builder.AddComponentParameter(22, "ValueFieldName", "Id");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<SubeModel>>(24);
            builder.AddComponentParameter(25, "Items", subeItems);
            builder.AddComponentParameter(26, "Caption", Localizer["sube"].Value);
            builder.AddComponentParameter(27, "Name", "sube");
            builder.AddComponentParameter(28, "TextFieldName", "adi");
            builder.AddComponentParameter(29, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<AmbarModel>>(31);
            builder.AddComponentParameter(32, "Items", depoItems);
            builder.AddComponentParameter(33, "Caption", Localizer["depo"].Value);
            builder.AddComponentParameter(34, "Name", "ambar");
            builder.AddComponentParameter(35, "TextFieldName", "adi");
            builder.AddComponentParameter(36, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<FaturaTurModel>>(38);
            builder.AddComponentParameter(39, "Items", fatturItems);
            builder.AddComponentParameter(40, "Caption", Localizer["faturaturu"].Value);
            builder.AddComponentParameter(41, "Name", "a_fattur");
            builder.AddComponentParameter(42, "TextFieldName", "adi");
            builder.AddComponentParameter(43, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<PersonelModel>>(45);
            builder.AddComponentParameter(46, "Items", personelItems);
            builder.AddComponentParameter(47, "Caption", Localizer["personel"].Value);
            builder.AddComponentParameter(48, "Name", "a_personel");
            builder.AddComponentParameter(49, "TextFieldName", "a_adi");
            builder.AddComponentParameter(50, "ValueFieldName", "a_id");
            builder.CloseComponent();

            // Items here are plain strings, so no TextFieldName or ValueFieldName is passed.
            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<string>>(52);
            builder.AddComponentParameter(53, "Items", carihgItems);
            builder.AddComponentParameter(54, "Caption", Localizer["carihesapgrubu"].Value);
            builder.AddComponentParameter(55, "Name", "carihg");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<GruplarModel>>(57);
            builder.AddComponentParameter(58, "Items", ozelkod1Items);
            builder.AddComponentParameter(59, "Caption", Localizer["ozelkod1"].Value);
            builder.AddComponentParameter(60, "Name", "ozelkod1");
            builder.AddComponentParameter(61, "TextFieldName", "adi");
            builder.AddComponentParameter(62, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<GruplarModel>>(64);
            builder.AddComponentParameter(65, "Items", ozelkod2Items);
            builder.AddComponentParameter(66, "Caption", Localizer["ozelkod2"].Value);
            builder.AddComponentParameter(67, "Name", "ozelkod2");
            builder.AddComponentParameter(68, "TextFieldName", "adi");
            builder.AddComponentParameter(69, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<GruplarModel>>(71);
            builder.AddComponentParameter(72, "Items", ozelkod3Items);
            builder.AddComponentParameter(73, "Caption", Localizer["ozelkod3"].Value);
            builder.AddComponentParameter(74, "Name", "ozelkod3");
            builder.AddComponentParameter(75, "TextFieldName", "adi");
            builder.AddComponentParameter(76, "ValueFieldName", "id");
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.FilterComponent.CustomFilterComponent<GruplarModel>>(78);
            builder.AddComponentParameter(79, "Items", ozelkod4Items);
            builder.AddComponentParameter(80, "Caption", Localizer["ozelkod4"].Value);
            builder.AddComponentParameter(81, "Name", "ozelkod4");
            builder.AddComponentParameter(82, "TextFieldName", "adi");
            builder.AddComponentParameter(83, "ValueFieldName", "id");
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the page body: a sticky header with the search input and filter button, then one
        /// of three states, which are the spinner while LoadingPanelVisible is set, the cards and
        /// pagination when mobileFaturaList has rows, or the empty-state message.
        /// </summary>
        private void RenderTargetContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(85, "div");
            builder.AddAttribute(86, "class", "chim-container");
            builder.AddAttribute(87, CssScope);

            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", "chim-header-sticky");
            builder.AddAttribute(90, CssScope);
            builder.OpenElement(91, "div");
            builder.AddAttribute(92, "class", "chim-controls-card");
            builder.AddAttribute(93, CssScope);

            builder.OpenElement(94, "div");
            builder.AddAttribute(95, "class", "chim-search-inline");
            builder.AddAttribute(96, CssScope);
            builder.AddMarkupContent(97, "<i class=\"las la-search chim-search-icon\" b-he7zzx3d5l></i>");
            builder.OpenElement(98, "input");
            builder.AddAttribute(99, "type", "text");
            builder.AddAttribute(100, "class", "chim-search-input");
            builder.AddAttribute(101, "placeholder", Localizer["belgenovecariara"].Value + "...");
            builder.AddAttribute(102, "value", mobileSearchText);
            // oninput fires on every keystroke, and each one starts a new LoadMobileData; the
            // loadVersion check there drops the responses of earlier keystrokes.
            builder.AddAttribute(103, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchInput));
            builder.AddAttribute(104, CssScope);
            builder.CloseElement();
            // The clear button appears only while there is search text, and its click is kept from
            // bubbling to enclosing elements.
            if (!string.IsNullOrEmpty(mobileSearchText))
            {
                builder.OpenElement(105, "button");
                builder.AddAttribute(106, "class", "chim-search-clear");
                builder.AddAttribute(107, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearMobileSearch));
                builder.AddEventStopPropagationAttribute(108, "onclick", true);
                builder.AddAttribute(109, CssScope);
                builder.AddMarkupContent(110, "<i class=\"las la-times\" b-he7zzx3d5l></i>");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(112, "button");
            // Marked active while the drawer is open; before the reference is captured it counts
            // as closed.
            builder.AddAttribute(113, "class", "chim-filter-btn " + ((filterComponent?.DrawerOpen ?? false) ? "active" : ""));
            // Flips the drawer state directly on the captured FilterComponent and does nothing
            // until the reference exists.
            builder.AddAttribute(114, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (filterComponent != null)
                    filterComponent.DrawerOpen = !filterComponent.DrawerOpen;
            }));
            builder.AddEventStopPropagationAttribute(115, "onclick", true);
            builder.AddAttribute(116, CssScope);
            builder.AddMarkupContent(117, "<i class=\"las la-filter\" b-he7zzx3d5l></i>");
            // Badge with the number of active filters, hidden when that number is zero;
            // GetActiveFilterCount is called twice per render, once for the test and once for the
            // text.
            if (GetActiveFilterCount() > 0)
            {
                builder.OpenElement(118, "span");
                builder.AddAttribute(119, "class", "chim-filter-badge");
                builder.AddAttribute(120, CssScope);
                builder.AddContent(121, GetActiveFilterCount());
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            if (LoadingPanelVisible)
            {
                builder.OpenElement(122, "div");
                builder.AddAttribute(123, "class", "chim-loading-overlay");
                builder.AddAttribute(124, CssScope);
                builder.AddMarkupContent(125, "<div class=\"chim-spinner\" b-he7zzx3d5l><div class=\"chim-spinner-ring\" b-he7zzx3d5l></div><div class=\"chim-spinner-ring\" b-he7zzx3d5l></div><div class=\"chim-spinner-ring\" b-he7zzx3d5l></div></div>");
                builder.OpenElement(126, "p");
                builder.AddAttribute(127, "class", "chim-loading-text");
                builder.AddAttribute(128, CssScope);
                builder.AddContent(129, Localizer["verileryukleniyor"].Value + "...");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (mobileFaturaList != null && mobileFaturaList.Any())
            {
                builder.OpenElement(130, "div");
                builder.AddAttribute(131, "class", "chim-list-container");
                builder.AddAttribute(132, "id", "chimFaturaContainer");
                builder.AddAttribute(133, CssScope);

                // Every card reuses the same sequence numbers, which Blazor allows inside loops;
                // with no key set, cards are matched between renders by position.
                foreach (var data in PagedFaturaList)
                {
                    RenderCard(builder, data);
                }

                RenderPagination(builder);

                builder.CloseElement();
            }
            else if (!LoadingPanelVisible)
            {
                builder.OpenElement(335, "div");
                builder.AddAttribute(336, "class", "chim-empty-state");
                builder.AddAttribute(337, CssScope);
                builder.AddMarkupContent(338, "<i class=\"las la-inbox\" b-he7zzx3d5l></i>");
                builder.OpenElement(339, "h3");
                builder.AddAttribute(340, CssScope);
                builder.AddContent(341, Localizer["veribulunamadi"].Value);
                builder.CloseElement();
                builder.OpenElement(343, "p");
                builder.AddAttribute(344, CssScope);
                builder.AddContent(345, Localizer["secilenkriterlereuygunveribulunamadi"].Value);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Builds one card. The header shows c_adi, a_tarih, Belge_Tur and two quick stats. When
        /// the card is expanded it also gets a detail grid and the action buttons. A click anywhere
        /// on the card toggles its expanded state.
        /// </summary>
        private void RenderCard(RenderTreeBuilder builder, AlisFaturasiListModel data)
        {
            builder.OpenElement(134, "div");
            // The expanded class is recomputed from expandedItems on each render.
            builder.AddAttribute(135, "class", "chim-card " + (IsExpanded(data) ? "expanded" : ""));
            builder.AddAttribute(136, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleExpand(data)));
            builder.AddAttribute(137, CssScope);

            builder.OpenElement(138, "div");
            builder.AddAttribute(139, "class", "chim-card-header");
            builder.AddAttribute(140, CssScope);

            builder.OpenElement(141, "div");
            builder.AddAttribute(142, "class", "chim-card-title-row");
            builder.AddAttribute(143, CssScope);
            builder.OpenElement(144, "div");
            builder.AddAttribute(145, "class", "chim-card-title-block");
            builder.AddAttribute(146, CssScope);
            builder.OpenElement(147, "h3");
            builder.AddAttribute(148, "class", "chim-card-title");
            builder.AddAttribute(149, CssScope);
            builder.AddContent(150, data.c_adi);
            builder.CloseElement();
            builder.OpenElement(152, "span");
            builder.AddAttribute(153, "class", "chim-card-subtitle");
            builder.AddAttribute(154, CssScope);
            // The header uses a fixed day/month/year pattern, while the detail row for the same
            // field prints the value in the current culture's default format.
            builder.AddContent(155, data.a_tarih.ToString("dd/MM/yyyy"));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(157, "div");
            builder.AddAttribute(158, "class", "chim-card-badge-col");
            builder.AddAttribute(159, CssScope);
            builder.OpenElement(160, "span");
            builder.AddAttribute(161, "class", "chim-tip-badge");
            builder.AddAttribute(162, CssScope);
            builder.AddContent(163, data.Belge_Tur);
            builder.CloseElement();
            builder.AddMarkupContent(164, "<i class=\"las la-chevron-down chim-expand-icon\" b-he7zzx3d5l></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(166, "div");
            builder.AddAttribute(167, "class", "chim-quick-stats");
            builder.AddAttribute(168, CssScope);
            builder.OpenElement(169, "div");
            builder.AddAttribute(170, "class", "chim-stat chim-stat-primary");
            builder.AddAttribute(171, CssScope);
            builder.OpenElement(172, "span");
            builder.AddAttribute(173, "class", "chim-stat-label");
            builder.AddAttribute(174, CssScope);
            builder.AddContent(175, Localizer["tutar"].Value);
            builder.CloseElement();
            builder.OpenElement(177, "span");
            builder.AddAttribute(178, "class", "chim-stat-value");
            builder.AddAttribute(179, CssScope);
            // a_tuttop can be null and then shows a dash; otherwise it gets two decimals with
            // group separators in the current culture, e.g. 1234.5 becomes 1,234.50 under en-US.
            builder.AddContent(180, data.a_tuttop?.ToString("N2") ?? "-");
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(182, "div");
            builder.AddAttribute(183, "class", "chim-stat chim-stat-secondary");
            builder.AddAttribute(184, CssScope);
            builder.OpenElement(185, "span");
            builder.AddAttribute(186, "class", "chim-stat-label");
            builder.AddAttribute(187, CssScope);
            builder.AddContent(188, Localizer["onay"].Value);
            builder.CloseElement();
            builder.OpenElement(190, "span");
            // a_kesin picks both the colour class (text-success or text-warning) and the text,
            // approved or awaiting approval.
            builder.AddAttribute(191, "class", "chim-stat-value chim-stat-truncate " + (data.a_kesin ? "text-success" : "text-warning"));
            builder.AddAttribute(192, CssScope);
            builder.AddContent(193, data.a_kesin ? Localizer["onaylandi"].Value : Localizer["onaybekleniyor"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            if (IsExpanded(data))
            {
                builder.OpenElement(194, "div");
                builder.AddAttribute(195, "class", "chim-card-content");
                // Stops clicks inside the expanded area from bubbling to the card's own onclick,
                // which would otherwise collapse the card whenever a detail or button is pressed.
                builder.AddEventStopPropagationAttribute(196, "onclick", true);
                builder.AddAttribute(197, CssScope);
                builder.OpenElement(198, "div");
                builder.AddAttribute(199, "class", "chim-detail-grid");
                builder.AddAttribute(200, CssScope);

                // Detail rows follow the order of GridColumns; a column whose value is null or
                // prints as empty is skipped, so cards can show different numbers of rows.
                foreach (var column in GridColumns)
                {
                    var value = GetPropertyValue(data, column.FieldName);
                    if (string.IsNullOrEmpty(value))
                        continue;

                    builder.OpenElement(201, "div");
                    builder.AddAttribute(202, "class", "chim-detail-item");
                    builder.AddAttribute(203, CssScope);
                    builder.AddMarkupContent(204, "<i class=\"las la-tag\" b-he7zzx3d5l></i>");
                    builder.OpenElement(205, "div");
                    builder.AddAttribute(206, "class", "chim-detail-info");
                    builder.AddAttribute(207, CssScope);
                    builder.OpenElement(208, "span");
                    builder.AddAttribute(209, "class", "chim-detail-label");
                    builder.AddAttribute(210, CssScope);
                    builder.AddContent(211, column.Caption);
                    builder.CloseElement();
                    builder.OpenElement(213, "span");
                    builder.AddAttribute(214, "class", "chim-detail-value");
                    builder.AddAttribute(215, CssScope);
                    builder.AddContent(216, FormatValue(value, column.Format));
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(217, "div");
                builder.AddAttribute(218, "class", "chim-actions");
                // A second stop on the action bar, so pressing a button never reaches ToggleExpand
                // on the card.
                builder.AddEventStopPropagationAttribute(219, "onclick", true);
                builder.AddAttribute(220, CssScope);

                builder.OpenElement(221, "button");
                builder.AddAttribute(222, "class", "chim-action-btn chim-btn-success");
                // Each button passes only its own action name; what happens next is decided by the
                // parent's OnItemClick handler.
                builder.AddAttribute(223, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("open", data)));
                builder.AddAttribute(224, CssScope);
                builder.AddMarkupContent(225, "<i class=\"las la-eye\" b-he7zzx3d5l></i> ");
                builder.AddContent(226, Localizer["incele"].Value);
                builder.CloseElement();

                builder.OpenElement(228, "button");
                builder.AddAttribute(229, "class", "chim-action-btn chim-btn-primary");
                builder.AddAttribute(230, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("backup", data)));
                builder.AddAttribute(231, CssScope);
                builder.AddMarkupContent(232, "<i class=\"las la-copy\" b-he7zzx3d5l></i> ");
                builder.AddContent(233, Localizer["kopyala"].Value);
                builder.CloseElement();

                builder.OpenElement(235, "button");
                builder.AddAttribute(236, "class", "chim-action-btn chim-btn-info");
                builder.AddAttribute(237, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("tracking", data)));
                builder.AddAttribute(238, CssScope);
                builder.AddMarkupContent(239, "<i class=\"las la-link\" b-he7zzx3d5l></i> ");
                builder.AddContent(240, Localizer["takiplinki"].Value);
                builder.CloseElement();

                builder.OpenElement(242, "button");
                builder.AddAttribute(243, "class", "chim-action-btn chim-btn-danger");
                builder.AddAttribute(244, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCardClick("delete", data)));
                builder.AddAttribute(245, CssScope);
                builder.AddMarkupContent(246, "<i class=\"las la-trash\" b-he7zzx3d5l></i> ");
                builder.AddContent(247, Localizer["sil"].Value);
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Footer with first, previous, next and last buttons, the page indicator, a page-size
        /// selector and the range of rows shown. The buttons disable themselves at either end, and
        /// ChangePage also clamps the requested page into 1..totalPages.
        /// </summary>
        private void RenderPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(248, "div");
            builder.AddAttribute(249, "class", "chim-pagination-footer");
            builder.AddAttribute(250, "id", "chimPaginationFooter");
            builder.AddAttribute(251, CssScope);

            builder.OpenElement(252, "div");
            builder.AddAttribute(253, "class", "chim-pagination-controls");
            builder.AddAttribute(254, CssScope);

            builder.OpenElement(255, "button");
            builder.AddAttribute(256, "class", "chim-page-btn");
            // A false value makes Blazor leave out the disabled attribute entirely, so the buttons
            // are enabled on the pages in between.
            builder.AddAttribute(257, "disabled", currentPage <= 1);
            builder.AddAttribute(258, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(1)));
            builder.AddEventStopPropagationAttribute(259, "onclick", true);
            builder.AddAttribute(260, CssScope);
            builder.AddMarkupContent(261, "<i class=\"las la-angle-double-left\" b-he7zzx3d5l></i>");
            builder.CloseElement();

            builder.OpenElement(263, "button");
            builder.AddAttribute(264, "class", "chim-page-btn");
            builder.AddAttribute(265, "disabled", currentPage <= 1);
            builder.AddAttribute(266, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage - 1)));
            builder.AddEventStopPropagationAttribute(267, "onclick", true);
            builder.AddAttribute(268, CssScope);
            builder.AddMarkupContent(269, "<i class=\"las la-angle-left\" b-he7zzx3d5l></i>");
            builder.CloseElement();

            builder.OpenElement(271, "div");
            builder.AddAttribute(272, "class", "chim-page-info");
            builder.AddAttribute(273, CssScope);
            builder.OpenElement(274, "span");
            builder.AddAttribute(275, "class", "chim-page-current");
            builder.AddAttribute(276, CssScope);
            builder.AddContent(277, currentPage);
            builder.CloseElement();
            builder.AddMarkupContent(279, "<span class=\"chim-page-sep\" b-he7zzx3d5l>/</span>");
            builder.OpenElement(280, "span");
            builder.AddAttribute(281, "class", "chim-page-total");
            builder.AddAttribute(282, CssScope);
            builder.AddContent(283, totalPages);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(285, "button");
            builder.AddAttribute(286, "class", "chim-page-btn");
            builder.AddAttribute(287, "disabled", currentPage >= totalPages);
            builder.AddAttribute(288, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage + 1)));
            builder.AddEventStopPropagationAttribute(289, "onclick", true);
            builder.AddAttribute(290, CssScope);
            builder.AddMarkupContent(291, "<i class=\"las la-angle-right\" b-he7zzx3d5l></i>");
            builder.CloseElement();

            builder.OpenElement(293, "button");
            builder.AddAttribute(294, "class", "chim-page-btn");
            builder.AddAttribute(295, "disabled", currentPage >= totalPages);
            builder.AddAttribute(296, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(totalPages)));
            builder.AddEventStopPropagationAttribute(297, "onclick", true);
            builder.AddAttribute(298, CssScope);
            builder.AddMarkupContent(299, "<i class=\"las la-angle-double-right\" b-he7zzx3d5l></i>");
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(301, "div");
            builder.AddAttribute(302, "class", "chim-pagination-details");
            builder.AddAttribute(303, CssScope);

            // Only 20, 50 and 100 are offered; the option equal to pageSize is marked selected, so
            // any other size would leave none marked.
            builder.OpenElement(304, "select");
            builder.AddAttribute(305, "class", "chim-page-size");
            builder.AddAttribute(306, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPageSizeChanged));
            builder.AddEventStopPropagationAttribute(307, "onclick", true);
            builder.AddAttribute(308, CssScope);
            builder.OpenElement(309, "option");
            builder.AddAttribute(310, "value", "20");
            builder.AddAttribute(311, "selected", pageSize == 20);
            builder.AddAttribute(312, CssScope);
            builder.AddContent(313, "20 " + Localizer["kayit"].Value);
            builder.CloseElement();
            builder.OpenElement(315, "option");
            builder.AddAttribute(316, "value", "50");
            builder.AddAttribute(317, "selected", pageSize == 50);
            builder.AddAttribute(318, CssScope);
            builder.AddContent(319, "50 " + Localizer["kayit"].Value);
            builder.CloseElement();
            builder.OpenElement(321, "option");
            builder.AddAttribute(322, "value", "100");
            builder.AddAttribute(323, "selected", pageSize == 100);
            builder.AddAttribute(324, CssScope);
            builder.AddContent(325, "100 " + Localizer["kayit"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(327, "span");
            builder.AddAttribute(328, "class", "chim-page-text");
            builder.AddAttribute(329, CssScope);
            // Shows the first and last row number of the page and the total: page 3 with pageSize
            // 20 and totalRowCount 45 gives (3-1)*20+1 = 41 and Math.Min(60, 45) = 45, so "41-45 /
            // 45".
            builder.AddContent(330, (currentPage - 1) * pageSize + 1);
            builder.AddContent(331, "-");
            builder.AddContent(332, Math.Min(currentPage * pageSize, totalRowCount));
            builder.AddContent(333, " / ");
            builder.AddContent(334, totalRowCount);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Counts what the FilterComponent reports as active and returns 0 while no reference has
        /// been captured. The count comes straight from GetActiveFilters, so it can include filters
        /// that LoadMobileData later skips for having an empty FilterValue1.
        /// </summary>
        private int GetActiveFilterCount()
        {
            if (filterComponent == null) return 0;
            var filters = filterComponent.GetActiveFilters(false);
            return filters.Count;
        }

        /// <summary>
        /// Applies the chosen size and goes back to page 1 before reloading, since the old page may
        /// not exist at the new size: page 5 at 20 rows with 90 rows in total has no counterpart at
        /// 100 rows. A value that does not parse as an int is ignored.
        /// </summary>
        private async Task OnPageSizeChanged(ChangeEventArgs e)
        {
            if (int.TryParse(e.Value?.ToString(), out var newSize))
            {
                pageSize = newSize;
                currentPage = 1;
                await LoadMobileData();
            }
        }

        /// <summary>
        /// Starts true, so the spinner shows from the first render until the newest LoadMobileData
        /// call completes.
        /// </summary>
        bool LoadingPanelVisible { get; set; } = true;


        /// <summary>
        /// Every row returned by the latest completed load; it is replaced as a whole and never
        /// edited in place.
        /// </summary>
        List<AlisFaturasiListModel> mobileFaturaList = new();


        private string mobileSearchText = "";
        private int currentPage = 1;
        private int pageSize = 20;
        private int totalRowCount = 0;
        /// <summary>
        /// Incremented at the start of every LoadMobileData; a load that finds a different value
        /// after an await knows a newer load has begun and leaves all state alone.
        /// </summary>
        private int loadVersion = 0;
        /// <summary>
        /// Records whose cards are open, looked up with AlisFaturasiListModel's equality. It is
        /// emptied on each completed load, filter apply and page change, so open cards are not
        /// carried over to a newly loaded list.
        /// </summary>
        private HashSet<AlisFaturasiListModel> expandedItems = new();

        /// <summary>
        /// Columns of the expanded detail grid, each with a caption, a model property name read by
        /// reflection, and a number format. The field names must match AlisFaturasiListModel
        /// properties exactly, since GetProperty is case-sensitive; a name that does not match
        /// yields an empty string, so its row is silently left out. The list is rebuilt on each
        /// access, so the captions follow the current culture.
        /// </summary>
        private List<(string Caption, string FieldName, string Format)> GridColumns => new()
{
    (Localizer["tarih"], "a_tarih", ""),
    (Localizer["belgeturu"], "Belge_Tur", ""),
    (Localizer["belgeno"], "a_bno", ""),
    (Localizer["chkodu"], "c_kod", ""),
    (Localizer["chadi"], "c_adi", ""),
    (Localizer["kdvtutari"], "a_kdvtop", "N2"),
    (Localizer["tutar"], "a_tuttop", "N2"),
    (Localizer["dovizturu"], "doviz", ""),
    (Localizer["doviztutar"], "a_dtut", "N2"),
    (Localizer["isktutari"], "a_isktop", "N2"),
};

        private bool IsExpanded(AlisFaturasiListModel item)
        {
            return expandedItems.Contains(item);
        }

        /// <summary>
        /// Adds or removes the record and re-renders; called from the card's onclick, so a second
        /// tap closes a card that is open.
        /// </summary>
        private void ToggleExpand(AlisFaturasiListModel item)
        {
            if (expandedItems.Contains(item))
                expandedItems.Remove(item);
            else
                expandedItems.Add(item);

            StateHasChanged();
        }



        /// <summary>
        /// Keeps the raw text, including whitespace-only input that LoadMobileData will not send,
        /// then resets to page 1 and reloads.
        /// </summary>
        private async Task OnSearchInput(ChangeEventArgs e)
        {
            mobileSearchText = e.Value?.ToString() ?? "";
            currentPage = 1;
            await LoadMobileData();
        }

        /// <summary>
        /// Same reset as OnSearchInput with empty text, which also removes the clear button on the
        /// next render.
        /// </summary>
        private async Task ClearMobileSearch()
        {
            mobileSearchText = "";
            currentPage = 1;
            await LoadMobileData();
        }

        /// <summary>
        /// Forwards the action and the record to the parent; when no handler is bound, the click
        /// does nothing.
        /// </summary>
        private async Task HandleCardClick(string action, AlisFaturasiListModel item)
        {

            if (OnItemClick.HasDelegate)
            {
                await OnItemClick.InvokeAsync((action, item));
            }
        }

        /// <summary>
        /// Reads a public property by name through reflection and turns it into text with ToString
        /// in the current culture. An unknown name and a null value both give "", which RenderCard
        /// treats as a row to skip.
        /// </summary>
        private string GetPropertyValue(AlisFaturasiListModel item, string propName)
        {
            var prop = typeof(AlisFaturasiListModel).GetProperty(propName);
            return prop?.GetValue(item)?.ToString() ?? "";
        }

        /// <summary>
        /// Reformats numbers only. With no format, the text comes back unchanged, and text that
        /// does not parse as a decimal is also returned as is. Parsing and printing both use the
        /// current culture, so text printed by GetPropertyValue parses back: a_kdvtop 1234.5
        /// becomes "1234.5" and then, with N2 under en-US, "1,234.50".
        /// </summary>
        private string FormatValue(string value, string format)
        {
            if (string.IsNullOrEmpty(format)) return value;
            if (!decimal.TryParse(value, out var num)) return value;
            return num.ToString(format);
        }



        /// <summary>
        /// Runs when the filters change: it goes back to page 1, closes all cards and reloads with
        /// the new active filters.
        /// </summary>
        private async Task OnFilterApply()
        {
            currentPage = 1;
            expandedItems.Clear();
            await LoadMobileData();
        }





        /// <summary>
        /// Fetches the rows for the current search text and active filters. The request body is a
        /// JSON array of Filtre objects: a search_text entry when the box holds non-whitespace
        /// text, plus each active filter whose FilterValue1 is not empty. Page and page size are
        /// not part of the body; paging is applied afterwards in PagedFaturaList. Being public, the
        /// method can also be called from outside this class.
        /// </summary>
        public async Task LoadMobileData()
        {
            // Example: typing "a" and then "ab" starts loads 1 and 2. When the response to load 1
            // arrives, loadVersion is already 2, so load 1 returns without touching the list, the
            // count or the spinner, and load 2 decides what is shown.
            var version = ++loadVersion;
            try
            {
                LoadingPanelVisible = true;
                // Renders the spinner before the request is sent; InvokeAsync runs the render on
                // the component's dispatcher.
                await this.InvokeAsync(StateHasChanged);

                // The cast requires the registered AuthenticationStateProvider to be a
                // CustomAuthStateProvider; any other provider makes it throw InvalidCastException,
                // which the catch below turns into an empty list.
                var token = ((Client.Providers.CustomAuthStateProvider)authProvider).UserToken;
                var http = Api.GetHttpClient(token!);
                var filters = new List<Filtre>();
                if (!string.IsNullOrWhiteSpace(mobileSearchText))
                {
                    filters.Add(new Filtre()
                    {
                        FilterName = "search_text",
                        FilterValue1 = mobileSearchText
                    });
                }

                // Before the filter component exists this yields no filters, so only the search
                // text is sent.
                var activeFilters = filterComponent?.GetActiveFilters(false) ?? new List<Filtre>();

                foreach (var filter in activeFilters)
                {
                    if (!string.IsNullOrEmpty(filter.FilterValue1))
                    {
                        filters.Add(filter);
                    }
                }

                // ToAbsoluteUri resolves the address against the app's base URI and keeps it
                // unchanged when BaseAddress is already absolute.
                var uri = Navigation.ToAbsoluteUri($"{Client.Utilities.ApiHelper.BaseAddress}/fatura/alisfaturasilistpager");

                var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(filters);
                var stringContent = new StringContent(jsonString, System.Text.Encoding.UTF8, "application/json");

                var response = await http.PostAsync(uri, stringContent);
                // Stale check after the await; the same check follows the body read.
                if (version != loadVersion) return;

                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    if (version != loadVersion) return;
                    var result = Newtonsoft.Json.JsonConvert.DeserializeObject<DevExtremeLoadResult>(json);

                    // The total comes from the server's totalCount, not from the number of rows in
                    // data, so totalPages and the footer follow the server's count.
                    totalRowCount = result?.totalCount ?? 0;

                    // Clamps the page when the new total has fewer pages: on page 4 with pageSize
                    // 20, a total of 45 gives 3 pages, so currentPage becomes 3. With 0 rows
                    // totalPages is 1, so currentPage stays at 1 or above.
                    if (currentPage > totalPages)
                        currentPage = totalPages;

                    // Newtonsoft reads each untyped data element as a JToken; serializing it back
                    // to JSON and deserializing it as AlisFaturasiListModel turns it into the
                    // typed model. A null data array gives an empty list.
                    mobileFaturaList = result?.data
                        ?.Select(d => Newtonsoft.Json.JsonConvert.DeserializeObject<AlisFaturasiListModel>(Newtonsoft.Json.JsonConvert.SerializeObject(d)))
                        ?.ToList() ?? new List<AlisFaturasiListModel>();
                }
                else
                {
                    // A status outside the success range is treated as no rows, with nothing shown
                    // to the user beyond the empty state.
                    mobileFaturaList = new List<AlisFaturasiListModel>();
                    totalRowCount = 0;
                }
            }
            catch (Exception ex)
            {
                // The error is only written to the console; a superseded load returns here without
                // clearing the newer load's data, and its finally block skips the render as well.
                Console.WriteLine($"Mobil veri yükleme hatası: {ex.Message}");
                if (version != loadVersion) return;
                mobileFaturaList = new List<AlisFaturasiListModel>();
                totalRowCount = 0;
            }
            finally
            {
                // Always runs, even after a failure: for the newest load, the spinner is hidden
                // and all cards are collapsed before the final render.
                if (version == loadVersion)
                {
                    LoadingPanelVisible = false;
                    expandedItems.Clear();
                    await this.InvokeAsync(StateHasChanged);
                }
            }
        }

        /// <summary>
        /// Never below 1, so the page arithmetic never uses zero pages; otherwise it rounds up,
        /// e.g. 45 rows at pageSize 20 gives ceil(2.25) = 3.
        /// </summary>
        private int totalPages =>
    totalRowCount <= 0 ? 1 : (int)Math.Ceiling(totalRowCount / (double)pageSize);

        /// <summary>
        /// Clamps the target into 1..totalPages and returns when it equals the current page, so a
        /// click that lands on the same page causes no reload; any other page closes the open cards
        /// and reloads.
        /// </summary>
        private async Task ChangePage(int newPage)
        {
            if (newPage < 1) newPage = 1;
            if (newPage > totalPages) newPage = totalPages;
            if (newPage == currentPage) return;

            currentPage = newPage;
            expandedItems.Clear();
            await LoadMobileData();
        }

        /// <summary>
        /// Sorts the loaded rows by a_tarih with the newest first and returns the slice for
        /// currentPage: page 2 with pageSize 20 skips 20 rows and takes up to 20. It is recomputed
        /// on every access from mobileFaturaList.
        /// </summary>
        private List<AlisFaturasiListModel> PagedFaturaList =>
    mobileFaturaList
        .OrderByDescending(x => x.a_tarih)
        .Skip((currentPage - 1) * pageSize)
        .Take(pageSize)
        .ToList();

        [Microsoft.AspNetCore.Components.Inject] private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Source of every caption; keys are looked up while rendering, so a culture change shows
        /// on the next render.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private HttpClient HttpClient { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Client.Services.EnumService EnumService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Client.Services.DateTimeService DateTimeService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Client.Services.ParametreService parametreler { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Microsoft.AspNetCore.Components.Inject] private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Builds the HttpClient for each load from the signed-in user's token.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject] private Client.Services.ApiService Api { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Client.Services.LoadingManager LoadingManager { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Passed to FilterComponent as GridId and PageId.
        /// </summary>
        public string gridId { get; set; } = "grid-alisfaturasi-ara-mobil";
        public string pageId { get; set; } = "alisfaturasi_mobil";


        /// <summary>
        /// Shape the endpoint's JSON is read into: the rows as untyped objects and the server's
        /// total row count. Newtonsoft matches data and totalCount to the JSON names without regard
        /// to case, and a missing totalCount stays 0.
        /// </summary>
        private class DevExtremeLoadResult
        {
            public object[]? data { get; set; }
            public int totalCount { get; set; }
        }
    }
}
