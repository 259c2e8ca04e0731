/*
 * Builds part of the Cari_HareketBilgileri component's UI with Blazor's RenderTreeBuilder: a
 * filter bar and a grid of CariTeklifData rows inside a loading panel. The filter bar has a
 * checkbox bound to tarihDevir that switches two DateTime inputs between read-only and editable, a
 * branch multi-select, a search button and a dropdown whose item calls RaporGoster. The inputs
 * write into DateHareket1, DateHareket2 and seciliSubeler, and the button hands control to
 * HareketTeklifGetir. The grid's instance is captured into gridTeklifler during rendering, and
 * OnTeklifRowContextMenuShown uses it to narrow the selection to the right-clicked row. The
 * TypeInference helpers open the generic QUAVINEXInput so its type argument comes from the bound
 * date value.
 */
using QUAVINEXModels.Constants;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using Client.Components.Models;
using DevExpress.Blazor;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Localization;




namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class Cari_HareketBilgileri : ComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Emits the filter bar as one outer flex container holding three groups: checkbox plus
        /// dates, branch selector, and buttons. Every Open call is matched by a Close in reverse
        /// order, and the final CloseElement ends the outer div. Adding or removing a Close
        /// therefore shifts every later group into the wrong parent. The sequence numbers are fixed
        /// literals that only increase through the method, because Blazor's diff matches frames
        /// between renders by sequence number. Reusing a number or computing it at run time breaks
        /// that matching.
        /// </summary>
        private void RenderHareketFiltre(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2)
        {
            // The outer div stacks its groups vertically on narrow screens and lays them out in a
            // row from the Bootstrap md breakpoint upward.
            __builder2.OpenElement(2252, "div");
            __builder2.AddAttribute(2253, "class", "d-flex flex-column flex-md-row");
            __builder2.OpenElement(2254, "div");
            __builder2.AddAttribute(2255, "class", "d-flex flex-row");
            // The checkbox shows tarihDevir. The two date inputs below read !tarihDevir as their
            // ReadOnly flag, so the dates can be edited only while tarihDevir is true.
            __builder2.OpenComponent<Client.Components.InputGroups.QUAVINEXCheckboxInput>(2256);
            // Both the tooltip and the label text are looked up through Localizer by resource key
            // and converted to plain strings before they are passed in.
            __builder2.AddComponentParameter(2257, "InfoTooltip",(string)((IStringLocalizer)Localizer)["tooltip_finans_cari_hareketbilgileri_tariharaligi"]);
            __builder2.AddComponentParameter(2258, "Label",(string)((IStringLocalizer)Localizer)["tariharaligi"]);
            __builder2.AddComponentParameter(2259, "CheckboxValue",tarihDevir);
            // The change is not written into tarihDevir directly. It is forwarded to
            // OnCheckedChanged. Because the callback is created with this as its receiver, the
            // component re-renders after the handler returns, and the ReadOnly state of the date
            // inputs is recomputed from tarihDevir at that point.
            __builder2.AddComponentParameter(2260, "CheckboxValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, new System.Action<bool>((bool value) => { OnCheckedChanged(value); ;  } ))      );
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2261, "\r\n                            ");
            __builder2.OpenElement(2262, "div");
            __builder2.AddAttribute(2263, "class", "d-flex flex-column flex-sm-row");
            // Start-date input. The helper takes the component's sequence number (2264) and then a
            // sequence number before each argument, 2265 to 2272 in order. The arguments are
            // ReadOnly, InputGroupType, CssClass, BoxCssClass ("d-none", Bootstrap's hidden
            // display), BoxDivCssClass, Value, ValueChanged and ValueExpression. Value is
            // DateHareket1, so T is inferred as DateTime.
            __Blazor.Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_HareketBilgileri.TypeInference.CreateQUAVINEXInput_8(__builder2, 2264, 2265, !tarihDevir, 2266, 
#nullable restore
#line 35 "/app/Client/Pages/CRM/Musteri/CrmMusteriKart/Cari_HareketBilgileri.razor"
                                                                                                                    QUAVINEXLayout.PlainTextbox

#line default
#line hidden
#nullable disable
            , 2267, "", 2268, "d-none", 2269, "align-items-center d-flex p-2"
, 2270, 
#nullable restore
#line 40 "/app/Client/Pages/CRM/Musteri/CrmMusteriKart/Cari_HareketBilgileri.razor"
                                                                                                                                                              DateHareket1

#line default
#line hidden
#nullable disable
            , 2271, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => DateHareket1 = __value, DateHareket1)), 2272, (System.Linq.Expressions.Expression<System.Func<System.DateTime>>)(() => DateHareket1));
            // Plain whitespace text between the two inputs. It has its own sequence number like
            // any other frame.
            __builder2.AddMarkupContent(2273, "\r\n                                ");
            // End-date input, built the same way as the start date but bound to DateHareket2 with
            // sequence numbers 2274 to 2282. Each date has its own ValueChanged lambda, so editing
            // one leaves the other untouched.
            __Blazor.Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_HareketBilgileri.TypeInference.CreateQUAVINEXInput_9(__builder2, 2274, 2275, !tarihDevir, 2276, 
#nullable restore
#line 42 "/app/Client/Pages/CRM/Musteri/CrmMusteriKart/Cari_HareketBilgileri.razor"
                                                                                                                    QUAVINEXLayout.PlainTextbox

#line default
#line hidden
#nullable disable
            , 2277, "", 2278, "d-none", 2279, "align-items-center d-flex p-2"
, 2280, 
#nullable restore
#line 47 "/app/Client/Pages/CRM/Musteri/CrmMusteriKart/Cari_HareketBilgileri.razor"
                                                                                                                                                              DateHareket2

#line default
#line hidden
#nullable disable
            , 2281, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => DateHareket2 = __value, DateHareket2)), 2282, (System.Linq.Expressions.Expression<System.Func<System.DateTime>>)(() => DateHareket2));
            // Closes the div that holds the two dates. The next close ends the checkbox-and-dates
            // group.
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(2283, "\r\n                        ");
            __builder2.OpenElement(2284, "div");
            // Second group: the branch filter, centred horizontally within its own flex container.
            __builder2.AddAttribute(2285, "class", "d-flex flex-column flex-md-row justify-content-center");
            __builder2.OpenElement(2286, "div");
            __builder2.AddAttribute(2287, "class", "align-items-center d-flex flex-nowrap");
            // TooltipLabel gets a localized Label but a fixed TooltipText literal, so only the
            // label follows the current culture.
            __builder2.OpenComponent<Client.Components.General.TooltipLabel>(2288);
            __builder2.AddComponentParameter(2289, "Label",(string)((IStringLocalizer)Localizer)["sube"]);
            __builder2.AddComponentParameter(2290, "LabelCssClass", "quavinex-default-input-text col-2 pe-2");
            __builder2.AddComponentParameter(2291, "TooltipEnabled",true);
            __builder2.AddComponentParameter(2292, "TooltipText", "Şube");
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(2293, "\r\n                                ");
            // Branch multi-select over SubeModel items. Each item is displayed by the property
            // named in TextFieldName.
            __builder2.OpenComponent<Client.Components.General.QuavinexDropdownBox<QUAVINEXModels.Models.Api.SubeModel>>(2294);
            __builder2.AddComponentParameter(2295, "TextFieldName", "adi");
            // Subeler supplies the options, and seciliSubeler is the current selection passed in
            // as an object.
            __builder2.AddComponentParameter(2296, "ListBoxData",(System.Collections.Generic.IEnumerable<QUAVINEXModels.Models.Api.SubeModel>)(Subeler));
            __builder2.AddComponentParameter(2297, "SelectedValues",(object)(seciliSubeler));
            // The dropdown reports its selection as an object, and the handler casts it to
            // List<SubeModel>. Any other runtime type raises InvalidCastException inside the
            // callback. The assignment replaces the list reference rather than editing the old
            // list, and the this receiver triggers a re-render afterwards.
            __builder2.AddComponentParameter(2298, "SelectedValuesChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, new System.Action<object>((object items) => { seciliSubeler = (List<SubeModel>)items;;  } ))      );
            // SelectAll is turned on for the dropdown. Whether this pre-selects every branch or
            // adds a select-all option is decided inside QuavinexDropdownBox.
            __builder2.AddComponentParameter(2299, "SelectAll",true);
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(2300, "\r\n                        ");
            // Third group: the search button followed by a Bootstrap dropdown toggle and its menu.
            __builder2.OpenElement(2301, "div");
            __builder2.AddAttribute(2302, "class", "d-flex flex-center p-2");
            __builder2.OpenComponent<DevExpress.Blazor.DxButton>(2303);
            __builder2.AddComponentParameter(2304, "RenderStyle",(DevExpress.Blazor.ButtonRenderStyle)(DevExpress.Blazor.ButtonRenderStyle.Primary));
            // Visible text comes from the localized "bul" key. The title attribute below is a
            // fixed string splatted onto the button through the Attributes dictionary.
            __builder2.AddComponentParameter(2305, "Text",(string)((IStringLocalizer)Localizer)["bul"]);
            __builder2.AddComponentParameter(2306, "Attributes",(object)(new Dictionary<string, object>()
{
                  { "title", "Bul" },
              }));
            // A click calls HareketTeklifGetir with the mouse event arguments. Because the
            // callback targets this, the component re-renders once the handler, including any Task
            // it returns, completes. The grid below reads CariTeklifData, so it redraws from
            // whatever that field holds at that point.
            __builder2.AddComponentParameter(2307, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, HareketTeklifGetir));
            __builder2.AddComponentParameter(2308, "IconCssClass", "dxbl-image fs-2x fas fa-magnifying-glass me-1");
            __builder2.AddComponentParameter(2309, "CssClass", "w-100px btn btn-light-primary hover-elevate-up form-control me-2 p-21 d-flex align-items-center justify-content-center");
            __builder2.CloseComponent();
            // The toggle button is inserted as raw markup, so Blazor does not diff its attributes
            // individually. It opens the menu only through Bootstrap's data-bs-toggle="dropdown"
            // behaviour, which needs Bootstrap's script on the page.
            __builder2.AddMarkupContent(2310, "\r\n                            <button type=\"button\" class=\"btn btn-light-success hover-elevate-up ms-2 fas fa-ellipsis-vertical\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\"></button>\r\n                            ");
            // The menu list is built element by element so that one item can carry a Blazor event
            // handler. Static items are added as markup.
            __builder2.OpenElement(2311, "ul");
            __builder2.AddAttribute(2312, "class", "dropdown-menu");
            __builder2.AddMarkupContent(2313, "<li><a class=\"dropdown-item\" href=\"#\">İşlemi Detay Göster</a></li>\r\n                                ");
            __builder2.OpenElement(2314, "li");
            __builder2.OpenElement(2315, "a");
            __builder2.AddAttribute(2316, "class", "dropdown-item");
            // Putting an EventCallback on the onclick attribute makes Blazor handle the click
            // itself, so the anchor needs no href. RaporGoster receives the mouse event arguments.
            __builder2.AddAttribute(2317, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, RaporGoster));
            __builder2.AddMarkupContent(2318, "Hareket Yazdır");
            __builder2.CloseElement();
            __builder2.CloseElement();
            // Closes, in order, the ul, the button-group div and the outer filter div opened at
            // the top of the method.
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.CloseElement();

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #pragma warning disable 1998
        /// <summary>
        /// Builds the grid inside a LoadingPanelComponent. The grid is passed in as the panel's
        /// ChildContent, so it renders within the panel. The column list and the cell template are
        /// passed as RenderFragment parameters that GridView renders itself. The grid instance is
        /// handed back through a reference capture, which the context-menu handler relies on.
        /// </summary>
        private void RenderTeklifGrid(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2)
        {
            __builder2.OpenComponent<Client.Components.General.LoadingPanelComponent>(2320);
            // Two-way binding: the panel receives LoadingPanelVisible, and the inferred callback
            // writes any change the panel reports back into that field.
            __builder2.AddComponentParameter(2321, "Visible",LoadingPanelVisible);
            __builder2.AddComponentParameter(2322, "VisibleChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => LoadingPanelVisible = __value, LoadingPanelVisible));
            __builder2.AddAttribute(2323, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<Client.Components.General.GridView>(2324);
                __builder3.AddComponentParameter(2325, "GridName", "gridTeklifler");
                // CariTeklifData is passed as a plain object, so GridView, not this method,
                // decides how to enumerate it. Replacing the field and re-rendering is how new
                // results reach the grid.
                __builder3.AddComponentParameter(2326, "Data",(object)(CariTeklifData));
                // The height is tied to the viewport. For a 900px-tall window, calc(100vh - 100px)
                // gives an 800px grid.
                __builder3.AddComponentParameter(2327, "style", "height:calc(100vh - 100px)");
                // Clicking a row selects it, and the filter row and row context menu are enabled.
                // Text wrapping is off, so long cell text stays on one line within the column
                // widths below.
                __builder3.AddComponentParameter(2328, "AllowSelectRowByClick",true);
                __builder3.AddComponentParameter(2329, "ShowFilterRow",true);
                __builder3.AddComponentParameter(2330, "ShowRowContextMenu",true);
                __builder3.AddComponentParameter(2331, "TextWrapEnabled",false);
                // A double-click on a row calls gridDoubleClickedRow with DevExpress's
                // GridRowClickEventArgs.
                __builder3.AddComponentParameter(2332, "RowDoubleClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.GridRowClickEventArgs>(this, gridDoubleClickedRow));
                // Hooks the row context menu to OnTeklifRowContextMenuShown at the end of this
                // class. That handler resets the selection before the menu is used.
                __builder3.AddComponentParameter(2333, "RowContextMenuShown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Client.Components.Models.RowContextMenuItemTemplateContext>(this, OnTeklifRowContextMenuShown));
                // Column list. The first entry is the checkbox column, followed by one
                // dxbl-grid-data-column element per field. Each element carries FieldName,
                // Caption, Name and sometimes Width, DisplayFormat or EditorDisplayFormatString.
                // These are emitted as ordinary elements with attributes, not as components, so
                // any change to their meaning must match how GridView reads them.
                __builder3.AddAttribute(2334, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<Client.Components.General.CheckboxColumn>(2335);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(2336, "\r\n                    ");
                    __builder4.OpenElement(2337, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2338, "FieldName", "DetayAciklama");
                    __builder4.AddAttribute(2339, "Caption", "Açıklama");
                    __builder4.AddAttribute(2340, "Width", "300px");
                    __builder4.AddAttribute(2341, "Name", "DetayAciklama");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2342, "\r\n                    ");
                    __builder4.OpenElement(2343, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2344, "FieldName", "VadeTarihi");
                    __builder4.AddAttribute(2345, "Caption", "Vade Tarihi");
                    // The format string uses colons between the two-digit day, the two-digit month
                    // and the four-digit year, not the usual slashes or dots.
                    __builder4.AddAttribute(2346, "EditorDisplayFormatString", "dd:MM:yyyy");
                    __builder4.AddAttribute(2347, "Width", "80px");
                    __builder4.AddAttribute(2348, "Name", "VadeTarihi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2349, "\r\n                    ");
                    __builder4.OpenElement(2350, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2351, "FieldName", "OrjinalTutar");
                    __builder4.AddAttribute(2352, "Caption", "Orjinal Tutar");
                    // "n2" is .NET's numeric format with group separators and two decimals. Under
                    // an en-US culture, 1234.5 is displayed as "1,234.50".
                    __builder4.AddAttribute(2353, "DisplayFormat", "n2");
                    __builder4.AddAttribute(2354, "Width", "80px");
                    __builder4.AddAttribute(2355, "Name", "OrjinalTutar");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2356, "\r\n                    ");
                    __builder4.OpenElement(2357, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2358, "FieldName", "TLTutar");
                    // TL Tutar is also the one column whose cells get a class from
                    // GetTrendStyleFromRecord in the display template further down.
                    __builder4.AddAttribute(2359, "Caption", "TL Tutar");
                    __builder4.AddAttribute(2360, "DisplayFormat", "n2");
                    __builder4.AddAttribute(2361, "Width", "80px");
                    __builder4.AddAttribute(2362, "Name", "TLTutar");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2363, "\r\n                    ");
                    __builder4.OpenElement(2364, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2365, "FieldName", "OrjinalKurTutar");
                    __builder4.AddAttribute(2366, "Caption", "Orjinal KUR Tutar");
                    __builder4.AddAttribute(2367, "DisplayFormat", "n2");
                    __builder4.AddAttribute(2368, "Width", "80px");
                    __builder4.AddAttribute(2369, "Name", "OrjinalKurTutar");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2370, "\r\n                    ");
                    __builder4.OpenElement(2371, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2372, "FieldName", "EvrakNo");
                    __builder4.AddAttribute(2373, "Caption", "Evrak No");
                    __builder4.AddAttribute(2374, "Width", "120px");
                    __builder4.AddAttribute(2375, "Name", "EvrakNo");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2376, "\r\n                    ");
                    __builder4.OpenElement(2377, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2378, "FieldName", "NormalKur");
                    __builder4.AddAttribute(2379, "Caption", "Normal Kur");
                    __builder4.AddAttribute(2380, "DisplayFormat", "n2");
                    __builder4.AddAttribute(2381, "Width", "80px");
                    __builder4.AddAttribute(2382, "Name", "NormalKur");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2383, "\r\n                    ");
                    __builder4.OpenElement(2384, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2385, "FieldName", "IzahatAciklama");
                    __builder4.AddAttribute(2386, "Caption", "İzahat Açıklama");
                    __builder4.AddAttribute(2387, "Name", "IzahatAciklama");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2388, "\r\n                    ");
                    __builder4.OpenElement(2389, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2390, "FieldName", "OdemeSekliAdi");
                    __builder4.AddAttribute(2391, "Caption", "Ödeme Şeklİ");
                    __builder4.AddAttribute(2392, "Width", "120px");
                    __builder4.AddAttribute(2393, "Name", "OdemeSekliAdi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2394, "\r\n                    ");
                    __builder4.OpenElement(2395, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2396, "FieldName", "KullaniciId");
                    __builder4.AddAttribute(2397, "Caption", "Kullanıcısı");
                    __builder4.AddAttribute(2398, "Name", "KullaniciId");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2399, "\r\n                    ");
                    __builder4.OpenElement(2400, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2401, "FieldName", "TCKImza");
                    __builder4.AddAttribute(2402, "Caption", "TC Kimlik");
                    __builder4.AddAttribute(2403, "Width", "90px");
                    __builder4.AddAttribute(2404, "Name", "TCKImza");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2405, "\r\n                    ");
                    __builder4.OpenElement(2406, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2407, "FieldName", "Adi");
                    __builder4.AddAttribute(2408, "Caption", "Müşteri");
                    __builder4.AddAttribute(2409, "Width", "120px");
                    __builder4.AddAttribute(2410, "Name", "Adi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2411, "\r\n                    ");
                    __builder4.OpenElement(2412, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2413, "FieldName", "GirisTarihi");
                    __builder4.AddAttribute(2414, "Caption", "Giriş Tarihi");
                    __builder4.AddAttribute(2415, "Width", "120px");
                    __builder4.AddAttribute(2416, "Name", "GirisTarihi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2417, "\r\n                    ");
                    __builder4.OpenElement(2418, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2419, "FieldName", "CikisTarihi");
                    __builder4.AddAttribute(2420, "Caption", "Çıkış Tarihi");
                    __builder4.AddAttribute(2421, "Width", "120px");
                    __builder4.AddAttribute(2422, "Name", "CikisTarihi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2423, "\r\n                    ");
                    __builder4.OpenElement(2424, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2425, "FieldName", "Tarih");
                    __builder4.AddAttribute(2426, "Caption", "İzahat Tarihi");
                    __builder4.AddAttribute(2427, "Width", "120px");
                    __builder4.AddAttribute(2428, "Name", "Tarih");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2429, "\r\n                    ");
                    __builder4.OpenElement(2430, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2431, "FieldName", "IzahatKullaniciId");
                    __builder4.AddAttribute(2432, "Caption", "İzahat Kullanıcı");
                    __builder4.AddAttribute(2433, "Width", "140px");
                    __builder4.AddAttribute(2434, "Name", "IzahatKullaniciId");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2435, "\r\n                    ");
                    __builder4.OpenElement(2436, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2437, "FieldName", "IlgiliKullaniciId");
                    __builder4.AddAttribute(2438, "Caption", "İlgili Kullanıcı");
                    __builder4.AddAttribute(2439, "Width", "140px");
                    __builder4.AddAttribute(2440, "Name", "IlgiliKullaniciId");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2441, "\r\n                    ");
                    __builder4.OpenElement(2442, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2443, "FieldName", "OdemeTuruAdi");
                    __builder4.AddAttribute(2444, "Caption", "Ödeme Türü");
                    __builder4.AddAttribute(2445, "Width", "120px");
                    __builder4.AddAttribute(2446, "Name", "OdemeTuruAdi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2447, "\r\n                    ");
                    __builder4.OpenElement(2448, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2449, "FieldName", "TCKimlik");
                    __builder4.AddAttribute(2450, "Caption", "TCK");
                    __builder4.AddAttribute(2451, "Width", "90px");
                    __builder4.AddAttribute(2452, "Name", "TCKimlik");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2453, "\r\n                    ");
                    __builder4.OpenElement(2454, "dxbl-grid-data-column");
                    // This element lists Caption before FieldName, unlike the others. Attribute
                    // order does not matter for how they are read by name.
                    __builder4.AddAttribute(2455, "Caption", "P.Kodu");
                    __builder4.AddAttribute(2456, "FieldName", "ParaBirimi");
                    __builder4.AddAttribute(2457, "Name", "ParaBirimi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2458, "\r\n                    ");
                    __builder4.OpenElement(2459, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2460, "FieldName", "OdemeSekliId");
                    __builder4.AddAttribute(2461, "Caption", "Ödeme Şekli");
                    __builder4.AddAttribute(2462, "Name", "OdemeSekliId");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2463, "\r\n                    ");
                    __builder4.OpenElement(2464, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2465, "FieldName", "OdemeTuruKod");
                    __builder4.AddAttribute(2466, "Caption", "Ödeme Türü Kodu");
                    __builder4.AddAttribute(2467, "Name", "OdemeTuruKod");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2468, "\r\n                    ");
                    __builder4.OpenElement(2469, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2470, "FieldName", "AracAdi");
                    __builder4.AddAttribute(2471, "Caption", "Araç Adı");
                    __builder4.AddAttribute(2472, "Name", "AracAdi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2473, "\r\n                    ");
                    __builder4.OpenElement(2474, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2475, "FieldName", "SbeAdi");
                    __builder4.AddAttribute(2476, "Caption", "Şube Adı");
                    __builder4.AddAttribute(2477, "Name", "SbeAdi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2478, "\r\n                    ");
                    __builder4.OpenElement(2479, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2480, "FieldName", "Adet");
                    __builder4.AddAttribute(2481, "Caption", "Adet");
                    __builder4.AddAttribute(2482, "Name", "Adet");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2483, "\r\n                    ");
                    __builder4.OpenElement(2484, "dxbl-grid-data-column");
                    // This column shows the IzahatId field while its Name is IzahatAciklama, the
                    // same Name as the "İzahat Açıklama" column above. Anything that looks up
                    // columns by Name meets that value twice.
                    __builder4.AddAttribute(2485, "FieldName", "IzahatId");
                    __builder4.AddAttribute(2486, "Caption", "İzahat");
                    __builder4.AddAttribute(2487, "Name", "IzahatAciklama");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2488, "\r\n                    ");
                    __builder4.OpenElement(2489, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2490, "FieldName", "IzahatTarihi");
                    __builder4.AddAttribute(2491, "Caption", "İzahat Tarihi");
                    __builder4.AddAttribute(2492, "Width", "120px");
                    __builder4.AddAttribute(2493, "Name", "IzahatTarihi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2494, "\r\n                    ");
                    __builder4.OpenElement(2495, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2496, "FieldName", "TeklifTuruKod");
                    __builder4.AddAttribute(2497, "Caption", "ETİPKod");
                    __builder4.AddAttribute(2498, "Name", "TeklifTuruKod");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2499, "\r\n                    ");
                    __builder4.OpenElement(2500, "dxbl-grid-data-column");
                    // Key1 feeds two columns in a row ("Arşiv Belge No" and "Belge No") with
                    // different captions and widths. Both also use Key1 as their Name.
                    __builder4.AddAttribute(2501, "FieldName", "Key1");
                    __builder4.AddAttribute(2502, "Caption", "Arşiv Belge No");
                    __builder4.AddAttribute(2503, "Width", "90px");
                    __builder4.AddAttribute(2504, "Name", "Key1");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2505, "\r\n                    ");
                    __builder4.OpenElement(2506, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2507, "FieldName", "Key1");
                    __builder4.AddAttribute(2508, "Caption", "Belge No");
                    __builder4.AddAttribute(2509, "Width", "120px");
                    __builder4.AddAttribute(2510, "Name", "Key1");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2511, "\r\n                    ");
                    __builder4.OpenElement(2512, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2513, "FieldName", "RefNo");
                    __builder4.AddAttribute(2514, "Caption", "Referans No");
                    __builder4.AddAttribute(2515, "Width", "105px");
                    __builder4.AddAttribute(2516, "Name", "RefNo");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2517, "\r\n                    ");
                    __builder4.OpenElement(2518, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2519, "FieldName", "BelgeId");
                    __builder4.AddAttribute(2520, "Caption", "Belge Id");
                    __builder4.AddAttribute(2521, "Name", "BelgeId");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2522, "\r\n                    ");
                    __builder4.OpenElement(2523, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2524, "FieldName", "BelgeTipiAdi");
                    __builder4.AddAttribute(2525, "Caption", "Belge Tipi");
                    __builder4.AddAttribute(2526, "Name", "BelgeTipiAdi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2527, "\r\n                    ");
                    __builder4.OpenElement(2528, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2529, "FieldName", "IletisimTipiId");
                    __builder4.AddAttribute(2530, "Caption", "İletişim Tipi");
                    __builder4.AddAttribute(2531, "Name", "IletisimTipiId");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2532, "\r\n                    ");
                    __builder4.OpenElement(2533, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2534, "FieldName", "DogrulamaAciklama");
                    __builder4.AddAttribute(2535, "Caption", "SMS Doğrulama");
                    __builder4.AddAttribute(2536, "Name", "DogrulamaAciklama");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2537, "\r\n                    ");
                    __builder4.OpenElement(2538, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2539, "FieldName", "FinansIzahatNo");
                    __builder4.AddAttribute(2540, "Caption", "Izahat No");
                    __builder4.AddAttribute(2541, "Width", "90px");
                    __builder4.AddAttribute(2542, "Name", "FinansIzahatNo");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2543, "\r\n                    ");
                    __builder4.OpenElement(2544, "dxbl-grid-data-column");
                    // Like the amount columns, the discount rate is formatted with two decimals
                    // through "n2".
                    __builder4.AddAttribute(2545, "FieldName", "IndirimOrani");
                    __builder4.AddAttribute(2546, "Caption", "İndirim Oranı");
                    __builder4.AddAttribute(2547, "DisplayFormat", "n2");
                    __builder4.AddAttribute(2548, "Width", "85px");
                    __builder4.AddAttribute(2549, "Name", "IndirimOrani");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2550, "\r\n                    ");
                    __builder4.OpenElement(2551, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2552, "FieldName", "ProvizyonKodlari");
                    __builder4.AddAttribute(2553, "Caption", "Provizyon APk.");
                    __builder4.AddAttribute(2554, "Width", "120px");
                    __builder4.AddAttribute(2555, "Name", "ProvizyonKodlari");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2556, "\r\n                    ");
                    __builder4.OpenElement(2557, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2558, "FieldName", "DovizId");
                    __builder4.AddAttribute(2559, "Caption", "Döviz Id");
                    __builder4.AddAttribute(2560, "Name", "DovizId");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2561, "\r\n                    ");
                    __builder4.OpenElement(2562, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2563, "FieldName", "DovizAdi");
                    __builder4.AddAttribute(2564, "Caption", "Döviz Adı");
                    __builder4.AddAttribute(2565, "Width", "100px");
                    __builder4.AddAttribute(2566, "Name", "DovizAdi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2567, "\r\n                    ");
                    __builder4.OpenElement(2568, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2569, "FieldName", "DovizKodu");
                    __builder4.AddAttribute(2570, "Caption", "Döviz Kodu");
                    __builder4.AddAttribute(2571, "Width", "100px");
                    __builder4.AddAttribute(2572, "Name", "DovizKodu");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2573, "\r\n                    ");
                    __builder4.OpenElement(2574, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2575, "FieldName", "CariId");
                    __builder4.AddAttribute(2576, "Caption", "Cari Id");
                    __builder4.AddAttribute(2577, "Name", "CariId");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2578, "\r\n                    ");
                    __builder4.OpenElement(2579, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2580, "FieldName", "BankaId");
                    __builder4.AddAttribute(2581, "Caption", "Banka Id");
                    __builder4.AddAttribute(2582, "Name", "BankaId");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2583, "\r\n                    ");
                    __builder4.OpenElement(2584, "dxbl-grid-data-column");
                    __builder4.AddAttribute(2585, "FieldName", "HesapNumarasi");
                    __builder4.AddAttribute(2586, "Caption", "Hesap No");
                    __builder4.AddAttribute(2587, "Name", "HesapNumarasi");
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(2588, "\r\n                ");
                }));
                // One display template is used for every data column's cells. It wraps the already
                // formatted DisplayText in a span, so DisplayFormat and EditorDisplayFormatString
                // still control how values are shown.
                __builder3.AddAttribute(2591, "DataColumnCellDisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext>)((context) => (__builder4) => {
                    __builder4.OpenElement(2592, "span");
                    // The class is set only in the TLTutar column, from GetTrendStyleFromRecord
                    // applied to the row object. Every other column passes null, and Blazor leaves
                    // out an attribute whose value is null, so those spans carry no class.
                    __builder4.AddAttribute(2593, "class", 
#nullable restore
#line 567 "/app/Client/Pages/CRM/Musteri/CrmMusteriKart/Cari_HareketBilgileri.razor"
                                                        (context.Column.FieldName == nameof(CariHareketTeklifModel.TLTutar) ? GetTrendStyleFromRecord(context.DataItem) : null)

#line default
#line hidden
#nullable disable
                    );
                    // DisplayText is added as text content, not markup, so Blazor HTML-encodes it
                    // when rendering.
                    __builder4.AddContent(2594, 
#nullable restore
#line 567 "/app/Client/Pages/CRM/Musteri/CrmMusteriKart/Cari_HareketBilgileri.razor"
                                                                                                                                                      context.DisplayText

#line default
#line hidden
#nullable disable
                    );
                    __builder4.CloseElement();
                }));
                // Stores the GridView instance in gridTeklifler once it has been rendered. Until
                // the grid's first render the field stays at whatever value it held before, null
                // unless set elsewhere, so callers guard it with ?.
                __builder3.AddComponentReferenceCapture(2598, (__value) => {
#nullable restore
#line 17 "/app/Client/Pages/CRM/Musteri/CrmMusteriKart/Cari_HareketBilgileri.razor"
                        gridTeklifler = (Client.Components.General.GridView)__value;

#line default
#line hidden
#nullable disable
                }
                );
                // Closes the GridView. The next close ends the LoadingPanelComponent, keeping the
                // grid inside the panel.
                __builder3.CloseComponent();
    })
    );
            __builder2.CloseComponent();
}
        #pragma warning restore 1998
        #pragma warning disable 1828
        /// <summary>
        /// Runs when a row's context menu opens. It clears the selection on the current page and
        /// then selects the right-clicked row, so exactly one visible row is selected while the
        /// menu is open. Both calls use ?., so if gridTeklifler has not yet been captured the
        /// handler does nothing. The awaited completed Task makes the method finish synchronously
        /// while keeping the Task-returning signature that EventCallback accepts.
        /// </summary>
        private async Task OnTeklifRowContextMenuShown(Client.Components.Models.RowContextMenuItemTemplateContext context)
        {
            // Deselection has to come first. Selecting first and then deselecting all on the page
            // would leave nothing selected.
            gridTeklifler?.DeselectAllOnPage();
            // VisibleIndex is the row's position among the currently visible rows, so filtering or
            // paging changes which data item a given index refers to.
            gridTeklifler?.SelectRow(context.VisibleIndex, true);
            await Task.CompletedTask;
        }
        #pragma warning restore 1828

    }
}
namespace __Blazor.Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_HareketBilgileri
{
    #line hidden
    /// <summary>
    /// Helpers that open QUAVINEXInput&lt;T&gt; while inferring T from the Value argument. For
    /// DateHareket1 and DateHareket2, T becomes DateTime. Each `int` argument is the sequence
    /// number of the parameter after it, and the caller's literals must be passed in that pairing.
    /// </summary>
    internal static partial class TypeInference
    {
        /// <summary>
        /// Adds one QUAVINEXInput&lt;T&gt; component and its eight parameters. T is fixed by the
        /// Value argument, so Value, ValueChanged and ValueExpression must all use the same T,
        /// which the generic signature enforces at the call. The first int numbers the component
        /// frame itself, and each later int numbers the parameter that follows it.
        /// </summary>
        public static void CreateQUAVINEXInput_8<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Boolean __arg0, int __seq1, global::System.Object __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
            // The closed generic type, here QUAVINEXInput<DateTime>, must stay the same across
            // renders for Blazor to reuse the existing component instance rather than replace it.
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "ReadOnly", __arg0);
            // InputGroupType is typed as object here, so any layout value the caller passes
            // arrives boxed and is not type-checked by this helper.
            __builder.AddComponentParameter(__seq1, "InputGroupType", __arg1);
            __builder.AddComponentParameter(__seq2, "CssClass", __arg2);
            __builder.AddComponentParameter(__seq3, "BoxCssClass", __arg3);
            __builder.AddComponentParameter(__seq4, "BoxDivCssClass", __arg4);
            // Value, ValueChanged and ValueExpression together make up Blazor's binding trio. The
            // expression lets the input identify which field it edits.
            __builder.AddComponentParameter(__seq5, "Value", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
            __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
            // Ends the component frame. Every parameter must be added before this call, because
            // parameters can only attach to a component that is still open.
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the end date. Its body is identical to CreateQUAVINEXInput_8, and only the call
        /// site and sequence numbers differ.
        /// </summary>
        public static void CreateQUAVINEXInput_9<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Boolean __arg0, int __seq1, global::System.Object __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.String __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
            // Opens a separate component frame for the end date. It keeps its own sequence
            // numbers, so the diff tracks the two date inputs independently.
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "ReadOnly", __arg0);
            __builder.AddComponentParameter(__seq1, "InputGroupType", __arg1);
            __builder.AddComponentParameter(__seq2, "CssClass", __arg2);
            __builder.AddComponentParameter(__seq3, "BoxCssClass", __arg3);
            __builder.AddComponentParameter(__seq4, "BoxDivCssClass", __arg4);
            // At its call site this receives DateHareket2, together with a ValueChanged callback
            // that assigns only that field.
            __builder.AddComponentParameter(__seq5, "Value", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
            __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
            // Closes the end-date component. The caller then adds nothing more inside the date row
            // before closing it.
            __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
