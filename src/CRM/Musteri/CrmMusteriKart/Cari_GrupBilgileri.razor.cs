/*
 * Shows the group details section of a customer card and keeps the bound `CariModel` in step with
 * what the user picks there. The parent passes in the record, the owning page and a shared list of
 * popup functions; rendering builds a collapsible block of six page-backed select boxes and two
 * account selects. Hesap turu and hesap grubu are stored on the record by name, so the component
 * keeps its own ids for them. On the first render it loads both lookup lists, turns the stored
 * names into those ids and closes the page loader. The four free groups bind straight to the
 * record's id fields and load their options on demand through one shared helper.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Pages.CRM.Musteri.CrmMusteriKart.Grup;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    /// <summary>
    /// Render tree is written by hand, so every element and parameter carries a fixed sequence
    /// number; Blazor diffs by these numbers, so they must stay literal constants and must not be
    /// reused within one builder call.
    /// </summary>
    public class Cari_GrupBilgileri : ComponentBase
    {
        #region Services

        /// <summary>
        /// Resolves every label, tooltip and header text in the render methods by resource key.
        /// </summary>
        [Inject]
        private Microsoft.Extensions.Localization.IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = default!;

        #region Injection

        [Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; } = default!;
        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private Client.Services.MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject]
        private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject]
        private System.Net.Http.HttpClient HttpClient { get; set; } = default!;
        [Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject]
        private Client.Services.EnumService EnumService { get; set; } = default!;
        [Inject]
        private Client.Services.DateTimeService DateTimeService { get; set; } = default!;
        [Inject]
        private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; } = default!;
        [Inject]
        private Client.Services.AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject]
        private Client.Services.ParametreService parametreler { get; set; } = default!;
        [Inject]
        private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; } = default!;
        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; } = default!;
        /// <summary>
        /// Used for every lookup request in this component; its result exposes `Status` and a
        /// `Response` with `DURUM` and `ICERIK`.
        /// </summary>
        [Inject]
        private Client.Services.ApiService Api { get; set; } = default!;
        [Inject]
        private Client.Services.LoadingManager LoadingManager { get; set; } = default!;

        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;

        #endregion

        #endregion

        #region Parameter

        /// <summary>
        /// Record being edited; the value-changed and selecting callbacks write into it directly,
        /// so changes reach the parent without any explicit save here.
        /// </summary>
        [Parameter]
        public QUAVINEXModels.Models.Api.CariModel Cari { get; set; } = default!;

        /// <summary>
        /// Owning page; `OnAfterRenderAsync` calls its `CloseLoader`, and the tab-opening methods
        /// pass it to `OpenPage`.
        /// </summary>
        [Parameter]
        public CrmMusteriKart Page { get; set; } = default!;
        /// <summary>
        /// Handed unchanged to each of the six page select boxes as `PageFunctions`.
        /// </summary>
        [Parameter]
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = default!;

        #endregion

        #region Variable

        /// <summary>
        /// Selected hesap turu id; `Cari` holds only the name (`htur`), so this id is derived from
        /// it on first render and then follows the select box.
        /// </summary>
        protected int? _hturid { get; set; }
        /// <summary>
        /// Selected hesap grubu id, derived from `Cari.hgrp` the same way `_hturid` is derived from
        /// `Cari.htur`.
        /// </summary>
        protected int? _grpid { get; set; }
        /// <summary>
        /// Both lists start empty and stay empty if a load fails, which makes the id lookups below
        /// fall back to a new, empty model.
        /// </summary>
        protected List<QUAVINEXModels.Models.Api.CariHesapTuruModel> HesapTuruList { get; set; } = new();
        protected List<QUAVINEXModels.Models.Api.CariHesapGrubuModel> HesapGrubuList { get; set; } = new();

        #endregion

        #region Render

        /// <summary>
        /// Builds the outer nesting of six divs, the titled tree container and a trailing empty
        /// row; the actual inputs come from `RenderGrupContent`.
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
            // Opened with `TreeViewOpened` true, so the group inputs are shown expanded.
            builder.OpenComponent<QuavinexTreeContent>(13);
            builder.AddComponentParameter(14, "Title", Localizer["grupbilgileri"].Value);
            builder.AddComponentParameter(15, "TreeViewOpened", true);
            // Passes the method group as the child fragment, so the inputs get their own builder
            // and their own sequence-number space.
            builder.AddAttribute(16, "ChildContent", (RenderFragment)RenderGrupContent);
            builder.CloseComponent();
            builder.CloseElement();
            // Placed after the inner row is closed, so this empty row is a sibling inside the flex
            // container rather than a child of the tree row.
            builder.AddMarkupContent(100, "\r\n                    <div class=\"row w-100\"></div>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits eight inputs in order: hesap turu, hesap grubu, groups 1 to 4, then the two
        /// account selects.
        /// </summary>
        private void RenderGrupContent(RenderTreeBuilder builder)
        {
            // Hesap turu select with two bindings: the id goes to `_hturid` and the chosen model's
            // `adi` goes to `Cari.htur`. Picking item id 7 named "Y", for example, leaves
            // `_hturid` = 7 and `Cari.htur` = "Y".
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariHesapTuruModel, Grup.CariHesapTuru>>(17);
            builder.AddComponentParameter(18, "SelectedItemChanged", EventCallback.Factory.Create<CariHesapTuruModel>(this, model => { Cari.htur = model.adi; }));
            // Item lookup resolves an id against the already loaded `HesapTuruList`, so no request
            // is made per lookup.
            builder.AddComponentParameter(19, "CustomGetItem", new Func<int, CariHesapTuruModel>(GetCariHesapTuru));
            builder.AddComponentParameter(20, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(21, "Label", Localizer["hesapturu"].Value);
            builder.AddComponentParameter(22, "InfoTooltip", Localizer["tooltip_finans_cari_grupbilgileri_hesapturu"].Value);
            builder.AddComponentParameter(23, "HeaderText", Localizer["hesapturu"].Value);
            builder.AddComponentParameter(24, "NullText", Localizer["hesapturu"].Value);
            builder.AddComponentParameter(25, "Value", _hturid);
            // Only updates the local id; the record itself changes through `SelectedItemChanged`
            // above.
            builder.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { _hturid = value; }));
            builder.CloseComponent();
            builder.AddMarkupContent(27, "\r\n                            ");

            // Same pattern as hesap turu, but backed by `HesapGrubuList`, `_grpid` and
            // `Cari.hgrp`.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariHesapGrubuModel, Grup.CariHesapGrubu>>(28);
            builder.AddComponentParameter(29, "SelectedItemChanged", EventCallback.Factory.Create<CariHesapGrubuModel>(this, model => { Cari.hgrp = model.adi; }));
            builder.AddComponentParameter(30, "CustomGetItem", new Func<int, CariHesapGrubuModel>(GetCariHesapGrubu));
            builder.AddComponentParameter(31, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(32, "Label", Localizer["hesapgrubu"].Value);
            builder.AddComponentParameter(33, "InfoTooltip", Localizer["tooltip_finans_cari_grupbilgileri_hesapgrubu"].Value);
            builder.AddComponentParameter(34, "HeaderText", Localizer["hesapgrubu"].Value);
            builder.AddComponentParameter(35, "NullText", Localizer["hesapgrubu"].Value);
            builder.AddComponentParameter(36, "Value", _grpid);
            builder.AddComponentParameter(37, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { _grpid = value; }));
            builder.CloseComponent();
            builder.AddMarkupContent(38, "\r\n\r\n\r\n                            ");

            // Group 1 binds its id straight to `Cari.ogrup1_id` and stores the name from the
            // `Selecting` event; a selection with no model stores an empty string, not null.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariGrupModel, Grup.CariGrupTanimlari>>(39);
            builder.AddComponentParameter(40, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<CariGrupModel>>(this, model => { Cari.ogrup1 = model.Model?.adi ?? ""; }));
            builder.AddComponentParameter(41, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(42, "Label", Localizer["grup"].Value + " 1");
            builder.AddComponentParameter(43, "InfoTooltip", Localizer["tooltip_finans_cari_grupbilgileri_grup1"].Value);
            builder.AddComponentParameter(44, "HeaderText", Localizer["grup"].Value + "1");
            builder.AddComponentParameter(45, "NullText", Localizer["grupseciniz"].Value);
            // Options are fetched through the shared helper with group number 1 when the select
            // box calls this function, not at component start.
            builder.AddComponentParameter(46, "CustomDataSource", new Func<List<CariGrupModel>>(() => SelectBox_GetCariGrupList<CariGrupModel>(1)));
            // All four group boxes use the same `CariGrupTanimlari` page type; this pair's number
            // is what sets them apart.
            builder.AddComponentParameter(47, "PageParameters", new (string, object)[] { ("CariGrup", 1) });
            builder.AddComponentParameter(48, "Value", Cari.ogrup1_id);
            builder.AddComponentParameter(49, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Cari.ogrup1_id = value; }));
            builder.CloseComponent();
            builder.AddMarkupContent(50, "\r\n                            ");

            // Group 2 repeats group 1's wiring with `CariGrup2Model`, number 2 and the `ogrup2`
            // fields.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariGrup2Model, Grup.CariGrupTanimlari>>(51);
            builder.AddComponentParameter(52, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<CariGrup2Model>>(this, model => { Cari.ogrup2 = model.Model?.adi ?? ""; }));
            builder.AddComponentParameter(53, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(54, "Label", Localizer["grup"].Value + " 2");
            builder.AddComponentParameter(55, "InfoTooltip", Localizer["tooltip_finans_cari_grupbilgileri_grup2"].Value);
            builder.AddComponentParameter(56, "HeaderText", Localizer["grup"].Value + "2");
            builder.AddComponentParameter(57, "NullText", Localizer["grupseciniz"].Value);
            builder.AddComponentParameter(58, "CustomDataSource", new Func<List<CariGrup2Model>>(() => SelectBox_GetCariGrupList<CariGrup2Model>(2)));
            builder.AddComponentParameter(59, "PageParameters", new (string, object)[] { ("CariGrup", 2) });
            builder.AddComponentParameter(60, "Value", Cari.ogrup2_id);
            builder.AddComponentParameter(61, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Cari.ogrup2_id = value; }));
            builder.CloseComponent();
            builder.AddMarkupContent(62, "\r\n                            ");

            // Group 3 repeats the pattern with `CariGrup3Model`, number 3 and the `ogrup3` fields.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariGrup3Model, Grup.CariGrupTanimlari>>(63);
            builder.AddComponentParameter(64, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<CariGrup3Model>>(this, model => { Cari.ogrup3 = model.Model?.adi ?? ""; }));
            builder.AddComponentParameter(65, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(66, "Label", Localizer["grup"].Value + " 3");
            builder.AddComponentParameter(67, "InfoTooltip", Localizer["tooltip_finans_cari_grupbilgileri_grup3"].Value);
            builder.AddComponentParameter(68, "HeaderText", Localizer["grup"].Value + "3");
            builder.AddComponentParameter(69, "NullText", Localizer["grupseciniz"].Value);
            builder.AddComponentParameter(70, "CustomDataSource", new Func<List<CariGrup3Model>>(() => SelectBox_GetCariGrupList<CariGrup3Model>(3)));
            builder.AddComponentParameter(71, "PageParameters", new (string, object)[] { ("CariGrup", 3) });
            builder.AddComponentParameter(72, "Value", Cari.ogrup3_id);
            builder.AddComponentParameter(73, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Cari.ogrup3_id = value; }));
            builder.CloseComponent();
            builder.AddMarkupContent(74, "\r\n                            ");

            // Group 4 repeats the pattern with `CariGrup4Model`, number 4 and the `ogrup4` fields.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariGrup4Model, Grup.CariGrupTanimlari>>(75);
            builder.AddComponentParameter(76, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<CariGrup4Model>>(this, model => { Cari.ogrup4 = model.Model?.adi ?? ""; }));
            builder.AddComponentParameter(77, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(78, "Label", Localizer["grup"].Value + " 4");
            builder.AddComponentParameter(79, "InfoTooltip", Localizer["tooltip_finans_cari_grupbilgileri_grup4"].Value);
            builder.AddComponentParameter(80, "HeaderText", Localizer["grup"].Value + "4");
            builder.AddComponentParameter(81, "NullText", Localizer["grupseciniz"].Value);
            builder.AddComponentParameter(82, "CustomDataSource", new Func<List<CariGrup4Model>>(() => SelectBox_GetCariGrupList<CariGrup4Model>(4)));
            builder.AddComponentParameter(83, "PageParameters", new (string, object)[] { ("CariGrup", 4) });
            builder.AddComponentParameter(84, "Value", Cari.ogrup4_id);
            builder.AddComponentParameter(85, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Cari.ogrup4_id = value; }));
            builder.CloseComponent();
            builder.AddMarkupContent(86, "\r\n\r\n\r\n                            ");

            // Plain select box with no custom data source or page; the short-term payables account
            // id is bound to `Cari.hpid`.
            builder.OpenComponent<QuavinexModernSelectBoxInput<MuhasebeModel>>(87);
            builder.AddComponentParameter(88, "Label", Localizer["kvborclarhesabi"].Value);
            builder.AddComponentParameter(89, "InfoTooltip", Localizer["tooltip_finans_cari_grupbilgileri_kvborclarhesabi"].Value);
            // Each option is shown as name then code, e.g. `a_adi` "Cash" with `a_kod` "100"
            // displays "Cash - 100".
            builder.AddComponentParameter(90, "DisplayTextExpression", (System.Linq.Expressions.Expression<Func<MuhasebeModel, string>>)(e => e.a_adi + " - " + e.a_kod));
            builder.AddComponentParameter(91, "Value", Cari.hpid);
            builder.AddComponentParameter(92, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Cari.hpid = value; }));
            builder.CloseComponent();
            builder.AddMarkupContent(93, "\r\n                            ");

            // Short-term receivables account, shown the same way but bound to `Cari.hpidsat`.
            builder.OpenComponent<QuavinexModernSelectBoxInput<MuhasebeModel>>(94);
            builder.AddComponentParameter(95, "Label", Localizer["kvalacaklarhesabi"].Value);
            builder.AddComponentParameter(96, "InfoTooltip", Localizer["tooltip_finans_cari_grupbilgileri_kvalacaklarhesabi"].Value);
            builder.AddComponentParameter(97, "DisplayTextExpression", (System.Linq.Expressions.Expression<Func<MuhasebeModel, string>>)(e => e.a_adi + " - " + e.a_kod));
            builder.AddComponentParameter(98, "Value", Cari.hpidsat);
            builder.AddComponentParameter(99, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Cari.hpidsat = value; }));
            builder.CloseComponent();
        }

        #endregion

        #region Functions

        /// <summary>
        /// Opens the hesap turu page in the current tab layout for `Page`; nothing happens when no
        /// layout is available.
        /// </summary>
        protected async Task OpenHesapTuruPage()
        {
            TabPageLayout? tabLayoutPage = TabPageManager.GetTabLayout();
            if (tabLayoutPage != null)
            {
                await tabLayoutPage.OpenPage<Grup.CariHesapTuru>(Page, true);
            }
        }

        /// <summary>
        /// Same as `OpenHesapTuruPage`, for the hesap grubu page.
        /// </summary>
        protected async Task OpenHesapGrubuPage()
        {
            TabPageLayout? tabLayoutPage = TabPageManager.GetTabLayout();
            if (tabLayoutPage != null)
            {
                await tabLayoutPage.OpenPage<Grup.CariHesapGrubu>(Page, true);
            }
        }

        /// <summary>
        /// Runs the loading only once, after the first render, so the select boxes are already on
        /// screen when the lists and derived ids arrive.
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // `Send` is called without awaiting and its result is read directly. A list is
                // taken only when the HTTP status is OK and `DURUM` equals the OK message text.
                var result = Api.Send<List<QUAVINEXModels.Models.Api.CariHesapTuruModel>>(Client.Utilities.EndPoints.CariHesapTuruGetList);
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                {
                    HesapTuruList = result.Response?.ICERIK ?? new();
                }

                // Loaded second, after the hesap turu list, with the same success check.
                var result2 = Api.Send<List<QUAVINEXModels.Models.Api.CariHesapGrubuModel>>(Client.Utilities.EndPoints.CariHesapGrubuGetList);
                if (result2.Status == System.Net.HttpStatusCode.OK && result2.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                {
                    HesapGrubuList = result2.Response?.ICERIK ?? new();
                }
                 // Maps stored names to ids by exact, case-sensitive name match. With `Cari.htur`
                 // = "X" and the list holding id 5 named "X", `_hturid` becomes 5; with no match,
                 // the id comes from a new, empty model instead.
                 _hturid = HesapTuruList.Where(l => l.adi == Cari.htur).FirstOrDefault(new QUAVINEXModels.Models.Api.CariHesapTuruModel()).id;
                 _grpid = HesapGrubuList.Where(l => l.adi == Cari.hgrp).FirstOrDefault(new QUAVINEXModels.Models.Api.CariHesapGrubuModel()).id;
                // Called whether or not either load succeeded, so a failed request still clears
                // the loader.
                Page.CloseLoader();
            }
            return base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Never returns null: an unknown id, or an empty list, yields a new `CariHesapTuruModel`.
        /// </summary>
        protected virtual QUAVINEXModels.Models.Api.CariHesapTuruModel GetCariHesapTuru(int id)
        {
            QUAVINEXModels.Models.Api.CariHesapTuruModel? result = HesapTuruList.Where(l => l.id == id).FirstOrDefault(new QUAVINEXModels.Models.Api.CariHesapTuruModel());

            return result;
        }

        /// <summary>
        /// Same lookup over `HesapGrubuList`, returning a new `CariHesapGrubuModel` when the id is
        /// absent.
        /// </summary>
        protected virtual QUAVINEXModels.Models.Api.CariHesapGrubuModel GetCariHesapGrubu(int id)
        {
            QUAVINEXModels.Models.Api.CariHesapGrubuModel? result = HesapGrubuList.Where(l => l.id == id).FirstOrDefault(new QUAVINEXModels.Models.Api.CariHesapGrubuModel());

            return result;
        }

        /// <summary>
        /// Generic over the element type so one method can serve all four group models; the caller
        /// must pair `T` with the matching number, such as `CariGrup3Model` with 3.
        /// </summary>
        protected virtual List<T> SelectBox_GetCariGrupList<T>(int gruptur)
        {
            Client.Utilities.ApiRequestOption? apiendpoint = null;
            var data = new List<T>();
            // Only 1 through 4 choose an endpoint; any other number leaves `apiendpoint` null.
            switch (gruptur)
            {
                case 1:
                    apiendpoint = Client.Utilities.EndPoints.CariGrup1GetList;
                    data = new List<T>();
                    break;
                case 2:
                    apiendpoint = Client.Utilities.EndPoints.CariGrup2GetList;
                    data = new List<T>();
                    break;
                case 3:
                    apiendpoint = Client.Utilities.EndPoints.CariGrup3GetList;
                    data = new List<T>();
                    break;
                case 4:
                    apiendpoint = Client.Utilities.EndPoints.CariGrup4GetList;
                    data = new List<T>();
                    break;
            }

            // With no endpoint, no request is made and an empty list is returned, e.g. group
            // number 5 gives an empty list.
            if (apiendpoint != null)
            {
                var result = Api.Send<List<T>>(apiendpoint);
                if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                {
                    // A successful call whose content is null also gives an empty list.
                    data = result.Response?.ICERIK ?? new();
                }
            }

            // A failed call returns the empty list set up above, so the select box never receives
            // null.
            return data;
        }

        #endregion
    }
}
