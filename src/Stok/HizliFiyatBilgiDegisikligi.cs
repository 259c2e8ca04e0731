/*
 * Builds four groups of labelled text inputs with Blazor's RenderTreeBuilder, each group ending in
 * a centred DevExpress DxButton: the Fiyat, Depo and Yuvarlama groups, and a three-column
 * StokBilgi group. Each render method writes a field by calling one static generic helper in
 * TypeInference, passing a localized tooltip and title, the Text input type, a maximum length of
 * 20, Bootstrap column and row classes, and TextValue as the value. Every input in all four groups
 * gets that same TextValue and a Localizer lookup from the partial class, which is all the state
 * they share. Each group uses its own fixed block of sequence numbers, and no method wraps its
 * whole output in one element, so the frames land in whatever element the caller has open. Warning
 * 1591, missing XML documentation on visible members, is off for the whole file and turned back on
 * at its end.
 */
#pragma warning disable 1591
namespace Client.Pages.Stok
{
    using System;
    using System.Net.Http;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Localization;
    using Microsoft.JSInterop;
    using DevExpress.Blazor;
    using System.Threading;
    using System.Net.Http.Headers;
    using System.Security.Claims;
    using System.Net.Mail;
    using System.Text.Json;
    using Serilog;
    using System.Runtime.Loader;
    using QUAVINEXModels;
    using DevExpress.Blazor.Reporting;
    using DevExpress.DataAccess.Json;
    using DevExpress.XtraReports;
    using System.Formats.Asn1;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraReports.Web.Extensions;
    using DevExpress.DataAccess.Excel;
    using DevExpress.XtraReports.Web;
    using Client.Components.Interface;
    using Client.Components.Models;
    using QUAVINEXInputs = global::__Blazor.Client.Pages.Stok.HizliFiyatBilgiDegisikligi.TypeInference;

