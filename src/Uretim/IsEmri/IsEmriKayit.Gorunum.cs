/*
 * Builds the whole markup of the production work-order page by hand with RenderTreeBuilder, as
 * five Bootstrap tabs: the editable order sheet, two detail tabs, a production-slips tab whose
 * last inner tab mirrors the planning record read-only, and the routing and operation grid. Form
 * inputs read from ModelObject and write straight back to it through ValueChanged lambdas or named
 * handlers, and most of them take their read-only flag from PreviewMode. Small private helpers
 * emit the repeated pieces: most wrap their output in a region so their inner sequence numbers
 * restart at 0, and the rest borrow a run of the caller's numbers, which is why call sites skip
 * ahead by fixed gaps. Grids and the helper components at the end are captured into fields as they
 * render, so those fields are only set after the first render.
 */
using QUAVINEXModels.Constants;
using QUAVINEXModels.Models.Api;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, Client.Components.Interface.ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Supplies the tab layout's title from TabText. The explicit interface implementation
        /// keeps Baslik off the class's own public surface, so it is reachable only through an
        /// ITabLayoutPage reference.
        /// </summary>
        string ITabLayoutPage.Baslik => TabText;
        /// <summary>
        /// Each page instance gets a fresh GUID string when it is constructed, so two open copies
        /// of this page carry different tab ids; the setter still lets the layout assign its own id
        /// afterwards.
        /// </summary>
        string ITabLayoutPage.TabId { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// Shared class list for the five top-level tab links. Only the first call appends "
        /// active", so the order-sheet link starts highlighted and matches the one pane below that
        /// is emitted with "show active".
        /// </summary>
        private const string AnaSekmeSinifi = "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0";
        /// <summary>
        /// Fixed heading markup emitted both on the order sheet and on the planning inner tab. Its
        /// text is a literal and is not passed through Metin, unlike most headings on the page.
        /// </summary>
        private const string SarfBaslikMarkup = "<div class=\"col-12\"><span class=\"bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100\">Sarf Satırları (Hammade - Yarı Mamul -Masraf)</span></div>";
        /// <summary>
        /// Row layout class shared by EtiketliSatirAc, by many SaltOkunurSatir calls and by the
        /// totals card, so changing it restyles every labelled read-only row at once.
        /// </summary>
        private const string SatirSinifi = "align-items-center d-flex mb-2";

        /// <summary>
        /// Sequence numbers here are constants fixed at each call site, and Blazor's diff matches
        /// frames by them, so a number must never be computed from data or reused for a different
        /// frame in the same method. Helper calls either open a region (consuming one number here)
        /// or consume a stated run of numbers, and the jumps between call sites leave room for
        /// that. Every OpenElement or OpenComponent must be matched by a close in the same order,
        /// or the rest of the tree nests wrongly.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mb-0");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-grid");
            builder.OpenElement(4, "ul");
            builder.AddAttribute(5, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");
            // SekmeBasligi wraps its li in a region, so each call uses only its one outer number
            // and the steps of 8 are spacing. Each href points at a pane id built from a TabGuid_
            // field, so the pane ids below must use the same fields for Bootstrap's data-bs-toggle
            // to find them.
            SekmeBasligi(builder, 6, AnaSekmeSinifi + " active", "#" + TabGuid_Fis, Metin("fis"));
            SekmeBasligi(builder, 14, AnaSekmeSinifi, "#" + TabGuid_Detaylar, Metin("detaylar"));
            SekmeBasligi(builder, 22, AnaSekmeSinifi, "#" + TabGuid_Detaylar2, Metin("detaylar2"));
            SekmeBasligi(builder, 30, AnaSekmeSinifi, "#" + TabGuid_UretimFisleri, Metin("uretimfisleri"));
            SekmeBasligi(builder, 38, AnaSekmeSinifi, "#" + TabGuid_IsEmirleri, Metin("isemirleri"));
            // These three closes end the ul, the d-grid div and the mb-0 wrapper in that order, so
            // the tab-content container that follows is a sibling of the header block and not
            // nested inside it.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Container for all five top-level panes. The inner container in the production-slips
            // tab is given the same "myTabContent" id string.
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "tab-content");
            builder.AddAttribute(48, "id", "myTabContent");

            // Fiş sekmesi
            builder.OpenElement(49, "div");
            // Only this pane carries "show active", pairing it with the only link marked active
            // above; the other four panes get just "tab-pane fade" and stay hidden until their
            // link is clicked.
            builder.AddAttribute(50, "class", "tab-pane fade show active");
            builder.AddAttribute(51, "id", TabGuid_Fis);
            builder.AddAttribute(52, "role", "tabpanel");
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "card card-flush border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(55, "style", "border-start-start-radius: 0px;");
            // First column of the flex-row card; the min-width keeps the production-info fields
            // from shrinking when the grids beside them need room.
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "me-3");
            builder.AddAttribute(58, "style", "min-width: 33rem !important;");
            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "card card-flush overflow-hidden");
            // KartBasligi opens a region, so this call uses only number 61 and the next free
            // number used here is 69.
            KartBasligi(builder, 61, Metin("uretimbilgileri"));
            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "card-body d-flex p-0 px-4");
            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "row w-100 mb-3");
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", "col");
            // BagliGiris binds the input both ways: the value is read from ModelObject, the lambda
            // writes an edit back, and the expression names the same field for the input
            // component. The last argument caps input length at 50; passing nothing leaves
            // MaxLength unset.
            BagliGiris(builder, 75, Metin("uretimno"), ModelObject.uretim_no, value => ModelObject.uretim_no = value, () => ModelObject.uretim_no, 50);
            // Record date is shown through SaltOkunurGiris, so it is always read-only regardless
            // of PreviewMode. The value passed is the string DateTimeService.GetDateTime returns,
            // so this input is a string instantiation and not a DateTime one.
            SaltOkunurGiris(builder, 83, Metin("kayittarihi"), DateTimeService.GetDateTime(ModelObject.tarih));
            // Latest start and finish dates are the only editable dates on the sheet; TarihGirisi
            // renders them as date-time inputs with the "dd.MM.yyyy HH:mm" format and honours
            // PreviewMode.
            TarihGirisi(builder, 88, Metin("sonbaslamatarihi"), ModelObject.son_baslangic_tarih, value => ModelObject.son_baslangic_tarih = value, () => ModelObject.son_baslangic_tarih);
            TarihGirisi(builder, 97, Metin("sonbitistarihi"), ModelObject.son_bitis_tarih, value => ModelObject.son_bitis_tarih = value, () => ModelObject.son_bitis_tarih);
            // Due date is shown read-only through SaltOkunurGiris, as a preformatted string,
            // unlike the two editable dates above it.
            SaltOkunurGiris(builder, 106, Metin("termintarihi"), DateTimeService.GetDateTime(ModelObject.termin_tarih));
            BagliGiris(builder, 111, Metin("aciklama"), ModelObject.aciklama, value => ModelObject.aciklama = value, () => ModelObject.aciklama, 50);
            BagliGiris(builder, 119, Metin("belgeno"), ModelObject.belge_no, value => ModelObject.belge_no = value, () => ModelObject.belge_no, 100);
            // Five closes end the col, row, card-body, inner card and me-3 column. The flex-row
            // card opened at the top of the pane stays open so the grid column below becomes its
            // second flex child.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Second flex column of the order-sheet card; it holds the finished and semi-finished
            // goods grid and the two summary boxes under it.
            builder.OpenElement(127, "div");
            builder.AddAttribute(128, "class", "w-100 overflow-hidden");
            builder.OpenElement(129, "div");
            builder.AddAttribute(130, "class", "row mx-0");
            builder.OpenElement(131, "div");
            builder.AddAttribute(132, "class", "col-12");
            builder.OpenElement(133, "span");
            builder.AddAttribute(134, "class", "bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100");
            builder.AddContent(135, Metin("mamulyarimamuluretimleri"));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(137, "div");
            builder.AddAttribute(138, "class", "col-12");
            // Finished-goods grid, edited cell by cell. EditOnKeyPress starts editing when a key
            // is typed, Enter moves along the row, new rows appear at the bottom, and all rows are
            // shown with no pager. With ValidationEnabled off, saving goes to
            // Grid_EditModelSavingUretimMamul, and Grid_CustomizeEditModelUretimMamul gets the
            // edit model before editing begins.
            builder.OpenComponent<GridView>(139);
            builder.AddComponentParameter(140, "style", "height: 35rem;");
            builder.AddComponentParameter(141, "EditOnKeyPress", true);
            builder.AddComponentParameter(142, "EnterKeyDirection", GridEnterKeyDirection.Row);
            builder.AddComponentParameter(143, "Data", UretimMamulDataSource);
            builder.AddComponentParameter(144, "CustomCellColumns", true);
            builder.AddComponentParameter(145, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSavingUretimMamul));
            builder.AddComponentParameter(146, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, Grid_CustomizeEditModelUretimMamul));
            builder.AddComponentParameter(147, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            builder.AddComponentParameter(148, "EditMode", GridEditMode.EditCell);
            builder.AddComponentParameter(149, "ValidationEnabled", false);
            builder.AddComponentParameter(150, "ShowFilterRow", true);
            builder.AddComponentParameter(151, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(152, "Pager", false);
            builder.AddComponentParameter(153, "ShowAllRows", true);
            builder.AddComponentParameter(154, "TextWrapEnabled", false);
            // Columns and the two cell templates are method groups wrapped as render fragments and
            // passed with AddAttribute. The numbers between them (155, 346, 512, 545) only have to
            // stay unique and unchanged within this method.
            builder.AddAttribute(155, "Columns", new RenderFragment(UretimMamulGridColumns));
            builder.AddAttribute(346, "DataColumnCellEditTemplate", new RenderFragment<GridDataColumnCellEditTemplateContext>(UretimMamulGridCellEditTemplate));
            builder.AddAttribute(512, "DataColumnCellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(UretimMamulGridCellDisplayTemplate));
            // UretimMamulGrid is assigned when this grid renders, so code that calls into it
            // before the first render completes finds the field unset; each later render assigns
            // it again.
            builder.AddComponentReferenceCapture(545, value => UretimMamulGrid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(547, "div");
            builder.AddAttribute(548, "class", "col-12 d-flex justify-content-center mt-2");
            // NaN average cost is shown as zero, and "N2" gives two decimals with group
            // separators, so 1234.567 appears as "1,234.57" under en-US; the separators follow the
            // current culture. The last argument sets the wrapper class, so the box takes a
            // quarter of the row.
            SaltOkunurGiris(builder, 549, "Ortalama Maliyet", (double.IsNaN(OrtalamaMaliyet) ? 0d : OrtalamaMaliyet).ToString("N2"), "align-items-center d-flex form-floating pb-2 w-25");
            // TValue is inferred as int from the literal 0, while the box above is given a string,
            // so the two read-only boxes are different generic instantiations of the input
            // component.
            SaltOkunurGiris(builder, 555, "Tamamlanan Miktar", 0, "align-items-center d-flex form-floating pb-2 w-25");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // Four closes end the summary row div, the row, the w-100 column and the flex-row
            // card, so the consumables section below spans the full pane width under both columns.
            builder.CloseElement();

            builder.OpenElement(561, "div");
            builder.AddAttribute(562, "class", "row mt-5");
            builder.AddMarkupContent(563, SarfBaslikMarkup);
            builder.OpenElement(564, "div");
            builder.AddAttribute(565, "class", "col-12");
            // Consumables grid for raw materials, semi-finished goods and expenses. It uses the
            // same cell-edit setup as the finished-goods grid but with its own data source and
            // handlers, and without ShowFilterRow or AllowSelectRowByClick.
            builder.OpenComponent<GridView>(566);
            builder.AddComponentParameter(567, "style", "height: 25rem;");
            builder.AddComponentParameter(568, "EditOnKeyPress", true);
            builder.AddComponentParameter(569, "EnterKeyDirection", GridEnterKeyDirection.Row);
            builder.AddComponentParameter(570, "CustomCellColumns", true);
            builder.AddComponentParameter(571, "TextWrapEnabled", false);
            builder.AddComponentParameter(572, "Data", UretimDetayDataSource);
            builder.AddComponentParameter(573, "ValidationEnabled", false);
            builder.AddComponentParameter(574, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSavingUretimDetay));
            builder.AddComponentParameter(575, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, Grid_CustomizeEditModelUretimDetay));
            builder.AddComponentParameter(576, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            builder.AddComponentParameter(577, "EditMode", GridEditMode.EditCell);
            builder.AddComponentParameter(578, "Pager", false);
            builder.AddComponentParameter(579, "ShowAllRows", true);
            builder.AddAttribute(580, "Columns", new RenderFragment(UretimDetayGridColumns));
            builder.AddAttribute(767, "DataColumnCellEditTemplate", new RenderFragment<GridDataColumnCellEditTemplateContext>(UretimDetayGridCellEditTemplate));
            builder.AddAttribute(901, "DataColumnCellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(UretimDetayGridCellDisplayTemplate));
            // UretimDetayGrid is assigned on render in the same way as the finished-goods grid
            // reference.
            builder.AddComponentReferenceCapture(948, value => UretimDetayGrid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Bottom section of the order sheet: a card whose left part holds branch, warehouse,
            // account, recipe and cost fields, and whose right part is the totals card.
            builder.OpenElement(950, "div");
            builder.AddAttribute(951, "class", "mt-5 mx-0 row w-100 bottom-0");
            builder.OpenElement(952, "div");
            builder.AddAttribute(953, "class", "col-12");
            builder.OpenElement(954, "div");
            builder.AddAttribute(955, "class", "border-light card card-flush flex-row h-100 mx-0 p-3 justify-content-between");
            builder.OpenElement(956, "div");
            builder.AddAttribute(957, "class", "me-3");
            builder.AddAttribute(958, "style", "width: 60rem;");
            builder.OpenElement(959, "div");
            builder.AddAttribute(960, "class", "card card-flush overflow-hidden");
            KartBasligi(builder, 961, Metin("bilgiler"));
            builder.OpenElement(969, "div");
            builder.AddAttribute(970, "class", "card-body d-flex p-0 px-4 flex-column");
            builder.OpenElement(971, "div");
            builder.AddAttribute(972, "class", "row w-100 mb-3");
            builder.OpenElement(973, "div");
            builder.AddAttribute(974, "class", "col");

            // Branch picker. The page type argument is the branch definitions page, and
            // PageSelectBox_PopupSelectFunctions is the same function set handed to every page
            // select box on this page. The chosen id is written to ModelObject.sube_id.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<SubeModel, Client.Pages.SistemAraclari.SubeTanimlari>>(975);
            builder.AddComponentParameter(976, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(977, "IsReadOnly", PreviewMode);
            builder.AddComponentParameter(978, "Label", Metin("sube"));
            builder.AddComponentParameter(979, "HeaderText", Metin("islemsubesi"));
            builder.AddComponentParameter(980, "NullText", Metin("subeseciniz"));
            builder.AddComponentParameter(981, "GridColumns", ModernSelectBoxGridColumns.Sube());
            builder.AddComponentParameter(982, "Value", ModelObject.sube_id);
            builder.AddComponentParameter(983, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.sube_id = value));
            builder.CloseComponent();

            // Warehouse used for consumption and scrap. FireAmbarSelecting receives a
            // SelectBoxSelectingEventArgs<AmbarModel> through the Selecting parameter, separately
            // from ValueChanged, which only stores the id in fire_ambar.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<AmbarModel, Client.Pages.Stok.Depo.Depo>>(985);
            builder.AddComponentParameter(986, "InfoTooltip", "Sarf ve fire için kullanılacak ambar");
            builder.AddComponentParameter(987, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<AmbarModel>>(this, FireAmbarSelecting));
            builder.AddComponentParameter(988, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(989, "IsReadOnly", PreviewMode);
            builder.AddComponentParameter(990, "Label", Metin("sarffireambari"));
            builder.AddComponentParameter(991, "HeaderText", Metin("depo"));
            builder.AddComponentParameter(992, "NullText", Metin("deposeciniz"));
            builder.AddComponentParameter(993, "GridColumns", ModernSelectBoxGridColumns.Ambar());
            builder.AddComponentParameter(994, "Value", ModelObject.fire_ambar);
            builder.AddComponentParameter(995, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.fire_ambar = value));
            builder.CloseComponent();

            // Same component and grid columns as the scrap warehouse box, but bound to
            // uretim_ambar and wired to UretimAmbarSelecting, so the two warehouse choices are
            // stored and checked independently.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<AmbarModel, Client.Pages.Stok.Depo.Depo>>(997);
            builder.AddComponentParameter(998, "InfoTooltip", "Üretimden giriş yapılacak ambar");
            builder.AddComponentParameter(999, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<AmbarModel>>(this, UretimAmbarSelecting));
            builder.AddComponentParameter(1000, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(1001, "IsReadOnly", PreviewMode);
            builder.AddComponentParameter(1002, "Label", Metin("uretimdengirisambari"));
            builder.AddComponentParameter(1003, "HeaderText", Metin("depo"));
            builder.AddComponentParameter(1004, "NullText", Metin("deposeciniz"));
            builder.AddComponentParameter(1005, "GridColumns", ModernSelectBoxGridColumns.Ambar());
            builder.AddComponentParameter(1006, "Value", ModelObject.uretim_ambar);
            builder.AddComponentParameter(1007, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.uretim_ambar = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(1009, "div");
            builder.AddAttribute(1010, "class", "col");
            // Account picker using the _1 variant, which takes a separate list model type.
            // PopupModelIsTModel is false and the rows come from _cariDataSource instead of the
            // generic lookup the other boxes use.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput_1<CariModel, CariListModel, Client.Pages.FinansYonetimi.Cari.CariKart.Cari>>(1011);
            builder.AddComponentParameter(1012, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(1013, "IsReadOnly", PreviewMode);
            builder.AddComponentParameter(1014, "Label", Metin("cari"));
            builder.AddComponentParameter(1015, "InfoTooltip", Metin("tooltip_satisdagitim_satisfaturasiyeni_cari"));
            builder.AddComponentParameter(1016, "HeaderText", Metin("cari"));
            builder.AddComponentParameter(1017, "NullText", Metin("cariseciniz"));
            builder.AddComponentParameter(1018, "PopupModelIsTModel", false);
            builder.AddComponentParameter(1019, "GridColumns", ModernSelectBoxGridColumns.Cari());
            builder.AddComponentParameter(1020, "DevExtremeDataSource", _cariDataSource);
            builder.AddComponentParameter(1021, "Value", ModelObject.cari_id);
            builder.AddComponentParameter(1022, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.cari_id = value));
            builder.CloseComponent();

            // Recipe picker with three callbacks: SelectingRecete gets the selecting event
            // arguments, SelectedRecete gets the whole ReceteModel, and ValueChanged stores only
            // the id in recete_id. It passes no GridColumns, HeaderText or NullText, unlike the
            // other page select boxes.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<ReceteModel, Client.Pages.Uretim.Recete.ReceteYonetim>>(1024);
            builder.AddComponentParameter(1025, "InfoTooltip", "Üretimde kullanılacak reçete");
            builder.AddComponentParameter(1026, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<ReceteModel>>(this, SelectingRecete));
            builder.AddComponentParameter(1027, "SelectedItemChanged", EventCallback.Factory.Create<ReceteModel>(this, SelectedRecete));
            builder.AddComponentParameter(1028, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(1029, "IsReadOnly", PreviewMode);
            builder.AddComponentParameter(1030, "Label", Metin("recete"));
            builder.AddComponentParameter(1031, "Value", ModelObject.recete_id);
            builder.AddComponentParameter(1032, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.recete_id = value));
            builder.CloseComponent();

            // Raw-material cost method combo box over Constants.MaliyetTurleri, with typing
            // disabled. Its text is set to the first entry's Value on every render, and First()
            // throws InvalidOperationException if that list is empty, so MaliyetTurleri must hold
            // at least one entry.
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(1034);
            builder.AddComponentParameter(1035, "InfoTooltip", "Hammadde maliyet hesaplama yöntemi");
            builder.AddComponentParameter(1036, "Label", Metin("hammaddemaliyetturu"));
            builder.AddComponentParameter(1037, "ValueFieldName", "Key");
            builder.AddComponentParameter(1038, "TextFieldName", "Value");
            builder.AddComponentParameter(1039, "AllowUserInput", false);
            builder.AddComponentParameter(1040, "Data", Client.Utilities.Constants.MaliyetTurleri);
            builder.AddComponentParameter(1041, "Text", Client.Utilities.Constants.MaliyetTurleri.First().Value);
            builder.AddComponentParameter(1042, "CssClass", "form-control p-2 d-flex");
            builder.AddComponentParameter(1043, "ReadOnly", PreviewMode);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(1045, "div");
            builder.AddAttribute(1046, "class", "row w-100 mb-3");
            // Empty col-3 spacer that shifts the following combo boxes one column to the right
            // within the row.
            builder.AddMarkupContent(1047, "<div class=\"col-3\"></div>");
            // MaliyetTuruSutunu uses its number and the next one itself, then a region at the
            // number after that, so each call consumes three numbers; the step of 11 between calls
            // leaves spare room.
            MaliyetTuruSutunu(builder, 1048, PreviewMode);
            MaliyetTuruSutunu(builder, 1059, PreviewMode);
            builder.OpenElement(1070, "div");
            builder.AddAttribute(1071, "class", "align-items-center d-flex mb-2 col-3");
            // A null plan status is shown as 0. ValueExpression points at this local copy rather
            // than at ModelObject, and a change is handled by PlanDurumuDegisti instead of an
            // inline assignment, so only that handler decides what is written back.
            short planDurumu = ModelObject.plan_durumu.GetValueOrDefault();
            builder.OpenComponent<DxComboBox<KeyValuePair<short, string>, short>>(1072);
            builder.AddComponentParameter(1073, "Data", Client.Utilities.Constants.PlanlanmaDurumlari);
            builder.AddComponentParameter(1074, "TextFieldName", "Value");
            builder.AddComponentParameter(1075, "ValueFieldName", "Key");
            builder.AddComponentParameter(1076, "CssClass", "form-control p-2 d-flex");
            builder.AddComponentParameter(1077, "Value", planDurumu);
            builder.AddComponentParameter(1078, "ValueChanged", EventCallback.Factory.Create<short>(this, PlanDurumuDegisti));
            builder.AddComponentParameter(1079, "ValueExpression", (Expression<Func<short>>)(() => planDurumu));
            builder.AddComponentParameter(1080, "ReadOnly", PreviewMode);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Totals card for the order sheet. Each nullable amount becomes 0 when missing and is
            // formatted with the format string parametreler.GetKurusHane() returns; with a format
            // such as "N2", 1500 would show as "1,500.00". Arguments are positional and must stay
            // in the order ToplamlarKarti declares.
            ToplamlarKarti(builder, 1082, "col-4 text-end pe-2 ",
                ModelObject.uretim_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                ModelObject.malzeme_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                ModelObject.masraf_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                ModelObject.hizmet_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                ModelObject.masraf_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                ModelObject.genel_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                ModelObject.doviz_tutar.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                ModelObject.doviz2_tutar.GetValueOrDefault().ToString(parametreler.GetKurusHane()));
            // Four closes end the justify-content-between card, the col-12, the bottom row and
            // finally the order-sheet pane itself.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Detaylar sekmesi
            builder.OpenElement(1234, "div");
            // Details pane; not active at first load, so it stays hidden until its tab link is
            // clicked.
            builder.AddAttribute(1235, "class", "tab-pane fade");
            builder.AddAttribute(1236, "id", TabGuid_Detaylar);
            builder.AddAttribute(1237, "role", "tabpanel");
            builder.OpenElement(1238, "div");
            builder.AddAttribute(1239, "class", "card card-flush border-light h-100 mx-0 p-3");
            builder.OpenElement(1240, "div");
            builder.AddAttribute(1241, "class", "row w-100");
            builder.OpenElement(1242, "div");
            builder.AddAttribute(1243, "class", "col-md-6 pe-3");
            builder.OpenElement(1244, "div");
            builder.AddAttribute(1245, "class", "card card-flush shadow-sm h-100");
            // Fixed header markup for the accounting card; its title text is not passed through
            // Metin.
            builder.AddMarkupContent(1246, "<div class=\"card-header pt-4\"><h3 class=\"card-title\"><span class=\"card-label fw-bold text-gray-900 fs-4\">Muhasebe Mahsup Fişi Karşı Hesap Planı</span></h3></div>");
            builder.OpenElement(1247, "div");
            builder.AddAttribute(1248, "class", "card-body pt-2");
            // BagliGiris calls without a last argument set no MaxLength. TValue is inferred from
            // each ModelObject field, so these inputs keep the field's own type.
            BagliGiris(builder, 1249, Metin("kodu"), ModelObject.a_muhid, value => ModelObject.a_muhid = value, () => ModelObject.a_muhid);
            BagliGiris(builder, 1256, Metin("aciklama"), ModelObject.a_muhack, value => ModelObject.a_muhack = value, () => ModelObject.a_muhack);
            builder.AddMarkupContent(1262, "<div class=\"separator my-4\"></div>");
            BagliGiris(builder, 1263, Metin("mamulmiktarhesaplamabirimi"), ModelObject.a_sarfmik, value => ModelObject.a_sarfmik = value, () => ModelObject.a_sarfmik);
            BagliGiris(builder, 1270, Metin("etikettasarimi"), ModelObject.etiket_id, value => ModelObject.etiket_id = value, () => ModelObject.etiket_id);
            // kalite_kontrol_form_id is bound here and again in the right-hand card, so an edit in
            // either input writes the same field and both show it after the next render.
            BagliGiris(builder, 1277, Metin("kalitekontrol"), ModelObject.kalite_kontrol_form_id, value => ModelObject.kalite_kontrol_form_id = value, () => ModelObject.kalite_kontrol_form_id);
            BagliGiris(builder, 1284, Metin("mamulsarfhesaplama"), ModelObject.mamul_sarf_hesaplama, value => ModelObject.mamul_sarf_hesaplama = value, () => ModelObject.mamul_sarf_hesaplama);
            // OnayKutusu opens no region and uses its number plus the next four, which is why the
            // next call site jumps from 1291 to 1297. The flag is a nullable short, not a bool.
            OnayKutusu(builder, 1291, Metin("kalitekontrolyapilsin"), ModelObject.kalite_kontrol_form_akpas, value => ModelObject.kalite_kontrol_form_akpas = value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(1297, "div");
            builder.AddAttribute(1298, "class", "col-md-6 ps-3");
            builder.OpenElement(1299, "div");
            builder.AddAttribute(1300, "class", "card card-flush shadow-sm h-100");
            builder.OpenElement(1301, "div");
            builder.AddAttribute(1302, "class", "card-header pt-4");
            builder.OpenElement(1303, "h3");
            builder.AddAttribute(1304, "class", "card-title");
            builder.OpenElement(1305, "span");
            builder.AddAttribute(1306, "class", "card-label fw-bold text-gray-900 fs-4");
            builder.AddContent(1307, Metin("uretimparametreleri"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(1309, "div");
            builder.AddAttribute(1310, "class", "card-body pt-2");
            // Labels are composed by appending " 2", " 3" and " 4" to the localized description
            // text, so these three fields share one translation key.
            BagliGiris(builder, 1311, Metin("aciklama") + " 2", ModelObject.aciklama2, value => ModelObject.aciklama2 = value, () => ModelObject.aciklama2, 100);
            BagliGiris(builder, 1319, Metin("aciklama") + " 3", ModelObject.aciklama3, value => ModelObject.aciklama3 = value, () => ModelObject.aciklama3, 100);
            BagliGiris(builder, 1327, Metin("aciklama") + " 4", ModelObject.aciklama4, value => ModelObject.aciklama4 = value, () => ModelObject.aciklama4, 100);
            builder.AddMarkupContent(1334, "<div class=\"separator my-4\"></div>");
            BagliGiris(builder, 1335, Metin("dokumanizlemenumarasi"), ModelObject.dokuman_izleme_no, value => ModelObject.dokuman_izleme_no = value, () => ModelObject.dokuman_izleme_no);
            BagliGiris(builder, 1342, Metin("kalitekontrol"), ModelObject.kalite_kontrol_form_id, value => ModelObject.kalite_kontrol_form_id = value, () => ModelObject.kalite_kontrol_form_id);
            BagliGiris(builder, 1349, Metin("musterisiparisno"), ModelObject.cari_siparis_no, value => ModelObject.cari_siparis_no = value, () => ModelObject.cari_siparis_no);
            BagliGiris(builder, 1356, Metin("siparisno"), ModelObject.siparis_no, value => ModelObject.siparis_no = value, () => ModelObject.siparis_no);
            builder.AddMarkupContent(1362, "<div class=\"separator my-4\"></div>");
            BagliGiris(builder, 1363, Metin("ekaciklama"), ModelObject.ek_aciklama, value => ModelObject.ek_aciklama = value, () => ModelObject.ek_aciklama);
            BagliGiris(builder, 1370, Metin("uretimozellikleri"), ModelObject.uretim_ozellikleri, value => ModelObject.uretim_ozellikleri = value, () => ModelObject.uretim_ozellikleri);
            BagliGiris(builder, 1377, Metin("kontrolbirimi"), ModelObject.kontrol_birimi, value => ModelObject.kontrol_birimi = value, () => ModelObject.kontrol_birimi);
            BagliGiris(builder, 1384, Metin("ihracattanimalani"), ModelObject.ihracat_aciklama, value => ModelObject.ihracat_aciklama = value, () => ModelObject.ihracat_aciklama);
            // OnayKutusu calls at 1393 and 1399 each consume five numbers (1393 to 1397 and 1399
            // to 1403), so the next free number is 1405, where the next pane opens.
            builder.OpenElement(1391, "div");
            builder.AddAttribute(1392, "class", "mt-3");
            OnayKutusu(builder, 1393, Metin("depokontroluyapilsin"), ModelObject.ambar_kontrol_akpas, value => ModelObject.ambar_kontrol_akpas = value);
            OnayKutusu(builder, 1399, Metin("ihracaturetimi"), ModelObject.ihracat_akpas, value => ModelObject.ihracat_akpas = value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Detaylar 2 sekmesi
            builder.OpenElement(1405, "div");
            // Second details pane: ten label-description fields split five per column, each capped
            // at 50 characters, followed by a general notes memo.
            builder.AddAttribute(1406, "class", "tab-pane fade");
            builder.AddAttribute(1407, "id", TabGuid_Detaylar2);
            builder.AddAttribute(1408, "role", "tabpanel");
            builder.OpenElement(1409, "div");
            builder.AddAttribute(1410, "class", "card card-flush border-light h-100 mx-0 p-3");
            builder.AddMarkupContent(1411, "<div class=\"card-header pt-4\"><h3 class=\"card-title\"><span class=\"card-label fw-bold text-gray-900 fs-4\">Etiket Bilgileri</span></h3></div>");
            builder.OpenElement(1412, "div");
            builder.AddAttribute(1413, "class", "card-body pt-2");
            builder.OpenElement(1414, "div");
            builder.AddAttribute(1415, "class", "row");
            builder.OpenElement(1416, "div");
            builder.AddAttribute(1417, "class", "col-md-6 pe-md-3");
            BagliGiris(builder, 1418, Metin("aciklama") + " 1", ModelObject.etiket_aciklama1, value => ModelObject.etiket_aciklama1 = value, () => ModelObject.etiket_aciklama1, 50);
            BagliGiris(builder, 1426, Metin("aciklama") + " 2", ModelObject.etiket_aciklama2, value => ModelObject.etiket_aciklama2 = value, () => ModelObject.etiket_aciklama2, 50);
            BagliGiris(builder, 1434, Metin("aciklama") + " 3", ModelObject.etiket_aciklama3, value => ModelObject.etiket_aciklama3 = value, () => ModelObject.etiket_aciklama3, 50);
            BagliGiris(builder, 1442, Metin("aciklama") + " 4", ModelObject.etiket_aciklama4, value => ModelObject.etiket_aciklama4 = value, () => ModelObject.etiket_aciklama4, 50);
            BagliGiris(builder, 1450, Metin("aciklama") + " 5", ModelObject.etiket_aciklama5, value => ModelObject.etiket_aciklama5 = value, () => ModelObject.etiket_aciklama5, 50);
            builder.CloseElement();
            builder.OpenElement(1458, "div");
            builder.AddAttribute(1459, "class", "col-md-6 ps-md-3");
            BagliGiris(builder, 1460, Metin("aciklama") + " 6", ModelObject.etiket_aciklama6, value => ModelObject.etiket_aciklama6 = value, () => ModelObject.etiket_aciklama6, 50);
            BagliGiris(builder, 1468, Metin("aciklama") + " 7", ModelObject.etiket_aciklama7, value => ModelObject.etiket_aciklama7 = value, () => ModelObject.etiket_aciklama7, 50);
            BagliGiris(builder, 1476, Metin("aciklama") + " 8", ModelObject.etiket_aciklama8, value => ModelObject.etiket_aciklama8 = value, () => ModelObject.etiket_aciklama8, 50);
            BagliGiris(builder, 1484, Metin("aciklama") + " 9", ModelObject.etiket_aciklama9, value => ModelObject.etiket_aciklama9 = value, () => ModelObject.etiket_aciklama9, 50);
            BagliGiris(builder, 1492, Metin("aciklama") + " 10", ModelObject.etiket_aciklama10, value => ModelObject.etiket_aciklama10 = value, () => ModelObject.etiket_aciklama10, 50);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(1500, "div");
            builder.AddAttribute(1501, "class", "row mt-3");
            builder.OpenElement(1502, "div");
            builder.AddAttribute(1503, "class", "col-12");
            // General notes memo bound to a_gnlack through Text, TextChanged and TextExpression.
            // MaxCharacter is passed as the string "500", not as a number, and ReadOnly follows
            // PreviewMode.
            builder.OpenComponent<QUAVINEXMemo>(1504);
            builder.AddComponentParameter(1505, "Label", Metin("genelaciklama"));
            builder.AddComponentParameter(1506, "Rows", 5);
            builder.AddComponentParameter(1507, "ReadOnly", PreviewMode);
            builder.AddComponentParameter(1508, "MaxCharacter", "500");
            builder.AddComponentParameter(1509, "Text", ModelObject.a_gnlack);
            builder.AddComponentParameter(1510, "TextChanged", EventCallback.Factory.Create<string>(this, value => ModelObject.a_gnlack = value));
            builder.AddComponentParameter(1511, "TextExpression", (Expression<Func<string>>)(() => ModelObject.a_gnlack));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Üretim fişleri sekmesi
            builder.OpenElement(1513, "div");
            // Production-slips pane, which holds its own nested Bootstrap tab strip of six inner
            // tabs.
            builder.AddAttribute(1514, "class", "tab-pane fade");
            builder.AddAttribute(1515, "id", TabGuid_UretimFisleri);
            builder.AddAttribute(1516, "role", "tabpanel");
            builder.OpenElement(1517, "div");
            builder.AddAttribute(1518, "class", "card card-flush border-light h-100 mx-0 p-3 justify-content-around");
            builder.AddAttribute(1519, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(1520, "ul");
            builder.AddAttribute(1521, "class", "nav nav-tabs nav-line-tabs nav-line-tabs-2x mb-5 fs-6");
            // Inner tab links point at fixed ids from "#innder_tab_1" to "#innder_tab_6", unlike
            // the outer tabs, which use per-instance GUID ids; SekmeBasligi's region keeps the
            // steps of 8 as spacing.
            SekmeBasligi(builder, 1522, "nav-link active", "#innder_tab_1", Metin("yalinuretim"));
            SekmeBasligi(builder, 1530, "nav-link", "#innder_tab_2", Metin("parcaliuretim"));
            SekmeBasligi(builder, 1538, "nav-link", "#innder_tab_3", Metin("erpfisleri"));
            SekmeBasligi(builder, 1546, "nav-link", "#innder_tab_4", Metin("fasonfisleri"));
            SekmeBasligi(builder, 1554, "nav-link", "#innder_tab_5", Metin("tedarikfisleri"));
            SekmeBasligi(builder, 1562, "nav-link", "#innder_tab_6", Metin("planlamaverileri"));
            builder.CloseElement();

            // Inner pane container; its id repeats the "myTabContent" string used by the outer
            // container.
            builder.OpenElement(1570, "div");
            builder.AddAttribute(1571, "class", "tab-content");
            builder.AddAttribute(1572, "id", "myTabContent");

            builder.OpenElement(1573, "div");
            builder.AddAttribute(1574, "class", "tab-pane fade show active");
            builder.AddAttribute(1575, "id", "innder_tab_1");
            builder.AddAttribute(1576, "role", "tabpanel");
            // Lean production slips grid with virtual scrolling and columns only; no Data
            // parameter is passed and no reference is captured.
            builder.OpenComponent<GridView>(1577);
            builder.AddComponentParameter(1578, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(1579, "style", "height: 100%; min-height: 28rem;");
            builder.AddAttribute(1580, "Columns", new RenderFragment(YalinUretimGridColumns));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(1666, "div");
            builder.AddAttribute(1667, "class", "tab-pane fade");
            builder.AddAttribute(1668, "id", "innder_tab_2");
            builder.AddAttribute(1669, "role", "tabpanel");
            builder.OpenComponent<GridView>(1670);
            builder.AddComponentParameter(1671, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(1672, "style", "height: 100%; min-height: 28rem;");
            builder.AddAttribute(1673, "Columns", new RenderFragment(ParcaliUretimGridColumns));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(1724, "div");
            builder.AddAttribute(1725, "class", "tab-pane fade");
            builder.AddAttribute(1726, "id", "innder_tab_3");
            builder.AddAttribute(1727, "role", "tabpanel");
            // ERP slips grid bound to UretimERPFisleri and captured into ErpFisleriGrid when it
            // renders.
            builder.OpenComponent<GridView>(1728);
            builder.AddComponentParameter(1729, "Data", UretimERPFisleri);
            builder.AddComponentParameter(1730, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(1731, "style", "height: 100%; min-height: 28rem;");
            builder.AddAttribute(1732, "Columns", new RenderFragment(ErpFisleriGridColumns));
            builder.AddComponentReferenceCapture(1756, value => ErpFisleriGrid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();

            // The fourth inner pane is one fixed markup string, so it has no components or data
            // binding and its literal line breaks and spaces are emitted as whitespace.
            builder.AddMarkupContent(1758, "<div class=\"tab-pane fade\" id=\"innder_tab_4\" role=\"tabpanel\">\r\n                    Yok\r\n                </div>");

            builder.OpenElement(1759, "div");
            builder.AddAttribute(1760, "class", "tab-pane fade");
            builder.AddAttribute(1761, "id", "innder_tab_5");
            builder.AddAttribute(1762, "role", "tabpanel");
            builder.OpenComponent<GridView>(1763);
            builder.AddComponentParameter(1764, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(1765, "style", "height: 100%; min-height: 28rem;");
            builder.AddAttribute(1766, "Columns", new RenderFragment(TedarikFisleriGridColumns));
            builder.CloseComponent();
            builder.CloseElement();

            // Planning inner tab: repeats the order-sheet layout with read-only boxes filled from
            // ModelObject.uretimemri_planlama.
            builder.OpenElement(1807, "div");
            builder.AddAttribute(1808, "class", "tab-pane fade");
            builder.AddAttribute(1809, "id", "innder_tab_6");
            builder.AddAttribute(1810, "role", "tabpanel");
            builder.OpenElement(1811, "div");
            builder.AddAttribute(1812, "class", "card card-flush border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(1813, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(1814, "div");
            builder.AddAttribute(1815, "class", "me-3");
            builder.AddAttribute(1816, "style", "min-width: 33rem !important;");
            builder.OpenElement(1817, "div");
            builder.AddAttribute(1818, "class", "card card-flush overflow-hidden");
            KartBasligi(builder, 1819, Metin("uretimbilgileri"));
            builder.OpenElement(1827, "div");
            builder.AddAttribute(1828, "class", "card-body d-flex p-0 px-4");
            builder.OpenElement(1829, "div");
            builder.AddAttribute(1830, "class", "row w-100 mb-3");
            builder.OpenElement(1831, "div");
            builder.AddAttribute(1832, "class", "col");
            // Every value here goes through the null-conditional operator, so when
            // uretimemri_planlama is null each row receives null text and shows an empty box, and
            // the DateTimeService calls below receive a null DateTime? in that case.
            SaltOkunurSatir(builder, 1833, SatirSinifi, "col-4 text-end pe-2", Metin("uretimno"), ModelObject.uretimemri_planlama?.uretim_no);
            SaltOkunurSatir(builder, 1845, SatirSinifi, "col-4 text-end pe-2", Metin("kayittarihi"), DateTimeService.GetDateTime(ModelObject.uretimemri_planlama?.tarih));
            // Latest start and finish values are split into two rows each, one through
            // DateTimeService.GetDate and one through GetTime on the same value.
            SaltOkunurSatir(builder, 1857, SatirSinifi, "col-4 text-end pe-2", Metin("sonbaslamatarihi"), DateTimeService.GetDate(ModelObject.uretimemri_planlama?.son_baslangic_tarih));
            SaltOkunurSatir(builder, 1869, SatirSinifi, "col-4 text-end pe-2", Metin("sonbaslamasaati"), DateTimeService.GetTime(ModelObject.uretimemri_planlama?.son_baslangic_tarih));
            SaltOkunurSatir(builder, 1881, SatirSinifi, "col-4 text-end pe-2", Metin("sonbitistarihi"), DateTimeService.GetDate(ModelObject.uretimemri_planlama?.son_bitis_tarih));
            SaltOkunurSatir(builder, 1893, SatirSinifi, "col-4 text-end pe-2", Metin("sonbitissaat"), DateTimeService.GetTime(ModelObject.uretimemri_planlama?.son_bitis_tarih));
            SaltOkunurSatir(builder, 1905, SatirSinifi, "col-4 text-end pe-2", Metin("termintarihi"), DateTimeService.GetDateTime(ModelObject.uretimemri_planlama?.termin_tarih));
            SaltOkunurSatir(builder, 1917, SatirSinifi, "col-4 text-end pe-2", Metin("aciklama"), ModelObject.uretimemri_planlama?.aciklama);
            SaltOkunurSatir(builder, 1929, SatirSinifi, "col-4 text-end pe-2", Metin("belgeno"), ModelObject.uretimemri_planlama?.belge_no);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(1941, "div");
            builder.AddAttribute(1942, "class", "w-100 overflow-hidden");
            builder.OpenElement(1943, "div");
            builder.AddAttribute(1944, "class", "row mx-0");
            builder.OpenElement(1945, "div");
            builder.AddAttribute(1946, "class", "col-12 d-flex justify-content-center");
            // NaN is shown as 0 here as well, but plain ToString() is used without "N2", so 2.5
            // shows as "2.5" here and as "2.50" on the order sheet. The completed-quantity row
            // below is given null and therefore shows an empty box.
            SaltOkunurSatir(builder, 1947, "align-items-center d-flex mb-2 col-4", "col-7 text-end pe-2 ", Metin("ortalamamaliyet"), (double.IsNaN(OrtalamaMaliyetPlanlama) ? 0d : OrtalamaMaliyetPlanlama).ToString());
            SaltOkunurSatir(builder, 1959, "align-items-center d-flex mb-2 col-4", "col-7 text-end pe-2 ", Metin("tamamlananmiktar"), null);
            builder.CloseElement();
            builder.OpenElement(1970, "div");
            builder.AddAttribute(1971, "class", "col-12");
            builder.OpenElement(1972, "span");
            builder.AddAttribute(1973, "class", "bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100");
            builder.AddContent(1974, Metin("mamulyarimamuluretimleri"));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(1976, "div");
            builder.AddAttribute(1977, "class", "col-12");
            // Planning finished-goods grid: virtual scrolling and a display template only, with no
            // edit mode or save handlers, so it cannot edit the planning rows.
            builder.OpenComponent<GridView>(1978);
            builder.AddComponentParameter(1979, "Data", UretimMamulPlanlamaDataSource);
            builder.AddComponentParameter(1980, "CustomCellColumns", true);
            builder.AddComponentParameter(1981, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(1982, "style", "height: 28rem;");
            builder.AddAttribute(1983, "Columns", new RenderFragment(UretimMamulPlanlamaGridColumns));
            builder.AddAttribute(2158, "DataColumnCellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(UretimMamulPlanlamaGridCellDisplayTemplate));
            builder.AddComponentReferenceCapture(2187, value => UretimMamulPlanlamaGrid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(2189, "div");
            builder.AddAttribute(2190, "class", "row mt-5");
            builder.AddMarkupContent(2191, SarfBaslikMarkup);
            builder.OpenElement(2192, "div");
            builder.AddAttribute(2193, "class", "col-12");
            // Planning consumables grid, set up like the finished-goods planning grid above and
            // captured into UretimDetayPlanlamaGrid.
            builder.OpenComponent<GridView>(2194);
            builder.AddComponentParameter(2195, "CustomCellColumns", true);
            builder.AddComponentParameter(2196, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(2197, "style", "height: 25rem;");
            builder.AddComponentParameter(2198, "Data", UretimDetayPlanlamaDataSource);
            builder.AddAttribute(2199, "Columns", new RenderFragment(UretimDetayPlanlamaGridColumns));
            builder.AddAttribute(2345, "DataColumnCellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(UretimDetayPlanlamaGridCellDisplayTemplate));
            builder.AddComponentReferenceCapture(2370, value => UretimDetayPlanlamaGrid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(2372, "div");
            builder.AddAttribute(2373, "class", "mt-5 mx-0 row w-100 bottom-0");
            builder.OpenElement(2374, "div");
            builder.AddAttribute(2375, "class", "col-12");
            builder.OpenElement(2376, "div");
            builder.AddAttribute(2377, "class", "border-light card card-flush flex-row h-100 mx-0 p-3 justify-content-between");
            builder.OpenElement(2378, "div");
            builder.AddAttribute(2379, "class", "me-3");
            builder.AddAttribute(2380, "style", "width: 60rem;");
            builder.OpenElement(2381, "div");
            builder.AddAttribute(2382, "class", "card card-flush overflow-hidden");
            KartBasligi(builder, 2383, Metin("bilgiler"));
            builder.OpenElement(2391, "div");
            builder.AddAttribute(2392, "class", "card-body d-flex p-0 px-4 flex-column");
            builder.OpenElement(2393, "div");
            builder.AddAttribute(2394, "class", "row w-100 mb-3");
            builder.OpenElement(2395, "div");
            builder.AddAttribute(2396, "class", "col");

            // EtiketliSatirAc opens the row div and writes its label using 2397 to 2402; the
            // select box follows inside that row at 2404, and the CloseElement after the component
            // closes the row.
            EtiketliSatirAc(builder, 2397, Metin("sube"));
            // View-only branch box: only Value is passed, with no ValueChanged, so it displays the
            // planning branch id without writing anything back.
            builder.OpenComponent<QuavinexSelectBox<SubeModel>>(2404);
            builder.AddComponentParameter(2405, "CssClass", "form-control p-2 d-flex");
            builder.AddComponentParameter(2406, "Value", ModelObject.uretimemri_planlama?.sube_id);
            builder.AddComponentParameter(2407, "ViewOnly", true);
            builder.CloseComponent();
            builder.CloseElement();

            EtiketliSatirAc(builder, 2409, Metin("sarffireambari"));
            builder.OpenComponent<QuavinexSelectBox<AmbarModel>>(2416);
            builder.AddComponentParameter(2417, "CssClass", "form-control p-2 d-flex");
            builder.AddComponentParameter(2418, "Value", ModelObject.uretimemri_planlama?.fire_ambar);
            // Both planning warehouse boxes get their list from GetAmbarList through
            // CustomListAction, rather than from the box's own lookup.
            builder.AddComponentParameter(2419, "CustomListAction", new Func<List<AmbarModel>>(GetAmbarList));
            builder.AddComponentParameter(2420, "ViewOnly", true);
            builder.CloseComponent();
            builder.CloseElement();

            EtiketliSatirAc(builder, 2422, Metin("uretimdengirisambari"));
            builder.OpenComponent<QuavinexSelectBox<AmbarModel>>(2429);
            builder.AddComponentParameter(2430, "CssClass", "form-control p-2 d-flex");
            builder.AddComponentParameter(2431, "Value", ModelObject.uretimemri_planlama?.uretim_ambar);
            builder.AddComponentParameter(2432, "CustomListAction", new Func<List<AmbarModel>>(GetAmbarList));
            builder.AddComponentParameter(2433, "ViewOnly", true);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(2435, "div");
            builder.AddAttribute(2436, "class", "col");
            // Account box sets its own row and label classes through DivCssClass and
            // LabelCssClass, so it is not wrapped by EtiketliSatirAc. The page is passed as
            // ITabLayoutPage through CurrentPage.
            builder.OpenComponent<QuavinexPageSelectBox<CariModel, Client.Pages.FinansYonetimi.Cari.CariAra>>(2437);
            builder.AddComponentParameter(2438, "DivCssClass", "align-items-center d-flex mb-2");
            builder.AddComponentParameter(2439, "LabelCssClass", "col-4 text-end pe-2");
            builder.AddComponentParameter(2440, "CssClass", "form-control p-2 d-flex");
            builder.AddComponentParameter(2441, "Value", ModelObject.uretimemri_planlama?.cari_id);
            builder.AddComponentParameter(2442, "CurrentPage", (ITabLayoutPage)this);
            builder.AddComponentParameter(2443, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.CloseComponent();

            EtiketliSatirAc(builder, 2445, Metin("recete"));
            builder.OpenComponent<QuavinexSelectBox<ReceteModel>>(2452);
            builder.AddComponentParameter(2453, "CssClass", "form-control p-2 d-flex");
            builder.AddComponentParameter(2454, "Value", ModelObject.uretimemri_planlama?.recete_id);
            // This view-only recipe box is still given SelectingRecete, the same Selecting handler
            // the editable recipe picker on the order sheet uses.
            builder.AddComponentParameter(2455, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<ReceteModel>>(this, SelectingRecete));
            builder.AddComponentParameter(2456, "ViewOnly", true);
            builder.CloseComponent();
            builder.CloseElement();

            SaltOkunurSatir(builder, 2458, SatirSinifi, "col-4 text-end pe-2", Metin("teklifno"), ModelObject.uretimemri_planlama?.teklif_kod);

            // Labelled row holding a read-only cost-type combo box; the CloseElement two lines
            // down closes the row that EtiketliSatirAc opened.
            EtiketliSatirAc(builder, 2470, Metin("hammaddemaliyetturu"));
            MaliyetTuruKutusu(builder, 2477, true);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(2486, "div");
            builder.AddAttribute(2487, "class", "row w-100 mb-3");
            builder.AddMarkupContent(2488, "<div class=\"col-3\"></div>");
            // Three read-only cost-type columns are rendered here after the spacer, where the
            // order sheet renders two editable ones.
            MaliyetTuruSutunu(builder, 2489, true);
            MaliyetTuruSutunu(builder, 2500, true);
            MaliyetTuruSutunu(builder, 2511, true);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Local alias for the planning record. In
            // planlama?.x.GetValueOrDefault().ToString(...), a null planlama turns the whole chain
            // into null and the row shows empty, while a present planlama with a null field shows
            // the formatted zero.
            UretimEmriPlanlamaModel planlama = ModelObject.uretimemri_planlama;
            ToplamlarKarti(builder, 2522, "col-4 text-end pe-2",
                planlama?.uretim_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                planlama?.malzeme_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                planlama?.masraf_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                planlama?.hizmet_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                planlama?.masraf_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                planlama?.genel_toplam.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                planlama?.doviz_tutar.GetValueOrDefault().ToString(parametreler.GetKurusHane()),
                planlama?.doviz2_tutar.GetValueOrDefault().ToString(parametreler.GetKurusHane()));
            // Seven closes end the bottom card, its col-12 and row, then the planning card, inner
            // tab 6, the inner tab-content and the production-slips pane.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // İş emirleri sekmesi
            builder.OpenElement(2674, "div");
            // Work-order routing pane: a toolbar with route picker, operation buttons and status
            // filter, above the routing grid.
            builder.AddAttribute(2675, "class", "tab-pane fade");
            builder.AddAttribute(2676, "id", TabGuid_IsEmirleri);
            builder.AddAttribute(2677, "role", "tabpanel");
            builder.OpenElement(2678, "div");
            builder.AddAttribute(2679, "class", "card card-flush border-light min-h-400px p-3");
            builder.OpenElement(2680, "div");
            builder.AddAttribute(2681, "class", "w-100 overflow-hidden");
            builder.OpenElement(2682, "div");
            builder.AddAttribute(2683, "class", "row mx-0");
            builder.OpenElement(2684, "div");
            builder.AddAttribute(2685, "class", "col-12");
            builder.OpenElement(2686, "div");
            builder.AddAttribute(2687, "class", "bg-gray-300i bg-opacity-25 d-block d-flex fs-3 p-2 py-3 rounded-2 rounded-bottom-0 text-center w-100 row mx-0 justify-content-around");

            builder.OpenElement(2688, "div");
            builder.AddAttribute(2689, "class", "align-items-center d-flex mb-2 col-2");
            builder.OpenElement(2690, "label");
            builder.AddAttribute(2691, "class", "col-5 text-end pe-2 fs-8");
            builder.AddContent(2692, Metin("rota"));
            builder.AddContent(2693, " :");
            builder.CloseElement();
            // Route picker with three callbacks: RotaSeciliyor through Selecting, RotaSecildi
            // through Selected with the chosen RotaModel, and ValueChanged, which stores only the
            // id in rota_id. ViewOnly follows PreviewMode.
            builder.OpenComponent<QuavinexSelectBox<RotaModel>>(2695);
            builder.AddComponentParameter(2696, "Selected", EventCallback.Factory.Create<RotaModel>(this, RotaSecildi));
            builder.AddComponentParameter(2697, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<RotaModel>>(this, RotaSeciliyor));
            builder.AddComponentParameter(2698, "ViewOnly", PreviewMode);
            builder.AddComponentParameter(2699, "Value", ModelObject.rota_id);
            builder.AddComponentParameter(2700, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.rota_id = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(2702, "div");
            builder.AddAttribute(2703, "class", "mb-2 col-5 row justify-content-between");
            // Operation add, delete, move-up and move-down buttons call OperasyonAdd,
            // OperasyonDelete, OperasyonUp and OperasyonDown. The arrow buttons draw an icon
            // through ChildContent, whose inner numbers (2718, 2724) belong to that fragment's own
            // builder.
            builder.OpenComponent<DxButton>(2704);
            builder.AddComponentParameter(2705, "Text", Metin("operasyonekle"));
            builder.AddComponentParameter(2706, "CssClass", "align-items-center btn btn-outline btn-outline-primary col-2 fs-9 mx-1 px-1");
            builder.AddComponentParameter(2707, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OperasyonAdd));
            builder.CloseComponent();
            builder.OpenComponent<DxButton>(2709);
            builder.AddComponentParameter(2710, "Text", Metin("operasyonsil"));
            builder.AddComponentParameter(2711, "CssClass", "align-items-center btn btn-outline btn-outline-danger col-2 fs-9 mx-1 px-2");
            builder.AddComponentParameter(2712, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OperasyonDelete));
            builder.CloseComponent();
            builder.OpenComponent<DxButton>(2714);
            builder.AddComponentParameter(2715, "CssClass", "align-items-center btn btn-outline btn-outline-primary col-1 fs-9 mx-1 px-0 d-flex");
            builder.AddComponentParameter(2716, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OperasyonUp));
            builder.AddAttribute(2717, "ChildContent", new RenderFragment(icerik => icerik.AddMarkupContent(2718, "<span class=\"fs-3 la-angle-up las\" aria-hidden=\"true\"></span>")));
            builder.CloseComponent();
            builder.OpenComponent<DxButton>(2720);
            builder.AddComponentParameter(2721, "CssClass", "align-items-center btn btn-outline btn-outline-primary col-1 fs-9 mx-1 px-0 d-flex");
            builder.AddComponentParameter(2722, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OperasyonDown));
            builder.AddAttribute(2723, "ChildContent", new RenderFragment(icerik => icerik.AddMarkupContent(2724, "<span class=\"fs-3 la-angle-down las\" aria-hidden=\"true\"></span>")));
            builder.CloseComponent();
            builder.OpenComponent<DxButton>(2726);
            builder.AddComponentParameter(2727, "Text", Metin("gant"));
            builder.AddComponentParameter(2728, "CssClass", "align-items-center btn btn-outline btn-outline-primary col-1 fs-9 mx-1 px-0 d-flex");
            builder.CloseComponent();
            builder.OpenComponent<DxButton>(2730);
            builder.AddComponentParameter(2731, "Text", Metin("kbpac"));
            builder.AddComponentParameter(2732, "CssClass", "align-items-center btn btn-outline btn-outline-primary col-1 fs-9 mx-1 px-0 d-flex");
            builder.CloseComponent();
            builder.OpenComponent<DxButton>(2734);
            builder.AddComponentParameter(2735, "Text", Metin("kbpkapat"));
            builder.AddComponentParameter(2736, "CssClass", "align-items-center btn btn-outline btn-outline-primary col-1 fs-9 mx-1 px-0 d-flex");
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(2738, "div");
            builder.AddAttribute(2739, "class", "align-items-center d-flex mb-2 col-2");
            builder.OpenElement(2740, "label");
            builder.AddAttribute(2741, "class", "col-5 text-end pe-2 fs-8");
            builder.AddContent(2742, Metin("durum"));
            builder.AddContent(2743, " :");
            builder.CloseElement();
            // Status combo bound to the GenelOperasyonDurum property rather than to ModelObject.
            // GenelOperasyonDurumSecildi also receives the chosen DurumModel<int> through
            // SelectedDataItemChanged.
            builder.OpenComponent<QuavinexIstasyonDurumComboBox<int>>(2745);
            builder.AddComponentParameter(2746, "CssClass", "d-flex p-0 w-100");
            builder.AddComponentParameter(2747, "SelectedDataItemChanged", EventCallback.Factory.Create<SelectedDataItemChangedEventArgs<DurumModel<int>>>(this, GenelOperasyonDurumSecildi));
            builder.AddComponentParameter(2748, "Value", GenelOperasyonDurum);
            builder.AddComponentParameter(2749, "ValueChanged", EventCallback.Factory.Create<int>(this, value => GenelOperasyonDurum = value));
            builder.AddComponentParameter(2750, "ValueExpression", (Expression<Func<int>>)(() => GenelOperasyonDurum));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(2752, "div");
            builder.AddAttribute(2753, "class", "col-12");
            // Routing grid in cell-edit mode, showing all rows without a pager. Only
            // EditModelSaving is wired, to RotaYonetimiGrid_EditModelSaving, and the grid is
            // captured into RotaYonetimiGrid on render.
            builder.OpenComponent<GridView>(2754);
            builder.AddComponentParameter(2755, "style", "height: 70vh; isemrigrid: 1px;");
            builder.AddComponentParameter(2756, "CustomCellColumns", true);
            builder.AddComponentParameter(2757, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(2758, "TextWrapEnabled", false);
            builder.AddComponentParameter(2759, "Pager", false);
            builder.AddComponentParameter(2760, "ShowAllRows", true);
            builder.AddComponentParameter(2761, "Data", RotaYonetimiDataSource);
            builder.AddComponentParameter(2762, "EditMode", GridEditMode.EditCell);
            builder.AddComponentParameter(2763, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, RotaYonetimiGrid_EditModelSaving));
            builder.AddAttribute(2764, "Columns", new RenderFragment(RotaYonetimiGridColumns));
            builder.AddAttribute(2879, "DataColumnCellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(RotaYonetimiGridCellDisplayTemplate));
            builder.AddAttribute(2973, "DataColumnCellEditTemplate", new RenderFragment<GridDataColumnCellEditTemplateContext>(RotaYonetimiGridCellEditTemplate));
            builder.AddComponentReferenceCapture(3015, value => RotaYonetimiGrid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Helper components rendered after every pane, outside the tabs, so they exist
            // whichever tab is visible. Their references (messageBox, toastProvider,
            // operasyonSelectBox, kayitBilgisi, urunAgaci) are only set once this render has run.
            builder.OpenComponent<MessageBox>(3017);
            builder.AddComponentReferenceCapture(3018, value => messageBox = (MessageBox)value);
            builder.CloseComponent();
            builder.OpenComponent<ToastProvider>(3020);
            builder.AddComponentReferenceCapture(3021, value => toastProvider = (ToastProvider)value);
            builder.CloseComponent();
            // This operation select box is rendered in ListOnly mode and reached through
            // operasyonSelectBox instead of being bound to a model field.
            builder.OpenComponent<QuavinexSelectBox<OperasyonModel>>(3023);
            builder.AddComponentParameter(3024, "ListOnly", true);
            builder.AddComponentReferenceCapture(3025, value => operasyonSelectBox = (QuavinexSelectBox<OperasyonModel>)value);
            builder.CloseComponent();
            builder.OpenComponent<Client.Pages.SatisDagitim.Components.KayitBilgisi>(3027);
            builder.AddComponentReferenceCapture(3028, value => kayitBilgisi = (Client.Pages.SatisDagitim.Components.KayitBilgisi)value);
            builder.CloseComponent();
            builder.OpenComponent<UrunAgaci>(3030);
            builder.AddComponentReferenceCapture(3031, value => urunAgaci = (UrunAgaci)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Looks up a display string in Localizer by key; every localized label on the page goes
        /// through this one method.
        /// </summary>
        private string Metin(string anahtar) => Localizer[anahtar];

        /// <summary>
        /// Tab link list item in its own region, so callers use one number per call.
        /// data-bs-toggle="tab" with an href of "#" plus a pane id lets Bootstrap switch panes in
        /// the browser, and the link class decides whether it starts active.
        /// </summary>
        private static void SekmeBasligi(RenderTreeBuilder builder, int sequence, string linkSinifi, string hedef, string baslik)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", linkSinifi);
            builder.AddAttribute(4, "data-bs-toggle", "tab");
            builder.AddAttribute(5, "href", hedef);
            builder.AddContent(6, baslik);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Card header with a bold title, wrapped in a region so a call uses only its one outer
        /// number.
        /// </summary>
        private static void KartBasligi(RenderTreeBuilder builder, int sequence, string baslik)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card-header pt-5");
            builder.OpenElement(2, "h3");
            builder.AddAttribute(3, "class", "card-title align-items-start flex-column");
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "card-label fw-bold text-gray-900");
            builder.AddContent(6, baslik);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        // Açılan satır div'ini çağıran kapatır.
        private static void EtiketliSatirAc(RenderTreeBuilder builder, int sequence, string etiket)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", SatirSinifi);
            builder.OpenElement(sequence + 2, "label");
            builder.AddAttribute(sequence + 3, "class", "col-4 text-end pe-2");
            builder.AddContent(sequence + 4, etiket);
            builder.AddContent(sequence + 5, " :");
            builder.CloseElement();
        }

        /// <summary>
        /// No region: uses sequence through sequence+3 of the caller's numbering. Text is passed
        /// on every render, so a null metin empties a box that showed a value before.
        /// </summary>
        private static void SaltOkunurKutu(RenderTreeBuilder builder, int sequence, string metin)
        {
            builder.OpenComponent<DxTextBox>(sequence);
            builder.AddComponentParameter(sequence + 1, "CssClass", "form-control p-2");
            builder.AddComponentParameter(sequence + 2, "Text", metin);
            builder.AddComponentParameter(sequence + 3, "ReadOnly", true);
            builder.CloseComponent();
        }

        /// <summary>
        /// Labelled read-only row in a region. Inside it the label uses 0 to 5 and SaltOkunurKutu
        /// uses 6 to 9, so callers may give consecutive numbers to consecutive rows, as
        /// ToplamlarKarti does.
        /// </summary>
        private static void SaltOkunurSatir(RenderTreeBuilder builder, int sequence, string satirSinifi, string etiketSinifi, string etiket, string metin)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", satirSinifi);
            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "class", etiketSinifi);
            builder.AddContent(4, etiket);
            builder.AddContent(5, " :");
            builder.CloseElement();
            SaltOkunurKutu(builder, 6, metin);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Cost-type combo box in a region; it has the same list and first-entry text as the
        /// editable one on the order sheet, with ReadOnly taken from the argument instead of
        /// PreviewMode.
        /// </summary>
        private static void MaliyetTuruKutusu(RenderTreeBuilder builder, int sequence, bool saltOkunur)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxComboBox<KeyValuePair<int, string>, int>>(0);
            builder.AddComponentParameter(1, "ValueFieldName", "Key");
            builder.AddComponentParameter(2, "TextFieldName", "Value");
            builder.AddComponentParameter(3, "AllowUserInput", false);
            builder.AddComponentParameter(4, "Data", Client.Utilities.Constants.MaliyetTurleri);
            builder.AddComponentParameter(5, "Text", Client.Utilities.Constants.MaliyetTurleri.First().Value);
            builder.AddComponentParameter(6, "CssClass", "form-control p-2 d-flex");
            builder.AddComponentParameter(7, "ReadOnly", saltOkunur);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps the combo box in a col-3 div. It uses its number and the next one directly and the
        /// one after as a region, so each call consumes three of the caller's numbers.
        /// </summary>
        private static void MaliyetTuruSutunu(RenderTreeBuilder builder, int sequence, bool saltOkunur)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "align-items-center d-flex mb-2 col-3");
            MaliyetTuruKutusu(builder, sequence + 2, saltOkunur);
            builder.CloseElement();
        }

        /// <summary>
        /// Generic two-way input in a region. MaxLength is emitted at number 3 only when a limit is
        /// given; since that number is fixed, the diff stays aligned whether the parameter is
        /// present or not. ReadOnly follows PreviewMode on every render, and degerAta becomes the
        /// EventCallback that stores an edit.
        /// </summary>
        private void BagliGiris<TValue>(RenderTreeBuilder builder, int sequence, string etiket, TValue deger, Action<TValue> degerAta, Expression<Func<TValue>> degerIfadesi, int? maksimumUzunluk = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<TValue>>(0);
            builder.AddComponentParameter(1, "Label", etiket);
            builder.AddComponentParameter(2, "ReadOnly", PreviewMode);
            if (maksimumUzunluk.HasValue)
                builder.AddComponentParameter(3, "MaxLength", maksimumUzunluk);
            builder.AddComponentParameter(4, "Value", deger);
            builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<TValue>(this, degerAta));
            builder.AddComponentParameter(6, "ValueExpression", degerIfadesi);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Date-time input in a region with the "dd.MM.yyyy HH:mm" format. The value is a nullable
        /// DateTime, so clearing the field hands null to degerAta.
        /// </summary>
        private void TarihGirisi(RenderTreeBuilder builder, int sequence, string etiket, DateTime? deger, Action<DateTime?> degerAta, Expression<Func<DateTime?>> degerIfadesi)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<DateTime?>>(0);
            builder.AddComponentParameter(1, "Label", etiket);
            builder.AddComponentParameter(2, "InputType", InputGroupType.DateTime);
            builder.AddComponentParameter(3, "Format", "dd.MM.yyyy HH:mm");
            builder.AddComponentParameter(4, "ReadOnly", PreviewMode);
            builder.AddComponentParameter(5, "Value", deger);
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, degerAta));
            builder.AddComponentParameter(7, "ValueExpression", degerIfadesi);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Always read-only, so it ignores PreviewMode and can be static. DivCssClass is passed
        /// only when a wrapper class is given; otherwise the input uses its default wrapper.
        /// </summary>
        private static void SaltOkunurGiris<TValue>(RenderTreeBuilder builder, int sequence, string etiket, TValue deger, string kapsayiciSinif = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<TValue>>(0);
            builder.AddComponentParameter(1, "Label", etiket);
            builder.AddComponentParameter(2, "Value", deger);
            builder.AddComponentParameter(3, "ReadOnly", true);
            if (kapsayiciSinif != null)
                builder.AddComponentParameter(4, "DivCssClass", kapsayiciSinif);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Checkbox over a nullable short flag. It opens no region and uses sequence through
        /// sequence+4, so callers must leave five numbers free. ReadOnly follows PreviewMode.
        /// </summary>
        private void OnayKutusu(RenderTreeBuilder builder, int sequence, string etiket, short? deger, Action<short?> degerAta)
        {
            builder.OpenComponent<QUAVINEXCheckboxInput>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", etiket);
            builder.AddComponentParameter(sequence + 2, "ReadOnly", PreviewMode);
            builder.AddComponentParameter(sequence + 3, "CheckboxValueShort", deger);
            builder.AddComponentParameter(sequence + 4, "CheckboxValueShortChanged", EventCallback.Factory.Create<short?>(this, degerAta));
            builder.CloseComponent();
        }

        /// <summary>
        /// Totals card in a region. The left column lists six labelled totals; the right column has
        /// USD and EUR headings, then a total row and a rate row, with the labelled USD value in
        /// col-7 and the EUR value as a bare box in col-5 under its heading.
        /// </summary>
        private void ToplamlarKarti(RenderTreeBuilder builder, int sequence, string etiketSinifi, string uretimToplami, string malzemeToplami, string masrafToplami, string hizmetToplami, string toplam, string genelToplam, string dovizTutari, string doviz2Tutari)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "me-3");
            builder.AddAttribute(2, "style", "width: 60rem;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card card-flush overflow-hidden");
            KartBasligi(builder, 5, Metin("toplamlar"));
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card-body d-flex p-0 px-4");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row w-100 mb-3");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col");
            // Consecutive numbers 12 to 17 are enough because each SaltOkunurSatir opens its own
            // region.
            SaltOkunurSatir(builder, 12, SatirSinifi, etiketSinifi, Metin("uretimtoplami"), uretimToplami);
            SaltOkunurSatir(builder, 13, SatirSinifi, etiketSinifi, Metin("malzemetoplami"), malzemeToplami);
            SaltOkunurSatir(builder, 14, SatirSinifi, etiketSinifi, Metin("masraftoplami"), masrafToplami);
            SaltOkunurSatir(builder, 15, SatirSinifi, etiketSinifi, Metin("hizmettoplami"), hizmetToplami);
            SaltOkunurSatir(builder, 16, SatirSinifi, etiketSinifi, Metin("toplam"), toplam);
            SaltOkunurSatir(builder, 17, SatirSinifi, etiketSinifi, Metin("geneltoplam"), genelToplam);
            builder.CloseElement();

            // Heading row: an empty col-4 label pads the USD heading so it sits over the USD box
            // of the labelled rows below, and the EUR heading sits over the bare EUR boxes.
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "row");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "col-7");
            builder.AddMarkupContent(26, "<label class=\"col-4\"></label>");
            builder.OpenElement(27, "label");
            builder.AddAttribute(28, "class", "col-7 text-center");
            builder.AddContent(29, Metin("usd"));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(30, "label");
            builder.AddAttribute(31, "class", "col-5 text-center");
            builder.AddContent(32, Metin("eur"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "row");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "col-7");
            // Only the USD amount row has a label; the EUR amount beside it uses SaltOkunurKutu at
            // 47, which takes 47 to 50, well before the next block at 60.
            SaltOkunurSatir(builder, 44, SatirSinifi, "col-4 text-end pe-2", Metin("toplam"), dovizTutari);
            builder.CloseElement();
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "col-5");
            SaltOkunurKutu(builder, 47, doviz2Tutari);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "row");
            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "col-7");
            // Exchange rates are formatted with "N4", so 32.1 shows as "32.1000"; a missing rate
            // shows as zero. The EUR rate box at 67 takes 67 to 70.
            SaltOkunurSatir(builder, 64, SatirSinifi, "col-4 text-end pe-2", Metin("kur"), USDKur.GetValueOrDefault().ToString("N4"));
            builder.CloseElement();
            builder.OpenElement(65, "div");
            builder.AddAttribute(66, "class", "col-5");
            SaltOkunurKutu(builder, 67, EURKur.GetValueOrDefault().ToString("N4"));
            builder.CloseElement();
            builder.CloseElement();

            // Five closes end the right-hand col, the row, the card-body, the card and the outer
            // me-3 div, matching the opens at 20, 8, 6, 3 and 0 before the region closes.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
