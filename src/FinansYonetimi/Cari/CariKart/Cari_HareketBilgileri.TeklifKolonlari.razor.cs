/*
 * Adds to the Cari_HareketBilgileri component a render method that writes a DevExpress grid's
 * columns into a RenderTreeBuilder supplied by the caller. It opens a narrow command column whose
 * cells are drawn by GridCommandColumnTemplate, which receives each row's command context and the
 * gridTeklifler grid. Thirty-four data columns follow, each bound by FieldName to a field of the
 * grid's row items and captioned through Localizer. Nine data columns show by default, with rows
 * sorted newest first on a_tarih, and the other twenty-five are rendered hidden. Two columns
 * replace the plain cell text with templates: a disabled checkbox for a_kesin and a span filled by
 * GetIslemTuruAdi for a_tur.
 */
using System;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_HareketBilgileri : ComponentBase
    {
        /// <summary>
        /// Writes every column frame into the builder it is given and returns nothing, so the
        /// caller decides where the columns land; they belong at the point where a DevExpress
        /// grid's column content is being built. Each frame takes a fixed literal sequence number
        /// that rises in source order. The renderer compares these numbers between renders to match
        /// old and new frames. A new column therefore needs its own unused numbers placed in order
        /// rather than reused or shifted ones, or the diff may rebuild columns instead of updating
        /// them.
        /// </summary>
        private void BuildTeklifGridColumns(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
        {
            // The command column comes first, so it is the leftmost column. Its Open call is
            // paired with the Close call after its three templates, and every attribute in between
            // belongs to it.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridCommandColumn>(2305);
            // A fixed 20px width leaves room only for the compact content of
            // GridCommandColumnTemplate. The data columns below instead use "auto" widths with a
            // minimum.
            __builder4.AddComponentParameter(2306, "Width", (object)"20px");
            // Keeps the command column out of the column chooser so users cannot hide it. None of
            // the data columns below set this parameter, so they keep the grid's default
            // behaviour.
            __builder4.AddComponentParameter(2307, "ShowInColumnChooser", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            // An empty fragment still counts as a template. It replaces whatever the grid would
            // draw in the command column's filter-row cell with nothing, leaving that cell blank.
            __builder4.AddAttribute(2308, "FilterRowCellTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::DevExpress.Blazor.GridCommandColumnFilterRowCellTemplateContext>)((context) => (__builder5) =>
            {}
            ));
            // Same technique for the header: the empty fragment overrides the default header
            // content, so the 20px column shows no caption or buttons.
            __builder4.AddAttribute(2309, "HeaderTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::DevExpress.Blazor.GridCommandColumnHeaderTemplateContext>)((context) => (__builder5) =>
            {}
            ));
            // The grid invokes this fragment once per row, passing that row's context. All
            // command-cell rendering is handed to GridCommandColumnTemplate instead of being built
            // inline.
            __builder4.AddAttribute(2310, "CellDisplayTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::DevExpress.Blazor.GridCommandColumnCellDisplayTemplateContext>)((context) => (__builder5) =>
            {
                __builder5.OpenComponent<global::Client.Components.General.Y_Grid.GridCommandColumnTemplate>(2311);
                // TypeCheck<T> only asserts the value's type and passes it through unchanged, so
                // the template receives the same per-row context object the grid supplied.
                __builder5.AddComponentParameter(2312, "Context", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.GridCommandColumnCellDisplayTemplateContext>(context));
                // The template also gets gridTeklifler, a member of this component, so it can act
                // on the whole grid. If that member has not been assigned yet when the grid first
                // renders its rows, the template receives whatever the member holds at that
                // moment.
                __builder5.AddComponentParameter(2313, "Grid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Client.Components.General.GridView>(gridTeklifler));
                __builder5.CloseComponent();
            }
            ));
            // Closes the command column; an unmatched Open/Close pair would nest the following
            // data columns inside it.
            __builder4.CloseComponent();
            // Whitespace text between sibling columns. It carries its own sequence number like any
            // other frame, so removing or adding such lines shifts nothing else as long as the
            // remaining numbers stay in order.
            __builder4.AddMarkupContent(2314, "\r\n                                ");
            // First data column, bound to a_tarih. Unlike the columns after it, no Width is set,
            // only a 90-pixel minimum.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2315);
            __builder4.AddComponentParameter(2316, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["tarih"]));
            __builder4.AddComponentParameter(2317, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_tarih"));
            __builder4.AddComponentParameter(2318, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            // Gives the grid an initial descending sort on this column. For example, rows dated
            // the 3rd, 1st and 2nd of a month appear as 3rd, 2nd, 1st.
            __builder4.AddComponentParameter(2319, "SortOrder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.GridColumnSortOrder>(global::DevExpress.Blazor.GridColumnSortOrder.Descending));
            // SortIndex 0 makes a_tarih the primary sort key. No other column here sets a sort, so
            // it is the only key unless the user adds more in the grid.
            __builder4.AddComponentParameter(2320, "SortIndex", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(0));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2321, "\r\n                                ");
            // From here on, columns use Width "auto" so the grid sizes them, while MinWidth 90
            // keeps each at least 90 pixels wide however narrow its content. The same pair repeats
            // on every remaining data column.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2322);
            __builder4.AddComponentParameter(2323, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["belgeno"]));
            __builder4.AddComponentParameter(2324, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_bno"));
            __builder4.AddComponentParameter(2325, "Width", "auto");
            __builder4.AddComponentParameter(2326, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2327, "\r\n                                ");
            // Bound to a_kod and captioned with the "islemno" resource key. It is visible and uses
            // no template, so the raw field value is shown.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2328);
            __builder4.AddComponentParameter(2329, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["islemno"]));
            __builder4.AddComponentParameter(2330, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_kod"));
            __builder4.AddComponentParameter(2331, "Width", "auto");
            __builder4.AddComponentParameter(2332, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2333, "\r\n                                ");
            // This column and the next bind to c_kod and c_adi, the only fields here without the
            // a_ prefix. The names are used as they stand, so they must match the row item's
            // members exactly.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2334);
            __builder4.AddComponentParameter(2335, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["chkodu"]));
            __builder4.AddComponentParameter(2336, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("c_kod"));
            __builder4.AddComponentParameter(2337, "Width", "auto");
            __builder4.AddComponentParameter(2338, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2339, "\r\n                                ");
            // Visible text column for c_adi with the shared auto width and 90-pixel floor.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2340);
            __builder4.AddComponentParameter(2341, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["chadi"]));
            __builder4.AddComponentParameter(2342, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("c_adi"));
            __builder4.AddComponentParameter(2343, "Width", "auto");
            __builder4.AddComponentParameter(2344, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2345, "\r\n                                ");
            // Amount column for a_tuttop, right-aligned so digits line up. DisplayFormat "N2" is
            // the standard .NET numeric format with two decimals and group separators. A value of
            // 1234.5 shows as "1,234.50" under an English culture and "1.234,50" under a Turkish
            // one. Only the shown text changes; the stored value does not.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2346);
            __builder4.AddComponentParameter(2347, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["tutar"]));
            __builder4.AddComponentParameter(2348, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_tuttop"));
            __builder4.AddComponentParameter(2349, "Width", "auto");
            __builder4.AddComponentParameter(2350, "TextAlignment", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.GridTextAlignment>(global::DevExpress.Blazor.GridTextAlignment.Right));
            __builder4.AddComponentParameter(2351, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2352, "DisplayFormat", "N2");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2353, "\r\n                                ");
            // a_kesin is shown through a template rather than as text, so each cell renders a
            // checkbox instead of the words True or False.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2354);
            __builder4.AddComponentParameter(2355, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["onay"]));
            __builder4.AddComponentParameter(2356, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_kesin"));
            __builder4.AddComponentParameter(2357, "Width", "auto");
            __builder4.AddComponentParameter(2358, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddAttribute(2359, "CellDisplayTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext>)((context) => (__builder5) =>
            {
                // The unboxing cast requires every row's a_kesin value to be a non-null bool. Any
                // other type, or null, throws while that row's cell renders.
                var val = (bool)context.Value;
                __builder5.OpenComponent<global::DevExpress.Blazor.DxCheckBox<bool>>(2360);
                // Passes an expression over the captured local along with the value itself. Both
                // describe the same per-row bool, so the checkbox reflects that row only.
                __builder5.AddComponentParameter(2361, "CheckedExpression", (global::System.Linq.Expressions.Expression<global::System.Func<bool>>)(() => val));
                __builder5.AddComponentParameter(2362, "Checked", val);
                // Disabled and given no change handler, the checkbox is display-only. Clicking it
                // cannot alter the row, and the state comes from the data on each render.
                __builder5.AddComponentParameter(2363, "Enabled", false);
                __builder5.CloseComponent();
            }
            ));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2364, "\r\n                                ");
            // Visible column bound to a_durum. Further down, a hidden column captioned "durumid"
            // binds the same field, so both read one value under two captions.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2365);
            __builder4.AddComponentParameter(2366, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["durum"]));
            __builder4.AddComponentParameter(2367, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_durum"));
            __builder4.AddComponentParameter(2368, "Width", "auto");
            __builder4.AddComponentParameter(2369, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2370, "\r\n                                ");
            // Bound to "Aciklama", the only field here in mixed case. It is the last column
            // visible by default; every column after it sets Visible to false.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2371);
            __builder4.AddComponentParameter(2372, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["teklifaciklamasi"]));
            __builder4.AddComponentParameter(2373, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Aciklama"));
            __builder4.AddComponentParameter(2374, "Width", "auto");
            __builder4.AddComponentParameter(2375, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2376, "\r\n                                ");
            // Hidden column for a_tur. It also defines a cell template, so if the column is ever
            // shown, its cells display text from GetIslemTuruAdi instead of the raw value.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2377);
            __builder4.AddComponentParameter(2378, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["evraktur"]));
            __builder4.AddComponentParameter(2379, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_tur"));
            __builder4.AddComponentParameter(2380, "Width", "auto");
            __builder4.AddComponentParameter(2381, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2382, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.AddAttribute(2383, "CellDisplayTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext>)((context) => (__builder5) =>
            {
                // Each cell is a single span, so the text from GetIslemTuruAdi sits inside an
                // element that carries the CSS classes below.
                __builder5.OpenElement(2384, "span");
                __builder5.AddAttribute(2385, "class", "fs-6 ps-1");
                // The cast requires a_tur to hold a boxed int. The number is passed to
                // GetIslemTuruAdi, whose result becomes the cell content. A null value, or any
                // other boxed type including other numeric types, throws while the cell renders.
                __builder5.AddContent(2386, GetIslemTuruAdi((int)context.Value));
                __builder5.CloseElement();
            }
            ));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2387, "\r\n                                ");
            // Hidden column for a_id. Hidden columns still exist in the grid, so their fields stay
            // available to grid features even though they take no screen space.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2388);
            __builder4.AddComponentParameter(2389, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["evrakid"]));
            __builder4.AddComponentParameter(2390, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_id"));
            __builder4.AddComponentParameter(2391, "Width", "auto");
            __builder4.AddComponentParameter(2392, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2393, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2394, "\r\n                                ");
            // Second, hidden column on a_durum, under the "durumid" caption. Because FieldName is
            // the same as the visible column above, anything keyed only on field name cannot tell
            // the two apart.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2395);
            __builder4.AddComponentParameter(2396, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["durumid"]));
            __builder4.AddComponentParameter(2397, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_durum"));
            __builder4.AddComponentParameter(2398, "Width", "auto");
            __builder4.AddComponentParameter(2399, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2400, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2401, "\r\n                                ");
            // Hidden column for tur_adi, which appears to be a separate field from the hidden
            // a_tur column above. This one has no template, so it would show its raw value.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2402);
            __builder4.AddComponentParameter(2403, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["turadi"]));
            __builder4.AddComponentParameter(2404, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("tur_adi"));
            __builder4.AddComponentParameter(2405, "Width", "auto");
            __builder4.AddComponentParameter(2406, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2407, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2408, "\r\n                                ");
            // Starts a run of hidden columns for a_fcari, a_fadres1, a_fadres2, a_fvda and a_fvno,
            // each plain text with the shared sizing.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2409);
            __builder4.AddComponentParameter(2410, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["teklifchadi"]));
            __builder4.AddComponentParameter(2411, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_fcari"));
            __builder4.AddComponentParameter(2412, "Width", "auto");
            __builder4.AddComponentParameter(2413, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2414, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2415, "\r\n                                ");
            // The caption is built by appending " 1" to the localized "teklifchadres1" text. The
            // next column appends " 2" to the same key. If the lookup returns "X", the two headers
            // read "X 1" and "X 2", so both follow any change to that one resource entry.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2416);
            __builder4.AddComponentParameter(2417, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["teklifchadres1"] + " 1"));
            __builder4.AddComponentParameter(2418, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_fadres1"));
            __builder4.AddComponentParameter(2419, "Width", "auto");
            __builder4.AddComponentParameter(2420, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2421, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2422, "\r\n                                ");
            // Same resource key as the column above with " 2" appended, bound to a_fadres2. The
            // numeric suffix is the only thing that tells the two headers apart.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2423);
            __builder4.AddComponentParameter(2424, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["teklifchadres1"] + " 2"));
            __builder4.AddComponentParameter(2425, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_fadres2"));
            __builder4.AddComponentParameter(2426, "Width", "auto");
            __builder4.AddComponentParameter(2427, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2428, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2429, "\r\n                                ");
            // Hidden column for a_fvda, plain text with no display format.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2430);
            __builder4.AddComponentParameter(2431, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["teklifchvd"]));
            __builder4.AddComponentParameter(2432, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_fvda"));
            __builder4.AddComponentParameter(2433, "Width", "auto");
            __builder4.AddComponentParameter(2434, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2435, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2436, "\r\n                                ");
            // Hidden column for a_fvno, plain text with no display format.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2437);
            __builder4.AddComponentParameter(2438, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["teklifchvno"]));
            __builder4.AddComponentParameter(2439, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_fvno"));
            __builder4.AddComponentParameter(2440, "Width", "auto");
            __builder4.AddComponentParameter(2441, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2442, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2443, "\r\n                                ");
            // Hidden column for the "doviz" field, which is unprefixed like Aciklama and must
            // match the row member's name exactly.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2444);
            __builder4.AddComponentParameter(2445, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["dovizturu"]));
            __builder4.AddComponentParameter(2446, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("doviz"));
            __builder4.AddComponentParameter(2447, "Width", "auto");
            __builder4.AddComponentParameter(2448, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2449, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2450, "\r\n                                ");
            // Hidden, right-aligned a_dkur column with the "N2" format. A rate of 32.45678 would
            // display as 32.46, rounded only in the shown text.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2451);
            __builder4.AddComponentParameter(2452, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["dovizkuru"]));
            __builder4.AddComponentParameter(2453, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_dkur"));
            __builder4.AddComponentParameter(2454, "Width", "auto");
            __builder4.AddComponentParameter(2455, "TextAlignment", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.GridTextAlignment>(global::DevExpress.Blazor.GridTextAlignment.Right));
            __builder4.AddComponentParameter(2456, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2457, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.AddComponentParameter(2458, "DisplayFormat", "N2");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2459, "\r\n                                ");
            // Hidden, right-aligned a_dtut column, also "N2". It is formatted and aligned like the
            // visible a_tuttop column, so the two numbers would line up alike if this one were
            // shown.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2460);
            __builder4.AddComponentParameter(2461, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["doviztutar"]));
            __builder4.AddComponentParameter(2462, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_dtut"));
            __builder4.AddComponentParameter(2463, "Width", "auto");
            __builder4.AddComponentParameter(2464, "TextAlignment", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.GridTextAlignment>(global::DevExpress.Blazor.GridTextAlignment.Right));
            __builder4.AddComponentParameter(2465, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2466, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.AddComponentParameter(2467, "DisplayFormat", "N2");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2468, "\r\n                                ");
            // Hidden a_did column. It has no DisplayFormat or alignment, so the value is shown
            // with the grid's default formatting.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2469);
            __builder4.AddComponentParameter(2470, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["dovizid"]));
            __builder4.AddComponentParameter(2471, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_did"));
            __builder4.AddComponentParameter(2472, "Width", "auto");
            __builder4.AddComponentParameter(2473, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2474, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2475, "\r\n                                ");
            // Hidden a_tevtur column, shown as plain text.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2476);
            __builder4.AddComponentParameter(2477, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["tevkifatturu"]));
            __builder4.AddComponentParameter(2478, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_tevtur"));
            __builder4.AddComponentParameter(2479, "Width", "auto");
            __builder4.AddComponentParameter(2480, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2481, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2482, "\r\n                                ");
            // Hidden column bound to Cusername. Its field is paired with the a_cdate and a_ctime
            // columns that follow.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2483);
            __builder4.AddComponentParameter(2484, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["ekleyenkullanici"]));
            __builder4.AddComponentParameter(2485, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Cusername"));
            __builder4.AddComponentParameter(2486, "Width", "auto");
            __builder4.AddComponentParameter(2487, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2488, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2489, "\r\n                                ");
            // Hidden a_cdate column. It sets no DisplayFormat, so the value uses the grid's
            // default format for its type, unlike a_ctime, which forces a time pattern.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2490);
            __builder4.AddComponentParameter(2491, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["eklemetarihi"]));
            __builder4.AddComponentParameter(2492, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_cdate"));
            __builder4.AddComponentParameter(2493, "Width", "auto");
            __builder4.AddComponentParameter(2494, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2495, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2496, "\r\n                                ");
            // Hidden a_ctime column with the custom format "HH:mm:ss", a 24-hour clock with
            // two-digit parts. A date-time value at 2:05:09 PM displays as "14:05:09", and any
            // date part is not shown.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2497);
            __builder4.AddComponentParameter(2498, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["eklemezamani"]));
            __builder4.AddComponentParameter(2499, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_ctime"));
            __builder4.AddComponentParameter(2500, "Width", "auto");
            __builder4.AddComponentParameter(2501, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2502, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.AddComponentParameter(2503, "DisplayFormat", "HH:mm:ss");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2504, "\r\n                                ");
            // Hidden column bound to Musername. It starts a group like the Cusername one, followed
            // by a_mdate and a_mtime.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2505);
            __builder4.AddComponentParameter(2506, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["duzenleyenkullanici"]));
            __builder4.AddComponentParameter(2507, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Musername"));
            __builder4.AddComponentParameter(2508, "Width", "auto");
            __builder4.AddComponentParameter(2509, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2510, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2511, "\r\n                                ");
            // Hidden a_mdate column with default formatting, matching the a_cdate column above.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2512);
            __builder4.AddComponentParameter(2513, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["duzenlemetarihi"]));
            __builder4.AddComponentParameter(2514, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_mdate"));
            __builder4.AddComponentParameter(2515, "Width", "auto");
            __builder4.AddComponentParameter(2516, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2517, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2518, "\r\n                                ");
            // Hidden a_mtime column, using the same "HH:mm:ss" pattern as a_ctime, so both time
            // columns read alike, for example "09:30:00".
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2519);
            __builder4.AddComponentParameter(2520, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["duzenlemezamani"]));
            __builder4.AddComponentParameter(2521, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_mtime"));
            __builder4.AddComponentParameter(2522, "Width", "auto");
            __builder4.AddComponentParameter(2523, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2524, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.AddComponentParameter(2525, "DisplayFormat", "HH:mm:ss");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2526, "\r\n                                ");
            // Hidden column for a_vd under the "carivergid" key. It is bound to a different field
            // than the hidden a_fvda column, though their captions come from similar keys.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2527);
            __builder4.AddComponentParameter(2528, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["carivergid"]));
            __builder4.AddComponentParameter(2529, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_vd"));
            __builder4.AddComponentParameter(2530, "Width", "auto");
            __builder4.AddComponentParameter(2531, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2532, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2533, "\r\n                                ");
            // Hidden a_vn column, a separate field from a_fvno above.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2534);
            __builder4.AddComponentParameter(2535, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["carivno"]));
            __builder4.AddComponentParameter(2536, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_vn"));
            __builder4.AddComponentParameter(2537, "Width", "auto");
            __builder4.AddComponentParameter(2538, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2539, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2540, "\r\n                                ");
            // Hidden a_personel column, shown as plain text.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2541);
            __builder4.AddComponentParameter(2542, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["personel"]));
            __builder4.AddComponentParameter(2543, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_personel"));
            __builder4.AddComponentParameter(2544, "Width", "auto");
            __builder4.AddComponentParameter(2545, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2546, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2547, "\r\n                                ");
            // Hidden proje_adi column. It and the next column are the last ones, each with the
            // shared auto width and 90-pixel minimum.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2548);
            __builder4.AddComponentParameter(2549, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["projeadi"]));
            __builder4.AddComponentParameter(2550, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("proje_adi"));
            __builder4.AddComponentParameter(2551, "Width", "auto");
            __builder4.AddComponentParameter(2552, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2553, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(2554, "\r\n                                ");
            // Last column, hidden, bound to proje_kod. A column added after it should take
            // sequence numbers above those used here.
            __builder4.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(2555);
            __builder4.AddComponentParameter(2556, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localizer["projekodu"]));
            __builder4.AddComponentParameter(2557, "FieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("proje_kod"));
            __builder4.AddComponentParameter(2558, "Width", "auto");
            __builder4.AddComponentParameter(2559, "MinWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
            __builder4.AddComponentParameter(2560, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            // Closes the last column. The method leaves the builder just after the final column
            // frame, so the caller can continue at the same nesting level.
            __builder4.CloseComponent();
        }
    }
}