    public partial class HizliFiyatBilgiDegisikligi:ComponentBase,ITabLayoutPage,IDisposable
    {
        /// <summary>
        /// Writes nine inputs in a row, then a full-width div holding the update button, using
        /// sequences 376 to 461. Sequence numbers must stay the same literals on every render.
        /// Blazor's diff pairs old and new frames by sequence, so changing them on a later render
        /// would make it tear down and rebuild the inputs instead of updating them. Inserting a
        /// field means picking numbers that keep this method's block in ascending source order.
        /// </summary>
        private void RenderFiyatDegisikligiAlanlari(RenderTreeBuilder builder)
        {
            // Passed as ColWidth to every input in this group. Under Bootstrap's grid a field
            // takes 8 of 12 columns on the narrowest screens, 2 of 12 from the sm breakpoint and 3
            // of 12 from md upward. The later class wins at larger widths.
            const string kolon = "col-sm-2 col-8 col-md-3";
            // Sent as the class attribute of each input: a flex container with vertically centred
            // items and small padding on every side.
            const string satir = "align-items-center d-flex p-2";
            // Whitespace written as a markup text node between sibling frames. It holds no
            // content, but each occurrence still takes its own sequence number, which is why the
            // numbering skips one after every input.
            const string bosluk = "\r\n                                        ";

            // Each field takes eight sequence numbers: one for the component and one each for
            // tooltip, input type, max length, column width, title, value and class. The following
            // spacer takes a ninth. Here that is 376 for the component, 377 to 383 for its
            // parameters and 384 for the spacer, so the next field starts at 385.
            QUAVINEXInputs.CreateQUAVINEXInput_28(builder, 376, 377, Localizer["tooltip_hizlifiyatdegisikligi_guncellenecekfiyat"], 378, InputGroupType.Text, 379, 20, 380, kolon, 381, Localizer["guncellenecekfiyat"], 382, TextValue, 383, satir);
            // Separates the first and second field. Its sequence, 384, is the one just after the
            // field's last parameter number.
            builder.AddMarkupContent(384, bosluk);
            // Same layout as the field above, shifted by nine: component 385, parameters 386 to
            // 392, spacer 393. The tooltip and title strings are looked up through Localizer on
            // every render, so they follow the current culture.
            QUAVINEXInputs.CreateQUAVINEXInput_29(builder, 385, 386, Localizer["tooltip_hizlifiyatdegisikligi_kaynakfiyat"], 387, InputGroupType.Text, 388, 20, 389, kolon, 390, Localizer["kaynakfiyat"], 391, TextValue, 392, satir);
            builder.AddMarkupContent(393, bosluk);
            // Uses the islem keys. The value is again TextValue, so this field shows the same
            // value as every other field on the page.
            QUAVINEXInputs.CreateQUAVINEXInput_30(builder, 394, 395, Localizer["tooltip_hizlifiyatdegisikligi_islem"], 396, InputGroupType.Text, 397, 20, 398, kolon, 399, Localizer["islem"], 400, TextValue, 401, satir);
            builder.AddMarkupContent(402, bosluk);
            // Uses the deger keys, with the component at 403. The numbers keep rising by nine per
            // field, which keeps all frames in this method in ascending order.
            QUAVINEXInputs.CreateQUAVINEXInput_31(builder, 403, 404, Localizer["tooltip_hizlifiyatdegisikligi_deger"], 405, InputGroupType.Text, 406, 20, 407, kolon, 408, Localizer["deger"], 409, TextValue, 410, satir);
            builder.AddMarkupContent(411, bosluk);
            // Shares its guncellenecekdepo keys with the first field of the depot group, but has
            // its own helper and sequence block. The two frames therefore never collide.
            QUAVINEXInputs.CreateQUAVINEXInput_32(builder, 412, 413, Localizer["tooltip_hizlifiyatdegisikligi_guncellenecekdepo"], 414, InputGroupType.Text, 415, 20, 416, kolon, 417, Localizer["guncellenecekdepo"], 418, TextValue, 419, satir);
            builder.AddMarkupContent(420, bosluk);
            // Minimum-level field, component at 421. MaxLength is the literal 20, converted to the
            // helper's int? parameter at the call.
            QUAVINEXInputs.CreateQUAVINEXInput_33(builder, 421, 422, Localizer["tooltip_hizlifiyatdegisikligi_minimumstokseviyesi"], 423, InputGroupType.Text, 424, 20, 425, kolon, 426, Localizer["minimumstokseviyesi"], 427, TextValue, 428, satir);
            builder.AddMarkupContent(429, bosluk);
            // Maximum-level field. The title key here is maximumstokseviyesi, while the tooltip
            // key is maksimumstokseviyesi, so the two are looked up separately in the resource.
            QUAVINEXInputs.CreateQUAVINEXInput_34(builder, 430, 431, Localizer["tooltip_hizlifiyatdegisikligi_maksimumstokseviyesi"], 432, InputGroupType.Text, 433, 20, 434, kolon, 435, Localizer["maximumstokseviyesi"], 436, TextValue, 437, satir);
            builder.AddMarkupContent(438, bosluk);
            // abckodu field, component at 439, spacer at 447.
            QUAVINEXInputs.CreateQUAVINEXInput_35(builder, 439, 440, Localizer["tooltip_hizlifiyatdegisikligi_abckodu"], 441, InputGroupType.Text, 442, 20, 443, kolon, 444, Localizer["abckodu"], 445, TextValue, 446, satir);
            builder.AddMarkupContent(447, bosluk);
            // Last field of the group, component at 448, parameters up to 455. The rounding group
            // has its own separate input for the same keys.
            QUAVINEXInputs.CreateQUAVINEXInput_36(builder, 448, 449, Localizer["tooltip_hizlifiyatdegisikligi_yuvarlama"], 450, InputGroupType.Text, 451, 20, 452, kolon, 453, Localizer["yuvarlama"], 454, TextValue, 455, satir);
            // Both operands are constants, so the concatenation is folded into one constant string
            // and costs nothing per render. The extra blank line only widens the whitespace before
            // the button block.
            builder.AddMarkupContent(456, "\r\n\r\n" + bosluk);

            // The button gets its own div with col-12, so it takes a full grid row below the
            // fields, with large vertical margins and centred text.
            builder.OpenElement(457, "div");
            // The class attribute has to be added straight after OpenElement and before any child
            // frame. Attributes added after a child would be rejected by the builder.
            builder.AddAttribute(458, "class", "col-12 my-5 text-center");
            // Only a label and CSS classes are passed to the button here; these calls attach no
            // click callback.
            builder.OpenComponent<DxButton>(459);
            // AddComponentParameter takes an object, so the LocalizedString from the indexer is
            // passed as it is, not turned into its text. The rounding group casts to string
            // instead.
            builder.AddComponentParameter(460, "Value", Localizer["guncelle"]);
            // Bootstrap button classes, handed to the DevExpress component through its CssClass
            // parameter.
            builder.AddComponentParameter(461, "CssClass", "btn btn-primary");
            // Closes the button component; its two parameter frames belong to it because they sit
            // between OpenComponent and this call.
            builder.CloseComponent();
            // Closes the button's div. The component has to be closed first. Reversing these two
            // calls would leave the builder's open frames unbalanced.
            builder.CloseElement();
        }

