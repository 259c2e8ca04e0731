/*
 * Builds the columns of the planning-detail grid and holds the small handlers the IsEmriKayit page
 * binds to that grid and to its route and status pickers. UretimDetayPlanlamaGridColumns adds one
 * DxGridDataColumn per bound field, each with a localized caption, an auto width and a minimum
 * width, and hides four of them. The remaining methods either hand back a cell template, store the
 * grid reference in grid5, or write a picked route or status into page state (rotaKural,
 * ModelObject.rota_id, GenelOperasyonDurum) before passing control on to Calc or
 * OperasyonChangeDurum.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models;
using Client.Components;
using Client.Components.General;
using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Localization;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;
using Client.Components.Interface;
using Client.Components.Models;
using Microsoft.JSInterop;
using QUAVINEXModels.Models.Erp;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Emits the column list into whatever grid is currently being built on __builder, so it
        /// must be called between that grid's open and close. The integers passed to every builder
        /// call are fixed sequence numbers, here 2200 to 2344. Blazor's diff matches frames across
        /// renders by these numbers. When adding, removing or reordering a column, keep every
        /// number unique within this method and increasing in source order, or the grid may rebuild
        /// or mismatch its columns on re-render.
        /// </summary>
        private void UretimDetayPlanlamaGridColumns(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)

        {
            
        {
          // Row number column. It is the only column with a preset sort, so rows appear ordered by
          // sira_no ascending when the grid first shows.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2200);
       __builder.AddComponentParameter(2201, "Caption", (object)(string)(
            Localizer["sirano"]
                            ));
          __builder.AddComponentParameter(2202, "FieldName", (object)(string)("sira_no"
          ));
          __builder.AddComponentParameter(2203, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2204, "MinWidth", (object)(int)(70
          ));
          __builder.AddComponentParameter(2205, "AllowSort", (object)(bool?)(
                                            true
          ));
          // GridColumnSortMode.Value sorts on the raw field value rather than on the displayed
          // text. Numbers therefore order as 2, 10, 100 and not as the strings "10", "100", "2".
          __builder.AddComponentParameter(2206, "SortMode", (object)(DevExpress.Blazor.GridColumnSortMode)(
                                                                                          DevExpress.Blazor.GridColumnSortMode.Value
          ));
          __builder.AddComponentParameter(2207, "SortOrder", (object)(DevExpress.Blazor.GridColumnSortOrder)(
                                                                                                                             DevExpress.Blazor.GridColumnSortOrder.Ascending
          ));
       // N0 shows the number with group separators and no decimals, for example 1234 as "1,234"
       // under an English culture. The value is rounded for display only; sorting still uses the
       // underlying value.
       __builder.AddComponentParameter(2208, "DisplayFormat", (object)"N0");
       __builder.CloseComponent();
       // Only whitespace between column components. It adds nothing visible, but it uses up a
       // sequence number like any other frame.
       __builder.AddMarkupContent(2209, "\r\n                                    ");
          // The tur column sets no sort options, so it keeps the grid's default sorting behavior,
          // as do all the columns after the first.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2210);
       __builder.AddComponentParameter(2211, "Caption", (object)(string)(
            Localizer["tur"]
                             ));
          __builder.AddComponentParameter(2212, "FieldName", (object)(string)("tur"
          ));
          __builder.AddComponentParameter(2213, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2214, "MinWidth", (object)(int)(130
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2215, "\r\n                                    ");
          // stok_id is bound but has Visible set to false. The value stays in the row data, for
          // example for templates or code that read it, without taking up a visible column.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2216);
       __builder.AddComponentParameter(2217, "Caption", (object)(string)(
            Localizer["stokid"]
                                 ));
          __builder.AddComponentParameter(2218, "FieldName", (object)(string)("stok_id"
          ));
          __builder.AddComponentParameter(2219, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2220, "MinWidth", (object)(int)(100
          ));
          __builder.AddComponentParameter(2221, "Visible", (object)(bool)(
                                                                        false
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2222, "\r\n                                    ");
          // Every column uses Width "auto" with a MinWidth floor. The grid sizes each column to
          // fit, but a column never shrinks below its floor, here 100 pixels.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2223);
       __builder.AddComponentParameter(2224, "Caption", (object)(string)(
            Localizer["kodu"]
                                   ));
          __builder.AddComponentParameter(2225, "FieldName", (object)(string)("stok_kod"
          ));
          __builder.AddComponentParameter(2226, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2227, "MinWidth", (object)(int)(100
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2228, "\r\n                                    ");
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2229);
       __builder.AddComponentParameter(2230, "Caption", (object)(string)(
            Localizer["stokadi"]
                                  ));
          __builder.AddComponentParameter(2231, "FieldName", (object)(string)("stok_adi"
          ));
          __builder.AddComponentParameter(2232, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2233, "MinWidth", (object)(int)(160
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2234, "\r\n                                    ");
          // stok_birim_miktari, stok_birim and the hidden stok_birim_carpani come next. Captions
          // come from Localizer at render time, so a language change shows up on the next render
          // without changing this method.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2235);
       __builder.AddComponentParameter(2236, "Caption", (object)(string)(
            Localizer["birimmiktar"]
                                            ));
          __builder.AddComponentParameter(2237, "FieldName", (object)(string)("stok_birim_miktari"
          ));
          __builder.AddComponentParameter(2238, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2239, "MinWidth", (object)(int)(130
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2240, "\r\n                                    ");
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2241);
       __builder.AddComponentParameter(2242, "Caption", (object)(string)(
            Localizer["birim"]
                                  ));
          __builder.AddComponentParameter(2243, "FieldName", (object)(string)("stok_birim"
          ));
          __builder.AddComponentParameter(2244, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2245, "MinWidth", (object)(int)(100
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2246, "\r\n                                    ");
          // Hidden like stok_id. The multiplier stays bound to the row but is not shown.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2247);
       __builder.AddComponentParameter(2248, "Caption", (object)(string)(
            Localizer["birimcarpani"]
                                         ));
          __builder.AddComponentParameter(2249, "FieldName", (object)(string)("stok_birim_carpani"
          ));
          __builder.AddComponentParameter(2250, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2251, "MinWidth", (object)(int)(130
          ));
          __builder.AddComponentParameter(2252, "Visible", (object)(bool)(
                                                                        false
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2253, "\r\n                                    ");
          // The miktar field is bound under the anabirimmiktar caption and hidden. Look for it by
          // the field name miktar, not by the caption key.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2254);
       __builder.AddComponentParameter(2255, "Caption", (object)(string)(
            Localizer["anabirimmiktar"]
                                                ));
          __builder.AddComponentParameter(2256, "FieldName", (object)(string)("miktar"
          ));
          __builder.AddComponentParameter(2257, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2258, "MinWidth", (object)(int)(130
          ));
          __builder.AddComponentParameter(2259, "Visible", (object)(bool)(
                                                                        false
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2260, "\r\n                                    ");
          // birim_fiyati, doviz_id, doviz_birim_fiyati and doviz_kur follow. doviz_id is shown as
          // a plain bound value, since no lookup or display template is set on this column.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2261);
       __builder.AddComponentParameter(2262, "Caption", (object)(string)(
            Localizer["birimmaliyet"]
                                           ));
          __builder.AddComponentParameter(2263, "FieldName", (object)(string)("birim_fiyati"
          ));
          __builder.AddComponentParameter(2264, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2265, "MinWidth", (object)(int)(130
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2266, "\r\n                                    ");
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2267);
       __builder.AddComponentParameter(2268, "Caption", (object)(string)(
            Localizer["dovizturu"]
                                      ));
          __builder.AddComponentParameter(2269, "FieldName", (object)(string)("doviz_id"
          ));
          __builder.AddComponentParameter(2270, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2271, "MinWidth", (object)(int)(100
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2272, "\r\n                                    ");
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2273);
       __builder.AddComponentParameter(2274, "Caption", (object)(string)(
            Localizer["dovizlibirimmaliyet"]
                                               ));
          __builder.AddComponentParameter(2275, "FieldName", (object)(string)("doviz_birim_fiyati"
          ));
          __builder.AddComponentParameter(2276, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2277, "MinWidth", (object)(int)(160
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2278, "\r\n                                    ");
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2279);
       __builder.AddComponentParameter(2280, "Caption", (object)(string)(
            Localizer["dovizkuru"]
                                      ));
          __builder.AddComponentParameter(2281, "FieldName", (object)(string)("doviz_kur"
          ));
          __builder.AddComponentParameter(2282, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2283, "MinWidth", (object)(int)(130
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2284, "\r\n                                    ");
          // doviz_tutari is hidden. The tutar column that follows stays visible.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2285);
       __builder.AddComponentParameter(2286, "Caption", (object)(string)(
            Localizer["doviztoplami"]
                                      ));
          __builder.AddComponentParameter(2287, "FieldName", (object)(string)("doviz_tutari"
          ));
          __builder.AddComponentParameter(2288, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2289, "MinWidth", (object)(int)(130
          ));
          __builder.AddComponentParameter(2290, "Visible", (object)(bool)(
                                                                        false
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2291, "\r\n                                    ");
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2292);
       __builder.AddComponentParameter(2293, "Caption", (object)(string)(
            Localizer["tutar"]
                                   ));
          __builder.AddComponentParameter(2294, "FieldName", (object)(string)("tutar"
          ));
          __builder.AddComponentParameter(2295, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2296, "MinWidth", (object)(int)(130
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2297, "\r\n                                    ");
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2298);
       __builder.AddComponentParameter(2299, "Caption", (object)(string)(
            Localizer["maliyetturu"]
                                       ));
          __builder.AddComponentParameter(2300, "FieldName", (object)(string)("maliyet_turu"
          ));
          __builder.AddComponentParameter(2301, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2302, "MinWidth", (object)(int)(130
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2303, "\r\n                                    ");
          // First of two columns bound to the aciklama field. The second one, near the end, uses
          // the ekaciklamalar caption.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2304);
       __builder.AddComponentParameter(2305, "Caption", (object)(string)(
            Localizer["aciklama"]
                                   ));
          __builder.AddComponentParameter(2306, "FieldName", (object)(string)("aciklama"
          ));
          __builder.AddComponentParameter(2307, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2308, "MinWidth", (object)(int)(110
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2309, "\r\n                                    ");
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2310);
       __builder.AddComponentParameter(2311, "Caption", (object)(string)(
            Localizer["malzemeturu"]
                                       ));
          __builder.AddComponentParameter(2312, "FieldName", (object)(string)("malzeme_turu"
          ));
          __builder.AddComponentParameter(2313, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2314, "MinWidth", (object)(int)(130
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2315, "\r\n                                    ");
          // fire_orani and fire_miktar set no DisplayFormat, so both show in the grid's default
          // format for their types.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2316);
       __builder.AddComponentParameter(2317, "Caption", (object)(string)(
            Localizer["fireyuzde"]
                                     ));
          __builder.AddComponentParameter(2318, "FieldName", (object)(string)("fire_orani"
          ));
          __builder.AddComponentParameter(2319, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2320, "MinWidth", (object)(int)(120
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2321, "\r\n                                    ");
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2322);
       __builder.AddComponentParameter(2323, "Caption", (object)(string)(
            Localizer["firemiktar"]
                                      ));
          __builder.AddComponentParameter(2324, "FieldName", (object)(string)("fire_miktar"
          ));
          __builder.AddComponentParameter(2325, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2326, "MinWidth", (object)(int)(110
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2327, "\r\n                                    ");
          // ambar_id is shown as a raw value with a 150-pixel floor, the third widest after the
          // 160-pixel columns.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2328);
       __builder.AddComponentParameter(2329, "Caption", (object)(string)(
            Localizer["ambar"]
                                  ));
          __builder.AddComponentParameter(2330, "FieldName", (object)(string)("ambar_id"
          ));
          __builder.AddComponentParameter(2331, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2332, "MinWidth", (object)(int)(150
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2333, "\r\n                                    ");
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2334);
       __builder.AddComponentParameter(2335, "Caption", (object)(string)(
            Localizer["izleme"]
                                    ));
          __builder.AddComponentParameter(2336, "FieldName", (object)(string)("izleme"
          ));
          __builder.AddComponentParameter(2337, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2338, "MinWidth", (object)(int)(110
          ));
       __builder.CloseComponent();
       __builder.AddMarkupContent(2339, "\r\n                                    ");
          // Last column. Any new column added after it needs sequence numbers above 2344.
          __builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(2340);
       __builder.AddComponentParameter(2341, "Caption", (object)(string)(
            Localizer["ekaciklamalar"]
                                           ));
          __builder.AddComponentParameter(2342, "FieldName", (object)(string)("aciklama"
          ));
          __builder.AddComponentParameter(2343, "Width", (object)"auto"
          );
          __builder.AddComponentParameter(2344, "MinWidth", (object)(int)(120
          ));
       __builder.CloseComponent();
        }
       }

        /// <summary>
        /// Wraps RenderMaterialCellDisplay in a RenderFragment that captures the current cell
        /// context. Nothing renders when this method is called; the grid calls the returned
        /// fragment for each cell it draws, passing its own builder.
        /// </summary>
        private RenderFragment UretimDetayPlanlamaGridCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context)
        {
            return __builder => RenderMaterialCellDisplay(__builder, context);
        }

        /// <summary>
        /// Reference-capture callback. It stores the component instance in grid5, so grid5 stays
        /// unset until the component has rendered. The cast throws if the captured component is not
        /// a GridView.
        /// </summary>
        private void CaptureGrid5(object __value)
        {
            grid5 = (GridView)__value;
        }

        /// <summary>
        /// Handles a confirmed route choice. It copies the route's kural into rotaKural before
        /// calling Calc, so any read of rotaKural inside Calc sees the new rule. A null selected
        /// would throw here before Calc runs.
        /// </summary>
        private void RotaSecildi(RotaModel selected)
        {
            rotaKural = selected.kural;
            Calc();
        }

        /// <summary>
        /// Runs while the choice is still being made and hands the candidate route to
        /// SelectedRotaSelectBox; the rule and the recalculation wait for RotaSecildi.
        /// </summary>
        private void RotaSeciliyor(SelectBoxSelectingEventArgs<RotaModel> e)
        {
            // Only the candidate model is passed on. Nothing here cancels or changes the
            // selection.
            SelectedRotaSelectBox(e.Model);
        }

        /// <summary>
        /// Two-way binding setter for the route id. A null value clears rota_id on ModelObject. It
        /// does not touch rotaKural or call Calc, which only RotaSecildi does.
        /// </summary>
        private void SetRotaId(int? __value)
        {
            ModelObject.rota_id = __value;
        }

        /// <summary>
        /// Passes the newly selected status item to OperasyonChangeDurum and returns its task, so
        /// the caller can await the status change instead of leaving it unobserved.
        /// </summary>
        private Task GenelOperasyonDurumSecildi(SelectedDataItemChangedEventArgs<DurumModel<int>> e)
        {
            return OperasyonChangeDurum(e.DataItem);
        }

        /// <summary>
        /// Binding setter that only stores the status value. It starts no follow-up work; that
        /// happens in GenelOperasyonDurumSecildi.
        /// </summary>
        private void SetGenelOperasyonDurum(int __value)
        {
            GenelOperasyonDurum = __value;
        }
    }
}
