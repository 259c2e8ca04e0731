/*
 * Builds the render tree for the service-operations popup by hand, with no Razor markup. The popup
 * body has three Bootstrap tabs: device intake details, device exit details, and materials and
 * labour used. The tabs are made of collapsible sections, labelled inputs and DevExpress-style
 * grids. BuildRenderTree opens the popup and hands its body and footer to RenderBody and
 * RenderFooter. Small static and instance helpers emit repeated pieces (sections, two-way bound
 * inputs, grid options, command columns, data columns), and each one takes a base sequence number
 * and uses a fixed block of numbers after it. Input values are written back through setter lambdas
 * to ModelObject or to fields of this class. The grid, popup and message box references are
 * captured after render and read later by click handlers.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.VisualBasic;
using Client.Services;
using DevExpress.Blazor.Internal;

namespace Client.Pages.ServisYonetimi
{
    public partial class ServisIslemleriPopup : ComponentBase
    {
        /// <summary>
        /// Shared wrapper class for every AddInput field and for both personnel select boxes. It
        /// lays out each label and input as a centred flex row one third wide. The read-only grand
        /// total uses its own class.
        /// </summary>
        private const string InputDivCssClass = "align-items-center col-4 d-flex p-2";
        /// <summary>
        /// Container class passed to every QuavinexTreeContent section, so the children of a
        /// section wrap in a row.
        /// </summary>
        private const string TreeContainerCssClass = "d-flex flex-row flex-wrap fs-7 mt-4";
        /// <summary>
        /// Trash-can markup shared by the command column's display cell and edit cell, so both show
        /// the same delete icon.
        /// </summary>
        private const string TrashIcon = "<i class=\"fas fa-trash-alt user-select-none fs-2 text-primary\"></i>";

        /// <summary>
        /// The fault grid on the exit tab, kept apart from the intake tab's grid.
        /// </summary>
        private GridView ArizalarGrid;

        /// <summary>
        /// Emits the Popup with its body and footer templates, then a MessageBox as a sibling.
        /// References to both are captured into the popup and MessageBox members. Closing the popup
        /// in any way calls Dispose.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Minimum size of 80% viewport width and 70% viewport height, so the three tabbed
            // panes and their 30–40vh grids fit.
            __builder.OpenComponent<Popup>(0);
            __builder.AddComponentParameter(1, "MinWidth", "80vw");
            __builder.AddComponentParameter(2, "MinHeight", "70vh");
            __builder.AddComponentParameter(3, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, e => { Dispose(); }));
            // The IPopupElementInfo context is ignored. RenderBody writes straight into the
            // fragment's own builder, and the sequence numbers 5–675 used inside it do not clash
            // with the numbers on this level.
            __builder.AddAttribute(4, "Body", (RenderFragment<IPopupElementInfo>)(con => body => RenderBody(body)));
            // Numbering jumps from 4 to 676 so that the footer's numbers, 677–687, and the
            // captures after it stay above every number used by the body.
            __builder.AddAttribute(676, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer => RenderFooter(footer)));
            // The captured popup is what the footer's "Kapat" button closes. Before the first
            // render it is still null, which is why that handler uses ?.Close().
            __builder.AddComponentReferenceCapture(688, value => popup = (Popup)value);
            __builder.CloseComponent();
            __builder.AddMarkupContent(689, "\r\n\r\n");
            __builder.OpenComponent<MessageBox>(690);
            __builder.AddComponentReferenceCapture(691, value => MessageBox = (MessageBox)value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// The tab header is static markup that uses Bootstrap's data-bs-toggle. Each link's href
        /// must match the id of a tab-pane written by the three render methods. The first link
        /// carries "active", and the intake pane carries "show active", so that tab opens first.
        /// </summary>
        private void RenderBody(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(5, "<div class=\"mb-0\"><ul class=\"nav nav-tabs flex-nowrap text-nowrap border-bottom-0\"><li class=\"nav-item\"><a class=\"nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 active\" data-bs-toggle=\"tab\" href=\"#servisislemleri_servisegirisbilgileri_tab_panel\">Cihaz Servise Giriş Bilgileri</a></li>\r\n                <li class=\"nav-item\"><a class=\"nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0\" data-bs-toggle=\"tab\" href=\"#servisislemleri_servistencikisbilgileri_tab_panel\">Cihaz Servisten Çıkış Bilgileri</a></li>\r\n                <li class=\"nav-item\"><a class=\"nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0\" data-bs-toggle=\"tab\" href=\"#servisislemleri_servistekullanlanmalzeme_tab_panel\">Serviste Kullanılan Malzemeler</a></li></ul></div>\r\n\r\n        ");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "tab-content");
            builder.AddAttribute(8, "id", "myTabContent");
            // The three panes must stay in this order inside the tab-content div. The markup
            // numbers between them (159, 425) sit between the numeric ranges of the panes.
            RenderServiseGirisBilgileri(builder);
            builder.AddMarkupContent(159, "\r\n            ");
            RenderServistenCikisBilgileri(builder);
            builder.AddMarkupContent(425, "\r\n            ");
            RenderKullanilanMalzemeler(builder);
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the intake pane: a collapsible "Giriş Bilgileri" section of inputs, then a grid
        /// bound to ServiseGirisDataSource. The method opens seven elements and closes seven. The
        /// section's col-12 is closed before the grid's col-12 opens, so the two are siblings
        /// inside the "row mt-4 mx-2" div.
        /// </summary>
        private void RenderServiseGirisBilgileri(RenderTreeBuilder builder)
        {
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "tab-pane fade show active");
            builder.AddAttribute(11, "id", "servisislemleri_servisegirisbilgileri_tab_panel");
            builder.AddAttribute(12, "role", "tabpanel");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(15, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "w-100 overflow-hidden");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "row mx-0");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row mt-4 mx-2");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col-12");
            // AddTreeContent uses numbers 24–28. The inputs inside the section start at 29 because
            // they are written into the section's own ChildContent fragment.
            AddTreeContent(builder, 24, "Giriş Bilgileri", content =>
            {
                // A date-time input with no max length, so AddInput uses 29 through 36 (tooltip 30
                // to ValueExpression 36). The next markup therefore starts at 37.
                AddInput(content, 29, Localizer["tooltip_servisyonetimi_servisislemlerikayit_gelistarihi"], InputGroupType.DateTime, null, "Geliş Tarihi",
                    ModelObject.a_girtar, value => ModelObject.a_girtar = value, () => ModelObject.a_girtar);
                content.AddMarkupContent(37, "\r\n                                        ");
                // The "Getiren Kişi" picker is two-way bound to the getirenPersonelId field, not
                // to ModelObject. Choosing an item also passes the chosen PersonelModel to
                // SelectboxSelected, the same handler the exit tab's "Teslim Eden" box uses.
                content.OpenComponent<QUAVINEXSelectBoxInput<PersonelModel>>(38);
                content.AddComponentParameter(39, "InfoTooltip", (string)Localizer["tooltip_servisyonetimi_servisislemlerikayit_getirenkisi"]);
                content.AddComponentParameter(40, "Label", "Getiren Kişi");
                content.AddComponentParameter(41, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<PersonelModel>>(this, e => { SelectboxSelected(e.Model); }));
                content.AddComponentParameter(42, "DivCssClass", InputDivCssClass);
                content.AddComponentParameter(43, "Value", getirenPersonelId);
                content.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { getirenPersonelId = value; }));
                content.CloseComponent();
                content.AddMarkupContent(45, "\r\n                                        ");
                // A text input with max length 50. AddInput uses 46 through 54 here (tooltip 47,
                // type 48, MaxLength 49, label 50, class 51, value 52, ValueChanged 53,
                // ValueExpression 54). The next markup starts at 55.
                AddInput(content, 46, Localizer["tooltip_servisyonetimi_servisislemlerikayit_not1"], InputGroupType.Text, 50, "Not 1",
                    ModelObject.a_gnot1, value => ModelObject.a_gnot1 = value, () => ModelObject.a_gnot1);
                content.AddMarkupContent(55, "\r\n                                        ");
                AddInput(content, 56, Localizer["tooltip_servisyonetimi_servisislemlerikayit_not2"], InputGroupType.Text, 50, "Not 2",
                    ModelObject.a_gnot2, value => ModelObject.a_gnot2 = value, () => ModelObject.a_gnot2);
                content.AddMarkupContent(65, "\r\n                                        ");
                AddInput(content, 66, Localizer["tooltip_servisyonetimi_servisislemlerikayit_not3"], InputGroupType.Text, 50, "Not 3",
                    ModelObject.a_gnot3, value => ModelObject.a_gnot3 = value, () => ModelObject.a_gnot3);
                content.AddMarkupContent(75, "\r\n                                        ");
                // "Geliş Türü" and "Geliş Nedeni" bind to the GelisTuru and GelisNedeni members of
                // this class, not to ModelObject fields like the note inputs above.
                AddInput(content, 76, Localizer["tooltip_servisyonetimi_servisislemlerikayit_gelisturu"], InputGroupType.Text, 50, "Geliş Türü",
                    GelisTuru, value => GelisTuru = value, () => GelisTuru);
                content.AddMarkupContent(85, "\r\n                                        ");
                AddInput(content, 86, Localizer["tooltip_servisyonetimi_servisislemlerikayit_gelisnedeni"], InputGroupType.Text, 50, "Geliş Nedeni",
                    GelisNedeni, value => GelisNedeni = value, () => GelisNedeni);
            });
            builder.CloseElement();
            builder.AddMarkupContent(95, "\r\n                                ");
            builder.OpenElement(96, "div");
            builder.AddAttribute(97, "class", "col-12");
            builder.OpenComponent<GridView>(98);
            // Grid options use 99–108 and edit options use 109–111. Both must be added after
            // OpenComponent and before the Columns attribute at 112.
            AddGridOptions(builder, 99, ServiseGirisDataSource, "height: 30vh;");
            AddGridEditOptions(builder, 109);
            builder.AddAttribute(112, "Columns", (RenderFragment)(columns =>
            {
                // The header "+" button simulates an Insert key press through Grid_KeyUp, passing
                // the grid's list, the grid itself, the key field "a_id" and its type int?. The
                // grid argument is read when the button is clicked, so it sees the reference
                // captured at 129 rather than a null from before the first render.
                AddCommandColumn(columns, 113,
                    () => Grid_KeyUp<ServisIslemGetModel>(new KeyboardEventArgs { Key = "Insert" }, ServiseGirisDataSource, ServiseGirisGrid, "a_id", typeof(int?)),
                    index => DeleteServisData(index),
                    () => ServiseGirisGrid);
                columns.AddMarkupContent(133, "\r\n                                            ");
                // Each AddDataColumn call takes a block of six numbers (134–139, 140–145, …),
                // which is enough for the optional Visible parameter.
                AddDataColumn(columns, 134, "Cihaz Id", "a_cid");
                columns.AddMarkupContent(139, "\r\n                                            ");
                AddDataColumn(columns, 140, "Arıza Metni", "a_adi");
                columns.AddMarkupContent(145, "\r\n                                            ");
                AddDataColumn(columns, 146, "Geliş Sıra", "a_sira");
                columns.AddMarkupContent(151, "\r\n                                            ");
                // The Id column is passed visible = false. The key stays in the grid's column set
                // but is not shown.
                AddDataColumn(columns, 152, "Id", "a_id", false);
            }));
            builder.AddComponentReferenceCapture(158, value => ServiseGirisGrid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the exit pane: a "Çıkış Bilgileri" input section, then a "Belirtilen Arızalar"
        /// section with two grids side by side. The left grid lists faults and the right grid lists
        /// the work done on the selected fault. Seven elements are opened and seven closed, with
        /// the same sibling layout as the intake pane.
        /// </summary>
        private void RenderServistenCikisBilgileri(RenderTreeBuilder builder)
        {
            builder.OpenElement(160, "div");
            builder.AddAttribute(161, "class", "tab-pane fade");
            builder.AddAttribute(162, "id", "servisislemleri_servistencikisbilgileri_tab_panel");
            builder.AddAttribute(163, "role", "tabpanel");
            builder.OpenElement(164, "div");
            builder.AddAttribute(165, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(166, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(167, "div");
            builder.AddAttribute(168, "class", "w-100 overflow-hidden");
            builder.OpenElement(169, "div");
            builder.AddAttribute(170, "class", "row mx-0");
            builder.OpenElement(171, "div");
            builder.AddAttribute(172, "class", "row mt-4 mx-2");
            builder.OpenElement(173, "div");
            builder.AddAttribute(174, "class", "col-12");
            AddTreeContent(builder, 175, "Çıkış Bilgileri", content =>
            {
                AddInput(content, 180, Localizer["tooltip_servisyonetimi_servisislemlerikayit_cikistarihsaat"], InputGroupType.DateTime, null, "Cıkış Tarih / Saat",
                    ModelObject.a_ciktar, value => ModelObject.a_ciktar = value, () => ModelObject.a_ciktar);
                content.AddMarkupContent(188, "\r\n                                        ");
                AddInput(content, 189, Localizer["tooltip_servisyonetimi_servisislemlerikayit_goturenkisi"], InputGroupType.Text, 50, "Götüren Kişi",
                    ModelObject.a_cikgot, value => ModelObject.a_cikgot = value, () => ModelObject.a_cikgot);
                content.AddMarkupContent(198, "\r\n                                        ");
                // Unlike the intake picker, this box has no tooltip. Its value goes to the
                // separate personelId field, but it calls the same SelectboxSelected handler.
                content.OpenComponent<QUAVINEXSelectBoxInput<PersonelModel>>(199);
                content.AddComponentParameter(200, "Label", "Teslim Eden");
                content.AddComponentParameter(201, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<PersonelModel>>(this, e => { SelectboxSelected(e.Model); }));
                content.AddComponentParameter(202, "DivCssClass", InputDivCssClass);
                content.AddComponentParameter(203, "Value", personelId);
                content.AddComponentParameter(204, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { personelId = value; }));
                content.CloseComponent();
                content.AddMarkupContent(205, "\r\n                                        ");
                AddInput(content, 206, Localizer["tooltip_servisyonetimi_servisislemlerikayit_cikisturu"], InputGroupType.Text, 50, "Çıkış Türü",
                    ModelObject.a_ciktur, value => ModelObject.a_ciktur = value, () => ModelObject.a_ciktur);
                content.AddMarkupContent(215, "\r\n                                        ");
                AddInput(content, 216, Localizer["tooltip_servisyonetimi_servisislemlerikayit_not1"], InputGroupType.Text, 50, "Not 1",
                    ModelObject.a_cnot1, value => ModelObject.a_cnot1 = value, () => ModelObject.a_cnot1);
                content.AddMarkupContent(225, "\r\n                                        ");
                AddInput(content, 226, Localizer["tooltip_servisyonetimi_servisislemlerikayit_not2"], InputGroupType.Text, 50, "Not 2",
                    ModelObject.a_cnot2, value => ModelObject.a_cnot2 = value, () => ModelObject.a_cnot2);
                content.AddMarkupContent(235, "\r\n                                        ");
                AddInput(content, 236, Localizer["tooltip_servisyonetimi_servisislemlerikayit_not3"], InputGroupType.Text, 50, "Not 3",
                    ModelObject.a_cnot3, value => ModelObject.a_cnot3 = value, () => ModelObject.a_cnot3);
                content.AddMarkupContent(245, "\r\n                                        ");
                // "Servis Durumu" is bound to the TextValue member, not to a ModelObject field.
                AddInput(content, 246, Localizer["tooltip_servisyonetimi_servisislemlerikayit_servisdurumu"], InputGroupType.Text, 50, "Servis Durumu",
                    TextValue, value => TextValue = value, () => TextValue);
            });
            builder.CloseElement();
            builder.AddMarkupContent(255, "\r\n                                ");
            builder.OpenElement(256, "div");
            builder.AddAttribute(257, "class", "col-12");
            AddTreeContent(builder, 258, "Belirtilen Arızalar", content =>
            {
                content.OpenElement(263, "div");
                content.AddAttribute(264, "class", "col-12 col-md-5 me-2");
                content.OpenComponent<GridView>(265);
                // The fault grid shows the same ServiseGirisDataSource list as the intake tab's
                // grid. Only its reference, ArizalarGrid, is kept separate.
                AddGridOptions(content, 266, ServiseGirisDataSource, "height: 30vh;");
                // Selecting a fault row replaces YapilanIslemlerDataSource with the
                // YapilanIslemler entries whose a_aid equals the row's a_id. Example: selecting a
                // fault with a_id 7 leaves only entries with a_aid 7 in the right-hand grid. A
                // null a_id is compared as 0. A selection that is not a ServisIslemGetModel, such
                // as a cleared selection, leaves the list unchanged.
                content.AddComponentParameter(276, "SelectedDataItemChanged", EventCallback.Factory.Create<object>(this, e =>
                {
                    if (e is ServisIslemGetModel item)
                    {
                        YapilanIslemlerDataSource = YapilanIslemler.ToList().Where(l => l.a_aid == (item?.a_id ?? 0)).ToList();
                    }
                }));
                AddGridEditOptions(content, 277);
                content.AddAttribute(280, "Columns", (RenderFragment)(columns =>
                {
                    AddCommandColumn(columns, 281,
                        () => Grid_KeyUp<ServisIslemGetModel>(new KeyboardEventArgs { Key = "Insert" }, ServiseGirisDataSource, ArizalarGrid, "a_id", typeof(int?)),
                        index => DeleteServisData(index, ArizalarGrid),
                        () => ArizalarGrid);
                    columns.AddMarkupContent(301, "\r\n                                                    ");
                    AddDataColumn(columns, 302, "Cihaz Id", "a_cid");
                    columns.AddMarkupContent(307, "\r\n                                                    ");
                    AddDataColumn(columns, 308, "Arıza Metni", "a_adi");
                    columns.AddMarkupContent(313, "\r\n                                                    ");
                    AddDataColumn(columns, 314, "Geliş Sıra", "a_sira");
                    columns.AddMarkupContent(319, "\r\n                                                    ");
                    AddDataColumn(columns, 320, "Id", "a_id", false);
                }));
                content.AddComponentReferenceCapture(326, value => ArizalarGrid = (GridView)value);
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(327, "\r\n                                        ");
                content.OpenElement(328, "div");
                content.AddAttribute(329, "class", "col-12 col-md-6 ms-2");
                content.OpenComponent<GridView>(330);
                // The right-hand grid is bound to the filtered YapilanIslemlerDataSource, so it
                // shows only the work done on the selected fault. It starts with whatever that
                // member holds before any selection.
                AddGridOptions(content, 331, YapilanIslemlerDataSource, "height: 30vh;");
                AddGridEditOptions(content, 341);
                content.AddAttribute(344, "Columns", (RenderFragment)(columns =>
                {
                    AddCommandColumn(columns, 345,
                        () => Grid_KeyUp<ServisPersonel>(new KeyboardEventArgs { Key = "Insert" }, YapilanIslemlerDataSource, PersonelİslemGrid, "a_id", typeof(int?)),
                        index => DeletePersonelData(index),
                        () => PersonelİslemGrid);
                    columns.AddMarkupContent(365, "\r\n                                                    ");
                    AddDataColumn(columns, 366, "Personel Adı", "a_adi");
                    columns.AddMarkupContent(371, "\r\n                                                    ");
                    AddDataColumn(columns, 372, "Yapılan İşlem", "a_yapilan");
                    columns.AddMarkupContent(377, "\r\n                                                    ");
                    AddDataColumn(columns, 378, "Yapıldığı Tarih", "a_yaptar");
                    columns.AddMarkupContent(383, "\r\n                                                    ");
                    AddDataColumn(columns, 384, "Yapıldığı Saat", "a_yapsat");
                    columns.AddMarkupContent(389, "\r\n                                                    ");
                    // The link fields are hidden but kept as columns: fault id a_aid, device
                    // a_cid, own id a_id, personnel a_pid and order a_sira.
                    AddDataColumn(columns, 390, "ariza", "a_aid", false);
                    columns.AddMarkupContent(396, "\r\n                                                    ");
                    AddDataColumn(columns, 397, "Cihaz Id", "a_cid", false);
                    columns.AddMarkupContent(403, "\r\n                                                    ");
                    AddDataColumn(columns, 404, "id", "a_id", false);
                    columns.AddMarkupContent(410, "\r\n                                                    ");
                    AddDataColumn(columns, 411, "Per_Id", "a_pid", false);
                    columns.AddMarkupContent(417, "\r\n                                                    ");
                    AddDataColumn(columns, 418, "Sira", "a_sira", false);
                }));
                content.AddComponentReferenceCapture(424, value => PersonelİslemGrid = (GridView)value);
                content.CloseComponent();
                content.CloseElement();
            });
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the materials tab. It has a wide grid whose columns and cell templates come from
        /// methods of this class, and a narrow side column with the read-only grand total and three
        /// buttons. This pane opens five elements and closes five, and it has no bordered wrapper
        /// like the other two panes.
        /// </summary>
        private void RenderKullanilanMalzemeler(RenderTreeBuilder builder)
        {
            builder.OpenElement(426, "div");
            builder.AddAttribute(427, "class", "tab-pane fade");
            builder.AddAttribute(428, "id", "servisislemleri_servistekullanlanmalzeme_tab_panel");
            builder.AddAttribute(429, "role", "tabpanel");
            builder.OpenElement(430, "div");
            builder.AddAttribute(431, "class", "w-100 overflow-hidden");
            builder.OpenElement(432, "div");
            builder.AddAttribute(433, "class", "row mx-0");
            builder.OpenElement(434, "div");
            builder.AddAttribute(435, "class", "row mt-4 mx-2");
            builder.OpenElement(436, "div");
            builder.AddAttribute(437, "class", "col-12");
            AddTreeContent(builder, 438, "Kullanılan Malzemeler & İşçilik", content =>
            {
                content.OpenElement(443, "div");
                content.AddAttribute(444, "class", "col-10");
                content.OpenComponent<GridView>(445);
                AddGridOptions(content, 446, KullanilanMalzemelerIscilikDataSource, "height: 40vh;");
                AddGridEditOptions(content, 456);
                // Columns, the display and edit cell templates, and the reference capture are
                // passed as method groups. They are given separate numbers (459, 567, 575, 652),
                // leaving gaps for the numbers used inside those fragments.
                content.AddAttribute(459, "Columns", new RenderFragment(KullanilanMalzemelerColumns));
                content.AddAttribute(567, "DataColumnCellDisplayTemplate", new RenderFragment<GridDataColumnCellDisplayTemplateContext>(KullanilanMalzemelerCellDisplayTemplate));
                content.AddAttribute(575, "DataColumnCellEditTemplate", new RenderFragment<GridDataColumnCellEditTemplateContext>(KullanilanMalzemelerCellEditTemplate));
                content.AddComponentReferenceCapture(652, new Action<object>(KullanilanMalzemelerGridReferenceCapture));
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(653, "\r\n                                    ");
                content.OpenElement(654, "div");
                content.AddAttribute(655, "class", "col-2 d-flex flex-column");
                content.OpenComponent<QUAVINEXInput<double>>(656);
                content.AddComponentParameter(657, "InfoTooltip", (string)Localizer["tooltip_servisyonetimi_servisislemlerikayit_geneltoplam"]);
                content.AddComponentParameter(658, "Type", InputGroupType.Text);
                content.AddComponentParameter(659, "MaxLength", (int?)50);
                content.AddComponentParameter(660, "Label", "Genel Toplam");
                content.AddComponentParameter(661, "ReadOnly", true);
                // The grand total is worked out again on every render by summing ParcaTutari over
                // every row of KullanilanMalzemelerIscilikDataSource. An empty list shows 0. The
                // field is read-only and has no ValueChanged, so it cannot be edited.
                content.AddComponentParameter(662, "Value", KullanilanMalzemelerIscilikDataSource.Sum(ParcaTutari));
                content.AddComponentParameter(663, "DivCssClass", "align-items-center col-4 d-flex flex-column mb-3 p-2 w-100");
                content.CloseComponent();
                content.AddMarkupContent(664, "\r\n                                        ");
                // Each AddButton call uses three numbers (665–667, 669–671, 673–675). That is why
                // the markup between the calls sits at 668 and 672.
                AddButton(content, 665, "Fatura İptal Et", "btn btn-light-primary form-control hover-elevate-up m-4 w-auto");
                content.AddMarkupContent(668, "\r\n                                        ");
                AddButton(content, 669, "Fatura Kapat", "btn btn-light-danger form-control hover-elevate-up m-4 w-auto");
                content.AddMarkupContent(672, "\r\n                                        ");
                AddButton(content, 673, "Yazdır", "btn btn-light-info form-control hover-elevate-up m-4 w-auto");
                content.CloseElement();
            });
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The footer has two buttons. "Onayla" calls Submit. "Kapat" closes the captured popup,
        /// which then raises Closed and so calls Dispose.
        /// </summary>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxButton>(677);
            builder.AddComponentParameter(678, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(679, "CssClass", "btn btn-light-success btn-sm me-2");
            builder.AddComponentParameter(680, "Text", "Onayla");
            builder.AddComponentParameter(681, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Submit(); }));
            builder.CloseComponent();
            builder.AddMarkupContent(682, "\r\n        ");
            builder.OpenComponent<DxButton>(683);
            builder.AddComponentParameter(684, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(685, "CssClass", "btn btn-light-danger btn-sm");
            builder.AddComponentParameter(686, "Text", "Kapat");
            builder.AddComponentParameter(687, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => popup?.Close()));
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits a DxButton with only text and a CSS class, using sequence through sequence+2. No
        /// click handler is attached here.
        /// </summary>
        private static void AddButton(RenderTreeBuilder builder, int sequence, string text, string cssClass)
        {
            builder.OpenComponent<DxButton>(sequence);
            builder.AddComponentParameter(sequence + 1, "Text", text);
            builder.AddComponentParameter(sequence + 2, "CssClass", cssClass);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses sequence through sequence+4, and the section is rendered already expanded.
        /// childContent is rendered by QuavinexTreeContent, so its sequence numbers belong inside
        /// that fragment.
        /// </summary>
        private static void AddTreeContent(RenderTreeBuilder builder, int sequence, string title, RenderFragment childContent)
        {
            // TreeViewOpened is always true, so each section opens expanded when the popup first
            // renders.
            builder.OpenComponent<QuavinexTreeContent>(sequence);
            builder.AddComponentParameter(sequence + 1, "Title", title);
            builder.AddComponentParameter(sequence + 2, "TreeViewOpened", true);
            builder.AddComponentParameter(sequence + 3, "AccordionContainerCssClass", TreeContainerCssClass);
            builder.AddAttribute(sequence + 4, "ChildContent", childContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders one QUAVINEXInput&lt;TValue&gt; with the Value/ValueChanged/ValueExpression trio
        /// that Blazor two-way binding expects. It uses sequence through sequence+8 when maxLength
        /// is given, or through sequence+7 without it. Callers leave a gap of at least that size,
        /// for example 46 to 55.
        /// </summary>
        private void AddInput<TValue>(RenderTreeBuilder builder, int sequence, string tooltip, InputGroupType type, int? maxLength, string label,
            TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
        {
            // The running counter lets the optional MaxLength parameter take a slot without
            // leaving a hole. Each call site always passes the same maxLength, so the same
            // parameter always gets the same number from one render to the next.
            var next = sequence + 1;
            builder.OpenComponent<QUAVINEXInput<TValue>>(sequence);
            builder.AddComponentParameter(next++, "InfoTooltip", tooltip);
            builder.AddComponentParameter(next++, "Type", type);
            // When maxLength is null, no MaxLength parameter is emitted at all. The input then
            // falls back to its own default instead of getting an explicit null.
            if (maxLength.HasValue)
                builder.AddComponentParameter(next++, "MaxLength", maxLength);
            builder.AddComponentParameter(next++, "Label", label);
            builder.AddComponentParameter(next++, "DivCssClass", InputDivCssClass);
            builder.AddComponentParameter(next++, "Value", value);
            // ValueChanged runs the caller's setter, and that is the only way an edit reaches
            // ModelObject or the backing field. The Value passed above is a snapshot taken at
            // render time.
            builder.AddComponentParameter(next++, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
            // The last parameter uses next without incrementing. This is why the block ends at
            // sequence+8 with a max length, or at sequence+7 without one.
            builder.AddComponentParameter(next, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds ten grid parameters, at sequence through sequence+9, to a grid component the caller
        /// has already opened. It must be called between OpenComponent and CloseComponent and
        /// before any child-content attribute. Every grid gets row selection by click, a focused
        /// row, a filter row, a row context menu, no text wrapping, no pager and validation
        /// switched off. Only the data list and the inline style differ between grids.
        /// </summary>
        private static void AddGridOptions(RenderTreeBuilder builder, int sequence, object data, string style)
        {
            builder.AddComponentParameter(sequence, "Data", data);
            builder.AddComponentParameter(sequence + 1, "style", style);
            builder.AddComponentParameter(sequence + 2, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(sequence + 3, "FocusedRowEnabled", true);
            builder.AddComponentParameter(sequence + 4, "ShowFilterRow", true);
            builder.AddComponentParameter(sequence + 5, "ShowRowContextMenu", true);
            builder.AddComponentParameter(sequence + 6, "TextWrapEnabled", false);
            builder.AddComponentParameter(sequence + 7, "Pager", false);
            builder.AddComponentParameter(sequence + 8, "CustomCellColumns", true);
            builder.AddComponentParameter(sequence + 9, "ValidationEnabled", false);
        }

        /// <summary>
        /// Edits happen inline in the row, and new rows appear at the bottom. Saving an edited or
        /// new row on any grid goes through the shared Grid_EditModelSaving handler. The method
        /// uses sequence through sequence+2.
        /// </summary>
        private void AddGridEditOptions(RenderTreeBuilder builder, int sequence)
        {
            builder.AddComponentParameter(sequence, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            builder.AddComponentParameter(sequence + 1, "EditModelSaving",
                EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, new Func<GridEditModelSavingEventArgs, Task>(Grid_EditModelSaving)));
            builder.AddComponentParameter(sequence + 2, "EditMode", GridEditMode.EditRow);
        }

        /// <summary>
        /// Builds a 65px command column with a "+" header and trash icons in the cells, using
        /// sequence through sequence+19. The header and cell fragments each get their own builder,
        /// so their numbers do not clash with the column's own numbers. The grid is passed as a
        /// function so that it is looked up when clicked, not when rendered.
        /// </summary>
        private void AddCommandColumn(RenderTreeBuilder builder, int sequence, Func<Task> insertRow, Action<int> deleteRow, Func<GridView> grid)
        {
            builder.OpenComponent<DxGridCommandColumn>(sequence);
            builder.AddComponentParameter(sequence + 1, "Width", "65px");
            builder.AddAttribute(sequence + 2, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => header =>
            {
                header.OpenElement(sequence + 3, "a");
                header.AddAttribute(sequence + 4, "style", "text-decoration: none;");
                header.AddAttribute(sequence + 5, "class", "cursor-pointer");
                // The header link runs the caller's insertRow task, such as a simulated Insert key
                // press, and does not select a row.
                header.AddAttribute(sequence + 6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, insertRow));
                header.AddMarkupContent(sequence + 7, "<i class=\"fas fa-plus user-select-none fs-2 text-primary\"></i>");
                header.CloseElement();
            }));
            builder.AddAttribute(sequence + 8, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
            {
                cell.OpenElement(sequence + 9, "a");
                cell.AddAttribute(sequence + 10, "style", "text-decoration: none;");
                cell.AddAttribute(sequence + 11, "class", "cursor-pointer");
                // VisibleIndex is the row's position among the rows the grid is showing at that
                // moment. That position is what deleteRow receives.
                cell.AddAttribute(sequence + 12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { deleteRow(context.VisibleIndex); }));
                cell.AddMarkupContent(sequence + 13, TrashIcon);
                cell.CloseElement();
            }));
            builder.AddAttribute(sequence + 14, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => cell =>
            {
                cell.OpenElement(sequence + 15, "a");
                cell.AddAttribute(sequence + 16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // In edit mode, a row with no DataItem is a new row that has not been saved.
                    // Clicking its trash icon cancels the edit on the grid instead of deleting
                    // anything. An existing row being edited is deleted by its visible index, the
                    // same as in display mode.
                    if (context.DataItem == null)
                        await ((DxGrid)grid())?.CancelEditAsync();
                    else
                        deleteRow(context.VisibleIndex);
                }));
                cell.AddAttribute(sequence + 17, "style", "text-decoration: none;");
                cell.AddAttribute(sequence + 18, "class", "cursor-pointer");
                cell.AddMarkupContent(sequence + 19, TrashIcon);
                cell.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits one auto-width column, at least 90 pixels wide, bound to fieldName. The Visible
        /// parameter is added only when the column is hidden. A visible column therefore uses
        /// sequence through sequence+4, and a hidden one also uses sequence+5.
        /// </summary>
        private static void AddDataColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName, bool visible = true)
        {
            builder.OpenComponent<DxGridDataColumn>(sequence);
            builder.AddComponentParameter(sequence + 1, "Caption", caption);
            builder.AddComponentParameter(sequence + 2, "FieldName", fieldName);
            builder.AddComponentParameter(sequence + 3, "Width", "auto");
            builder.AddComponentParameter(sequence + 4, "MinWidth", 90);
            if (!visible)
                builder.AddComponentParameter(sequence + 5, "Visible", false);
            builder.CloseComponent();
        }
    }
}
