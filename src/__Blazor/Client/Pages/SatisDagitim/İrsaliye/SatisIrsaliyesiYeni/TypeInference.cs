#pragma warning disable 1591

namespace __Blazor.Client.Pages.SatisDagitim.İrsaliye.SatisIrsaliyesiYeni
{
    /// <summary>
    /// Helpers that each add one QUAVINEXInput&lt;T&gt; field to a render tree. T is never written
    /// out; the C# compiler infers it from the arguments at the call site. The value, its change
    /// callback and its expression must therefore agree on one type, or the call does not compile.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Adds a field with a shortcut list and a keyboard callback, nine parameter frames in all.
        /// Each __seqN is the sequence number for the frame that carries __argN, and seq belongs to
        /// the component frame itself. For a call with seq 40 and __seq0 through __seq8 set to 41
        /// through 49, the frames come out as the component at 40, InfoTooltip at 41, Type at 42,
        /// and so on up to ValueExpression at 49.
        /// </summary>
        public static void CreateQUAVINEXInput_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::System.Collections.Generic.List<global::System.String> __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // OpenComponent starts a frame for QUAVINEXInput<T> at sequence seq, and every
        // AddComponentParameter until CloseComponent attaches to it. T is part of the component
        // type. If a later render puts a different T at the same seq, for example string and then
        // int, the diff sees another component type and replaces the instance instead of updating
        // it.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        // nameof yields only the member name, here "InfoTooltip", and it is checked when the code
        // compiles. A renamed or removed parameter on the component makes this line fail to build
        // rather than fail at render. nameof does not check the argument type, so the string
        // passed here must still suit the component's InfoTooltip property when parameters are
        // assigned.
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        // The InputGroupType value is boxed into the object argument and unboxed into the
        // component's Type property when parameters are set. A caller that passes
        // default(InputGroupType) sends the enum's zero value, which this line accepts like any
        // other value.
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // Every parameter in this method is always sent, so the component's own initial values for
        // these properties never take effect. A null Label, for instance, overwrites any label the
        // component would set itself.
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg2);
        // With Blazor's default parameter assignment, properties are set in frame order, so
        // ReadOnly is assigned before Shortcuts and Value. A component property setter that reads
        // another parameter sees only the ones set before it in this order.
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg3);
        // The list is a reference type, so the component receives the caller's own instance. Items
        // added to it or removed from it later are seen by the component without a new parameter
        // frame. A null list passes through as null.
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Shortcuts), __arg4);
        // A caller that passes default gives the component an EventCallback with no delegate:
        // HasDelegate is false and InvokeAsync completes without doing anything. A callback made
        // with EventCallback.Factory for a component runs the handler and then lets that component
        // re-render.
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ShortcutPressed), __arg5);
        // For an int field, Value 5 with an EventCallback<int> and () => model.Count gives T =
        // int. Pairing an int Value with an EventCallback<string> leaves no common T, and the call
        // does not compile.
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg6);
        // ValueChanged is how an edited value reaches the caller. This method cannot leave it out,
        // so a field that should not write back still gets at least a default callback from its
        // caller.
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg7);
        // ValueExpression is an expression tree and is not run here. Blazor's input components
        // turn such an expression into a FieldIdentifier, which EditContext uses for validation
        // messages on that field.
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg8);
        // CloseComponent ends the frame opened above; without it, the caller's next frames would
        // land inside this component's scope. No child-content frames are added between open and
        // close, so the component receives no ChildContent from this call.
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same parameters in the same order as CreateQUAVINEXInput_0. The two bodies do
        /// not share code, so an edit to one does not carry over to the other.
        /// </summary>
        public static void CreateQUAVINEXInput_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::System.Collections.Generic.List<global::System.String> __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.KeyboardEventArgs> __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // The diff pairs the frames of one render with those of the last render by sequence
        // number. While seq stays the same at this spot, the existing component instance is kept
        // and only gets new parameters. A changed seq makes the diff remove the old instance,
        // along with any state it held, and build a new one.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        // __seq0 through __seq8 number the parameter frames. Keeping each one fixed between
        // renders lets the diff compare old and new values for each parameter by position. For seq
        // 100, a caller might pass 101 to 109 here, one per frame, in call order.
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg3);
        // Shortcuts is a plain list of strings. Nothing here checks for duplicates, empty strings
        // or null items, so whatever the list holds reaches the component as it is.
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Shortcuts), __arg4);
        // The callback's KeyboardEventArgs carries fields such as Key, Code, CtrlKey, ShiftKey and
        // AltKey, so a handler can tell which key combination the component reports.
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ShortcutPressed), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg7);
        // When a parent re-renders, the component gets all of these parameters again, not only the
        // one that changed. A component that overrides SetParametersAsync sees the full set each
        // time.
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg8);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Adds a field with a date-time mask and no shortcuts. The mask goes between Type and
        /// Label, so every argument after __arg1 sits one slot later than in CreateQUAVINEXInput_8.
        /// </summary>
        public static void CreateQUAVINEXInput_2<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // The mask string goes to DateTime_Mask unchanged. Nothing here checks its format, and a
        // null or empty string passes through like any other.
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DateTime_Mask), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        // This method does not send Shortcuts or ShortcutPressed, and Blazor assigns only the
        // parameters present in the frame set. Those properties therefore keep whatever value the
        // component gives them itself.
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg4);
        // For a date field, T could be DateTime?: Value model.Date, an EventCallback<DateTime?>
        // and () => model.Date. A plain DateTime Value with an EventCallback<DateTime?> still
        // infers DateTime?, because the callback fixes T exactly and DateTime converts to
        // DateTime?.
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg7);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same parameters as CreateQUAVINEXInput_2, and as CreateQUAVINEXInput_22 and _23.
        /// Each has its own copy of the body.
        /// </summary>
        public static void CreateQUAVINEXInput_3<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
        // For equal arguments, this opens the same component with the same eight parameter names
        // in the same order as _2, _22 and _23. The frames match exactly, so the tree shows no
        // sign of which of them a caller used.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // A caller moving a field from _8 to this method must add the mask argument after Type and
        // shift every later sequence number by one, since DateTime_Mask takes __seq2.
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DateTime_Mask), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg5);
        // ValueChanged and ValueExpression are sent in the same frame set as ReadOnly. A render
        // that changes ReadOnly and Value together delivers both to the component in one parameter
        // set, with one SetParametersAsync call rather than two.
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg7);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Adds a field with a character limit and no DivCssClass: eight parameter frames, with
        /// MaxCharacter between Type and Label. The argument list has the same shape as _2, except
        /// that the third value is an int? instead of a mask string. Passing a string to this slot
        /// therefore does not compile.
        /// </summary>
        public static void CreateQUAVINEXInput_4<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Int32? __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // MaxCharacter is an int?. A null passes through as null, and a number such as 50 is boxed
        // as an int and unboxed into the component's property. Zero and negative numbers are not
        // rejected here.
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg4);
        // Value sits at __seq5 here, one slot earlier than in _5, where DivCssClass comes before
        // it.
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg7);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Like CreateQUAVINEXInput_4, but it also passes DivCssClass. That makes nine parameter
        /// frames, with Value at __seq6.
        /// </summary>
        public static void CreateQUAVINEXInput_5<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Int32? __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.String __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // MaxCharacter is the third frame, at __seq2, ahead of Label. A caller cannot swap the
        // number and the label by mistake, since int? and string do not convert into each other
        // and such a call does not compile.
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg4);
        // DivCssClass is one string handed on unchanged. Nothing here splits, trims or checks it,
        // and null passes through.
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg5);
        // T does not depend on the other arguments, so this method serves a string field and a
        // decimal field alike. Each call closes QUAVINEXInput<T> over its own T.
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg8);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same parameters as CreateQUAVINEXInput_5, and as _26 through _30.
        /// </summary>
        public static void CreateQUAVINEXInput_6<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Int32? __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.String __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // The nine parameter frames that follow all belong to this component frame. The builder
        // must be at a place where a component may be added, such as inside an element the caller
        // has opened or at the top level of its render output.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg4);
        // DivCssClass sits between ReadOnly and Value at __seq5. In _8 and _9 the same name sits
        // at __seq4, since those methods take no MaxCharacter.
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg7);
        // The lambda passed here becomes an Expression<Func<T>> at the call site, so this method
        // neither compiles nor invokes it. A lambda whose body does not yield a T fails to compile
        // at the call.
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg8);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Adds a one-way field: Value and ValueExpression go to the component, but no
        /// ValueChanged, so this call gives the component no callback for sending an edit back.
        /// ReadOnly and DivCssClass come after the value frames, at __seq6 and __seq7. In the
        /// two-way variants, ReadOnly comes before Value.
        /// </summary>
        public static void CreateQUAVINEXInput_7<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Int32? __arg2, int __seq3, global::System.String __arg3, int __seq4, T __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg5, int __seq6, global::System.Boolean __arg6, int __seq7, global::System.String __arg7)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        // With no callback, T comes from Value and ValueExpression alone. Value 3.5 with () =>
        // model.Rate, where Rate is a double, gives T = double.
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg5);
        // ReadOnly is taken from the caller as it is. This method does not derive it from the
        // missing callback, so false may be passed even though no ValueChanged is sent.
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg6);
        // DivCssClass is the last of eight parameter frames, at __seq7. It is assigned after
        // Value, which matters only to component setters that read one from the other.
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg7);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Adds a two-way field with a DivCssClass but no MaxCharacter: eight parameter frames,
        /// with Value at __seq5. The argument types in order are string, InputGroupType, string,
        /// bool, string, T, EventCallback&lt;T&gt; and the expression. The two strings around the
        /// bool are Label and DivCssClass, so swapping them still compiles.
        /// </summary>
        public static void CreateQUAVINEXInput_8<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::System.String __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // Label goes in at __seq2 here, since this method sends neither a mask nor MaxCharacter
        // before it.
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg4);
        // Value at __seq5 follows DivCssClass. The three T-typed frames take the last three slots
        // in this method.
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg7);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same parameters as CreateQUAVINEXInput_8, with a separate copy of the body.
        /// </summary>
        public static void CreateQUAVINEXInput_9<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::System.String __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
        // Gives the same frames as _8 for the same arguments. Because the component type is
        // QUAVINEXInput<T>, fields on one page that bind values of different types get different
        // component types, even when they go through the same helper.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg5);
        // ValueChanged is an EventCallback<T>, which is a struct. Passing it copies the struct,
        // which holds the delegate and its receiver, so the component calls the same handler the
        // caller made.
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg7);
        // This is the last frame this method adds, so the caller's next frame follows as a sibling
        // of the component.
        __builder.CloseComponent();
        }
        /// <summary>
        /// Another one-way variant, like CreateQUAVINEXInput_7 but without DivCssClass. It adds
        /// seven parameter frames, with ReadOnly last.
        /// </summary>
        public static void CreateQUAVINEXInput_10<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Int32? __arg2, int __seq3, global::System.String __arg3, int __seq4, T __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg5, int __seq6, global::System.Boolean __arg6)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // MaxCharacter sits at __seq2, ahead of Label, just as in _4 and _7.
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg4);
        // ValueExpression comes right after Value. With no ValueChanged between them, the
        // numbering here runs Value at __seq4, ValueExpression at __seq5 and ReadOnly at __seq6.
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg6);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Adds a two-way field with both a "maxlength" entry and MaxCharacter: ten parameter
        /// frames, with Value at __seq7. The "maxlength" entry is named by a string literal rather
        /// than nameof, so the compiler does not check that the component has such a parameter.
        /// Blazor accepts a name that matches no parameter only if the component declares a
        /// parameter with CaptureUnmatchedValues; otherwise setting parameters fails when the page
        /// renders.
        /// </summary>
        public static void CreateQUAVINEXInput_11<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Int32? __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.String __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // The value is typed object, so anything compiles in this slot, the int 20 or the string
        // "20" alike. It is handed on unchanged at __seq2, between Type and MaxCharacter.
        __builder.AddComponentParameter(__seq2, "maxlength", __arg2);
        // MaxCharacter is separate from the "maxlength" entry above. A caller can send 20 to one
        // and null to the other, and this method does not relate the two.
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg6);
        // Value moves to __seq7 here because "maxlength" and MaxCharacter both come before it; in
        // _5 it is at __seq6.
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg8);
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same ten parameters as CreateQUAVINEXInput_11.
        /// </summary>
        public static void CreateQUAVINEXInput_12<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Int32? __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.String __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // Gives the same frames as _11 for equal arguments. Each of _11 through _21 and _25 has
        // its own body, so a change to one body affects only the calls that go to that method.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // Blazor matches parameter names without regard to case. This lowercase "maxlength" would
        // therefore be taken by a component parameter named MaxLength, if there is one, and goes
        // to a catch-all dictionary only when no parameter matches.
        __builder.AddComponentParameter(__seq2, "maxlength", __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg8);
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same ten parameters as CreateQUAVINEXInput_11.
        /// </summary>
        public static void CreateQUAVINEXInput_13<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Int32? __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.String __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // The frames here run InfoTooltip, Type, maxlength, MaxCharacter, Label, ReadOnly,
        // DivCssClass, Value, ValueChanged and ValueExpression, and __seq0 to __seq9 follow that
        // same order.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // Frames whose names match declared parameters never go to a catch-all dictionary. Of
        // these ten, only "maxlength" can land there, keyed by that exact string and holding the
        // object value.
        __builder.AddComponentParameter(__seq2, "maxlength", __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg8);
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same ten parameters as CreateQUAVINEXInput_11.
        /// </summary>
        public static void CreateQUAVINEXInput_14<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Int32? __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.String __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, "maxlength", __arg2);
        // MaxCharacter at __seq3 is typed int?, and the "maxlength" value above is typed object.
        // Passing 30 to both sends two separate frames, each holding a boxed int under its own
        // name.
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg6);
        // Value at __seq7 can be null when T is a reference type or a nullable value type, and a
        // null is sent like any other value.
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg8);
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same ten parameters as CreateQUAVINEXInput_11.
        /// </summary>
        public static void CreateQUAVINEXInput_15<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Int32? __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.String __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // The builder must be mid-render when this runs. The renderer reads the frames added here
        // only after the caller's whole render has finished, when it diffs the new tree against
        // the last one.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, "maxlength", __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg7);
        // In every two-way method in this class, ValueChanged sits between Value and
        // ValueExpression, so the three T-typed frames are always adjacent.
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg8);
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same ten parameters as CreateQUAVINEXInput_11.
        /// </summary>
        public static void CreateQUAVINEXInput_16<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Int32? __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.String __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // Nothing in this class keeps the builder or the arguments. After the call returns, the
        // frames exist only in the caller's builder.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, "maxlength", __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg5);
        // DivCssClass at __seq6 comes after ReadOnly, as in _5, but one slot later because of the
        // "maxlength" frame.
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg8);
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same ten parameters as CreateQUAVINEXInput_11.
        /// </summary>
        public static void CreateQUAVINEXInput_17<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Int32? __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.String __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // For seq 200, a caller numbering __seq0 to __seq9 as 201 to 210 gets eleven frames from
        // this call: the component at 200 and its ten parameters.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, "maxlength", __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg8);
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same ten parameters as CreateQUAVINEXInput_11.
        /// </summary>
        public static void CreateQUAVINEXInput_18<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Int32? __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.String __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // Opening the component frame does not create the component. The renderer makes a new
        // instance, or reuses the old one, while it diffs the finished tree, and then hands it
        // these parameters.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, "maxlength", __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg8);
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same ten parameters as CreateQUAVINEXInput_11.
        /// </summary>
        public static void CreateQUAVINEXInput_19<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Int32? __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.String __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // Two calls with different seq values in the same render give two separate component
        // instances, even when all their other arguments are equal.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, "maxlength", __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg4);
        // ReadOnly at __seq5 is boxed from bool to object. The component's ReadOnly property must
        // accept a bool, or setting parameters fails at render time even though this line
        // compiles.
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg8);
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same ten parameters as CreateQUAVINEXInput_11.
        /// </summary>
        public static void CreateQUAVINEXInput_20<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Int32? __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.String __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // A null passed as the "maxlength" object is still sent as a frame, with a null value; the
        // frame is not dropped.
        __builder.AddComponentParameter(__seq2, "maxlength", __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg8);
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same ten parameters as CreateQUAVINEXInput_11.
        /// </summary>
        public static void CreateQUAVINEXInput_21<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Int32? __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.String __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // This method writes the component at the builder's current position and opens no element
        // around it, so where the field lands depends on what the caller has open at that moment.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, "maxlength", __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg8);
        // The expression is the last of ten frames, at __seq9. For seq 300 with parameters
        // numbered 301 to 310, it is frame 310.
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// A date-time masked field with the same shape as CreateQUAVINEXInput_2. The mask is at
        /// __seq2 and the label at __seq3.
        /// </summary>
        public static void CreateQUAVINEXInput_22<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // nameof only compiles when the member exists, so this line requires QUAVINEXInput<T> to
        // declare a member named exactly DateTime_Mask.
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DateTime_Mask), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg4);
        // Nothing here ties the mask to a date type for T. A string-bound field given this method
        // gets the DateTime_Mask parameter just the same.
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg7);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same parameters as CreateQUAVINEXInput_22.
        /// </summary>
        public static void CreateQUAVINEXInput_23<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg7)
        {
        // The sequence numbers are ints chosen by the caller. Nothing here checks that they rise
        // or differ from one another, so keeping them stable and ordered is left to the caller.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DateTime_Mask), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg7);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Adds a field with Label, ReadOnly, the three T-typed value frames and a Buttons
        /// fragment: six parameter frames. No InfoTooltip or Type is sent, so the component keeps
        /// its own values for those.
        /// </summary>
        public static void CreateQUAVINEXInput_24<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.Boolean __arg1, int __seq2, T __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4, int __seq5, global::Microsoft.AspNetCore.Components.RenderFragment __arg5)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        // Label is at __seq0 here, so a caller's numbering for this method starts with the label
        // rather than the tooltip.
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg4);
        // Buttons is a RenderFragment, a delegate that writes frames into whatever builder it is
        // given. It runs when the component renders it, not here, and a null fragment is passed as
        // null.
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Buttons), __arg5);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same ten parameters as CreateQUAVINEXInput_11, including the untyped
        /// "maxlength" entry.
        /// </summary>
        public static void CreateQUAVINEXInput_25<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Int32? __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.String __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg9)
        {
        // For equal arguments, the frames from this method and from _11 are identical; nothing in
        // the class picks between them.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, "maxlength", __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg8);
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same parameters as CreateQUAVINEXInput_5.
        /// </summary>
        public static void CreateQUAVINEXInput_26<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Int32? __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.String __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // _26 through _30 match _5 and _6 frame for frame. A caller's choice among them changes
        // which method body runs, not what the builder ends up holding.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // For MaxCharacter 100 and DivCssClass "col-4", the builder holds the int 100 at __seq2
        // and the string at __seq5, with Label and ReadOnly between them.
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg8);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same parameters as CreateQUAVINEXInput_5.
        /// </summary>
        public static void CreateQUAVINEXInput_27<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Int32? __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.String __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // No argument is checked for null before it is added. Each AddComponentParameter takes an
        // object, so a null InfoTooltip, Label or DivCssClass passes through.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg8);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same parameters as CreateQUAVINEXInput_5.
        /// </summary>
        public static void CreateQUAVINEXInput_28<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Int32? __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.String __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // When the parent re-renders, the child may skip its own render only if no parameter
        // counts as possibly changed. An Expression counts as possibly changed every time, as does
        // any object that is not a primitive, string or similar known immutable type.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg8);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same parameters as CreateQUAVINEXInput_5.
        /// </summary>
        public static void CreateQUAVINEXInput_29<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Int32? __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.String __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // The component receives these values through SetParametersAsync. A component that
        // overrides it gets a ParameterView holding these nine names and their values.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg8);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Takes the same parameters as CreateQUAVINEXInput_5.
        /// </summary>
        public static void CreateQUAVINEXInput_30<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.Int32? __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.String __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg8)
        {
        // With ValueExpression at __seq8 last, this call writes nine parameter frames, or ten
        // counting the component frame itself.
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg7);
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg8);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Adds a masked two-way field with a MaskMode from DevExpress.Blazor. This is the largest
        /// shape in the class: eleven parameter frames, __seq0 to __seq10, with Value at __seq8. It
        /// is the only method that sends Mask and MaskMode, and it also sends MaxCharacter and
        /// DivCssClass.
        /// </summary>
        public static void CreateQUAVINEXInput_31<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::DevExpress.Blazor.MaskMode __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Int32? __arg4, int __seq5, global::System.String __arg5, int __seq6, global::System.Boolean __arg6, int __seq7, global::System.String __arg7, int __seq8, T __arg8, int __seq9, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg9, int __seq10, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg10)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // MaskMode is an enum from DevExpress.Blazor, so this method depends on that library. The
        // value is boxed like Type above and handed on unchanged.
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaskMode), __arg2);
        // Mask is a plain string with no format check here. It is a separate parameter from
        // DateTime_Mask, which this method does not send.
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Mask), __arg3);
        // MaxCharacter sits after Mask at __seq4. A caller can give both a mask and a length, and
        // nothing here checks that they agree.
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.MaxCharacter), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg5);
        __builder.AddComponentParameter(__seq6, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ReadOnly), __arg6);
        __builder.AddComponentParameter(__seq7, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.DivCssClass), __arg7);
        // Value is at __seq8. For seq 60 with __seq0 to __seq10 numbered 61 to 71, Value is frame
        // 69 and ValueExpression is frame 71.
        __builder.AddComponentParameter(__seq8, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg8);
        __builder.AddComponentParameter(__seq9, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg9);
        __builder.AddComponentParameter(__seq10, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg10);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Adds the smallest two-way field in this class: InfoTooltip, Type, Label and the three
        /// T-typed value frames, six parameter frames with Value at __seq3. ReadOnly, MaxCharacter
        /// and DivCssClass are not sent, so the component keeps its own values for them.
        /// </summary>
        public static void CreateQUAVINEXInput_32<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Client.Components.Models.InputGroupType __arg1, int __seq2, global::System.String __arg2, int __seq3, T __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg5)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.InfoTooltip), __arg0);
        __builder.AddComponentParameter(__seq1, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Type), __arg1);
        // Label at __seq2 is the last frame that does not carry a T. The value frames follow at
        // __seq3 to __seq5.
        __builder.AddComponentParameter(__seq2, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Label), __arg2);
        __builder.AddComponentParameter(__seq3, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.Value), __arg3);
        __builder.AddComponentParameter(__seq4, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueChanged), __arg4);
        __builder.AddComponentParameter(__seq5, nameof(global::Client.Components.InputGroups.QUAVINEXInput<T>.ValueExpression), __arg5);
        // As in every method here, CloseComponent is the last step, so the builder leaves this
        // call at the same nesting depth it entered with.
        __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
