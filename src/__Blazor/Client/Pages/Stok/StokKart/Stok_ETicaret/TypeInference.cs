/*
 * Places QUAVINEXInput<T> components into a render tree through one private method. The six public
 * methods take identical arguments and forward them unchanged, in the same order, to
 * CreateQUAVINEXInput<T>. That method opens the component, adds eight parameters by name and
 * closes it. T is inferred at the public call and again at the forward.
 */
#nullable disable

namespace __Blazor.Client.Pages.Stok.StokKart.Stok_ETicaret
{
    /// <summary>
    /// Each method places one QUAVINEXInput&lt;T&gt; of the e-commerce tab in the render tree with its
    /// tooltip, type, length, label, lock flag and two-way bound value; T is inferred from the value,
    /// callback and expression at the call site.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Forwards every seq and argument pair in place. Moving one pair would hand a sequence
        /// number to the wrong parameter, or fail to compile where the types differ.
        /// </summary>
        public static void CreateQUAVINEXInput_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int __arg2, int __seq3, string __arg3, int __seq4, bool __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateQUAVINEXInput(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same forward as CreateQUAVINEXInput_0; a string-bound field makes T string here and in
        /// the private method.
        /// </summary>
        public static void CreateQUAVINEXInput_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int __arg2, int __seq3, string __arg3, int __seq4, bool __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateQUAVINEXInput(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same forward as CreateQUAVINEXInput_0.
        /// </summary>
        public static void CreateQUAVINEXInput_2<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int __arg2, int __seq3, string __arg3, int __seq4, bool __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateQUAVINEXInput(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same forward; __arg2 is a plain int, so every input here is given a MaxLength.
        /// </summary>
        public static void CreateQUAVINEXInput_3<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int __arg2, int __seq3, string __arg3, int __seq4, bool __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateQUAVINEXInput(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same forward as CreateQUAVINEXInput_0; __arg4 is the Enabled flag, a bool passed through
        /// as is.
        /// </summary>
        public static void CreateQUAVINEXInput_4<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int __arg2, int __seq3, string __arg3, int __seq4, bool __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateQUAVINEXInput(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same forward as CreateQUAVINEXInput_0, the last public entry point.
        /// </summary>
        public static void CreateQUAVINEXInput_5<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int __arg2, int __seq3, string __arg3, int __seq4, bool __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateQUAVINEXInput(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// This single body sits behind all six public methods. Editing or adding a parameter name
        /// here changes every input of this class. A name that matches no parameter of
        /// QUAVINEXInput&lt;T&gt; is only found when the component is rendered.
        /// </summary>
        private static void CreateQUAVINEXInput<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int __arg2, int __seq3, string __arg3, int __seq4, bool __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
            // The seq passed down from each public method places the component. It must stay the
            // same for a given input across renders, so that the diff keeps the existing component
            // instance.
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
            __builder.AddComponentParameter(__seq3, "Label", __arg3);
            // Enabled takes the bool __arg4 whether it is true or false; the parameter is never
            // omitted.
            __builder.AddComponentParameter(__seq4, "Enabled", __arg4);
            // Value, ValueChanged and ValueExpression go in last, after the Enabled frame, each
            // with its own sequence number from the caller.
            __builder.AddComponentParameter(__seq5, "Value", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
            __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
            // Closes the frame from the open call above. Nothing is returned, and the only effect
            // is the frames appended to __builder.
            __builder.CloseComponent();
        }
    }
}