        /// <summary>
        /// Writes four inputs and an update button using sequences 470 to 510. The labels repeat
        /// the last depot and stock-level keys of the price group, but the frames come from helpers
        /// _37 to _40 with their own numbers.
        /// </summary>
        private void RenderDepoDegisikligiAlanlari(RenderTreeBuilder builder)
        {
            // Same values as the constants in the price group, but each method keeps its own copy.
            // Editing one group's layout does not change the others.
            const string kolon = "col-sm-2 col-8 col-md-3";
            const string satir = "align-items-center d-flex p-2";
            const string bosluk = "\r\n                                        ";

            // Component at 470, parameters 471 to 477, spacer 478. The same nine-per-field step as
            // the price group.
            QUAVINEXInputs.CreateQUAVINEXInput_37(builder, 470, 471, Localizer["tooltip_hizlifiyatdegisikligi_guncellenecekdepo"], 472, InputGroupType.Text, 473, 20, 474, kolon, 475, Localizer["guncellenecekdepo"], 476, TextValue, 477, satir);
            builder.AddMarkupContent(478, bosluk);
            // Minimum-level field of this group, component at 479.
            QUAVINEXInputs.CreateQUAVINEXInput_38(builder, 479, 480, Localizer["tooltip_hizlifiyatdegisikligi_minimumstokseviyesi"], 481, InputGroupType.Text, 482, 20, 483, kolon, 484, Localizer["minimumstokseviyesi"], 485, TextValue, 486, satir);
            builder.AddMarkupContent(487, bosluk);
            // Maximum-level field of this group. As in the price group, its title key differs in
            // spelling from its tooltip key.
            QUAVINEXInputs.CreateQUAVINEXInput_39(builder, 488, 489, Localizer["tooltip_hizlifiyatdegisikligi_maksimumstokseviyesi"], 490, InputGroupType.Text, 491, 20, 492, kolon, 493, Localizer["maximumstokseviyesi"], 494, TextValue, 495, satir);
            builder.AddMarkupContent(496, bosluk);
            // Last field of the group, parameters ending at 504. The spacer after it uses 505.
            QUAVINEXInputs.CreateQUAVINEXInput_40(builder, 497, 498, Localizer["tooltip_hizlifiyatdegisikligi_abckodu"], 499, InputGroupType.Text, 500, 20, 501, kolon, 502, Localizer["abckodu"], 503, TextValue, 504, satir);
            // A constant concatenation, like the one in the price group, with one fewer line break
            // before the button block.
            builder.AddMarkupContent(505, "\r\n" + bosluk);

            // Full-width centred row for the button, identical in structure to the price group but
            // numbered 506 to 510.
            builder.OpenElement(506, "div");
            builder.AddAttribute(507, "class", "col-12 my-5 text-center");
            // Label and CSS only, with no click callback in these calls.
            builder.OpenComponent<DxButton>(508);
            // As in the price group, the LocalizedString goes in unconverted, because the
            // parameter value is typed object.
            builder.AddComponentParameter(509, "Value", Localizer["guncelle"]);
            builder.AddComponentParameter(510, "CssClass", "btn btn-primary");
            builder.CloseComponent();
            // Closes the button's div after the component, keeping the builder's nesting balanced
            // for the caller.
            builder.CloseElement();
        }

