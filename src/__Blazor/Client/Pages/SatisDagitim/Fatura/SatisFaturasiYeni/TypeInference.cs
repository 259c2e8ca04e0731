/*
 * Places one QUAVINEXInput<T> component per call into the caller's render tree. Nullable
 * annotations and warnings are switched off for the file, so string, list and object arguments may
 * be null without any warning. A caller passes the RenderTreeBuilder it is rendering into, a
 * sequence number for the component frame, and a sequence number in front of each parameter value.
 * The methods hold no fields, so calls share no state. The only thing a call changes is the
 * builder it was given, which gains one component frame and its parameter frames at its current
 * position. A call must therefore happen mid-render, at the exact spot where the field belongs.
 */
#nullable disable

namespace __Blazor.Client.Pages.SatisDagitim.Fatura.SatisFaturasiYeni
{
    /// <summary>
    /// Each method places one QUAVINEXInput&lt;T&gt; in the render tree and sets a fixed group of
    /// its parameters by name. They are generic methods so that T can be inferred from the value,
    /// change callback and expression arguments at the call site, which a tag for an open generic
    /// component cannot supply on its own. Several methods share the same parameter shape. They
    /// stay separate methods, so editing one changes only the call sites that use that one.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// T is fixed by the three value arguments together. For example, passing a decimal field,
        /// an EventCallback&lt;decimal&gt; and () =&gt; field makes T decimal and opens
        /// QUAVINEXInput&lt;decimal&gt;. If the callback and the value have types that give no
        /// single T, the call does not compile, so a mismatch shows up at the call site rather than
        /// at render time. Only this method and CreateQUAVINEXInput_1 set Shortcuts and
        /// ShortcutPressed.
        /// </summary>
        public static void CreateQUAVINEXInput_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, string __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::System.Collections.Generic.List<string> __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // The component frame takes the caller's seq. On the next render the diff matches this
        // frame to the previous one by that number and by component type. A caller that passes a
        // different seq, or ends up with a different T, gets a new component instance, and the old
        // instance's internal state is dropped.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        // Parameters reach the component by these name strings, not by a typed property reference.
        // A misspelled name still compiles and only shows up at run time, when the component
        // receives its parameters. A null tooltip is passed on unchanged, because nothing here
        // checks it.
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        // Type is an InputGroupType enum value, and every method in this class sets it. As a value
        // type it is never null, but an integer cast to the enum that matches no member is passed
        // through as it is.
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "Label", __arg2);
        __builder.AddComponentParameter(__seq3, "ReadOnly", __arg3);
        // The list is passed by reference and this method makes no copy. A caller that later adds
        // or removes entries in that same list object changes what the component holds. A List is
        // not one of the simple types Blazor compares for change detection, so the child counts as
        // possibly changed each time the parent renders.
        __builder.AddComponentParameter(__seq4, "Shortcuts", __arg4);
        // Invoking a default EventCallback does nothing, so a call site that passes default gets
        // no notice of key presses. A callback built from a handler on the calling component runs
        // that handler with the KeyboardEventArgs of the press.
        __builder.AddComponentParameter(__seq5, "ShortcutPressed", __arg5);
        // The value is handed over as received. For a struct T this is a copy of the caller's
        // field, so the component never writes to that field directly, and an edit reaches the
        // caller only through ValueChanged.
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        // An EventCallback<T> carries the receiver it was created for. When the component invokes
        // it, the caller's handler runs, and if that receiver is a component it is given the
        // chance to re-render afterwards.
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        // The expression is passed as an expression tree and is never run here. Code that reads it
        // can recover the object and member it names; for example, () => model.Amount names the
        // Amount member of model.
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        // Closing here pairs with the OpenComponent above. Any frame the caller adds next becomes
        // a sibling of this input, not child content of it.
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_0.
        /// </summary>
        public static void CreateQUAVINEXInput_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, string __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::System.Collections.Generic.List<string> __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // The body matches CreateQUAVINEXInput_0. Which of the two a call site uses makes no
        // difference to the frames produced; only the sequence numbers passed in decide how this
        // input is matched between renders.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "Label", __arg2);
        __builder.AddComponentParameter(__seq3, "ReadOnly", __arg3);
        // Shortcuts again receives the caller's list object itself. Passing null hands null to the
        // component, since nothing in this method substitutes an empty list.
        __builder.AddComponentParameter(__seq4, "Shortcuts", __arg4);
        __builder.AddComponentParameter(__seq5, "ShortcutPressed", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        // An Expression is a reference type that Blazor does not compare by value. A new lambda
        // built on each render therefore counts as a changed parameter, so this child renders
        // again whenever its parent does.
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Unlike the two methods above, this one sets DateTime_Mask and no shortcut parameters.
        /// The mask sits between Type and Label, and both are strings, so swapping those two
        /// arguments at a call site compiles and sends each text to the wrong parameter.
        /// </summary>
        public static void CreateQUAVINEXInput_2<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        // The mask string goes through unchanged. An empty or null mask reaches the component as
        // it is, because nothing here supplies a default.
        __builder.AddComponentParameter(__seq2, "DateTime_Mask", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        // ReadOnly is a plain bool, so the component gets true or false on every call and this
        // method cannot leave it unset.
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        // Passing default for ValueChanged still adds the parameter. Invoking it does nothing,
        // though, so edits would not reach the caller's field.
        __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_2.
        /// </summary>
        public static void CreateQUAVINEXInput_3<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
        // Given the same arguments, this produces exactly the frames of CreateQUAVINEXInput_2; the
        // two differ only in which call sites name them.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        // DateTime_Mask is added before Label, as in the previous method. The order of parameters
        // in the frame follows the order of these calls, not the order in which the component
        // declares its properties.
        __builder.AddComponentParameter(__seq2, "DateTime_Mask", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        // For a DateTime? field, T is inferred as DateTime? from all three value arguments and a
        // null value is passed as null. A plain DateTime field with matching callback and
        // expression would instead make T DateTime.
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
        __builder.CloseComponent();
        }

        /// <summary>
        /// MaxCharacter takes int?, so a call site can pass null to set the parameter to null, or a
        /// number such as 50 to pass 50. The parameter is added in both cases, because this method
        /// adds it without any condition.
        /// </summary>
        public static void CreateQUAVINEXInput_4<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        // No range check happens here, so 0 or a negative number reaches the component unchanged.
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        // ReadOnly comes after Label in this method, between the text settings and the bound
        // value, so the fifth argument pair of a call is the read-only flag.
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "Value", __arg5);
        __builder.AddComponentParameter(__seq6, "ValueChanged", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueExpression", __arg7);
        __builder.CloseComponent();
        }

        /// <summary>
        /// This method sets Value and ValueExpression but no ValueChanged. The component gets the
        /// caller's value and the expression that names it, but this call gives it no callback for
        /// reporting an edit. ReadOnly and DivCssClass come after the value arguments here, unlike
        /// CreateQUAVINEXInput_4, so the argument order differs even where the parameter names
        /// overlap.
        /// </summary>
        public static void CreateQUAVINEXInput_5<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, T __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg5, int __seq6, global::System.Boolean __arg6, int __seq7, string __arg7)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        // With no callback argument, T is inferred from this value and the expression alone. For
        // example, an int field passed with () => field makes T int.
        __builder.AddComponentParameter(__seq4, "Value", __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        __builder.AddComponentParameter(__seq6, "ReadOnly", __arg6);
        // DivCssClass is the last parameter added; a null string is passed as null.
        __builder.AddComponentParameter(__seq7, "DivCssClass", __arg7);
        __builder.CloseComponent();
        }

        /// <summary>
        /// This method combines DateTime_Mask with DivCssClass and has no MaxCharacter. Mask, label
        /// and DivCssClass are three string arguments separated only by the ReadOnly bool, so a
        /// mix-up between mask and label is not caught at compile time.
        /// </summary>
        public static void CreateQUAVINEXInput_6<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        // The mask is the third parameter here, taking the caller's __seq2, just as in
        // CreateQUAVINEXInput_2.
        __builder.AddComponentParameter(__seq2, "DateTime_Mask", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        // Here the styling string goes to DivCssClass, while CreateQUAVINEXInput_8 sends its
        // string to CssClass. The two methods are therefore not interchangeable for styling.
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        // The bound value follows every display parameter, so the nine parameter frames end with
        // Value, ValueChanged and ValueExpression in that order.
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_6.
        /// </summary>
        public static void CreateQUAVINEXInput_7<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // Given the same arguments, this produces the same parameter set as CreateQUAVINEXInput_6.
        // Any rename of a parameter string here must match the component's own parameter name, or
        // the call fails only at run time.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "DateTime_Mask", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        // A null DivCssClass is still added as a parameter with a null value rather than being
        // left out, so the component sees it as explicitly set to null.
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        // Three parameters share T, so changing the field a call site binds to changes T for all
        // three at once and therefore changes which QUAVINEXInput<T> type is opened.
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Sets no tooltip and, like CreateQUAVINEXInput_5, no ValueChanged, so edits are not sent
        /// back through this call. Styling here goes to CssClass, not DivCssClass. Type is the
        /// first argument, so the parameter list differs from the methods with a tooltip.
        /// </summary>
        public static void CreateQUAVINEXInput_8<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, global::System.Nullable<int> __arg1, int __seq2, string __arg2, int __seq3, T __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, string __arg6)
        {
        // The component receives no InfoTooltip from this call, so that parameter keeps whatever
        // value it already holds.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        // Type is the first parameter in the frame here and takes the caller's __seq0. The first
        // parameter sequence number therefore goes to Type rather than to a tooltip.
        __builder.AddComponentParameter(__seq0, "Type", __arg0);
        __builder.AddComponentParameter(__seq1, "MaxCharacter", __arg1);
        __builder.AddComponentParameter(__seq2, "Label", __arg2);
        // With no ValueChanged, the value flows one way, from caller to component. A later change
        // to the caller's field reaches the component only when the caller renders again and
        // passes the new value.
        __builder.AddComponentParameter(__seq3, "Value", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueExpression", __arg4);
        __builder.AddComponentParameter(__seq5, "ReadOnly", __arg5);
        // CssClass and DivCssClass are separate parameter names. This method sets only CssClass,
        // so DivCssClass gets no value from this call.
        __builder.AddComponentParameter(__seq6, "CssClass", __arg6);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Date-style field with no tooltip. It sets a display format, an input mask, the label,
        /// read-only flag, DivCssClass and LabelCssClass, and a two-way bound value.
        /// CreateQUAVINEXInput_10 to CreateQUAVINEXInput_14 have exactly this shape.
        /// </summary>
        public static void CreateQUAVINEXInput_9<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // Type is again first, with no tooltip, followed by two date-related strings before the
        // label.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "Type", __arg0);
        // DateTime_DisplayFormat and DateTime_Mask are adjacent string arguments, with the display
        // format first. Passing them in the wrong order compiles and swaps them.
        __builder.AddComponentParameter(__seq1, "DateTime_DisplayFormat", __arg1);
        __builder.AddComponentParameter(__seq2, "DateTime_Mask", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        // DivCssClass and LabelCssClass are also adjacent strings, with DivCssClass first, so the
        // same swap can go unnoticed.
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "LabelCssClass", __arg6);
        // With a DateTime? field, T is DateTime? and the component opened is
        // QUAVINEXInput<DateTime?>; a null field value is handed over as null.
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_9.
        /// </summary>
        public static void CreateQUAVINEXInput_10<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // A call with the same arguments as CreateQUAVINEXInput_9 adds the same ten parameters in
        // the same order: Type, DateTime_DisplayFormat, DateTime_Mask, Label, ReadOnly,
        // DivCssClass, LabelCssClass, Value, ValueChanged, ValueExpression.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "Type", __arg0);
        __builder.AddComponentParameter(__seq1, "DateTime_DisplayFormat", __arg1);
        __builder.AddComponentParameter(__seq2, "DateTime_Mask", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        // ReadOnly is sent as true or false on every call; this method has no path that omits it.
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "LabelCssClass", __arg6);
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_9.
        /// </summary>
        public static void CreateQUAVINEXInput_11<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "Type", __arg0);
        // The display format string is passed as given. A null or empty format is not replaced
        // with a default here.
        __builder.AddComponentParameter(__seq1, "DateTime_DisplayFormat", __arg1);
        __builder.AddComponentParameter(__seq2, "DateTime_Mask", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "LabelCssClass", __arg6);
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        // ValueChanged is the ninth parameter and takes __seq8, so a caller that passes
        // consecutive sequence numbers keeps them in step with this order.
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_9.
        /// </summary>
        public static void CreateQUAVINEXInput_12<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // Two fields rendered through this same method are still two separate component frames.
        // They are told apart by their position in the tree and by the sequence numbers each call
        // passes, not by the method used.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "Type", __arg0);
        __builder.AddComponentParameter(__seq1, "DateTime_DisplayFormat", __arg1);
        __builder.AddComponentParameter(__seq2, "DateTime_Mask", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "LabelCssClass", __arg6);
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        // The parameter is typed Expression<Func<T>>, so a lambda at the call site becomes an
        // expression tree rather than a delegate. An existing Func<T> variable does not convert to
        // it.
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_9.
        /// </summary>
        public static void CreateQUAVINEXInput_13<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "Type", __arg0);
        __builder.AddComponentParameter(__seq1, "DateTime_DisplayFormat", __arg1);
        __builder.AddComponentParameter(__seq2, "DateTime_Mask", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "LabelCssClass", __arg6);
        // Value is added after all the display parameters. This order does not change which
        // properties get set, only the order in which the parameter frames appear.
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_9.
        /// </summary>
        public static void CreateQUAVINEXInput_14<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Client.Components.Models.InputGroupType __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // As with each method of this shape, a call adds one component frame followed by ten
        // parameter frames, and the builder returns to its previous nesting depth at the close.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "Type", __arg0);
        __builder.AddComponentParameter(__seq1, "DateTime_DisplayFormat", __arg1);
        __builder.AddComponentParameter(__seq2, "DateTime_Mask", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        // LabelCssClass appears only in this shape and nowhere else in the class, so a call site
        // that needs a label class has to use one of CreateQUAVINEXInput_9 to
        // CreateQUAVINEXInput_14.
        __builder.AddComponentParameter(__seq6, "LabelCssClass", __arg6);
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Tooltip, type, length limit, label, read-only flag, both CssClass and DivCssClass, and a
        /// two-way bound value. CreateQUAVINEXInput_16 to CreateQUAVINEXInput_22 have exactly this
        /// shape.
        /// </summary>
        public static void CreateQUAVINEXInput_15<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        // MaxCharacter sits third, between Type and Label, with __seq2, in every method of this
        // shape.
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        // CssClass and DivCssClass are adjacent string arguments, with CssClass first. Swapping
        // them at a call site compiles and moves each class to the other parameter.
        __builder.AddComponentParameter(__seq5, "CssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "DivCssClass", __arg6);
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_15.
        /// </summary>
        public static void CreateQUAVINEXInput_16<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // This adds the same ten parameters as CreateQUAVINEXInput_15, in the same frame order:
        // InfoTooltip, Type, MaxCharacter, Label, ReadOnly, CssClass, DivCssClass, and then the
        // value, its callback and its expression.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "CssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "DivCssClass", __arg6);
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_15.
        /// </summary>
        public static void CreateQUAVINEXInput_17<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        // A MaxCharacter of 0 is passed as 0, which differs from null. This method treats both the
        // same way and adds the parameter in either case.
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "CssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "DivCssClass", __arg6);
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_15.
        /// </summary>
        public static void CreateQUAVINEXInput_18<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        // ReadOnly is added on every render the caller makes. Switching the caller's flag from
        // true to false sends the new value on the next render, with nothing cached here.
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "CssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "DivCssClass", __arg6);
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_15.
        /// </summary>
        public static void CreateQUAVINEXInput_19<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "CssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "DivCssClass", __arg6);
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        // ValueExpression is added last, after ValueChanged. All three value parameters land in
        // the same parameter set, so the component receives them in one update.
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_15.
        /// </summary>
        public static void CreateQUAVINEXInput_20<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        // A null CssClass is added as an explicit null parameter, just like any other null string
        // passed to these methods.
        __builder.AddComponentParameter(__seq5, "CssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "DivCssClass", __arg6);
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_15.
        /// </summary>
        public static void CreateQUAVINEXInput_21<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        // InfoTooltip is the first parameter in this shape and takes __seq0. CreateQUAVINEXInput_8
        // to CreateQUAVINEXInput_14 put Type in that slot instead.
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "CssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "DivCssClass", __arg6);
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_15.
        /// </summary>
        public static void CreateQUAVINEXInput_22<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, string __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "CssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "DivCssClass", __arg6);
        __builder.AddComponentParameter(__seq7, "Value", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "ValueExpression", __arg9);
        // Closing the frame ends this field's parameters. Nothing is added between the last
        // parameter and the close, so a call gives the component no child content.
        __builder.CloseComponent();
        }

        /// <summary>
        /// Like CreateQUAVINEXInput_15 but with DivCssClass only and no CssClass, so eight
        /// parameters plus the bound value. CreateQUAVINEXInput_24 to CreateQUAVINEXInput_33 have
        /// exactly this shape.
        /// </summary>
        public static void CreateQUAVINEXInput_23<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        // Compared with CreateQUAVINEXInput_15, CssClass is absent. ReadOnly is followed directly
        // by DivCssClass, and the value arguments move one place earlier.
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_23.
        /// </summary>
        public static void CreateQUAVINEXInput_24<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // Worked example: if a call passes seq 40 and __seq0 to __seq8 as 41 to 49, the component
        // frame gets 40 and its nine parameters get 41 to 49, in the order listed here from
        // InfoTooltip to ValueExpression.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_23.
        /// </summary>
        public static void CreateQUAVINEXInput_25<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        // MaxCharacter keeps its place after Type in this shape, so the third argument pair of any
        // call to it is the length limit.
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_23.
        /// </summary>
        public static void CreateQUAVINEXInput_26<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        // When the component invokes ValueChanged with a new value, the caller's handler receives
        // that value. The caller passes it back in through Value when it renders again.
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_23.
        /// </summary>
        public static void CreateQUAVINEXInput_27<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        // An int? of null and a parameter that is not added are different things. This method
        // always adds MaxCharacter, so the component sees an explicit null rather than keeping an
        // earlier value.
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_23.
        /// </summary>
        public static void CreateQUAVINEXInput_28<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        // DivCssClass is the only class parameter this shape sets. CssClass, LabelCssClass and
        // InputCssClass get no value from a call to it.
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_23.
        /// </summary>
        public static void CreateQUAVINEXInput_29<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // With a string field, T is string. Value may then be null under the disabled nullable
        // context and reaches the component as null.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_23.
        /// </summary>
        public static void CreateQUAVINEXInput_30<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        // ReadOnly is a bool, fifth in the frame; the same field can be shown editable or
        // read-only by changing only this argument.
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_23.
        /// </summary>
        public static void CreateQUAVINEXInput_31<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        // For a reference T such as a model object, Value passes the same object reference. A
        // change made through that reference is visible to the caller even without ValueChanged.
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_23.
        /// </summary>
        public static void CreateQUAVINEXInput_32<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // Each call adds one component frame and nine parameter frames to the caller's tree, and
        // no element frames.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Same shape and parameter order as CreateQUAVINEXInput_23.
        /// </summary>
        public static void CreateQUAVINEXInput_33<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Nullable<int> __arg2, int __seq3, string __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, string __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        // Label comes fourth, after the tooltip, type and length limit; every method of this shape
        // keeps that order.
        __builder.AddComponentParameter(__seq2, "MaxCharacter", __arg2);
        __builder.AddComponentParameter(__seq3, "Label", __arg3);
        __builder.AddComponentParameter(__seq4, "ReadOnly", __arg4);
        __builder.AddComponentParameter(__seq5, "DivCssClass", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        __builder.CloseComponent();
        }

        /// <summary>
        /// This method sets neither ReadOnly nor MaxCharacter, and it adds InputCssClass and a
        /// style value typed object. Label, DivCssClass and InputCssClass are three adjacent
        /// strings, so a wrong order at a call site is not caught at compile time.
        /// </summary>
        public static void CreateQUAVINEXInput_34<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, object __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "InfoTooltip", __arg0);
        __builder.AddComponentParameter(__seq1, "Type", __arg1);
        __builder.AddComponentParameter(__seq2, "Label", __arg2);
        __builder.AddComponentParameter(__seq3, "DivCssClass", __arg3);
        // InputCssClass is set by this method only, and no other method in the class sets it.
        __builder.AddComponentParameter(__seq4, "InputCssClass", __arg4);
        // style is passed under a lowercase name with the type object, so any value, including a
        // string or null, is handed over without conversion. This is also the only method that
        // sets style.
        __builder.AddComponentParameter(__seq5, "style", __arg5);
        __builder.AddComponentParameter(__seq6, "Value", __arg6);
        __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
        // The value trio again closes the parameter list, so T is inferred here exactly as in the
        // other methods, from the value, callback and expression together.
        __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
        // Like every method in this class, it pairs one OpenComponent with one CloseComponent, so
        // the builder is left at the same nesting depth it had on entry.
        __builder.CloseComponent();
        }
    }
}
