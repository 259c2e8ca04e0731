/*
 * Static helpers that each add one component to a RenderTreeBuilder: a DevExpress DxComboBox or a
 * GridInput from the work order pages. Because they are generic methods, the C# compiler infers
 * the component's type arguments from the arguments passed, so callers never name those types.
 * Each helper opens the component at the caller's sequence number, adds its parameters under the
 * caller's own numbers, and closes it. The class has no fields, so nothing is shared between
 * calls. CreateGridInput_9 to CreateGridInput_18 all forward unchanged to CreateGridInput_8, so
 * editing that one body changes every grid input these helpers place. Nullable annotations are
 * off, so null arguments raise no warnings here.
 */
#nullable disable

namespace __Blazor.Client.Pages.Uretim.IsEmri.IsEmriKayit
{
    /// <summary>
    /// Each method places one editor of the work order's product grid in the render tree, with
    /// the editor's type argument taken from the bound value, its change callback and its
    /// expression.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// A combo box over the given items with a two-way bound value and a key-up handler.
        /// </summary>
        public static void CreateDxComboBox_7<TData, TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Collections.Generic.IEnumerable<TData> __arg0, int __seq1, TValue __arg1, int __seq2, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4)
        {
        // Blazor's diff matches frames across renders by sequence number. A caller should pass the
        // same constant seq and __seqN values on every render; if they shift, the renderer may
        // build a new combo box instead of updating the existing one. TData is inferred from
        // __arg0 and TValue from __arg1, __arg2 and __arg3 together. If those disagree, for
        // example a Value of type int with an EventCallback<string>, the call does not compile.
        __builder.OpenComponent<global::DevExpress.Blazor.DxComboBox<TData, TValue>>(seq);
        // Data receives the caller's enumerable itself, so the items shown are whatever that
        // sequence yields when the component enumerates it.
        __builder.AddComponentParameter(__seq0, "Data", __arg0);
        // Value is the currently selected value. On its own it only makes a one-way binding; the
        // two parameters below complete the two-way binding.
        __builder.AddComponentParameter(__seq1, "Value", __arg1);
        // ValueExpression lets Blazor forms turn the bound member into a FieldIdentifier. Without
        // it, validation messages and the field's EditContext state cannot be tied to the member
        // behind Value.
        __builder.AddComponentParameter(__seq2, "ValueExpression", __arg2);
        // When the selection changes, the component invokes ValueChanged with the new TValue. The
        // caller's callback must store that value, or the next render sends the old Value back in.
        // A default EventCallback with no delegate does nothing when invoked.
        __builder.AddComponentParameter(__seq3, "ValueChanged", __arg3);
        // On a component frame every attribute becomes a component parameter, so onkeyup is not
        // attached to a DOM element here. It reaches the keyboard only through however DxComboBox
        // handles a parameter with that name.
        __builder.AddComponentParameter(__seq4, "onkeyup", __arg4);
        // Must pair with the OpenComponent above, and all parameters must be added before it.
        // Leaving the frame open would nest whatever the caller adds next inside the combo box.
        __builder.CloseComponent();
        }

        /// <summary>
        /// A numeric grid input: CSS classes, mask mode, the text-changed and key-up handlers, and
        /// a two-way bound value.
        /// </summary>
        public static void CreateGridInput_8<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, global::DevExpress.Blazor.MaskMode __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<string> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
        // Same rule on sequence numbers as the combo box. T is inferred from __arg5, __arg6 and
        // __arg7, which must all describe the same bound member. The eight __seq values must stay
        // fixed for each call site across renders.
        __builder.OpenComponent<global::Client.Pages.Uretim.IsEmri.GridInput<T>>(seq);
        // CssClass and InputCssClass are two separate string parameters. Passing null or an empty
        // string just hands that value to GridInput unchanged.
        __builder.AddComponentParameter(__seq0, "CssClass", __arg0);
        __builder.AddComponentParameter(__seq1, "InputCssClass", __arg1);
        // MaskMode is DevExpress's enum and is passed through as given. What it changes is decided
        // inside GridInput.
        __builder.AddComponentParameter(__seq2, "MaskMode", __arg2);
        // Changed is a separate callback from ValueChanged and carries a string rather than a T. A
        // caller can therefore react to text changes independently of the typed two-way binding
        // set up below.
        __builder.AddComponentParameter(__seq3, "Changed", __arg3);
        // As with the combo box, onkeyup goes in as a parameter named onkeyup, not as a DOM
        // listener.
        __builder.AddComponentParameter(__seq4, "onkeyup", __arg4);
        // Value, ValueChanged and ValueExpression form the standard Blazor two-way binding trio.
        // They must refer to the same member, or edits are written to one field while validation
        // reports on another.
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        // The callback receives the new T. If the caller does not assign it back to the bound
        // member, the next render resets the input to the previous Value.
        __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
        // Without this expression, validation inside an EditForm cannot locate the field that the
        // input edits.
        __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
        // Closes the GridInput frame opened above. Every parameter must be added before this call,
        // and forgetting it would make later frames children of this input.
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape as CreateGridInput_8.
        /// </summary>
        public static void CreateGridInput_9<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, global::DevExpress.Blazor.MaskMode __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<string> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateGridInput_8(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same shape as CreateGridInput_8.
        /// </summary>
        public static void CreateGridInput_10<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, global::DevExpress.Blazor.MaskMode __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<string> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateGridInput_8(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same shape as CreateGridInput_8.
        /// </summary>
        public static void CreateGridInput_11<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, global::DevExpress.Blazor.MaskMode __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<string> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateGridInput_8(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same shape as CreateGridInput_8.
        /// </summary>
        public static void CreateGridInput_12<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, global::DevExpress.Blazor.MaskMode __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<string> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateGridInput_8(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same shape as CreateGridInput_8.
        /// </summary>
        public static void CreateGridInput_13<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, global::DevExpress.Blazor.MaskMode __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<string> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateGridInput_8(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same shape as CreateGridInput_8.
        /// </summary>
        public static void CreateGridInput_14<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, global::DevExpress.Blazor.MaskMode __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<string> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateGridInput_8(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same shape as CreateGridInput_8.
        /// </summary>
        public static void CreateGridInput_15<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, global::DevExpress.Blazor.MaskMode __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<string> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateGridInput_8(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same shape as CreateGridInput_8.
        /// </summary>
        public static void CreateGridInput_16<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, global::DevExpress.Blazor.MaskMode __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<string> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateGridInput_8(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same shape as CreateGridInput_8.
        /// </summary>
        public static void CreateGridInput_17<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, global::DevExpress.Blazor.MaskMode __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<string> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateGridInput_8(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// Same shape as CreateGridInput_8.
        /// </summary>
        public static void CreateGridInput_18<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, global::DevExpress.Blazor.MaskMode __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<string> __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
            => CreateGridInput_8(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);
    }
}
