/*
 * Builds part of a work-order page's UI: the DevExpress grid columns for a production planning
 * grid, and the footer templates that show column totals under that grid.
 * UretimMamulPlanlamaGridColumns writes one DxGridDataColumn per bound field into the render tree
 * it is given. The footer methods each return a RenderFragment that labels a summary from
 * GetSummaryJustAlter, formats it to two decimals, and then adds either a unit text or a fixed
 * currency suffix. CaptureGrid4 stores the grid reference in the grid4 field, which the rest of
 * the partial class shares.
 */
using QUAVINEXModels.ApiResponse;
using QUAVINEXModels.Fasoncu;
using QUAVINEXModels.Genel;
using QUAVINEXModels.Genel.Izin;
using QUAVINEXModels.Models;
using QUAVINEXModels.RequestModels.Fasoncu;
using Client.Components.Interface;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using System;
using System.Security.Claims;
using static Client.Components.HelperClass.HelperClass;


namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Emits the column definitions into the caller's builder, so it must be called while that
        /// builder has the grid's column container open; it opens no wrapper of its own. The order
        /// of the OpenComponent calls is the order in which columns appear in the grid. The numbers
        /// passed as the first argument are Blazor sequence numbers. They must stay unique and
        /// unchanged within this method so the renderer's diff can match each column to its earlier
        /// render. When adding a column, use new unused numbers rather than renumbering the
        /// existing ones.
        /// </summary>
        private void UretimMamulPlanlamaGridColumns(RenderTreeBuilder __builder2)
        {
            // Each column follows the same pattern: OpenComponent, then its parameters, then
            // CloseComponent. RenderTreeBuilder requires every parameter of a component to be
            // added between its open and close calls, and every open call needs a matching close,
            // or the built tree is invalid.
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1984);
            // Captions come from the localizer by resource key, so the header text follows the
            // current UI culture while FieldName stays the fixed property name of the bound row.
            __builder2.AddComponentParameter(1985, "Caption", Localizer["sirano"].Value);
            __builder2.AddComponentParameter(1986, "FieldName", "sira_no");
            __builder2.AddComponentParameter(1987, "Width", "auto");
            __builder2.AddComponentParameter(1988, "MinWidth", 70);
            __builder2.AddComponentParameter(1989, "AllowSort", true);
            // With SortMode set to Value and SortOrder set to Ascending, the grid starts out
            // sorted on the raw sira_no values, smallest first. This is the only column in this
            // method with an initial sort.
            __builder2.AddComponentParameter(1990, "SortMode", GridColumnSortMode.Value);
            __builder2.AddComponentParameter(1991, "SortOrder", GridColumnSortOrder.Ascending);
            // "N0" shows the number with group separators and no decimals. Under an en-US culture,
            // 1234 shows as "1,234" and 12.6 rounds to "13".
            __builder2.AddComponentParameter(1992, "DisplayFormat", "N0");
            __builder2.CloseComponent();
            // The markup strings between columns are whitespace only. They keep the render tree in
            // line with the spacing of the markup between column tags and add no visible content.
            __builder2.AddMarkupContent(1993, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1994);
            __builder2.AddComponentParameter(1995, "Caption", Localizer["tur"].Value);
            __builder2.AddComponentParameter(1996, "FieldName", "tur");
            __builder2.AddComponentParameter(1997, "Width", "auto");
            __builder2.AddComponentParameter(1998, "MinWidth", 70);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(1999, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2000);
            __builder2.AddComponentParameter(2001, "Caption", Localizer["stokid"].Value);
            __builder2.AddComponentParameter(2002, "FieldName", "stok_id");
            __builder2.AddComponentParameter(2003, "Width", "auto");
            __builder2.AddComponentParameter(2004, "MinWidth", 100);
            // stok_id is declared but hidden (Visible false), so it is still a known grid column
            // and can be shown later, but it starts out off screen.
            __builder2.AddComponentParameter(2005, "Visible", false);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2006, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2007);
            // The caption key "kodu" labels the stok_kod field, and the next column's key
            // "stokadi" labels stok_adi. Caption keys and field names are paired by hand in each
            // column, so changing one does not change the other.
            __builder2.AddComponentParameter(2008, "Caption", Localizer["kodu"].Value);
            __builder2.AddComponentParameter(2009, "FieldName", "stok_kod");
            __builder2.AddComponentParameter(2010, "Width", "auto");
            __builder2.AddComponentParameter(2011, "MinWidth", 100);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2012, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2013);
            __builder2.AddComponentParameter(2014, "Caption", Localizer["stokadi"].Value);
            __builder2.AddComponentParameter(2015, "FieldName", "stok_adi");
            __builder2.AddComponentParameter(2016, "Width", "auto");
            __builder2.AddComponentParameter(2017, "MinWidth", 160);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2018, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2019);
            __builder2.AddComponentParameter(2020, "Caption", Localizer["birimmiktar"].Value);
            __builder2.AddComponentParameter(2021, "FieldName", "stok_birim_miktari");
            __builder2.AddComponentParameter(2022, "Width", "auto");
            __builder2.AddComponentParameter(2023, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2024, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2025);
            __builder2.AddComponentParameter(2026, "Caption", Localizer["anabirimmiktar"].Value);
            __builder2.AddComponentParameter(2027, "FieldName", "miktar");
            __builder2.AddComponentParameter(2028, "Width", "auto");
            __builder2.AddComponentParameter(2029, "MinWidth", 90);
            // Visible is set to true explicitly here, unlike the neighbouring columns, which leave
            // the parameter unset.
            __builder2.AddComponentParameter(2030, "Visible", true);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2031, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2032);
            __builder2.AddComponentParameter(2033, "Caption", Localizer["birim"].Value);
            __builder2.AddComponentParameter(2034, "FieldName", "stok_birim");
            __builder2.AddComponentParameter(2035, "Width", "auto");
            __builder2.AddComponentParameter(2036, "MinWidth", 100);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2037, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2038);
            __builder2.AddComponentParameter(2039, "Caption", Localizer["birimcarpani"].Value);
            __builder2.AddComponentParameter(2040, "FieldName", "stok_birim_carpani");
            __builder2.AddComponentParameter(2041, "Width", "auto");
            __builder2.AddComponentParameter(2042, "MinWidth", 90);
            // The unit multiplier column starts hidden, like stok_id, while the unit name column
            // just above it stays visible.
            __builder2.AddComponentParameter(2043, "Visible", false);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2044, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2045);
            // The "birimmaliyet" caption is shown over the fiyat field. The caption text does not
            // have to match the field name, so check the binding when editing either one.
            __builder2.AddComponentParameter(2046, "Caption", Localizer["birimmaliyet"].Value);
            __builder2.AddComponentParameter(2047, "FieldName", "fiyat");
            __builder2.AddComponentParameter(2048, "Width", "auto");
            __builder2.AddComponentParameter(2049, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2050, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2051);
            __builder2.AddComponentParameter(2052, "Caption", Localizer["en"].Value);
            __builder2.AddComponentParameter(2053, "FieldName", "eni");
            __builder2.AddComponentParameter(2054, "Width", "auto");
            __builder2.AddComponentParameter(2055, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2056, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2057);
            __builder2.AddComponentParameter(2058, "Caption", Localizer["boy"].Value);
            __builder2.AddComponentParameter(2059, "FieldName", "boyu");
            __builder2.AddComponentParameter(2060, "Width", "auto");
            __builder2.AddComponentParameter(2061, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2062, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2063);
            __builder2.AddComponentParameter(2064, "Caption", Localizer["yukseklik"].Value);
            __builder2.AddComponentParameter(2065, "FieldName", "yukseklik");
            __builder2.AddComponentParameter(2066, "Width", "auto");
            __builder2.AddComponentParameter(2067, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2068, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2069);
            __builder2.AddComponentParameter(2070, "Caption", Localizer["miktarm2"].Value);
            __builder2.AddComponentParameter(2071, "FieldName", "miktar_metrekare");
            __builder2.AddComponentParameter(2072, "Width", "auto");
            __builder2.AddComponentParameter(2073, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2074, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2075);
            __builder2.AddComponentParameter(2076, "Caption", Localizer["miktarm3"].Value);
            __builder2.AddComponentParameter(2077, "FieldName", "miktar_metrekup");
            __builder2.AddComponentParameter(2078, "Width", "auto");
            __builder2.AddComponentParameter(2079, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2080, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2081);
            __builder2.AddComponentParameter(2082, "Caption", Localizer["miktarorani"].Value);
            __builder2.AddComponentParameter(2083, "FieldName", "miktar_oran");
            __builder2.AddComponentParameter(2084, "Width", "auto");
            __builder2.AddComponentParameter(2085, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2086, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2087);
            // The foreign-currency cost columns bind doviz_birim_fiyati and doviz_tutar. The
            // footer templates later in this class sum those same field names and add a fixed euro
            // sign.
            __builder2.AddComponentParameter(2088, "Caption", Localizer["dovizlibirimmaliyet"].Value);
            __builder2.AddComponentParameter(2089, "FieldName", "doviz_birim_fiyati");
            __builder2.AddComponentParameter(2090, "Width", "auto");
            __builder2.AddComponentParameter(2091, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2092, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2093);
            __builder2.AddComponentParameter(2094, "Caption", Localizer["maliyet"].Value);
            __builder2.AddComponentParameter(2095, "FieldName", "tutar");
            __builder2.AddComponentParameter(2096, "Width", "auto");
            __builder2.AddComponentParameter(2097, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2098, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2099);
            __builder2.AddComponentParameter(2100, "Caption", Localizer["dovizlimaliyet"].Value);
            __builder2.AddComponentParameter(2101, "FieldName", "doviz_tutar");
            __builder2.AddComponentParameter(2102, "Width", "auto");
            __builder2.AddComponentParameter(2103, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2104, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2105);
            __builder2.AddComponentParameter(2106, "Caption", Localizer["maliyetdagilimorani"].Value);
            __builder2.AddComponentParameter(2107, "FieldName", "maliyet_dagilim_orani");
            __builder2.AddComponentParameter(2108, "Width", "auto");
            __builder2.AddComponentParameter(2109, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2110, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2111);
            __builder2.AddComponentParameter(2112, "Caption", Localizer["ekmaliyet"].Value);
            __builder2.AddComponentParameter(2113, "FieldName", "ek_fiyat");
            __builder2.AddComponentParameter(2114, "Width", "auto");
            __builder2.AddComponentParameter(2115, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2116, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2117);
            __builder2.AddComponentParameter(2118, "Caption", Localizer["ambar"].Value);
            // ambar_id is bound directly with no display template here, so the grid shows whatever
            // value the row holds for that field.
            __builder2.AddComponentParameter(2119, "FieldName", "ambar_id");
            __builder2.AddComponentParameter(2120, "Width", "auto");
            __builder2.AddComponentParameter(2121, "MinWidth", 110);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2122, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2123);
            __builder2.AddComponentParameter(2124, "Caption", Localizer["islemsirasi"].Value);
            __builder2.AddComponentParameter(2125, "FieldName", "islem_sirasi");
            __builder2.AddComponentParameter(2126, "Width", "auto");
            __builder2.AddComponentParameter(2127, "MinWidth", 110);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2128, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2129);
            __builder2.AddComponentParameter(2130, "Caption", Localizer["izleme"].Value);
            __builder2.AddComponentParameter(2131, "FieldName", "izleme");
            __builder2.AddComponentParameter(2132, "Width", "auto");
            __builder2.AddComponentParameter(2133, "MinWidth", 110);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2134, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2135);
            __builder2.AddComponentParameter(2136, "Caption", Localizer["ekaciklamalar"].Value);
            __builder2.AddComponentParameter(2137, "FieldName", "aciklama");
            __builder2.AddComponentParameter(2138, "Width", "auto");
            __builder2.AddComponentParameter(2139, "MinWidth", 120);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2140, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2141);
            __builder2.AddComponentParameter(2142, "Caption", Localizer["dovizturu"].Value);
            __builder2.AddComponentParameter(2143, "FieldName", "doviz_id");
            __builder2.AddComponentParameter(2144, "Width", "auto");
            __builder2.AddComponentParameter(2145, "MinWidth", 100);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2146, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2147);
            __builder2.AddComponentParameter(2148, "Caption", Localizer["doviztoplami"].Value);
            __builder2.AddComponentParameter(2149, "FieldName", "doviz_tutar");
            __builder2.AddComponentParameter(2150, "Width", "auto");
            __builder2.AddComponentParameter(2151, "MinWidth", 90);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2152, "\r\n                                            ");
            __builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2153);
            // doviz_kur is the last column the method emits, so it is the rightmost column unless
            // the user reorders them. No method in this class has a footer template for it.
            __builder2.AddComponentParameter(2154, "Caption", Localizer["dovizkuru"].Value);
            __builder2.AddComponentParameter(2155, "FieldName", "doviz_kur");
            __builder2.AddComponentParameter(2156, "Width", "auto");
            __builder2.AddComponentParameter(2157, "MinWidth", 90);
            __builder2.CloseComponent();
        }

        /// <summary>
        /// The explicit cast to Client.Components.General.GridView throws InvalidCastException if
        /// value is any other type. A null value passes the cast and sets grid4 to null, so code
        /// that reads grid4 must not assume it was set.
        /// </summary>
        private void CaptureGrid4(object value)
        {
            grid4 = (Client.Components.General.GridView)value;
        }

        /// <summary>
        /// The template closes over context and builds its content each time the fragment renders,
        /// so the total shown reflects the grid state at that render, not at the moment this method
        /// was called. Its sequence numbers 0 to 6 belong to this fragment only and do not clash
        /// with the numbers used by the column method.
        /// </summary>
        private RenderFragment GridView4FooterDisplayTemplate(DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            // The result is the literal " Toplam: " followed by the total in a DxLabel, a space,
            // the unit label, and a trailing space. For example, a sum of 1500 with a unit text of
            // "kg" renders as " Toplam: 1,500.00 kg " under an en-US culture.
            builder.AddContent(0, " Toplam: ");
            builder.OpenComponent<DevExpress.Blazor.DxLabel>(1);
            // Asks GetSummaryJustAlter for the "sum" summary of stok_birim_miktari. The "n2"
            // format gives group separators and exactly two decimals, so 12.345 shows as "12.35"
            // under an en-US culture. The value is formatted with the current culture.
            builder.AddComponentParameter(2, "Value", (object)(
              GetSummaryJustAlter(
                       context, "sum", "stok_birim_miktari"
                     ).ToString("n2")));
            builder.CloseComponent();
            builder.AddContent(3, " ");
            builder.OpenComponent<DevExpress.Blazor.DxLabel>(4);
            // The second label gets its text from GetSummaryJustAlter2, called with an empty
            // summary kind and the stok_birim field. The result is passed to DxLabel as a string,
            // so the unit shown after the total comes from that helper and not from a literal.
            builder.AddComponentParameter(5, "Value", (object)(string)(GetSummaryJustAlter2(
                              context, "", "stok_birim"
                            )));
            builder.CloseComponent();
            // The trailing space is emitted with its own sequence number after the last component,
            // so a later element can be added after it by using a new, higher number.
            builder.AddContent(6, " ");
        };


        /// <summary>
        /// Same layout as GridView4FooterDisplayTemplate, but the total is taken over the miktar
        /// field. The same unit lookup on stok_birim follows it, so the total and the unit name
        /// come from different fields.
        /// </summary>
        private RenderFragment GridView4FooterDisplayTemplate2(DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            builder.AddContent(0, " Toplam: ");
            builder.OpenComponent<DevExpress.Blazor.DxLabel>(1);
            builder.AddComponentParameter(2, "Value", (object)(
              GetSummaryJustAlter(
                       context, "sum", "miktar"
                     ).ToString("n2")));
            builder.CloseComponent();
            builder.AddContent(3, " ");
            builder.OpenComponent<DevExpress.Blazor.DxLabel>(4);
            builder.AddComponentParameter(5, "Value", (object)(string)(GetSummaryJustAlter2(
                              context, "", "stok_birim"
                            )));
            builder.CloseComponent();
            builder.AddContent(6, " ");
        };

        /// <summary>
        /// Uses the single-label form: the label, the "sum" of the maliyet field formatted to two
        /// decimals, and then the fixed text " TL". No unit helper is called and nothing comes
        /// after the suffix.
        /// </summary>
        private RenderFragment GridView4FooterDisplayTemplate3(DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            builder.AddContent(0, " Toplam: ");
            builder.OpenComponent<DevExpress.Blazor.DxLabel>(1);
            builder.AddComponentParameter(2, "Value", (object)(
              GetSummaryJustAlter(
                       context, "sum", "maliyet"
                     ).ToString("n2")));
            builder.CloseComponent();
            // The currency text is a literal. It does not depend on the row data, the doviz
            // columns or the culture, so the suffix stays the same whatever values are summed.
            builder.AddContent(3, " TL");
        };

        /// <summary>
        /// Sums ek_fiyat, which is bound to the "ekmaliyet" column above, and shows it as, for
        /// example, " Toplam: 250.00 TL" for a total of 250 under an en-US culture.
        /// </summary>
        private RenderFragment GridView4FooterDisplayTemplate4(DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            builder.AddContent(0, " Toplam: ");
            builder.OpenComponent<DevExpress.Blazor.DxLabel>(1);
            builder.AddComponentParameter(2, "Value", (object)(
              GetSummaryJustAlter(
                       context, "sum", "ek_fiyat"
                     ).ToString("n2")));
            builder.CloseComponent();
            builder.AddContent(3, " TL");
        };


        /// <summary>
        /// Sums doviz_birim_fiyati, the unit price in foreign currency, and adds a literal euro
        /// sign. The doviz_id column's value is not read, so the symbol does not change with the
        /// row's currency.
        /// </summary>
        private RenderFragment GridView4FooterDisplayTemplate5(DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            builder.AddContent(0, " Toplam: ");
            builder.OpenComponent<DevExpress.Blazor.DxLabel>(1);
            builder.AddComponentParameter(2, "Value", (object)(
              GetSummaryJustAlter(
                       context, "sum", "doviz_birim_fiyati"
                     ).ToString("n2")));
            builder.CloseComponent();
            // As in the TL templates, the suffix is fixed text added after the closed label, so it
            // sits outside the DxLabel and is not styled by it.
            builder.AddContent(3, " €");
        };

        /// <summary>
        /// Sums doviz_tutar with two decimals and a literal euro sign. A total of 1234.5 shows as "
        /// Toplam: 1,234.50 €" under an en-US culture.
        /// </summary>
        private RenderFragment GridView4FooterDisplayTemplate6(DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            builder.AddContent(0, " Toplam: ");
            builder.OpenComponent<DevExpress.Blazor.DxLabel>(1);
            builder.AddComponentParameter(2, "Value", (object)(
              GetSummaryJustAlter(
                       context, "sum", "doviz_tutar"
                     ).ToString("n2")));
            builder.CloseComponent();
            builder.AddContent(3, " €");
        };

        /// <summary>
        /// Builds the same content as GridView4FooterDisplayTemplate6, with the "sum" of
        /// doviz_tutar, two decimals and the euro suffix. This gives a separate template method
        /// that a second column can refer to.
        /// </summary>
        private RenderFragment GridView4FooterDisplayTemplate7(DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext context) => builder =>
        {
            builder.AddContent(0, " Toplam: ");
            builder.OpenComponent<DevExpress.Blazor.DxLabel>(1);
            builder.AddComponentParameter(2, "Value", (object)(
              GetSummaryJustAlter(
                       context, "sum", "doviz_tutar"
                     ).ToString("n2")));
            builder.CloseComponent();
            builder.AddContent(3, " €");
        };


    }
}
