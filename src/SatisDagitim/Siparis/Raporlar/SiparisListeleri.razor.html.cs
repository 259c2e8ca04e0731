/*
 * Declares the filter page's state, its markup, its tab-page plumbing and its injected services.
 * Every filter input writes into the shared request model, which the print handler sends as-is.
 * The branch and warehouse pickers work on model objects while the model stores only their ids, so
 * two object-typed properties convert in both directions. The report type decides reportId (60 or
 * 61), and reportId picks which Excel header-column list the settings popup edits and the export
 * uses. OnInitializedAsync has no awaits, so the filter dictionaries and footer are built before
 * the first render reads them.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.SatisDagitim.Siparis.Raporlar
{
    public partial class SiparisListeleri : global::Microsoft.AspNetCore.Components.ComponentBase, global::Client.Components.Interface.ITabLayoutPage, global::System.IDisposable
    {
        /// <summary>
        /// Keys 1 to 4 are the rapor_tur values that ClickedPrintButton branches on. The dictionary
        /// is filled in OnInitializedAsync and read by the render for the header text and the combo
        /// data.
        /// </summary>
        private Dictionary<int?, string> Filtre_RaporTipi;

        /// <summary>
        /// Keys 1 to 3 are the choices for model.siparis_durum, whose default of 1 is set in
        /// OnCreatingPage. Only the key is sent to the server.
        /// </summary>
        private Dictionary<int?, string> Filtre_SiparisDurumu;

        /// <summary>
        /// Assigned by the reference capture when the popup body renders. It is null until then.
        /// </summary>
        private Client.Components.General.GridView grid { get; set; }
        /// <summary>
        /// Assigned when the popup renders. The footer's column-settings button calls Show on it.
        /// </summary>
        private Client.Components.General.Popup HeaderColumnSettingPopup { get; set; }
        /// <summary>
        /// Assigned after the first render. ClickedPrintButton reads rapor, ciktitipi and
        /// tarayicidaac from it, so printing needs this component to have rendered.
        /// </summary>
        private Client.Pages.SatisDagitim.Fatura.Raporlar.RaporComponent raporComponent { get; set; }
        /// <summary>
        /// The single request object that every filter input binds to. It is passed to
        /// RaporComponent and posted to the report endpoint unchanged.
        /// </summary>
        private QUAVINEXModels.Models.Rapor.SiparisListesiRequestModel model { get; set; } = new();
        /// <summary>
        /// For example, rapor_tur 2 gives 60 and rapor_tur 4 gives 61. Any value other than 1 or 2
        /// also gives 61.
        /// </summary>
        public int reportId => model.rapor_tur == 1 || model.rapor_tur == 2 ? 60 : 61;
        /// <summary>
        /// The header-column set for reportId 60. It is reached through ExcelHeaderColumns.
        /// </summary>
        private List<Client.Utilities.ExcelHeaderColumns> ExcelHeaderColumns60 { get; set; }
        /// <summary>
        /// The header-column set for reportId 61. It is reached through ExcelHeaderColumns.
        /// </summary>
        private List<Client.Utilities.ExcelHeaderColumns> ExcelHeaderColumns61 { get; set; }
        /// <summary>
        /// Routes reads and writes to the list for the current reportId. The getter returns the 61
        /// list for any id other than 60. The setter writes only on an exact match, and since
        /// reportId yields only 60 or 61, exactly one list is written. Changing the report type in
        /// the combo therefore switches which list the popup grid shows and the export uses.
        /// </summary>
        private List<Client.Utilities.ExcelHeaderColumns> ExcelHeaderColumns
        {
            get
            {
                if (reportId == 60) return ExcelHeaderColumns60;
                else return ExcelHeaderColumns61;
            }
            set
            {
                if (reportId == 60) ExcelHeaderColumns60 = value;
                if (reportId == 61) ExcelHeaderColumns61 = value;
            }
        }
        /// <summary>
        /// Starts empty so that renders before the background load finishes can call Count and
        /// Where on it.
        /// </summary>
        private List<QUAVINEXModels.Models.Api.SubeModel> SubeList { get; set; } = new();
        /// <summary>
        /// Starts empty for the same reason as SubeList: early renders read Count and Where before
        /// the load completes.
        /// </summary>
        private List<QUAVINEXModels.Models.Api.AmbarModel> DepoList { get; set; } = new();
        /// <summary>
        /// The getter keeps the entries of SubeList whose id is in model.islem_subesi, in SubeList
        /// order. For example, if SubeList has ids 1, 2 and 3 and islem_subesi holds 3 and 1, it
        /// returns the entries for 1 and 3. The setter accepts only a List&lt;SubeModel&gt; and
        /// stores its ids. Any other value, including null, is ignored.
        /// </summary>
        public object selectedsubelist
        {
            get => SubeList.Where(l => model.islem_subesi.Contains(l.id)).Cast<object>().ToList();
            set
            {
                if (value is List<QUAVINEXModels.Models.Api.SubeModel>)
                    model.islem_subesi = (value as List<QUAVINEXModels.Models.Api.SubeModel>).Select(l => l.id).ToList();
            }
        }
        /// <summary>
        /// Works like selectedsubelist, but over DepoList and model.depo_listesi. A value that is
        /// not a List&lt;AmbarModel&gt; leaves the stored ids as they are.
        /// </summary>
        public object selecteddepolist
        {
            get => DepoList.Where(l => model.depo_listesi.Contains(l.id)).Cast<object>().ToList();
            set
            {
                if (value is List<QUAVINEXModels.Models.Api.AmbarModel>)
                    model.depo_listesi = (value as List<QUAVINEXModels.Models.Api.AmbarModel>).Select(l => l.id).ToList();
            }
        }

        /// <summary>
        /// RaporComponent wraps the whole filter panel. Export key 1 (PDF) and key 2 (Excel) are
        /// the ciktitipi values ClickedPrintButton checks: 1 opens the report tab and 2 downloads
        /// Excel. Blazor diffs the tree by sequence number, so each number must stay unique and
        /// unchanged between renders.
        /// </summary>
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::Client.Pages.SatisDagitim.Fatura.Raporlar.RaporComponent>(0);
            __builder.AddComponentParameter(1, "Model", (object)model);
            __builder.AddComponentParameter(2, "PageName", Id);
            __builder.AddComponentParameter(3, "ReportId", reportId);
            __builder.AddComponentParameter(4, "ExportTypes", new Dictionary<int, string>(){{ 1, "PDF" }, { 2, "Excel" }});
            __builder.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(6, "div");
                __builder2.AddAttribute(7, "class", "d-flex flex-column gap-3 w-100");

                // The date filter's header shows both dates in dd.MM.yyyy form.
                __builder2.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<int>>(8);
                __builder2.AddComponentParameter(9, "Caption", "Tarih");
                __builder2.AddComponentParameter(10, "UseHeaderText", true);
                __builder2.AddComponentParameter(11, "HeaderText", model.baslangic_tarih.ToString("dd.MM.yyyy") + " - " + model.bitis_tarih.ToString("dd.MM.yyyy"));
                __builder2.AddAttribute(12, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<global::System.DateTime>>(13);
                    __builder3.AddComponentParameter(14, "Type", global::Client.Components.Models.InputGroupType.DatePicker);
                    __builder3.AddComponentParameter(15, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    __builder3.AddComponentParameter(16, "Label", (string)Localizer["baslangictarihi"]);
                    __builder3.AddComponentParameter(17, "Value", model.baslangic_tarih);
                    __builder3.AddComponentParameter(18, "CssClass", "form-control p-2 d-flex");
                    // The callback is created with this page as its receiver, so Blazor re-renders
                    // the page after the write, and the header text follows the picked date
                    // without an explicit StateHasChanged.
                    __builder3.AddComponentParameter(19, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.DateTime>(this, (global::System.DateTime e) => { model.baslangic_tarih = e; }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(20, "\n\n                ");
                    __builder3.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<global::System.DateTime>>(21);
                    __builder3.AddComponentParameter(22, "Type", global::Client.Components.Models.InputGroupType.DatePicker);
                    __builder3.AddComponentParameter(23, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    __builder3.AddComponentParameter(24, "Label", (string)Localizer["bitistarihi"]);
                    __builder3.AddComponentParameter(25, "Value", model.bitis_tarih);
                    __builder3.AddComponentParameter(26, "CssClass", "form-control p-2 d-flex");
                    __builder3.AddComponentParameter(27, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.DateTime>(this, (global::System.DateTime e) => { model.bitis_tarih = e; }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(28, "\n        ");

                // The cari code range filter. The header joins the two codes with " - ", and null
                // codes show as empty text.
                __builder2.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<int>>(29);
                __builder2.AddComponentParameter(30, "Caption", "Cari");
                __builder2.AddComponentParameter(31, "UseHeaderText", true);
                __builder2.AddComponentParameter(32, "HeaderText", model.cari_baslangic_kod + " - " + model.cari_bitis_kod);
                __builder2.AddAttribute(33, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<string>>(34);
                    __builder3.AddComponentParameter(35, "Type", global::Client.Components.Models.InputGroupType.TextBox);
                    __builder3.AddComponentParameter(36, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    __builder3.AddComponentParameter(37, "Label", (string)Localizer["baslangiccarikodu"]);
                    __builder3.AddComponentParameter(38, "CssClass", "form-control p-2 d-flex");
                    __builder3.AddComponentParameter(39, "Value", model.cari_baslangic_kod);
                    __builder3.AddComponentParameter(40, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, (string __value) => { model.cari_baslangic_kod = __value; }));
                    // ValueExpression gives the input the model member it edits, alongside the
                    // value and the change callback.
                    __builder3.AddComponentParameter(41, "ValueExpression", (global::System.Linq.Expressions.Expression<global::System.Func<string>>)(() => model.cari_baslangic_kod));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(42, "\n                ");
                    __builder3.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<string>>(43);
                    __builder3.AddComponentParameter(44, "Type", global::Client.Components.Models.InputGroupType.TextBox);
                    __builder3.AddComponentParameter(45, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    __builder3.AddComponentParameter(46, "Label", (string)Localizer["bitiscarikodu"]);
                    __builder3.AddComponentParameter(47, "CssClass", "form-control p-2 d-flex");
                    __builder3.AddComponentParameter(48, "Value", model.cari_bitis_kod);
                    __builder3.AddComponentParameter(49, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, (string __value) => { model.cari_bitis_kod = __value; }));
                    __builder3.AddComponentParameter(50, "ValueExpression", (global::System.Linq.Expressions.Expression<global::System.Func<string>>)(() => model.cari_bitis_kod));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(51, "\n\n");

                // The stok code range filter. It binds the same way as the cari filter.
                __builder2.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<int>>(52);
                __builder2.AddComponentParameter(53, "Caption", "Stok");
                __builder2.AddComponentParameter(54, "UseHeaderText", true);
                __builder2.AddComponentParameter(55, "HeaderText", model.stok_baslangic_kod + " - " + model.stok_bitis_kod);
                __builder2.AddAttribute(56, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<string>>(57);
                    __builder3.AddComponentParameter(58, "Type", global::Client.Components.Models.InputGroupType.TextBox);
                    __builder3.AddComponentParameter(59, "Label", (string)Localizer["baslangicstokkodu"]);
                    __builder3.AddComponentParameter(60, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    __builder3.AddComponentParameter(61, "CssClass", "form-control p-2 d-flex");
                    __builder3.AddComponentParameter(62, "Value", model.stok_baslangic_kod);
                    __builder3.AddComponentParameter(63, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, (string __value) => { model.stok_baslangic_kod = __value; }));
                    __builder3.AddComponentParameter(64, "ValueExpression", (global::System.Linq.Expressions.Expression<global::System.Func<string>>)(() => model.stok_baslangic_kod));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(65, "\n        ");
                    __builder3.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<string>>(66);
                    __builder3.AddComponentParameter(67, "Type", global::Client.Components.Models.InputGroupType.TextBox);
                    __builder3.AddComponentParameter(68, "DivCssClass", "align-items-center d-flex p-2 col-6");
                    __builder3.AddComponentParameter(69, "Label", (string)Localizer["bitisstokkodu"]);
                    __builder3.AddComponentParameter(70, "CssClass", "form-control p-2 d-flex");
                    __builder3.AddComponentParameter(71, "Value", model.stok_bitis_kod);
                    __builder3.AddComponentParameter(72, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, (string __value) => { model.stok_bitis_kod = __value; }));
                    __builder3.AddComponentParameter(73, "ValueExpression", (global::System.Linq.Expressions.Expression<global::System.Func<string>>)(() => model.stok_bitis_kod));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddContent(74, "        ");

                // The branch filter's header lists the adi of each selected branch, separated by
                // commas.
                __builder2.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<int>>(75);
                __builder2.AddComponentParameter(76, "Caption", (string)Localizer["sube"]);
                __builder2.AddComponentParameter(77, "UseHeaderText", true);
                // The getter returns a List<object>, so the as-cast succeeds. The empty-sequence
                // fallback only applies if the cast yields null.
                __builder2.AddComponentParameter(78, "HeaderText", string.Join(", ", (selectedsubelist as IEnumerable<object>)?.Cast<QUAVINEXModels.Models.Api.SubeModel>().Select(l => l.adi) ?? Enumerable.Empty<string>()));
                __builder2.AddAttribute(79, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Client.Components.General.QuavinexDropdownBox<global::QUAVINEXModels.Models.Api.SubeModel>>(80);
                    __builder3.AddComponentParameter(81, "ValueFieldName", "id");
                    __builder3.AddComponentParameter(82, "TextFieldName", "adi");
                    __builder3.AddComponentParameter(83, "ListBoxData", (IEnumerable<QUAVINEXModels.Models.Api.SubeModel>)SubeList);
                    // The stored ids are turned back into model objects so the dropdown can mark
                    // them as selected.
                    __builder3.AddComponentParameter(84, "SelectedValues", (object)((selectedsubelist as IEnumerable<object>)?.Cast<QUAVINEXModels.Models.Api.SubeModel>()));
                    // With more than 50 entries the list box renders virtually. For example, 51
                    // branches gives Virtual and 50 gives Entire.
                    __builder3.AddComponentParameter(85, "ListboxRenderMode", SubeList.Count > 50 ? global::DevExpress.Blazor.ListRenderMode.Virtual : global::DevExpress.Blazor.ListRenderMode.Entire);
                    __builder3.AddComponentParameter(86, "SelectionMode", global::DevExpress.Blazor.ListBoxSelectionMode.Multiple);
                    // The selection comes back as object and is cast to List<SubeModel> before the
                    // setter stores its ids. StateHasChanged refreshes the header text.
                    __builder3.AddComponentParameter(87, "SelectedValuesChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, (object e) => { selectedsubelist = (List<QUAVINEXModels.Models.Api.SubeModel>)e; StateHasChanged(); }));
                    __builder3.AddComponentParameter(88, "CloseOnSelected", false);
                    __builder3.AddComponentParameter(89, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                    __builder3.AddComponentParameter(90, "ShowDropdownButton", true);
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(91, "\n        ");

                // The warehouse filter mirrors the branch filter over DepoList, with the same
                // 50-entry threshold for virtual rendering.
                __builder2.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<int>>(92);
                __builder2.AddComponentParameter(93, "Caption", (string)Localizer["depo"]);
                __builder2.AddComponentParameter(94, "UseHeaderText", true);
                __builder2.AddComponentParameter(95, "HeaderText", string.Join(", ", (selecteddepolist as IEnumerable<object>)?.Cast<QUAVINEXModels.Models.Api.AmbarModel>().Select(l => l.adi) ?? Enumerable.Empty<string>()));
                __builder2.AddAttribute(96, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Client.Components.General.QuavinexDropdownBox<global::QUAVINEXModels.Models.Api.AmbarModel>>(97);
                    __builder3.AddComponentParameter(98, "ValueFieldName", "id");
                    __builder3.AddComponentParameter(99, "TextFieldName", "adi");
                    __builder3.AddComponentParameter(100, "ListBoxData", (IEnumerable<QUAVINEXModels.Models.Api.AmbarModel>)DepoList);
                    __builder3.AddComponentParameter(101, "SelectedValues", (object)((selecteddepolist as IEnumerable<object>)?.Cast<QUAVINEXModels.Models.Api.AmbarModel>()));
                    __builder3.AddComponentParameter(102, "ListboxRenderMode", DepoList.Count > 50 ? global::DevExpress.Blazor.ListRenderMode.Virtual : global::DevExpress.Blazor.ListRenderMode.Entire);
                    __builder3.AddComponentParameter(103, "SelectionMode", global::DevExpress.Blazor.ListBoxSelectionMode.Multiple);
                    // The cast to List<AmbarModel> lets the selecteddepolist setter accept the
                    // value and store its ids in model.depo_listesi.
                    __builder3.AddComponentParameter(104, "SelectedValuesChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, (object e) => { selecteddepolist = (List<QUAVINEXModels.Models.Api.AmbarModel>)e; StateHasChanged(); }));
                    __builder3.AddComponentParameter(105, "CloseOnSelected", false);
                    __builder3.AddComponentParameter(106, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                    __builder3.AddComponentParameter(107, "ShowDropdownButton", true);
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(108, "\n    ");

                __builder2.OpenElement(109, "div");
                __builder2.AddAttribute(110, "class", "d-flex flex-column gap-3 w-100");
                __builder2.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<int?>>(111);
                __builder2.AddComponentParameter(112, "Caption", (string)Localizer["raporturu"]);
                __builder2.AddComponentParameter(113, "UseHeaderText", true);
                // If rapor_tur is not a key of the dictionary, the header shows empty text. The
                // int value is matched against the dictionary's int? keys.
                __builder2.AddComponentParameter(114, "HeaderText", Filtre_RaporTipi.TryGetValue(model.rapor_tur, out var filterValue) ? filterValue : string.Empty);
                __builder2.AddAttribute(115, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Client.Components.ComboBoxInput<global::System.Collections.Generic.KeyValuePair<int?, string>, int>>(116);
                    __builder3.AddComponentParameter(117, "AllowSearch", false);
                    __builder3.AddComponentParameter(118, "DivCssClass", "col-12");
                    __builder3.AddComponentParameter(119, "LabelCssClass", "d-none");
                    __builder3.AddComponentParameter(120, "TextFieldName", "Value");
                    __builder3.AddComponentParameter(121, "ValueFieldName", "Key");
                    __builder3.AddComponentParameter(122, "Data", (IEnumerable<KeyValuePair<int?, string>>)Filtre_RaporTipi);
                    __builder3.AddComponentParameter(123, "CssClass", "w-100 p-2 form-control d-flex");
                    __builder3.AddComponentParameter(124, "Value", model.rapor_tur);
                    // StateHasChanged makes reportId, the active header-column list and
                    // RaporComponent's ReportId parameter follow the new report type in the same
                    // render.
                    __builder3.AddComponentParameter(125, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, (int __value) => { model.rapor_tur = __value; StateHasChanged(); }));
                    __builder3.AddComponentParameter(126, "ValueExpression", (global::System.Linq.Expressions.Expression<global::System.Func<int>>)(() => model.rapor_tur));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(127, "\n        ");

                __builder2.OpenComponent<global::Client.Components.FilterComponent.CustomFilterComponent<int?>>(128);
                __builder2.AddComponentParameter(129, "Caption", (string)Localizer["siparisdurumu"]);
                __builder2.AddComponentParameter(130, "UseHeaderText", true);
                // A siparis_durum value that is not a key of the dictionary leaves the header
                // empty.
                __builder2.AddComponentParameter(131, "HeaderText", Filtre_SiparisDurumu.TryGetValue(model.siparis_durum, out var filterValue2) ? filterValue2 : string.Empty);
                __builder2.AddAttribute(132, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Client.Components.ComboBoxInput<global::System.Collections.Generic.KeyValuePair<int?, string>, int>>(133);
                    __builder3.AddComponentParameter(134, "AllowSearch", false);
                    __builder3.AddComponentParameter(135, "DivCssClass", "col-12");
                    __builder3.AddComponentParameter(136, "LabelCssClass", "d-none");
                    __builder3.AddComponentParameter(137, "TextFieldName", "Value");
                    __builder3.AddComponentParameter(138, "ValueFieldName", "Key");
                    __builder3.AddComponentParameter(139, "Data", (IEnumerable<KeyValuePair<int?, string>>)Filtre_SiparisDurumu);
                    __builder3.AddComponentParameter(140, "CssClass", "w-100 p-2 form-control d-flex");
                    __builder3.AddComponentParameter(141, "Value", model.siparis_durum);
                    // Only the integer key is stored in the model, and the header text is looked
                    // up again on the next render.
                    __builder3.AddComponentParameter(142, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, (int __value) => { model.siparis_durum = __value; StateHasChanged(); }));
                    __builder3.AddComponentParameter(143, "ValueExpression", (global::System.Linq.Expressions.Expression<global::System.Func<int>>)(() => model.siparis_durum));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }));
            // Runs after render. Until it runs, ClickedPrintButton cannot reach the component's
            // rapor and output settings.
            __builder.AddComponentReferenceCapture(144, (__value) => {
                raporComponent = (global::Client.Pages.SatisDagitim.Fatura.Raporlar.RaporComponent)__value;
            });
            __builder.CloseComponent();
            __builder.AddMarkupContent(145, "\n\n");

            // The popup edits the header-column list for the current reportId.
            __builder.OpenComponent<global::Client.Components.General.Popup>(146);
            __builder.AddComponentParameter(147, "Width", "50vw");
            __builder.AddComponentParameter(148, "Height", "40vh");
            __builder.AddAttribute(149, "Body", (global::Microsoft.AspNetCore.Components.RenderFragment<global::DevExpress.Blazor.IPopupElementInfo>)((PopupContext) => (__builder2) => {
                __builder2.OpenElement(150, "div");
                __builder2.AddAttribute(151, "class", "col-12 overflow-auto");
                __builder2.OpenComponent<global::Client.Components.General.GridView>(152);
                // The grid is bound to the list objects themselves, not to copies. Edits made here
                // change the items that ClickedPrintButton passes to
                // ExcelExportService.ExportToExcel on the next export.
                __builder2.AddComponentParameter(153, "Data", (object)ExcelHeaderColumns);
                __builder2.AddComponentParameter(154, "style", "height: 40vh;");
                __builder2.AddComponentParameter(155, "ValidationEnabled", false);
                __builder2.AddComponentParameter(156, "VirtualScrollingEnabled", true);
                __builder2.AddComponentParameter(157, "Pager", false);
                __builder2.AddAttribute(158, "Columns", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(159);
                    __builder3.AddComponentParameter(160, "Caption", (string)Localizer["kolonadi"]);
                    __builder3.AddComponentParameter(161, "FieldName", "column_name");
                    __builder3.AddComponentParameter(162, "Width", "auto");
                    __builder3.AddComponentParameter(163, "MinWidth", 50);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(164, "\n                    ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(165);
                    __builder3.AddComponentParameter(166, "Caption", (string)Localizer["gorunenadi"]);
                    __builder3.AddComponentParameter(167, "FieldName", "display_name");
                    __builder3.AddComponentParameter(168, "Width", "auto");
                    __builder3.AddComponentParameter(169, "MinWidth", 50);
                    __builder3.AddAttribute(170, "CellDisplayTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext>)((context) => (__builder4) => {
                        __builder4.OpenComponent<global::DevExpress.Blazor.DxTextBox>(171);
                        __builder4.AddComponentParameter(172, "Text", (string)context.Value);
                        __builder4.AddComponentParameter(173, "TextExpression", (global::System.Linq.Expressions.Expression<global::System.Func<string>>)(() => (string)context.Value));
                        // Writes the typed text straight into display_name on the row's
                        // ExcelHeaderColumns item.
                        __builder4.AddComponentParameter(174, "TextChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, (string value) => { ((Client.Utilities.ExcelHeaderColumns)context.DataItem).display_name = value; }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(175, "\n                    ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(176);
                    __builder3.AddComponentParameter(177, "Caption", (string)Localizer["aktifpasif"]);
                    __builder3.AddComponentParameter(178, "FieldName", "visible");
                    __builder3.AddComponentParameter(179, "Width", "auto");
                    __builder3.AddComponentParameter(180, "MinWidth", 50);
                    __builder3.AddAttribute(181, "CellDisplayTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext>)((context) => (__builder4) => {
                        __builder4.OpenComponent<global::DevExpress.Blazor.DxCheckBox<bool>>(182);
                        // context.Value is cast to bool, so the visible field is expected to hold
                        // a bool.
                        __builder4.AddComponentParameter(183, "Checked", (bool)context.Value);
                        __builder4.AddComponentParameter(184, "CheckedExpression", (global::System.Linq.Expressions.Expression<global::System.Func<bool>>)(() => (bool)context.Value));
                        // Toggling the box sets visible on the row's item, which is the same
                        // object the export receives.
                        __builder4.AddComponentParameter(185, "CheckedChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, (bool value) => { ((Client.Utilities.ExcelHeaderColumns)context.DataItem).visible = value; }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                }));
                // Captured when the popup body renders, which is why it can stay null while the
                // popup is closed.
                __builder2.AddComponentReferenceCapture(186, (__value) => {
                    grid = (global::Client.Components.General.GridView)__value;
                });
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }));
            __builder.AddComponentReferenceCapture(187, (__value) => {
                HeaderColumnSettingPopup = (global::Client.Components.General.Popup)__value;
            });
            __builder.CloseComponent();
        }

        #region Page

        /// <summary>
        /// Built once in OnInitializedAsync and returned through FooterFragment to the tab layout
        /// that renders the footer.
        /// </summary>
        private RenderFragment<global::Client.Components.Models.TabPageLayoutFooterCreatingContext> _footerFragment;

        public global::Client.Components.Interface.ITabLayoutPage Parent { get; set; }

        public Guid GUID { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Also passed to RaporComponent as PageName.
        /// </summary>
        public string Id { get; set; } = "satisdagitim_raporlar_siparislisteleri";

        /// <summary>
        /// Always true here, as a fixed expression value.
        /// </summary>
        public bool SinglePage => true;

        public global::Client.Components.Models.TabPageFooterType FooterType { get; set; }

        public global::Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        /// <summary>
        /// Starts empty. It is not read by this class's methods.
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; } = new();

        public RenderFragment<global::Client.Components.Models.TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        public bool FromPopup { get; set; }

        /// <summary>
        /// Callbacks queued for a popup selection. OnPopupItemSelected runs them and then empties
        /// the list.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new ();

        /// <summary>
        /// This method has no await, so it completes synchronously.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Callbacks run in the order they were added, each awaited before the next. The list is
        /// cleared afterwards, so each registration fires at most once. If a callback throws, the
        /// loop stops and the list is not cleared. Adding to the list during the loop makes the
        /// enumerator throw.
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
        /// There is no await in this method, so it finishes before the first render. This matters
        /// because BuildRenderTree calls TryGetValue on both filter dictionaries, and that would
        /// fail if they were still null.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["siparislisteleri"];
            // The footer holds the print, column-settings and close buttons, in that order.
            _footerFragment = (context) => __builder =>
            {
                __builder.OpenElement(188, "div");
                __builder.AddAttribute(189, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<global::Client.Components.General.QuavinexTooltipButton>(190);
                __builder.AddComponentParameter(191, "Text", (string)Localizer["yazdir"]);
                __builder.AddComponentParameter(192, "TooltipText", (string)Localizer["yazdir"]);
                __builder.AddComponentParameter(193, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-90px");
                __builder.AddComponentParameter(194, "IconCssClass", "fas fa-print");
                // Hands the click to ClickedPrintButton, which reads the current model and
                // raporComponent settings.
                __builder.AddComponentParameter(195, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedPrintButton()));
                __builder.CloseComponent();
                __builder.AddMarkupContent(196, "\n                ");

                __builder.OpenComponent<global::Client.Components.General.QuavinexTooltipButton>(197);
                __builder.AddComponentParameter(198, "Text", (string)Localizer["kolonlariduzelt"]);
                __builder.AddComponentParameter(199, "TooltipText", (string)Localizer["excelkolonlariduzelt"]);
                __builder.AddComponentParameter(200, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-150px");
                __builder.AddComponentParameter(201, "IconCssClass", "fas fa-gear");
                // HeaderColumnSettingPopup is set by the popup's reference capture after the first
                // render.
                __builder.AddComponentParameter(202, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HeaderColumnSettingPopup.Show()));
                __builder.CloseComponent();
                __builder.AddMarkupContent(203, "\n                ");

                __builder.OpenComponent<global::Client.Components.General.QuavinexTooltipButton>(204);
                __builder.AddComponentParameter(205, "Text", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(206, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(207, "CssClass", "btn btn-icon btn-light-danger fs-3 hover-elevate-up me-2 w-90px");
                __builder.AddComponentParameter(208, "IconCssClass", "fas fa-times");
                // Closes only when the tab layout is available. Otherwise the click does nothing.
                __builder.AddComponentParameter(209, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.ClosePage(this);
                    }
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
            };

            // The numbering here must match the rapor_tur checks in ClickedPrintButton and the
            // 1-or-2 test in reportId.
            Filtre_RaporTipi = new() {
                {1 , Localizer["alinansiparisler"] },
                {2 , Localizer["verilensiparisler"] },
                {3 , Localizer["alinansiparislerkapanandetayli"] },
                {4 , Localizer["verilensiparislerkapanandetayli"] }};

            // Key 1 matches the default set in OnCreatingPage.
            Filtre_SiparisDurumu = new() {
                {1 , Localizer["tumu"] },
                {2 , Localizer["kapanan"] },
                {3 , Localizer["acik"] }};
        }
        #endregion

        #region IDispose
        /// <summary>
        /// Required by IDisposable. This method releases nothing.
        /// </summary>
        public void Dispose()
        {

        }
        #endregion

        /// <summary>
        /// Blazor injects these before OnInitializedAsync. The print, close and labelling paths
        /// rely on Api, LoadingManager, JsRuntime, TabPageManager and Localizer.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Microsoft.Extensions.Localization.IStringLocalizer<global::Client.Components.Resources.Resource> Localizer { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Client.Components.Utilities.PermissionManager permissionManager { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Client.Services.MessageBoxManager messageBoxManager { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::System.Net.Http.HttpClient HttpClient { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Client.Services.EnumService EnumService { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Client.Services.DateTimeService DateTimeService { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Client.Services.AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Client.Services.ParametreService parametreler { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Client.Services.ApiService Api { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Client.Services.LoadingManager LoadingManager { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private global::Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;
    }
}
