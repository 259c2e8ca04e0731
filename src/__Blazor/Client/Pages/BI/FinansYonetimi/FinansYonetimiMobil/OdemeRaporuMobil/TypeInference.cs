/*
 * Places one DxPieChart<T> into a render tree. T is taken from the element type of the data
 * sequence. The data, width, height and child content are set between the component's open and
 * close calls.
 */
#nullable disable

namespace __Blazor.Client.Pages.BI.FinansYonetimi.FinansYonetimiMobil.OdemeRaporuMobil
{
    internal static class TypeInference
    {
        public static void CreateDxPieChart_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Collections.Generic.IEnumerable<T> __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, global::Microsoft.AspNetCore.Components.RenderFragment __arg3)
        {
            __builder.OpenComponent<global::DevExpress.Blazor.DxPieChart<T>>(seq);
            // An IEnumerable<T> argument fixes T, so a List<int> gives DxPieChart<int>.
            __builder.AddComponentParameter(__seq0, "Data", __arg0);
            __builder.AddComponentParameter(__seq1, "Width", __arg1);
            __builder.AddComponentParameter(__seq2, "Height", __arg2);
            __builder.AddComponentParameter(__seq3, "ChildContent", __arg3);
            __builder.CloseComponent();
        }
    }
}