        /// <summary>
        /// Writes a single rounding input and an update button using sequences 519 to 532. Unlike
        /// the other groups, it writes its class and spacer strings inline instead of through local
        /// constants.
        /// </summary>
        private void RenderYuvarlamaAlanlari(RenderTreeBuilder builder)
        {
            // The argument order differs from the other sections: the label comes before the
            // column classes. This matches CreateQUAVINEXInput_41, which reads Title from the
            // fourth value and ColWidth from the fifth. Swapping the arguments to match the other
            // sections without changing that helper would put the CSS classes into the title.
            QUAVINEXInputs.CreateQUAVINEXInput_41(builder, 519, 520, Localizer["tooltip_hizlifiyatdegisikligi_yuvarlama"], 521, InputGroupType.Text, 522, 20, 523, Localizer["yuvarlama"], 524, "col-sm-2 col-8 col-md-3", 525, TextValue, 526, "align-items-center d-flex p-2");
            // The only spacer in this group, between the input and the button block.
            builder.AddMarkupContent(527, "\r\n                                        ");

            // Button row, sequences 528 to 532. These follow straight on from the input's last
            // number, 526, and the spacer's, 527.
            builder.OpenElement(528, "div");
            builder.AddAttribute(529, "class", "col-12 my-5 text-center");
            // This button, like the others, gets no click callback in these calls.
            builder.OpenComponent<DxButton>(530);
            // The Text parameter gets a plain string. The explicit cast applies LocalizedString's
            // conversion to its text before the value is boxed to object. Without the cast, the
            // LocalizedString itself would be passed.
            builder.AddComponentParameter(531, "Text", (string)Localizer["guncelle"]);
            // Same Bootstrap primary-button classes as every other update button in the file.
            builder.AddComponentParameter(532, "CssClass", "btn btn-primary");
            builder.CloseComponent();
            // Closes the div after the button component, so the builder ends at the depth it had
            // on entry.
            builder.CloseElement();
        }

