/*
 * Builds input components into a render tree. Every method opens a QUAVINEXInput<T>, adds its
 * parameters by name with the sequence numbers the caller supplies, and closes it, so the calls
 * must run in that order: open, parameters, close. The methods differ only in which optional
 * parameters they carry: MaxLength as a nullable int, DivCssClass, or both. Each parameter name
 * must match a parameter property of QUAVINEXInput<T>, and nothing here checks that.
 */
#nullable disable

namespace __Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit
{
    /// <summary>
    /// The contract entry's inputs: each method places one QUAVINEXInput&lt;T&gt; with the named
    /// parameters its call site passes, T inferred from the bound value, callback and expression.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Tooltip, type, nullable MaxLength, label and a two-way bound value. With a string
        /// property bound, T is string and the component opened is QUAVINEXInput&lt;string&gt;.
        /// </summary>
        public static void CreateQUAVINEXInput_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int? __arg2, int __seq3, string __arg3, int __seq4, T __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg6)
        {
            // The sequence number seq marks this component's position. If it changed between
            // renders, the diff would see a different component and recreate it, dropping its
            // state.
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
            __builder.AddComponentParameter(__seq3, "Label", __arg3);
            // Value, ValueChanged and ValueExpression must share one T. Passing an int value with
            // an EventCallback<string> leaves no T that fits, and the call does not compile.
            __builder.AddComponentParameter(__seq4, "Value", __arg4);
            __builder.AddComponentParameter(__seq5, "ValueChanged", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueExpression", __arg6);
            // Closes the component frame opened above, so a later frame for the next input becomes
            // a sibling, not a child.
            __builder.CloseComponent();
        }

        /// <summary>
        /// Same parameter list and body as CreateQUAVINEXInput_0. T is inferred on its own at each
        /// call, so one input may be a string and another an int?.
        /// </summary>
        public static void CreateQUAVINEXInput_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int? __arg2, int __seq3, string __arg3, int __seq4, T __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg6)
        {
            // The parameter frames added below must follow this open call directly; the builder
            // accepts attribute frames only right after an open component or another attribute.
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
            __builder.AddComponentParameter(__seq3, "Label", __arg3);
            __builder.AddComponentParameter(__seq4, "Value", __arg4);
            __builder.AddComponentParameter(__seq5, "ValueChanged", __arg5);
            // The expression argument is a lambda over the bound member, such as () => model.Code;
            // its return type is one more source for T.
            __builder.AddComponentParameter(__seq6, "ValueExpression", __arg6);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape as CreateQUAVINEXInput_0; Type is passed as an InputGroupType value,
        /// unchanged.
        /// </summary>
        public static void CreateQUAVINEXInput_2<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int? __arg2, int __seq3, string __arg3, int __seq4, T __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg6)
        {
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            // MaxLength is added even when null, since the call is unconditional; the component
            // then receives null, not its own default.
            __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
            __builder.AddComponentParameter(__seq3, "Label", __arg3);
            __builder.AddComponentParameter(__seq4, "Value", __arg4);
            __builder.AddComponentParameter(__seq5, "ValueChanged", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueExpression", __arg6);
            // Nothing here checks the arguments; a null label or tooltip is passed to the
            // component as null.
            __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape as CreateQUAVINEXInput_0, the fourth method with these parameters.
        /// </summary>
        public static void CreateQUAVINEXInput_3<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int? __arg2, int __seq3, string __arg3, int __seq4, T __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg6)
        {
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
            __builder.AddComponentParameter(__seq3, "Label", __arg3);
            // The Value passed in is read once per render. The component sees later changes only
            // after the parent renders again and this method runs anew.
            __builder.AddComponentParameter(__seq4, "Value", __arg4);
            __builder.AddComponentParameter(__seq5, "ValueChanged", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueExpression", __arg6);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Tooltip, type, label and a two-way bound value, with no MaxLength. The argument
        /// positions shift down, so __arg2 is the label here, not a length.
        /// </summary>
        public static void CreateQUAVINEXInput_4<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, string __arg2, int __seq3, T __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg5)
        {
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "Label", __arg2);
            __builder.AddComponentParameter(__seq3, "Value", __arg3);
            __builder.AddComponentParameter(__seq4, "ValueChanged", __arg4);
            __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Adds DivCssClass to the CreateQUAVINEXInput_0 shape, between Label and Value, giving
        /// eight parameter frames after the open frame.
        /// </summary>
        public static void CreateQUAVINEXInput_5<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int? __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
            __builder.AddComponentParameter(__seq3, "Label", __arg3);
            // __arg4 is the DivCssClass string, and __arg3 before it is the label. Both are
            // strings, so swapping them at a call site still compiles.
            __builder.AddComponentParameter(__seq4, "DivCssClass", __arg4);
            __builder.AddComponentParameter(__seq5, "Value", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
            __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Same eight parameters as CreateQUAVINEXInput_5.
        /// </summary>
        public static void CreateQUAVINEXInput_6<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int? __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
            // OpenComponent takes the component type, so the concrete QUAVINEXInput<T> is fixed
            // here by the T inferred from the call.
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
            __builder.AddComponentParameter(__seq3, "Label", __arg3);
            __builder.AddComponentParameter(__seq4, "DivCssClass", __arg4);
            __builder.AddComponentParameter(__seq5, "Value", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
            __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Same eight parameters as CreateQUAVINEXInput_5; T is inferred again at this call,
        /// independent of the other inputs.
        /// </summary>
        public static void CreateQUAVINEXInput_7<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int? __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
            __builder.AddComponentParameter(__seq3, "Label", __arg3);
            __builder.AddComponentParameter(__seq4, "DivCssClass", __arg4);
            __builder.AddComponentParameter(__seq5, "Value", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
            __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
            // Each method closes exactly the one component it opened, so the open and close calls
            // stay balanced across the whole form.
            __builder.CloseComponent();
        }

        /// <summary>
        /// Tooltip, type, label, DivCssClass and a two-way bound value, without MaxLength; __arg2
        /// is the label and __arg3 the class.
        /// </summary>
        public static void CreateQUAVINEXInput_8<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, T __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg6)
        {
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            // With no MaxLength, Label moves to __seq2. The numbers are the caller's, so this
            // method adds no numbering of its own.
            __builder.AddComponentParameter(__seq2, "Label", __arg2);
            __builder.AddComponentParameter(__seq3, "DivCssClass", __arg3);
            __builder.AddComponentParameter(__seq4, "Value", __arg4);
            __builder.AddComponentParameter(__seq5, "ValueChanged", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueExpression", __arg6);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Same parameters and body as CreateQUAVINEXInput_8.
        /// </summary>
        public static void CreateQUAVINEXInput_9<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, T __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg6)
        {
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "Label", __arg2);
            __builder.AddComponentParameter(__seq3, "DivCssClass", __arg3);
            __builder.AddComponentParameter(__seq4, "Value", __arg4);
            __builder.AddComponentParameter(__seq5, "ValueChanged", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueExpression", __arg6);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Same parameters and body as CreateQUAVINEXInput_8, the third method with this shape.
        /// </summary>
        public static void CreateQUAVINEXInput_10<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, T __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg6)
        {
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "Label", __arg2);
            __builder.AddComponentParameter(__seq3, "DivCssClass", __arg3);
            __builder.AddComponentParameter(__seq4, "Value", __arg4);
            __builder.AddComponentParameter(__seq5, "ValueChanged", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueExpression", __arg6);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape as CreateQUAVINEXInput_5: tooltip, type, nullable MaxLength, label,
        /// DivCssClass and the bound value.
        /// </summary>
        public static void CreateQUAVINEXInput_11<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int? __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            // InfoTooltip is always the first parameter frame, at __seq0, in every method of this
            // class.
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
            __builder.AddComponentParameter(__seq3, "Label", __arg3);
            __builder.AddComponentParameter(__seq4, "DivCssClass", __arg4);
            __builder.AddComponentParameter(__seq5, "Value", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
            __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape as CreateQUAVINEXInput_5.
        /// </summary>
        public static void CreateQUAVINEXInput_12<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int? __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
            __builder.AddComponentParameter(__seq3, "Label", __arg3);
            __builder.AddComponentParameter(__seq4, "DivCssClass", __arg4);
            // With a decimal? amount bound, T is decimal?, so __arg6 must be an
            // EventCallback<decimal?> and __arg5 and __arg7 must match it.
            __builder.AddComponentParameter(__seq5, "Value", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
            __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Last method, same shape as CreateQUAVINEXInput_5.
        /// </summary>
        public static void CreateQUAVINEXInput_13<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, int? __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
            __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
            __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
            __builder.AddComponentParameter(__seq1, "Type", __arg1);
            __builder.AddComponentParameter(__seq2, "MaxLength", __arg2);
            __builder.AddComponentParameter(__seq3, "Label", __arg3);
            __builder.AddComponentParameter(__seq4, "DivCssClass", __arg4);
            __builder.AddComponentParameter(__seq5, "Value", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
            __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
            // After this close call the builder is back at the level where the caller started,
            // ready for whatever frame the caller adds next.
            __builder.CloseComponent();
        }
    }
}
