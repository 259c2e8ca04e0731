/*
 * Emits QUAVINEXInput<T> components into a render tree in the order open, parameters, close.
 * CreateQUAVINEXInput_1 holds the one body that _2, _3 and _4 reuse, while _0 adds keyboard
 * shortcut parameters to the same shape. MaxLength here is a plain int, so every call must pass a
 * length.
 */
#nullable disable

namespace __Blazor.Client.Pages.SistemAraclari.DovizTanimlari
{
    /// <summary>
    /// Each method places one QUAVINEXInput&lt;T&gt; of the currency popup in the render tree, with
    /// T taken from the bound value, its change callback and its expression.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Type, maximum length, label, shortcut keys and their handler, with a two-way bound value.
        /// </summary>
        public static void CreateQUAVINEXInput_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, int __arg1, int __seq2, string __arg2, int __seq3, global::System.Collections.Generic.List<string> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
        // T comes from __arg5, __arg6 and __arg7 together. Bound to a string code, it opens
        // QUAVINEXInput<string> with an EventCallback<string>.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        // Type comes first here, since this class passes no InfoTooltip.
        __builder.AddComponentParameter(__seq0, "Type", __arg0);
        __builder.AddComponentParameter(__seq1, "MaxLength", __arg1);
        __builder.AddComponentParameter(__seq2, "Label", __arg2);
        __builder.AddComponentParameter(__seq3, "Shortcuts", __arg3);
        // ShortcutPressed carries KeyboardEventArgs, unlike ValueChanged, so it takes no part in
        // inferring T.
        __builder.AddComponentParameter(__seq4, "ShortcutPressed", __arg4);
        // The frames are added in the order written here; the sequence numbers come from the
        // caller unchanged.
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
        // Closing here ends this input. The builder must see one CloseComponent for each
        // OpenComponent, or the tree is left unbalanced.
        __builder.CloseComponent();
        }

        /// <summary>
        /// Type, maximum length and label, with a two-way bound value.
        /// </summary>
        public static void CreateQUAVINEXInput_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, int __arg1, int __seq2, string __arg2, int __seq3, T __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg5)
        {
        // This is the body shared by _2, _3 and _4, so changing a parameter name or order here
        // changes all four inputs at once.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "Type", __arg0);
        // MaxLength is an int, not int?, so null cannot be passed; a call must supply a number
        // such as 3.
        __builder.AddComponentParameter(__seq1, "MaxLength", __arg1);
        __builder.AddComponentParameter(__seq2, "Label", __arg2);
        // __arg3 is the value whose type fixes T when _2, _3 or _4 forward to this method, each
        // inferring T again from its own arguments.
        __builder.AddComponentParameter(__seq3, "Value", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueChanged", __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        // Nothing is returned; the only effect is the frames appended to __builder.
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape as CreateQUAVINEXInput_1.
        /// </summary>
        public static void CreateQUAVINEXInput_2<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, int __arg1, int __seq2, string __arg2, int __seq3, T __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg5)
            => CreateQUAVINEXInput_1(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);

        /// <summary>
        /// Same shape as CreateQUAVINEXInput_1.
        /// </summary>
        public static void CreateQUAVINEXInput_3<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, int __arg1, int __seq2, string __arg2, int __seq3, T __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg5)
            => CreateQUAVINEXInput_1(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);

        /// <summary>
        /// Same shape as CreateQUAVINEXInput_1.
        /// </summary>
        public static void CreateQUAVINEXInput_4<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, int __arg1, int __seq2, string __arg2, int __seq3, T __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg5)
            => CreateQUAVINEXInput_1(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);
    }
}
