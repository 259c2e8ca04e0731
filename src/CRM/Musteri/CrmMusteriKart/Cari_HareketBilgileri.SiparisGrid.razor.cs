/*
 * Builds the order-movement grid of the customer card's movements tab: a loading panel wraps a
 * GridView that shows CariSiparisDataSource, the list HareketSiparisGetir replaces when tab 3 is
 * chosen. The columns are declared one after another in display order. A short visible set covers
 * date, amount, document note, stock name, unit, unit price, tax rate, five discounts, line total
 * and tax amount; every other column starts hidden. A row double-click is wired to
 * HareketRowDoubleClick, and the link icon in the command column hands its click to the grid as a
 * double-click. Both read the gridSiparis reference captured at the end of the grid.
 */
using System;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class Cari_HareketBilgileri
    {
        /// <summary>
        /// Renders this tab's content: a loading panel with the movement-line grid inside it.
        /// Anything placed in the panel's ChildContent is what the panel covers while
        /// LoadingPanelVisible is true.
        /// </summary>
        void RenderSiparisGrid(RenderTreeBuilder __builder2)
        {
            // Sequence numbers in this method are fixed per source position and must stay unique,
            // because the renderer diffs frames by them. Numbering them at run time, such as from
            // a counter or inside a loop, makes the diff match the wrong frames.
            __builder2.OpenComponent<Client.Components.General.LoadingPanelComponent>(1685);
            // Visible is read from LoadingPanelVisible on each render of this fragment.
            // HareketListesi sets that same field around its request.
            __builder2.AddComponentParameter(1686, "Visible", LoadingPanelVisible);
            // Two-way binding for Visible. When the panel changes its own visibility, the new
            // value is written back to LoadingPanelVisible, so the field and the panel stay in
            // step. Without it, the next render would push the old value back into the panel.
            __builder2.AddComponentParameter(1687, "VisibleChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(__value => LoadingPanelVisible = __value)));
            // The grid lives inside the panel's ChildContent, which lets the panel overlay the
            // grid rather than sit beside it.
            __builder2.AddAttribute(1688, "ChildContent", (RenderFragment)((__builder3) => {
                // The grid is the GridView component whose reference is later stored in
                // gridSiparis. HareketRowDoubleClick takes that same type, so the grid, the
                // handler and the link icon all act on one instance.
                __builder3.OpenComponent<Client.Components.General.GridView>(1689);
                // The grid receives the list reference current at render time. HareketSiparisGetir
                // swaps in a new list only after a successful call and then asks for a render,
                // which is when the grid sees the new rows. Since the field starts as an empty
                // list and is only ever replaced with a non-null one, the grid never gets null
                // here.
                __builder3.AddComponentParameter(1690, "Data", CariSiparisDataSource);
                // Virtual scrolling needs a bounded height to work out how many rows fit. The 50vh
                // height gives it that, so removing or loosening the height stops the grid from
                // scrolling within a fixed area.
                __builder3.AddComponentParameter(1691, "style", "height: 50vh;");
                // A single click selects the clicked row. HareketRowDoubleClick also calls
                // SelectRow with the row's visible index, so a double-click leaves that row
                // selected as well.
                __builder3.AddComponentParameter(1692, "AllowSelectRowByClick", true);
                // With Pager switched off, every row of CariSiparisDataSource sits in one scroll
                // area, and only the rows in view are rendered.
                __builder3.AddComponentParameter(1693, "VirtualScrollingEnabled", true);
                // A click selects the row (AllowSelectRowByClick) but never moves a focused-row
                // marker, because focusing is off.
                __builder3.AddComponentParameter(1694, "FocusedRowEnabled", false);
                // Typing in the filter row changes which rows are shown and so renumbers
                // VisibleIndex. The double-click handler and the link icon both use the index of
                // the row as currently shown, so they keep acting on the row that was clicked.
                __builder3.AddComponentParameter(1695, "ShowFilterRow", true);
                // No handler for the context menu is set here, so the menu offers only what the
                // grid component itself provides.
                __builder3.AddComponentParameter(1696, "ShowRowContextMenu", true);
                // The lambda reads gridSiparis when the double-click happens, not when the grid
                // renders. By then the reference capture further down has filled it in.
                __builder3.AddComponentParameter(1697, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, e => HareketRowDoubleClick(e, gridSiparis)));
                // Cell text stays on one line. A long value such as a stock name widens its
                // auto-width column rather than making the row taller.
                __builder3.AddComponentParameter(1698, "TextWrapEnabled", false);
                // The whole of CariSiparisDataSource goes to the grid at once, with no page size
                // or page request involved, so every row the server returned can be reached by
                // scrolling.
                __builder3.AddComponentParameter(1699, "Pager", false);
                // Columns are added in the order they appear on screen. First comes the command
                // column, then the two hidden a_id columns, then the visible set from tarih
                // through kdvtutari, then the hidden columns. Moving a block changes its place in
                // the grid and in the column chooser.
                __builder3.AddAttribute(1700, "Columns", (RenderFragment)((__builder4) => {
                    // The 20px command column holds only the link icon. It is left out of the
                    // column chooser so the user cannot hide the one visible way to open a line.
                    __builder4.OpenComponent<DxGridCommandColumn>(1701);
                    // 20px is enough for the single icon and leaves the data columns with the rest
                    // of the width.
                    __builder4.AddComponentParameter(1702, "Width", "20px");
                    __builder4.AddComponentParameter(1703, "ShowInColumnChooser", false);
                    // The filter row cell is deliberately empty, so this narrow column shows no
                    // filter content of its own under the filter row.
                    __builder4.AddAttribute(1704, "FilterRowCellTemplate", (RenderFragment<GridCommandColumnFilterRowCellTemplateContext>)((context) => (__builder5) => {
                    }));
                    // The header is deliberately empty, so the command column shows no header
                    // content of its own.
                    __builder4.AddAttribute(1705, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)((context) => (__builder5) => {
                    }));
                    // Each row's cell in the command column is an icon link that hands the click
                    // to the grid as a double-click on that row.
                    __builder4.AddAttribute(1706, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)((context) => (__builder5) => {
                        // The anchor carries only an onclick and no href, so clicking it runs the
                        // handler and never navigates the page.
                        __builder5.OpenElement(1707, "a");
                        // Turning off text decoration keeps an underline from showing under the
                        // icon.
                        __builder5.AddAttribute(1708, "style", "text-decoration: none;");
                        // The anchor has no href, and browsers give such an anchor no pointer
                        // cursor. The cursor-pointer class supplies it.
                        __builder5.AddAttribute(1709, "class", "cursor-pointer show-on-row-hover");
                        // The callback is created with this component as the receiver, so the
                        // click is dispatched through this component's event handling.
                        __builder5.AddAttribute(1710, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        {
                            // VisibleIndex is the row's position among the rows as currently
                            // shown, after filtering and sorting, not its index in
                            // CariSiparisDataSource. gridSiparis is only read here when a click
                            // happens, after the reference capture has set it.
                            gridSiparis.InvokeRowDoubleClick(context.VisibleIndex, context.CommandColumn, false, false, default(InputDevice));
                        }));
                        // user-select-none stops repeated clicks on the icon from selecting it as
                        // text.
                        __builder5.AddMarkupContent(1711, "<i class=\"fa-link fas fs-3 text-primary user-select-none\"></i>");
                        // Closes the anchor. The icon markup above is its only content.
                        __builder5.CloseElement();
                    }));
                    // Closes the command column. Everything from its opening up to here configures
                    // that one column: width, chooser setting, and the filter, header and cell
                    // templates.
                    __builder4.CloseComponent();
                    // The whitespace entries between columns show nothing inside Columns, but each
                    // one takes a sequence number of its own like any other frame. Their numbers
                    // must stay unique just like the columns'.
                    __builder4.AddMarkupContent(1712, "\r\n                                ");
                    // Several fields are bound by more than one column: a_id, stutar, sfiyat,
                    // sdovkur, sdovtur, smik, sid and a_tur. Each column is a separate entry with
                    // its own Visible setting, so showing one of them does not show the other.
                    __builder4.OpenComponent<DxGridDataColumn>(1713);
                    // This is the only column whose caption is a fixed string rather than a
                    // Localizer lookup, so it reads the same in every culture.
                    __builder4.AddComponentParameter(1714, "Caption", "Cari ID");
                    // Both a_id columns use a fixed width of 50, narrower than the 120 floor the
                    // data columns use. When one is shown it takes little room.
                    __builder4.AddComponentParameter(1715, "FieldName", "a_id");
                    __builder4.AddComponentParameter(1716, "Width", "50");
                    // Starts hidden. Through the column chooser it can be shown like the other
                    // hidden columns.
                    __builder4.AddComponentParameter(1717, "Visible", false);
                    // A custom CellDisplayTemplate replaces the grid's default cell rendering. Any
                    // display formatting added to this column would have no effect on what this
                    // span shows.
                    __builder4.AddAttribute(1718, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)((context) => (__builder5) => {
                        __builder5.OpenElement(1719, "span");
                        // fs-6 and ps-1 set a small font size and a little left padding. This is
                        // the only styling the id cell gets, because the template replaces the
                        // default cell.
                        __builder5.AddAttribute(1720, "class", "fs-6 ps-1");
                        // context.Value is written as text, and a null value renders as nothing.
                        __builder5.AddContent(1721, context.Value);
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1722, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1723);
                    // The caption is looked up on every render of the Columns fragment, so it
                    // follows whatever the Localizer returns at that time.
                    __builder4.AddComponentParameter(1724, "Caption", (string)Localizer["islemid"]);
                    // Binds a_id again under the localized islemid caption. Both a_id columns
                    // start hidden, and each has its own Visible setting.
                    __builder4.AddComponentParameter(1725, "FieldName", "a_id");
                    __builder4.AddComponentParameter(1726, "Width", "50");
                    __builder4.AddComponentParameter(1727, "Visible", false);
                    // Same span template as the Cari ID column, so when shown the two render a_id
                    // identically apart from the caption.
                    __builder4.AddAttribute(1728, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)((context) => (__builder5) => {
                        __builder5.OpenElement(1729, "span");
                        __builder5.AddAttribute(1730, "class", "fs-6 ps-1");
                        __builder5.AddContent(1731, context.Value);
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1732, "\r\n                                ");
                    // The columns from here through the kdvtutari/skdvtut column omit Visible and
                    // so show by default. Every column after that starts hidden until the user
                    // shows it.
                    __builder4.OpenComponent<DxGridDataColumn>(1733);
                    __builder4.AddComponentParameter(1734, "Caption", (string)Localizer["tarih"]);
                    // a_tarih has no DisplayFormat, so the date shows in the grid's default form
                    // for its type.
                    __builder4.AddComponentParameter(1735, "FieldName", "a_tarih");
                    __builder4.AddComponentParameter(1736, "MinWidth", 120);
                    // Width "auto" sizes the column to its content, and MinWidth keeps it from
                    // shrinking below 120 px.
                    __builder4.AddComponentParameter(1737, "Width", "auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1738, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1739);
                    __builder4.AddComponentParameter(1740, "Caption", (string)Localizer["tutar"]);
                    // stutar is the first amount column. It has N2 but no TextAlignment, so unlike
                    // the line total and tax amount columns it keeps the default alignment.
                    __builder4.AddComponentParameter(1741, "FieldName", "stutar");
                    __builder4.AddComponentParameter(1742, "MinWidth", 120);
                    __builder4.AddComponentParameter(1743, "Width", "auto");
                    // N2 gives two decimals with group separators in the current culture. For
                    // example, 1234.5 shows as "1,234.50" under en-US and "1.234,50" under tr-TR.
                    // The format only takes effect on numeric values.
                    __builder4.AddComponentParameter(1744, "DisplayFormat", "N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1745, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1746);
                    __builder4.AddComponentParameter(1747, "Caption", (string)Localizer["belgeaciklamasi"]);
                    // b_ack is the document-level note. The line-level note is the separate hidden
                    // sack column further down.
                    __builder4.AddComponentParameter(1748, "FieldName", "b_ack");
                    __builder4.AddComponentParameter(1749, "MinWidth", 120);
                    __builder4.AddComponentParameter(1750, "Width", "auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1751, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1752);
                    __builder4.AddComponentParameter(1753, "Caption", (string)Localizer["stokadi"]);
                    __builder4.AddComponentParameter(1754, "FieldName", "sadi");
                    // The stock name column has a larger floor of 170 px; the other data columns
                    // use 120.
                    __builder4.AddComponentParameter(1755, "MinWidth", 170);
                    __builder4.AddComponentParameter(1756, "Width", "auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1757, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1758);
                    // sbrm is the unit the line was entered in. The main unit and its price are
                    // the hidden anabirim and anabirimfiyat columns, and carpan shows the
                    // multiplier between the two.
                    __builder4.AddComponentParameter(1759, "Caption", (string)Localizer["ibirim"]);
                    __builder4.AddComponentParameter(1760, "FieldName", "sbrm");
                    __builder4.AddComponentParameter(1761, "MinWidth", 120);
                    __builder4.AddComponentParameter(1762, "Width", "auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1763, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1764);
                    __builder4.AddComponentParameter(1765, "Caption", (string)Localizer["ibirimfiyat"]);
                    // Shows sbrmfiy, the price per entered unit, next to the unit column.
                    __builder4.AddComponentParameter(1766, "FieldName", "sbrmfiy");
                    __builder4.AddComponentParameter(1767, "MinWidth", 120);
                    __builder4.AddComponentParameter(1768, "Width", "auto");
                    // This column is right-aligned but has no DisplayFormat, so its decimals are
                    // not fixed at two places the way the N2 amount columns are.
                    __builder4.AddComponentParameter(1769, "TextAlignment", GridTextAlignment.Right);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1770, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1771);
                    __builder4.AddComponentParameter(1772, "Caption", (string)Localizer["kdv"]);
                    // skdvo is shown with no format or alignment, so a rate appears as its raw
                    // value.
                    __builder4.AddComponentParameter(1773, "FieldName", "skdvo");
                    __builder4.AddComponentParameter(1774, "MinWidth", 120);
                    __builder4.AddComponentParameter(1775, "Width", "auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1776, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1777);
                    // The suffix is added after localization. If the "isk" text were "Disc", the
                    // five columns would read "Disc 1" through "Disc 5", matching sisko1 through
                    // sisko5.
                    __builder4.AddComponentParameter(1778, "Caption", (string)Localizer["isk"] + " 1");
                    // The five discount columns bind sisko1 to sisko5 and are all visible. None
                    // has a DisplayFormat, so each rate shows as its raw value.
                    __builder4.AddComponentParameter(1779, "FieldName", "sisko1");
                    __builder4.AddComponentParameter(1780, "MinWidth", 120);
                    __builder4.AddComponentParameter(1781, "Width", "auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1782, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1783);
                    __builder4.AddComponentParameter(1784, "Caption", (string)Localizer["isk"] + " 2");
                    __builder4.AddComponentParameter(1785, "FieldName", "sisko2");
                    __builder4.AddComponentParameter(1786, "MinWidth", 120);
                    __builder4.AddComponentParameter(1787, "Width", "auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1788, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1789);
                    __builder4.AddComponentParameter(1790, "Caption", (string)Localizer["isk"] + " 3");
                    __builder4.AddComponentParameter(1791, "FieldName", "sisko3");
                    __builder4.AddComponentParameter(1792, "MinWidth", 120);
                    __builder4.AddComponentParameter(1793, "Width", "auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1794, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1795);
                    __builder4.AddComponentParameter(1796, "Caption", (string)Localizer["isk"] + " 4");
                    __builder4.AddComponentParameter(1797, "FieldName", "sisko4");
                    __builder4.AddComponentParameter(1798, "MinWidth", 120);
                    __builder4.AddComponentParameter(1799, "Width", "auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1800, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1801);
                    __builder4.AddComponentParameter(1802, "Caption", (string)Localizer["isk"] + " 5");
                    __builder4.AddComponentParameter(1803, "FieldName", "sisko5");
                    __builder4.AddComponentParameter(1804, "MinWidth", 120);
                    __builder4.AddComponentParameter(1805, "Width", "auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1806, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1807);
                    // The amount columns through kdvtutari are shown right-aligned with N2, so
                    // their decimal places line up.
                    __builder4.AddComponentParameter(1808, "Caption", (string)Localizer["satirtutari"]);
                    // sataratop is the line total. It is visible and shows right-aligned with two
                    // decimals.
                    __builder4.AddComponentParameter(1809, "FieldName", "sataratop");
                    __builder4.AddComponentParameter(1810, "MinWidth", 120);
                    __builder4.AddComponentParameter(1811, "Width", "auto");
                    __builder4.AddComponentParameter(1812, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(1813, "DisplayFormat", "N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1814, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1815);
                    __builder4.AddComponentParameter(1816, "Caption", (string)Localizer["kdvtutari"]);
                    // skdvtut is the last column that starts visible. Every column after it sets
                    // Visible to false.
                    __builder4.AddComponentParameter(1817, "FieldName", "skdvtut");
                    __builder4.AddComponentParameter(1818, "MinWidth", 120);
                    __builder4.AddComponentParameter(1819, "Width", "auto");
                    __builder4.AddComponentParameter(1820, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(1821, "DisplayFormat", "N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1822, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1823);
                    __builder4.AddComponentParameter(1824, "Caption", (string)Localizer["iskontotutari"]);
                    // sisktut is the discount total of the line.
                    __builder4.AddComponentParameter(1825, "FieldName", "sisktut");
                    // This column has the same alignment and format as the amount columns above,
                    // but it starts hidden.
                    __builder4.AddComponentParameter(1826, "MinWidth", 120);
                    __builder4.AddComponentParameter(1827, "Width", "auto");
                    __builder4.AddComponentParameter(1828, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(1829, "Visible", false);
                    __builder4.AddComponentParameter(1830, "DisplayFormat", "N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1831, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1832);
                    __builder4.AddComponentParameter(1833, "Caption", (string)Localizer["indirim"]);
                    // Right-aligned but without N2, so the number of decimals shown depends on the
                    // value itself.
                    __builder4.AddComponentParameter(1834, "FieldName", "indirim");
                    __builder4.AddComponentParameter(1835, "MinWidth", 120);
                    __builder4.AddComponentParameter(1836, "Width", "auto");
                    __builder4.AddComponentParameter(1837, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(1838, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1839, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1840);
                    __builder4.AddComponentParameter(1841, "Caption", (string)Localizer["masraf"]);
                    // masraf gets neither alignment nor format, so it shows in the default left
                    // alignment, unlike the other amount columns.
                    __builder4.AddComponentParameter(1842, "FieldName", "masraf");
                    __builder4.AddComponentParameter(1843, "MinWidth", 120);
                    __builder4.AddComponentParameter(1844, "Width", "auto");
                    __builder4.AddComponentParameter(1845, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1846, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1847);
                    __builder4.AddComponentParameter(1848, "Caption", (string)Localizer["anamiktar"]);
                    // smik is bound here and again by the imiktar column further down, so showing
                    // both repeats the same quantity under two captions.
                    __builder4.AddComponentParameter(1849, "FieldName", "smik");
                    __builder4.AddComponentParameter(1850, "MinWidth", 120);
                    __builder4.AddComponentParameter(1851, "Width", "auto");
                    __builder4.AddComponentParameter(1852, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1853, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1854);
                    __builder4.AddComponentParameter(1855, "Caption", (string)Localizer["anabirim"]);
                    // sabirim is the main unit. Like the other hidden columns it can be brought
                    // back through the column chooser.
                    __builder4.AddComponentParameter(1856, "FieldName", "sabirim");
                    __builder4.AddComponentParameter(1857, "MinWidth", 120);
                    __builder4.AddComponentParameter(1858, "Width", "auto");
                    __builder4.AddComponentParameter(1859, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1860, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1861);
                    __builder4.AddComponentParameter(1862, "Caption", (string)Localizer["anabirimfiyat"]);
                    // sfiyat is shown here plain. The doviztutar column further down binds it
                    // again with N2 and right alignment.
                    __builder4.AddComponentParameter(1863, "FieldName", "sfiyat");
                    __builder4.AddComponentParameter(1864, "MinWidth", 120);
                    __builder4.AddComponentParameter(1865, "Width", "auto");
                    __builder4.AddComponentParameter(1866, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1867, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1868);
                    __builder4.AddComponentParameter(1869, "Caption", (string)Localizer["carpan"]);
                    // The multiplier is right-aligned but has no DisplayFormat, so it shows with
                    // the decimals the value has.
                    __builder4.AddComponentParameter(1870, "FieldName", "sbrmcarp");
                    __builder4.AddComponentParameter(1871, "MinWidth", 120);
                    __builder4.AddComponentParameter(1872, "Width", "auto");
                    __builder4.AddComponentParameter(1873, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(1874, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1875, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1876);
                    __builder4.AddComponentParameter(1877, "Caption", (string)Localizer["gisk"]);
                    // a_gsisko and a_gsiskt form a pair: the first has no format, and the second
                    // is right-aligned with N2 like the other amounts.
                    __builder4.AddComponentParameter(1878, "FieldName", "a_gsisko");
                    __builder4.AddComponentParameter(1879, "MinWidth", 120);
                    __builder4.AddComponentParameter(1880, "Width", "auto");
                    __builder4.AddComponentParameter(1881, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1882, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1883);
                    __builder4.AddComponentParameter(1884, "Caption", (string)Localizer["gisktutari"]);
                    __builder4.AddComponentParameter(1885, "FieldName", "a_gsiskt");
                    __builder4.AddComponentParameter(1886, "MinWidth", 120);
                    __builder4.AddComponentParameter(1887, "Width", "auto");
                    __builder4.AddComponentParameter(1888, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(1889, "Visible", false);
                    __builder4.AddComponentParameter(1890, "DisplayFormat", "N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1891, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1892);
                    __builder4.AddComponentParameter(1893, "Caption", (string)Localizer["dovizid"]);
                    // sdovtur is bound again by the dovizturu column, so the two captions show the
                    // same value.
                    __builder4.AddComponentParameter(1894, "FieldName", "sdovtur");
                    __builder4.AddComponentParameter(1895, "MinWidth", 120);
                    __builder4.AddComponentParameter(1896, "Width", "auto");
                    __builder4.AddComponentParameter(1897, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1898, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1899);
                    __builder4.AddComponentParameter(1900, "Caption", (string)Localizer["doviztutar"]);
                    // This column binds sfiyat, the same field as the anabirimfiyat column. Here
                    // it is formatted N2 and right-aligned, while that column is neither.
                    __builder4.AddComponentParameter(1901, "FieldName", "sfiyat");
                    __builder4.AddComponentParameter(1902, "MinWidth", 120);
                    __builder4.AddComponentParameter(1903, "Width", "auto");
                    __builder4.AddComponentParameter(1904, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(1905, "Visible", false);
                    __builder4.AddComponentParameter(1906, "DisplayFormat", "N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1907, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1908);
                    // Like most captions here, the text comes from the Localizer under the given
                    // key, so changing a key changes the caption for every culture at once.
                    __builder4.AddComponentParameter(1909, "Caption", (string)Localizer["receteadi"]);
                    __builder4.AddComponentParameter(1910, "FieldName", "S");
                    __builder4.AddComponentParameter(1911, "MinWidth", 120);
                    __builder4.AddComponentParameter(1912, "Width", "auto");
                    __builder4.AddComponentParameter(1913, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1914, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1915);
                    __builder4.AddComponentParameter(1916, "Caption", (string)Localizer["dovizbirimfiyat"]);
                    // sdovkur is right-aligned without a format. The dovizkuru column binds the
                    // same field with the same settings.
                    __builder4.AddComponentParameter(1917, "FieldName", "sdovkur");
                    __builder4.AddComponentParameter(1918, "MinWidth", 120);
                    __builder4.AddComponentParameter(1919, "Width", "auto");
                    __builder4.AddComponentParameter(1920, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(1921, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1922, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1923);
                    __builder4.AddComponentParameter(1924, "Caption", (string)Localizer["tevkifattutari"]);
                    // a_kdvtevtut is the withholding amount, right-aligned with N2. The matching
                    // rate a_kdvtevora comes later without a format.
                    __builder4.AddComponentParameter(1925, "FieldName", "a_kdvtevtut");
                    __builder4.AddComponentParameter(1926, "MinWidth", 120);
                    __builder4.AddComponentParameter(1927, "Width", "auto");
                    __builder4.AddComponentParameter(1928, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(1929, "Visible", false);
                    __builder4.AddComponentParameter(1930, "DisplayFormat", "N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1931, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1932);
                    __builder4.AddComponentParameter(1933, "Caption", (string)Localizer["aratoplam"]);
                    // This column binds stutar, the same field as the visible tutar column, so
                    // showing it repeats those values under a second caption.
                    __builder4.AddComponentParameter(1934, "FieldName", "stutar");
                    __builder4.AddComponentParameter(1935, "MinWidth", 120);
                    __builder4.AddComponentParameter(1936, "Width", "auto");
                    __builder4.AddComponentParameter(1937, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(1938, "Visible", false);
                    __builder4.AddComponentParameter(1939, "DisplayFormat", "N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1940, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1941);
                    __builder4.AddComponentParameter(1942, "Caption", (string)Localizer["barkod"]);
                    // Text fields such as barcode, document number and document type get only
                    // width settings and keep the default left alignment.
                    __builder4.AddComponentParameter(1943, "FieldName", "sbarkod");
                    __builder4.AddComponentParameter(1944, "MinWidth", 120);
                    __builder4.AddComponentParameter(1945, "Width", "auto");
                    __builder4.AddComponentParameter(1946, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1947, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1948);
                    __builder4.AddComponentParameter(1949, "Caption", (string)Localizer["belgeno"]);
                    __builder4.AddComponentParameter(1950, "FieldName", "a_bno");
                    __builder4.AddComponentParameter(1951, "MinWidth", 120);
                    __builder4.AddComponentParameter(1952, "Width", "auto");
                    __builder4.AddComponentParameter(1953, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1954, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1955);
                    __builder4.AddComponentParameter(1956, "Caption", (string)Localizer["belgeturu"]);
                    __builder4.AddComponentParameter(1957, "FieldName", "belgeturu");
                    __builder4.AddComponentParameter(1958, "MinWidth", 120);
                    __builder4.AddComponentParameter(1959, "Width", "auto");
                    __builder4.AddComponentParameter(1960, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1961, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1962);
                    __builder4.AddComponentParameter(1963, "Caption", (string)Localizer["depoid"]);
                    // depoid is shown as stored; nothing here turns the id into a name.
                    __builder4.AddComponentParameter(1964, "FieldName", "depoid");
                    __builder4.AddComponentParameter(1965, "MinWidth", 120);
                    __builder4.AddComponentParameter(1966, "Width", "auto");
                    __builder4.AddComponentParameter(1967, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1968, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1969);
                    __builder4.AddComponentParameter(1970, "Caption", (string)Localizer["dovizkuru"]);
                    // This column binds sdovkur, the same field as the dovizbirimfiyat column, and
                    // is set up the same way apart from its caption.
                    __builder4.AddComponentParameter(1971, "FieldName", "sdovkur");
                    __builder4.AddComponentParameter(1972, "MinWidth", 120);
                    __builder4.AddComponentParameter(1973, "Width", "auto");
                    __builder4.AddComponentParameter(1974, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(1975, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1976, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1977);
                    __builder4.AddComponentParameter(1978, "Caption", (string)Localizer["dovizturu"]);
                    __builder4.AddComponentParameter(1979, "FieldName", "sdovtur");
                    __builder4.AddComponentParameter(1980, "MinWidth", 120);
                    __builder4.AddComponentParameter(1981, "Width", "auto");
                    __builder4.AddComponentParameter(1982, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1983, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1984);
                    __builder4.AddComponentParameter(1985, "Caption", (string)Localizer["gonderilmedetayi"]);
                    // The four shipping and customs columns that follow all start hidden and have
                    // no format or alignment.
                    __builder4.AddComponentParameter(1986, "FieldName", "a_gndetay");
                    __builder4.AddComponentParameter(1987, "MinWidth", 120);
                    __builder4.AddComponentParameter(1988, "Width", "auto");
                    __builder4.AddComponentParameter(1989, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1990, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1991);
                    __builder4.AddComponentParameter(1992, "Caption", (string)Localizer["gonderimsekli"]);
                    __builder4.AddComponentParameter(1993, "FieldName", "a_gnsekil");
                    __builder4.AddComponentParameter(1994, "MinWidth", 120);
                    __builder4.AddComponentParameter(1995, "Width", "auto");
                    __builder4.AddComponentParameter(1996, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1997, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(1998);
                    __builder4.AddComponentParameter(1999, "Caption", (string)Localizer["gtip"]);
                    __builder4.AddComponentParameter(2000, "FieldName", "a_gtip");
                    __builder4.AddComponentParameter(2001, "MinWidth", 120);
                    __builder4.AddComponentParameter(2002, "Width", "auto");
                    __builder4.AddComponentParameter(2003, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2004, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2005);
                    __builder4.AddComponentParameter(2006, "Caption", (string)Localizer["gumruktakipno"]);
                    __builder4.AddComponentParameter(2007, "FieldName", "a_gtno");
                    __builder4.AddComponentParameter(2008, "MinWidth", 120);
                    __builder4.AddComponentParameter(2009, "Width", "auto");
                    __builder4.AddComponentParameter(2010, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2011, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2012);
                    __builder4.AddComponentParameter(2013, "Caption", (string)Localizer["imiktar"]);
                    // This second smik column has the same settings as the anamiktar column. Only
                    // the caption tells them apart.
                    __builder4.AddComponentParameter(2014, "FieldName", "smik");
                    __builder4.AddComponentParameter(2015, "MinWidth", 120);
                    __builder4.AddComponentParameter(2016, "Width", "auto");
                    __builder4.AddComponentParameter(2017, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2018, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2019);
                    __builder4.AddComponentParameter(2020, "Caption", (string)Localizer["islemdurumu"]);
                    // a_durum is shown as stored; no template turns it into text.
                    __builder4.AddComponentParameter(2021, "FieldName", "a_durum");
                    __builder4.AddComponentParameter(2022, "MinWidth", 120);
                    __builder4.AddComponentParameter(2023, "Width", "auto");
                    __builder4.AddComponentParameter(2024, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2025, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2026);
                    __builder4.AddComponentParameter(2027, "Caption", (string)Localizer["islemno"]);
                    // FieldName is matched to the data item's member by exact name, and the
                    // dotless "ı" here is a different character from "i". Changing one spelling
                    // without the other makes the column bind to nothing.
                    __builder4.AddComponentParameter(2028, "FieldName", "b_ıslemno");
                    __builder4.AddComponentParameter(2029, "MinWidth", 120);
                    __builder4.AddComponentParameter(2030, "Width", "auto");
                    __builder4.AddComponentParameter(2031, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2032, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2033);
                    __builder4.AddComponentParameter(2034, "Caption", (string)Localizer["islemtarihi"]);
                    // a_atar has no DisplayFormat, so like a_tarih it uses the grid's default date
                    // text.
                    __builder4.AddComponentParameter(2035, "FieldName", "a_atar");
                    __builder4.AddComponentParameter(2036, "MinWidth", 120);
                    __builder4.AddComponentParameter(2037, "Width", "auto");
                    __builder4.AddComponentParameter(2038, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2039, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2040);
                    __builder4.AddComponentParameter(2041, "Caption", (string)Localizer["islemturu"]);
                    // a_tur is shown as its raw value. The name lookup GetIslemTuruAdi is not
                    // applied in this grid. The siparistur column binds the same field.
                    __builder4.AddComponentParameter(2042, "FieldName", "a_tur");
                    __builder4.AddComponentParameter(2043, "MinWidth", 120);
                    __builder4.AddComponentParameter(2044, "Width", "auto");
                    __builder4.AddComponentParameter(2045, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2046, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2047);
                    __builder4.AddComponentParameter(2048, "Caption", (string)Localizer["kalan"]);
                    // skalan and skapamik are right-aligned without a format, so their decimals
                    // follow the values.
                    __builder4.AddComponentParameter(2049, "FieldName", "skalan");
                    __builder4.AddComponentParameter(2050, "MinWidth", 120);
                    __builder4.AddComponentParameter(2051, "Width", "auto");
                    __builder4.AddComponentParameter(2052, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(2053, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2054, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2055);
                    __builder4.AddComponentParameter(2056, "Caption", (string)Localizer["kapanan"]);
                    __builder4.AddComponentParameter(2057, "FieldName", "skapamik");
                    __builder4.AddComponentParameter(2058, "MinWidth", 120);
                    __builder4.AddComponentParameter(2059, "Width", "auto");
                    __builder4.AddComponentParameter(2060, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(2061, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2062, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2063);
                    // This column shares the kdvtutari caption with the visible skdvtut column but
                    // binds tut_kdv. In a list of captions, the two can be told apart only by
                    // their place.
                    __builder4.AddComponentParameter(2064, "Caption", (string)Localizer["kdvtutari"]);
                    __builder4.AddComponentParameter(2065, "FieldName", "tut_kdv");
                    __builder4.AddComponentParameter(2066, "MinWidth", 120);
                    __builder4.AddComponentParameter(2067, "Width", "auto");
                    __builder4.AddComponentParameter(2068, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(2069, "Visible", false);
                    __builder4.AddComponentParameter(2070, "DisplayFormat", "N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2071, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2072);
                    __builder4.AddComponentParameter(2073, "Caption", (string)Localizer["personeladi"]);
                    // perid is shown as stored, with no lookup or template applied.
                    __builder4.AddComponentParameter(2074, "FieldName", "perid");
                    __builder4.AddComponentParameter(2075, "MinWidth", 120);
                    __builder4.AddComponentParameter(2076, "Width", "auto");
                    __builder4.AddComponentParameter(2077, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2078, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2079);
                    __builder4.AddComponentParameter(2080, "Caption", (string)Localizer["receteid"]);
                    // rid is shown as stored like the other id columns.
                    __builder4.AddComponentParameter(2081, "FieldName", "rid");
                    __builder4.AddComponentParameter(2082, "MinWidth", 120);
                    __builder4.AddComponentParameter(2083, "Width", "auto");
                    __builder4.AddComponentParameter(2084, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2085, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2086);
                    __builder4.AddComponentParameter(2087, "Caption", (string)Localizer["recetekodu"]);
                    __builder4.AddComponentParameter(2088, "FieldName", "");
                    __builder4.AddComponentParameter(2089, "MinWidth", 120);
                    __builder4.AddComponentParameter(2090, "Width", "auto");
                    __builder4.AddComponentParameter(2091, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2092, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2093);
                    __builder4.AddComponentParameter(2094, "Caption", (string)Localizer["satiraciklamasi"]);
                    // sack is the line note, separate from the visible document note b_ack.
                    __builder4.AddComponentParameter(2095, "FieldName", "sack");
                    __builder4.AddComponentParameter(2096, "MinWidth", 120);
                    __builder4.AddComponentParameter(2097, "Width", "auto");
                    __builder4.AddComponentParameter(2098, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2099, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2100);
                    __builder4.AddComponentParameter(2101, "Caption", (string)Localizer["satirindirimi"]);
                    // a_indirim is right-aligned with N2 like the other amounts, unlike the plain
                    // indirim column above.
                    __builder4.AddComponentParameter(2102, "FieldName", "a_indirim");
                    __builder4.AddComponentParameter(2103, "MinWidth", 120);
                    __builder4.AddComponentParameter(2104, "Width", "auto");
                    __builder4.AddComponentParameter(2105, "TextAlignment", GridTextAlignment.Right);
                    __builder4.AddComponentParameter(2106, "Visible", false);
                    __builder4.AddComponentParameter(2107, "DisplayFormat", "N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2108, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2109);
                    __builder4.AddComponentParameter(2110, "Caption", (string)Localizer["sira"]);
                    // sira and sirano are bound as two separate fields, each shown as stored.
                    __builder4.AddComponentParameter(2111, "FieldName", "sira");
                    __builder4.AddComponentParameter(2112, "MinWidth", 120);
                    __builder4.AddComponentParameter(2113, "Width", "auto");
                    __builder4.AddComponentParameter(2114, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2115, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2116);
                    __builder4.AddComponentParameter(2117, "Caption", (string)Localizer["sirano"]);
                    __builder4.AddComponentParameter(2118, "FieldName", "sirano");
                    __builder4.AddComponentParameter(2119, "MinWidth", 120);
                    __builder4.AddComponentParameter(2120, "Width", "auto");
                    __builder4.AddComponentParameter(2121, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2122, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2123);
                    __builder4.AddComponentParameter(2124, "Caption", (string)Localizer["siparisid"]);
                    // sid is bound here and again under the stokid caption, so those two columns
                    // always match.
                    __builder4.AddComponentParameter(2125, "FieldName", "sid");
                    __builder4.AddComponentParameter(2126, "MinWidth", 120);
                    __builder4.AddComponentParameter(2127, "Width", "auto");
                    __builder4.AddComponentParameter(2128, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2129, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2130);
                    __builder4.AddComponentParameter(2131, "Caption", (string)Localizer["siparistur"]);
                    // Second binding of a_tur, under the siparistur caption, with the same hidden,
                    // unformatted settings as the islemturu column.
                    __builder4.AddComponentParameter(2132, "FieldName", "a_tur");
                    __builder4.AddComponentParameter(2133, "MinWidth", 120);
                    __builder4.AddComponentParameter(2134, "Width", "auto");
                    __builder4.AddComponentParameter(2135, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2136, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2137);
                    // As with the discount columns, the number is added after localization, so a
                    // group-1 through group-6 column each reads as the "stokgrup" text followed by
                    // its number, bound to a_grup1 through a_grup6.
                    __builder4.AddComponentParameter(2138, "Caption", (string)Localizer["stokgrup"] + " 1");
                    // The group columns all start hidden and show their values as stored.
                    __builder4.AddComponentParameter(2139, "FieldName", "a_grup1");
                    __builder4.AddComponentParameter(2140, "MinWidth", 120);
                    __builder4.AddComponentParameter(2141, "Width", "auto");
                    __builder4.AddComponentParameter(2142, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2143, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2144);
                    __builder4.AddComponentParameter(2145, "Caption", (string)Localizer["stokgrup"] + " 2");
                    __builder4.AddComponentParameter(2146, "FieldName", "a_grup2");
                    __builder4.AddComponentParameter(2147, "MinWidth", 120);
                    __builder4.AddComponentParameter(2148, "Width", "auto");
                    __builder4.AddComponentParameter(2149, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2150, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2151);
                    __builder4.AddComponentParameter(2152, "Caption", (string)Localizer["stokgrup"] + " 3");
                    __builder4.AddComponentParameter(2153, "FieldName", "a_grup3");
                    __builder4.AddComponentParameter(2154, "MinWidth", 120);
                    __builder4.AddComponentParameter(2155, "Width", "auto");
                    __builder4.AddComponentParameter(2156, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2157, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2158);
                    __builder4.AddComponentParameter(2159, "Caption", (string)Localizer["stokgrup"] + " 4");
                    __builder4.AddComponentParameter(2160, "FieldName", "a_grup4");
                    __builder4.AddComponentParameter(2161, "MinWidth", 120);
                    __builder4.AddComponentParameter(2162, "Width", "auto");
                    __builder4.AddComponentParameter(2163, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2164, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2165);
                    __builder4.AddComponentParameter(2166, "Caption", (string)Localizer["stokgrup"] + " 5");
                    __builder4.AddComponentParameter(2167, "FieldName", "a_grup5");
                    __builder4.AddComponentParameter(2168, "MinWidth", 120);
                    __builder4.AddComponentParameter(2169, "Width", "auto");
                    __builder4.AddComponentParameter(2170, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2171, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2172);
                    __builder4.AddComponentParameter(2173, "Caption", (string)Localizer["stokgrup"] + " 6");
                    __builder4.AddComponentParameter(2174, "FieldName", "a_grup6");
                    __builder4.AddComponentParameter(2175, "MinWidth", 120);
                    __builder4.AddComponentParameter(2176, "Width", "auto");
                    __builder4.AddComponentParameter(2177, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2178, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2179);
                    __builder4.AddComponentParameter(2180, "Caption", (string)Localizer["stokkodu"]);
                    // skod sits apart from the visible stock name column sadi, so a user who wants
                    // code and name side by side must show it.
                    __builder4.AddComponentParameter(2181, "FieldName", "skod");
                    __builder4.AddComponentParameter(2182, "MinWidth", 120);
                    __builder4.AddComponentParameter(2183, "Width", "auto");
                    __builder4.AddComponentParameter(2184, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2185, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2186);
                    __builder4.AddComponentParameter(2187, "Caption", (string)Localizer["stokid"]);
                    // This column binds sid, the same field as the siparisid column, so the two
                    // always show the same value under different captions.
                    __builder4.AddComponentParameter(2188, "FieldName", "sid");
                    __builder4.AddComponentParameter(2189, "MinWidth", 120);
                    __builder4.AddComponentParameter(2190, "Width", "auto");
                    __builder4.AddComponentParameter(2191, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2192, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2193);
                    __builder4.AddComponentParameter(2194, "Caption", (string)Localizer["teklif"]);
                    // tekdur is shown as stored, with no template or format.
                    __builder4.AddComponentParameter(2195, "FieldName", "tekdur");
                    __builder4.AddComponentParameter(2196, "MinWidth", 120);
                    __builder4.AddComponentParameter(2197, "Width", "auto");
                    __builder4.AddComponentParameter(2198, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2199, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2200);
                    __builder4.AddComponentParameter(2201, "Caption", (string)Localizer["telefon"]);
                    // stel is shown as stored text.
                    __builder4.AddComponentParameter(2202, "FieldName", "stel");
                    __builder4.AddComponentParameter(2203, "MinWidth", 120);
                    __builder4.AddComponentParameter(2204, "Width", "auto");
                    __builder4.AddComponentParameter(2205, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2206, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2207);
                    __builder4.AddComponentParameter(2208, "Caption", (string)Localizer["teslimyeri"]);
                    __builder4.AddComponentParameter(2209, "FieldName", "a_tesyer");
                    __builder4.AddComponentParameter(2210, "MinWidth", 120);
                    __builder4.AddComponentParameter(2211, "Width", "auto");
                    __builder4.AddComponentParameter(2212, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2213, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2214);
                    __builder4.AddComponentParameter(2215, "Caption", (string)Localizer["tevkifatorani"]);
                    // The withholding rate has no format, unlike the N2 withholding amount column.
                    __builder4.AddComponentParameter(2216, "FieldName", "a_kdvtevora");
                    __builder4.AddComponentParameter(2217, "MinWidth", 120);
                    __builder4.AddComponentParameter(2218, "Width", "auto");
                    __builder4.AddComponentParameter(2219, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2220, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2221);
                    __builder4.AddComponentParameter(2222, "Caption", (string)Localizer["topsipkal"]);
                    // The three order totals siptopkal, siptopkap and siptopmik are the last
                    // columns. All three start hidden and have no alignment or format.
                    __builder4.AddComponentParameter(2223, "FieldName", "siptopkal");
                    __builder4.AddComponentParameter(2224, "MinWidth", 120);
                    __builder4.AddComponentParameter(2225, "Width", "auto");
                    __builder4.AddComponentParameter(2226, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2227, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2228);
                    __builder4.AddComponentParameter(2229, "Caption", (string)Localizer["topsipkap"]);
                    __builder4.AddComponentParameter(2230, "FieldName", "siptopkap");
                    __builder4.AddComponentParameter(2231, "MinWidth", 120);
                    __builder4.AddComponentParameter(2232, "Width", "auto");
                    __builder4.AddComponentParameter(2233, "Visible", false);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2234, "\r\n                                ");
                    __builder4.OpenComponent<DxGridDataColumn>(2235);
                    __builder4.AddComponentParameter(2236, "Caption", (string)Localizer["topsipmik"]);
                    __builder4.AddComponentParameter(2237, "FieldName", "siptopmik");
                    __builder4.AddComponentParameter(2238, "MinWidth", 120);
                    __builder4.AddComponentParameter(2239, "Width", "auto");
                    __builder4.AddComponentParameter(2240, "Visible", false);
                    // Closes the last column and with it the Columns fragment. A new column added
                    // after this point would come last in the grid and in the chooser.
                    __builder4.CloseComponent();
                }));
                // gridSiparis is assigned only after the grid has rendered, so it is null before
                // the first render. Both the double-click handler and the icon link read it at
                // click time, so they depend on that assignment having happened.
                __builder3.AddComponentReferenceCapture(2241, (__value) => {
                    // The cast holds because the component opened above is a GridView. The capture
                    // runs after the grid renders, so gridSiparis is set before any click can
                    // reach the handlers that read it.
                    gridSiparis = (Client.Components.General.GridView)__value;
                });
                // Closing the grid here, inside the panel's ChildContent, keeps the grid and its
                // columns nested within the loading panel.
                __builder3.CloseComponent();
            }));
            // Closes the loading panel, the outermost component this method renders. The grid, its
            // columns and the reference capture all sit inside it.
            __builder2.CloseComponent();
        }
    }
}
