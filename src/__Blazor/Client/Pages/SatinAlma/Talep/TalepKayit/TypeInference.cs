#nullable disable

namespace __Blazor.Client.Pages.SatinAlma.Talep.TalepKayit
{
    /// <summary>
    /// Places one QUAVINEXInput&lt;T&gt; of the request's document popup in the render tree, with T
    /// taken from the bound value, its change callback and its expression.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Input type, maximum length and label, with a two-way bound value.
        /// </summary>
        public static void CreateQUAVINEXInput_31<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, int? __arg1, int __seq2, string __arg2, int __seq3, T __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg5)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InputGroupType", __arg0);
        __builder.AddComponentParameter(__seq1, "MaxLength", __arg1);
        __builder.AddComponentParameter(__seq2, "Label", __arg2);
        __builder.AddComponentParameter(__seq3, "Value", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueChanged", __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        __builder.CloseComponent();
        }
    }
}
