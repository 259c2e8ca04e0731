/*
 * Each helper opens one component frame, adds its parameters under sequence numbers supplied by
 * the caller, and closes the frame, so render code can emit an input or combo box without markup.
 * The caller owns the sequence numbers. Blazor diffs frames by them, so each one must be a
 * constant tied to its call site. Value, ValueChanged and ValueExpression are always passed
 * together, giving the component the same binding triple that @bind-Value would produce.
 */
using System.Linq.Expressions;
using Client.Components.Models;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Components.InputGroups
{
    /// <summary>
    /// Opens the library's editors from hand-written render code, in the argument order the
    /// screens pass them: each value follows the sequence number it is rendered under. inGrid
    /// marks an editor drawn inside a grid cell, a format string (such as "N2") is its
    /// DisplayFormat, and a string callback is raised after the value has
    /// been stored (OnChange).
    /// </summary>
    public static class RenderTreeBuilderInputExtensions
    {
        /// <summary>
        /// This is the full form, which sets both DisplayFormat and OnChange, with OnChange added
        /// before OnKeyUp; the other overloads omit one or both, so those parameters are not set at
        /// all.
        /// </summary>
        public static void CreateQUAVINEXInput<TInput>(this RenderTreeBuilder builder, int seq, int seqInGrid, bool inGrid, int seqType, InputGroupType inputGroupType,
            int seqFormat, string displayFormat, int seqChange, EventCallback<string> onChange, int seqKeyUp, EventCallback<KeyboardEventArgs> onKeyUp,
            int seqValue, TInput value, int seqValueChanged, EventCallback<TInput> valueChanged, int seqExpression, Expression<Func<TInput>> valueExpression)
        {
            // Every AddComponentParameter call up to the matching CloseComponent attaches to this
            // frame, so the open and close calls must stay paired.
            builder.OpenComponent<QUAVINEXInput<TInput>>(seq);
            builder.AddComponentParameter(seqInGrid, "InGrid", inGrid);
            builder.AddComponentParameter(seqType, "InputGroupType", (InputGroupType?)inputGroupType);
            builder.AddComponentParameter(seqFormat, "DisplayFormat", displayFormat);
            builder.AddComponentParameter(seqChange, "OnChange", onChange);
            builder.AddComponentParameter(seqKeyUp, "OnKeyUp", onKeyUp);
            builder.AddComponentParameter(seqValue, "Value", value);
            builder.AddComponentParameter(seqValueChanged, "ValueChanged", valueChanged);
            builder.AddComponentParameter(seqExpression, "ValueExpression", valueExpression);
            // Each helper emits exactly one closed component, so calls can follow one another in
            // render code as long as their sequence numbers stay distinct.
            builder.CloseComponent();
        }

        /// <summary>
        /// This is the same as the full form without OnChange, for screens that only handle key
        /// presses.
        /// </summary>
        public static void CreateQUAVINEXInput<TInput>(this RenderTreeBuilder builder, int seq, int seqInGrid, bool inGrid, int seqType, InputGroupType inputGroupType,
            int seqFormat, string displayFormat, int seqKeyUp, EventCallback<KeyboardEventArgs> onKeyUp,
            int seqValue, TInput value, int seqValueChanged, EventCallback<TInput> valueChanged, int seqExpression, Expression<Func<TInput>> valueExpression)
        {
            builder.OpenComponent<QUAVINEXInput<TInput>>(seq);
            builder.AddComponentParameter(seqInGrid, "InGrid", inGrid);
            builder.AddComponentParameter(seqType, "InputGroupType", (InputGroupType?)inputGroupType);
            builder.AddComponentParameter(seqFormat, "DisplayFormat", displayFormat);
            builder.AddComponentParameter(seqKeyUp, "OnKeyUp", onKeyUp);
            builder.AddComponentParameter(seqValue, "Value", value);
            builder.AddComponentParameter(seqValueChanged, "ValueChanged", valueChanged);
            builder.AddComponentParameter(seqExpression, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// This form sets no DisplayFormat, and the key-up pair comes before the change pair, the
        /// reverse of the first overload. Switching a call between the two overloads means
        /// reordering both the values and their sequence numbers.
        /// </summary>
        public static void CreateQUAVINEXInput<TInput>(this RenderTreeBuilder builder, int seq, int seqInGrid, bool inGrid, int seqType, InputGroupType inputGroupType,
            int seqKeyUp, EventCallback<KeyboardEventArgs> onKeyUp, int seqChange, EventCallback<string> onChange,
            int seqValue, TInput value, int seqValueChanged, EventCallback<TInput> valueChanged, int seqExpression, Expression<Func<TInput>> valueExpression)
        {
            builder.OpenComponent<QUAVINEXInput<TInput>>(seq);
            builder.AddComponentParameter(seqInGrid, "InGrid", inGrid);
            builder.AddComponentParameter(seqType, "InputGroupType", (InputGroupType?)inputGroupType);
            builder.AddComponentParameter(seqKeyUp, "OnKeyUp", onKeyUp);
            builder.AddComponentParameter(seqChange, "OnChange", onChange);
            builder.AddComponentParameter(seqValue, "Value", value);
            builder.AddComponentParameter(seqValueChanged, "ValueChanged", valueChanged);
            builder.AddComponentParameter(seqExpression, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// This is the minimal form: grid flag, group type, key-up handler and the binding triple.
        /// </summary>
        public static void CreateQUAVINEXInput<TInput>(this RenderTreeBuilder builder, int seq, int seqInGrid, bool inGrid, int seqType, InputGroupType inputGroupType,
            int seqKeyUp, EventCallback<KeyboardEventArgs> onKeyUp,
            int seqValue, TInput value, int seqValueChanged, EventCallback<TInput> valueChanged, int seqExpression, Expression<Func<TInput>> valueExpression)
        {
            builder.OpenComponent<QUAVINEXInput<TInput>>(seq);
            builder.AddComponentParameter(seqInGrid, "InGrid", inGrid);
            builder.AddComponentParameter(seqType, "InputGroupType", (InputGroupType?)inputGroupType);
            builder.AddComponentParameter(seqKeyUp, "OnKeyUp", onKeyUp);
            builder.AddComponentParameter(seqValue, "Value", value);
            builder.AddComponentParameter(seqValueChanged, "ValueChanged", valueChanged);
            builder.AddComponentParameter(seqExpression, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Opens the library's combo box over data, where TData is the item type and TValue the
        /// bound value type.
        /// </summary>
        public static void CreateDxComboBox<TData, TValue>(this RenderTreeBuilder builder, int seq, int seqData, IEnumerable<TData> data,
            int seqValue, TValue value, int seqExpression, Expression<Func<TValue>> valueExpression,
            int seqValueChanged, EventCallback<TValue> valueChanged, int seqKeyUp, EventCallback<KeyboardEventArgs> onKeyUp)
        {
            builder.OpenComponent<DxComboBox<TData, TValue>>(seq);
            builder.AddComponentParameter(seqData, "Data", data);
            builder.AddComponentParameter(seqValue, "Value", value);
            builder.AddComponentParameter(seqExpression, "ValueExpression", valueExpression);
            builder.AddComponentParameter(seqValueChanged, "ValueChanged", valueChanged);
            // The key-up handler is added under the lowercase name onkeyup, while the
            // QUAVINEXInput helpers pass OnKeyUp.
            builder.AddComponentParameter(seqKeyUp, "onkeyup", onKeyUp);
            builder.CloseComponent();
        }
    }
}
