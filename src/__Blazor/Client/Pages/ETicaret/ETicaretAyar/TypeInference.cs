/*
 * Places QUAVINEXInput<T0> components into a render tree, each with tooltip, type, read-only flag,
 * label, value and DivCssClass. T0 is inferred from the value argument alone. No change callback
 * is passed, so the input reports nothing back through ValueChanged.
 */
#nullable disable

namespace __Blazor.Client.Pages.ETicaret.ETicaretAyar
{
    internal static class TypeInference
    {
        public static void CreateQUAVINEXInput_0<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, string __arg3, int __seq4, T0 __arg4, int __seq5, string __arg5)
        {
        // T0 follows the Value argument alone: a decimal value opens QUAVINEXInput<decimal>.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T0>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "ReadOnly", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "Value", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same parameters and body as CreateQUAVINEXInput_0; a change to one does not reach the
        /// call sites of the other.
        /// </summary>
        public static void CreateQUAVINEXInput_1<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, string __arg3, int __seq4, T0 __arg4, int __seq5, string __arg5)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T0>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "ReadOnly", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "Value", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        // Closing is required before the builder can take any sibling frame for the next input.
        __builder.CloseComponent();
        }
    }
}