        /// <summary>
        /// Writes three col-4 columns, each holding inputs and its own update button, using
        /// sequences 554 to 756. The first column has nine fields, the second seven and the third
        /// four. Each column is opened and fully closed before the next starts, so they sit side by
        /// side as siblings in the caller's element.
        /// </summary>
        private void RenderStokBilgiAlanlari(RenderTreeBuilder builder)
        {
            // Differs from the other groups only in col-7 instead of col-8. Inside a col-4 column
            // a field takes 7 of 12 sub-columns on the narrowest screens, then 2 of 12 from sm and
            // 3 of 12 from md.
            const string kolon = "col-sm-2 col-7 col-md-3";
            const string satir = "align-items-center d-flex p-2";
            const string bosluk = "\r\n                                        ";
            // One indentation level shallower than bosluk. It is used only for the whitespace
            // written between the closing of one column and the opening of the next.
            const string sutunBoslugu = "\r\n                                    ";

            // First column. Its div has to be open before the fields are written, or they would
            // land outside the column.
            builder.OpenElement(554, "div");
            // col-4 has no breakpoint prefix, so each column stays a third of the row at every
            // screen width.
            builder.AddAttribute(555, "class", "col-4");
            // First field of the column, component 556, parameters 557 to 563. The rest of the
            // column steps by nine, as in the other groups.
            QUAVINEXInputs.CreateQUAVINEXInput_42(builder, 556, 557, Localizer["tooltip_hizlifiyatdegisikligi_aliskdvorani"], 558, InputGroupType.Text, 559, 20, 560, kolon, 561, Localizer["aliskdvorani"], 562, TextValue, 563, satir);
            builder.AddMarkupContent(564, bosluk);
            // Tooltip key satiskdvorni and title key satiskdvorani are separate lookups. Each is
            // resolved on its own.
            QUAVINEXInputs.CreateQUAVINEXInput_43(builder, 565, 566, Localizer["tooltip_hizlifiyatdegisikligi_satiskdvorni"], 567, InputGroupType.Text, 568, 20, 569, kolon, 570, Localizer["satiskdvorani"], 571, TextValue, 572, satir);
            builder.AddMarkupContent(573, bosluk);
            // Component at 574. Like every field here, it shows TextValue.
            QUAVINEXInputs.CreateQUAVINEXInput_44(builder, 574, 575, Localizer["tooltip_hizlifiyatdegisikligi_yazar"], 576, InputGroupType.Text, 577, 20, 578, kolon, 579, Localizer["yazar"], 580, TextValue, 581, satir);
            builder.AddMarkupContent(582, bosluk);
            // Component at 583, spacer at 591.
            QUAVINEXInputs.CreateQUAVINEXInput_45(builder, 583, 584, Localizer["tooltip_hizlifiyatdegisikligi_yayinevi"], 585, InputGroupType.Text, 586, 20, 587, kolon, 588, Localizer["yayinevi"], 589, TextValue, 590, satir);
            builder.AddMarkupContent(591, bosluk);
            // Title key yazarkasakisımkodu contains a non-ASCII letter, so the resource entry has
            // to match it exactly for the lookup to succeed.
            QUAVINEXInputs.CreateQUAVINEXInput_46(builder, 592, 593, Localizer["tooltip_hizlifiyatdegisikligi_yazrkasakisimkodu"], 594, InputGroupType.Text, 595, 20, 596, kolon, 597, Localizer["yazarkasakisımkodu"], 598, TextValue, 599, satir);
            builder.AddMarkupContent(600, bosluk);
            // Component at 601. The value is again TextValue.
            QUAVINEXInputs.CreateQUAVINEXInput_47(builder, 601, 602, Localizer["tooltip_hizlifiyatdegisikligi_aktifpasif"], 603, InputGroupType.Text, 604, 20, 605, kolon, 606, Localizer["aktifpasif"], 607, TextValue, 608, satir);
            builder.AddMarkupContent(609, bosluk);
            // Component at 610, spacer at 618.
            QUAVINEXInputs.CreateQUAVINEXInput_48(builder, 610, 611, Localizer["tooltip_hizlifiyatdegisikligi_marka"], 612, InputGroupType.Text, 613, 20, 614, kolon, 615, Localizer["marka"], 616, TextValue, 617, satir);
            builder.AddMarkupContent(618, bosluk);
            // Component at 619, parameters up to 626.
            QUAVINEXInputs.CreateQUAVINEXInput_49(builder, 619, 620, Localizer["tooltip_hizlifiyatdegisikligi_model"], 621, InputGroupType.Text, 622, 20, 623, kolon, 624, Localizer["model"], 625, TextValue, 626, satir);
            builder.AddMarkupContent(627, bosluk);
            // Last field of the first column, component 628, parameters up to 635. The spacer at
            // 636 comes before the button block.
            QUAVINEXInputs.CreateQUAVINEXInput_50(builder, 628, 629, Localizer["tooltip_hizlifiyatdegisikligi_baskiyili"], 630, InputGroupType.Text, 631, 20, 632, kolon, 633, Localizer["baskiyili"], 634, TextValue, 635, satir);
            builder.AddMarkupContent(636, bosluk);
            // This button div sits inside the column and has no col-12. It takes the column's
            // width, not a full row of the outer grid.
            builder.OpenElement(637, "div");
            // Large vertical margin and centred text, like the button rows of the other groups.
            builder.AddAttribute(638, "class", "my-5 text-center");
            builder.OpenComponent<DxButton>(639);
            // The label here is the fixed text Güncelle rather than a Localizer lookup, so it does
            // not change with the current culture.
            builder.AddComponentParameter(640, "Value", "Güncelle");
            // Same CssClass as every other update button.
            builder.AddComponentParameter(641, "CssClass", "btn btn-primary");
            builder.CloseComponent();
            // Closes the button's div.
            builder.CloseElement();
            // Closes the col-4 column. Both closes have to happen here. Without this one, the
            // second column would open nested inside the first instead of beside it.
            builder.CloseElement();
            // Whitespace between the first and second columns, sequence 642.
            builder.AddMarkupContent(642, sutunBoslugu);

            // Second column, holding the seven stokgrubu fields.
            builder.OpenElement(643, "div");
            // The same col-4 width as the first column, so all three columns together fill one
            // 12-column row.
            builder.AddAttribute(644, "class", "col-4");
            // First field of the column, component 645. Its numbers start after the column div's
            // 643 and 644.
            QUAVINEXInputs.CreateQUAVINEXInput_51(builder, 645, 646, Localizer["tooltip_hizlifiyatdegisikligi_stokgrubu1"], 647, InputGroupType.Text, 648, 20, 649, kolon, 650, Localizer["stokgrubu1"], 651, TextValue, 652, satir);
            builder.AddMarkupContent(653, bosluk);
            // Component at 654. The keys run stokgrubu1 to stokgrubu7 across this column.
            QUAVINEXInputs.CreateQUAVINEXInput_52(builder, 654, 655, Localizer["tooltip_hizlifiyatdegisikligi_stokgrubu2"], 656, InputGroupType.Text, 657, 20, 658, kolon, 659, Localizer["stokgrubu2"], 660, TextValue, 661, satir);
            builder.AddMarkupContent(662, bosluk);
            // Component at 663, spacer at 671.
            QUAVINEXInputs.CreateQUAVINEXInput_53(builder, 663, 664, Localizer["tooltip_hizlifiyatdegisikligi_stokgrubu3"], 665, InputGroupType.Text, 666, 20, 667, kolon, 668, Localizer["stokgrubu3"], 669, TextValue, 670, satir);
            builder.AddMarkupContent(671, bosluk);
            // Component at 672.
            QUAVINEXInputs.CreateQUAVINEXInput_54(builder, 672, 673, Localizer["tooltip_hizlifiyatdegisikligi_stokgrubu4"], 674, InputGroupType.Text, 675, 20, 676, kolon, 677, Localizer["stokgrubu4"], 678, TextValue, 679, satir);
            builder.AddMarkupContent(680, bosluk);
            // Component at 681.
            QUAVINEXInputs.CreateQUAVINEXInput_55(builder, 681, 682, Localizer["tooltip_hizlifiyatdegisikligi_stokgrubu5"], 683, InputGroupType.Text, 684, 20, 685, kolon, 686, Localizer["stokgrubu5"], 687, TextValue, 688, satir);
            builder.AddMarkupContent(689, bosluk);
            // Component at 690, parameters up to 697.
            QUAVINEXInputs.CreateQUAVINEXInput_56(builder, 690, 691, Localizer["tooltip_hizlifiyatdegisikligi_stokgrubu6"], 692, InputGroupType.Text, 693, 20, 694, kolon, 695, Localizer["stokgrubu6"], 696, TextValue, 697, satir);
            builder.AddMarkupContent(698, bosluk);
            // Last field of the second column, component 699, parameters up to 706. The spacer at
            // 707 precedes the button.
            QUAVINEXInputs.CreateQUAVINEXInput_57(builder, 699, 700, Localizer["tooltip_hizlifiyatdegisikligi_stokgrubu7"], 701, InputGroupType.Text, 702, 20, 703, kolon, 704, Localizer["stokgrubu7"], 705, TextValue, 706, satir);
            builder.AddMarkupContent(707, bosluk);
            // Button block for the second column, sequences 708 to 712, again sized to the column.
            builder.OpenElement(708, "div");
            builder.AddAttribute(709, "class", "my-5 text-center");
            builder.OpenComponent<DxButton>(710);
            // A fixed label, not localized, as in the first column.
            builder.AddComponentParameter(711, "Value", "Güncelle");
            builder.AddComponentParameter(712, "CssClass", "btn btn-primary");
            builder.CloseComponent();
            builder.CloseElement();
            // Closes the second column. Its pairing with the OpenElement at sequence 643 keeps the
            // third column a sibling.
            builder.CloseElement();
            // Whitespace between the second and third columns, sequence 713.
            builder.AddMarkupContent(713, sutunBoslugu);

            // Third column, holding four fields and its button.
            builder.OpenElement(714, "div");
            builder.AddAttribute(715, "class", "col-4");
            // Component at 716, after the column div's 714 and 715.
            QUAVINEXInputs.CreateQUAVINEXInput_58(builder, 716, 717, Localizer["tooltip_hizlifiyatdegisikligi_stokturu"], 718, InputGroupType.Text, 719, 20, 720, kolon, 721, Localizer["stokturu"], 722, TextValue, 723, satir);
            builder.AddMarkupContent(724, bosluk);
            // Component at 725.
            QUAVINEXInputs.CreateQUAVINEXInput_59(builder, 725, 726, Localizer["tooltip_hizlifiyatdegisikligi_uretim"], 727, InputGroupType.Text, 728, 20, 729, kolon, 730, Localizer["uretim"], 731, TextValue, 732, satir);
            builder.AddMarkupContent(733, bosluk);
            // Component at 734, spacer at 742.
            QUAVINEXInputs.CreateQUAVINEXInput_60(builder, 734, 735, Localizer["tooltip_hizlifiyatdegisikligi_oznitelik"], 736, InputGroupType.Text, 737, 20, 738, kolon, 739, Localizer["oznitelik"], 740, TextValue, 741, satir);
            builder.AddMarkupContent(742, bosluk);
            // Last field of the third column, component 743, parameters up to 750.
            QUAVINEXInputs.CreateQUAVINEXInput_61(builder, 743, 744, Localizer["tooltip_hizlifiyatdegisikligi_webaktifpasif"], 745, InputGroupType.Text, 746, 20, 747, kolon, 748, Localizer["webaktifpasif"], 749, TextValue, 750, satir);
            builder.AddMarkupContent(751, bosluk);
            // Button block for the third column, sequences 752 to 756, the highest numbers used in
            // this method.
            builder.OpenElement(752, "div");
            builder.AddAttribute(753, "class", "my-5 text-center");
            builder.OpenComponent<DxButton>(754);
            // The same fixed label as the other two columns.
            builder.AddComponentParameter(755, "Value", "Güncelle");
            builder.AddComponentParameter(756, "CssClass", "btn btn-primary");
            builder.CloseComponent();
            builder.CloseElement();
            // Closes the third column. Unlike the first two, no spacer follows it, so this
            // method's last frame is the closing of this element.
            builder.CloseElement();
        }
    }
}
namespace __Blazor.Client.Pages.Stok.HizliFiyatBilgiDegisikligi
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Components;
#nullable restore
#line (1,1)-(9,2) "HizliFiyatBilgiDegisikligi.razor"


    using global::Client.Components.Interface;
    using global::Client.Components.Resources;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Localization;

    using global::Client.Components.Service;
    using QUAVINEXModels.FormModels.ProductCard;
    using System.Timers;
    using Timer = System.Timers.Timer;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Each helper opens one QUAVINEXInput&lt;TValue&gt; and sets its parameters. TValue is taken
    /// from the type of the value argument, so callers never write the type out. The caller passes
    /// in every sequence number, so each frame keeps the literal chosen at its call site.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Called for the guncellenecekfiyat field in the price section, with sequences 376–383.
        /// The parameter layout here is shared by every helper below except CreateQUAVINEXInput_41.
        /// </summary>
        public static void CreateQUAVINEXInput_28<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        // The component type is closed over the TValue inferred at the call. A different TValue at
        // the same sequence on a later render would make it a different component type, so the
        // diff would replace the instance instead of updating it.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        // Parameter frames must come straight after OpenComponent. Each name is paired with the
        // sequence number the caller passed for it.
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        // InputGroupType is boxed into the parameter frame. Callers in this file always pass
        // InputGroupType.Text.
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        // MaxLength is typed int?; the callers' 20 converts implicitly. A null argument would be
        // passed through as a null parameter value.
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        // ColWidth takes the fourth value at the call, which callers fill with the Bootstrap
        // column classes.
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        // Title takes the fifth value, the localized label text.
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        // Value is boxed as TValue, with no change callback passed alongside it.
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        // Sent with AddAttribute under the name class, not as a named parameter. Callers pass the
        // row classes here.
        __builder.AddAttribute(__seq6, "class", __arg6);
        // Ends the component. Only the frames between this call and OpenComponent count as its
        // parameters.
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the kaynakfiyat field of the price group, with the component at 385 and
        /// parameters 386 to 392.
        /// </summary>
        public static void CreateQUAVINEXInput_29<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the islem field of the price group, with the component at 394 and
        /// parameters 395 to 401.
        /// </summary>
        public static void CreateQUAVINEXInput_30<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the deger field of the price group, with the component at 403 and
        /// parameters 404 to 410.
        /// </summary>
        public static void CreateQUAVINEXInput_31<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Called for the guncellenecekdepo field in the price section. The depot section uses
        /// CreateQUAVINEXInput_37 for the same label.
        /// </summary>
        public static void CreateQUAVINEXInput_32<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        // Called with the component at 412 and parameters 413 to 419. ColWidth is fed from __arg3,
        // as in the shared layout.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the price group's minimumstokseviyesi field, with sequences 421 to 428.
        /// </summary>
        public static void CreateQUAVINEXInput_33<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the price group's maximum-level field, with sequences 430 to 437.
        /// </summary>
        public static void CreateQUAVINEXInput_34<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the price group's abckodu field, with sequences 439 to 446.
        /// </summary>
        public static void CreateQUAVINEXInput_35<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Called for the yuvarlama field in the price section. The rounding section has its own
        /// input for the same label, through CreateQUAVINEXInput_41.
        /// </summary>
        public static void CreateQUAVINEXInput_36<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        // Called with the component at 448 and parameters 449 to 455, the last field before the
        // price group's button.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the depot group's guncellenecekdepo field, with sequences 470 to 477.
        /// </summary>
        public static void CreateQUAVINEXInput_37<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the depot group's minimum-level field, with sequences 479 to 486.
        /// </summary>
        public static void CreateQUAVINEXInput_38<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the depot group's maximum-level field, with sequences 488 to 495.
        /// </summary>
        public static void CreateQUAVINEXInput_39<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the depot group's abckodu field, with sequences 497 to 504.
        /// </summary>
        public static void CreateQUAVINEXInput_40<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used only by the rounding group, with sequences 519 to 526. The signature is the same as
        /// its siblings'. Because the two swapped arguments are both String, the compiler accepts
        /// either order, so a mix-up would only show at run time, in the rendered title and column
        /// width.
        /// </summary>
        public static void CreateQUAVINEXInput_41<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        // __seq3 carries Title in this helper. At the call, sequence 523 and the localized
        // yuvarlama text become the Title frame.
        __builder.AddComponentParameter(__seq3, "Title", __arg3);
        // __seq4 carries ColWidth. At the call, that is sequence 524 with the column class string.
        __builder.AddComponentParameter(__seq4, "ColWidth", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the first field of the stock group's first column, aliskdvorani, with
        /// sequences 556 to 563.
        /// </summary>
        public static void CreateQUAVINEXInput_42<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for satiskdvorani, with sequences 565 to 572.
        /// </summary>
        public static void CreateQUAVINEXInput_43<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the yazar field, with sequences 574 to 581.
        /// </summary>
        public static void CreateQUAVINEXInput_44<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the yayinevi field, with sequences 583 to 590.
        /// </summary>
        public static void CreateQUAVINEXInput_45<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the yazarkasakisımkodu field, with sequences 592 to 599.
        /// </summary>
        public static void CreateQUAVINEXInput_46<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the aktifpasif field, with sequences 601 to 608.
        /// </summary>
        public static void CreateQUAVINEXInput_47<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the marka field, with sequences 610 to 617.
        /// </summary>
        public static void CreateQUAVINEXInput_48<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the model field, with sequences 619 to 626.
        /// </summary>
        public static void CreateQUAVINEXInput_49<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for baskiyili, the last field of the first stock column, with sequences 628
        /// to 635.
        /// </summary>
        public static void CreateQUAVINEXInput_50<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for stokgrubu1, the first field of the second stock column, with sequences
        /// 645 to 652.
        /// </summary>
        public static void CreateQUAVINEXInput_51<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for stokgrubu2, with sequences 654 to 661.
        /// </summary>
        public static void CreateQUAVINEXInput_52<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for stokgrubu3, with sequences 663 to 670.
        /// </summary>
        public static void CreateQUAVINEXInput_53<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for stokgrubu4, with sequences 672 to 679.
        /// </summary>
        public static void CreateQUAVINEXInput_54<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for stokgrubu5, with sequences 681 to 688.
        /// </summary>
        public static void CreateQUAVINEXInput_55<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for stokgrubu6, with sequences 690 to 697.
        /// </summary>
        public static void CreateQUAVINEXInput_56<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for stokgrubu7, the last field of the second column, with sequences 699 to
        /// 706.
        /// </summary>
        public static void CreateQUAVINEXInput_57<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for stokturu, the first field of the third stock column, with sequences 716
        /// to 723.
        /// </summary>
        public static void CreateQUAVINEXInput_58<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the uretim field, with sequences 725 to 732.
        /// </summary>
        public static void CreateQUAVINEXInput_59<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for the oznitelik field, with sequences 734 to 741.
        /// </summary>
        public static void CreateQUAVINEXInput_60<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used once, for webaktifpasif, the last input in the file, with sequences 743 to 750.
        /// </summary>
        public static void CreateQUAVINEXInput_61<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<System.Int32> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, TValue __arg5, int __seq6, global::System.String __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "tooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "InputType", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "ColWidth", __arg3);
        __builder.AddComponentParameter(__seq4, "Title", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "class", __arg6);
        // Closes the last input's component; the third column's button block follows it in the
        // caller.
        __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
