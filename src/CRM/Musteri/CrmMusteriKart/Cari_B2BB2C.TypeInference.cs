/*
 * Static helpers that open a QUAVINEXInput<T0> component on a RenderTreeBuilder and set its
 * parameters. T0 is inferred from the Text value argument, so call sites need not name the type.
 * Every parameter gets its own sequence number. Text, TextChanged and TextExpression share T0, so
 * the bound value, its change callback and its expression always agree on type. The _0 and _2
 * variants differ only in whether CssClass and DivCssClass are set, and _1 and _3 pass their
 * arguments unchanged to those two.
 */
namespace __Blazor.Client.Pages.CRM.Musteri.CrmMusteriKart.Cari_B2BB2C
{
    #pragma warning disable 219
    internal static class TypeInference
    {
        /// <summary>
        /// seq numbers the component itself, and each __seqN numbers the parameter written with the
        /// matching __argN.
        /// </summary>
        public static void CreateQUAVINEXInput_0<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, string __arg5, int __seq6, T0 __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T0> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T0>> __arg8)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T0>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Input_GroupType", __arg1);
        // The max length is nullable, and null is passed through as the parameter value.
        __builder.AddComponentParameter(__seq2, "Input_MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "CssClass", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        // The value, its change callback and its expression are added together, which lets the
        // component support two-way binding on T0.
        __builder.AddComponentParameter(__seq6, "Text", __arg6);
        __builder.AddComponentParameter(__seq7, "TextChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "TextExpression", __arg8);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Same parameters as _0, forwarded unchanged.
        /// </summary>
        public static void CreateQUAVINEXInput_1<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, string __arg5, int __seq6, T0 __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T0> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T0>> __arg8)
            => CreateQUAVINEXInput_0(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7, __seq8, __arg8);
        /// <summary>
        /// Same as _0 except that CssClass and DivCssClass are never set on the component.
        /// </summary>
        public static void CreateQUAVINEXInput_2<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, T0 __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T0> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T0>> __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T0>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Input_GroupType", __arg1);
        __builder.AddComponentParameter(__seq2, "Input_MaxLength", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "Text", __arg4);
        __builder.AddComponentParameter(__seq5, "TextChanged", __arg5);
        __builder.AddComponentParameter(__seq6, "TextExpression", __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Same parameters as _2, forwarded unchanged.
        /// </summary>
        public static void CreateQUAVINEXInput_3<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, T0 __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T0> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T0>> __arg6)
            => CreateQUAVINEXInput_2(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6);
    }
}
