// Stand-in for DevExpress, written from the callers: what the chart series share (their fields, and their points read from the chart's Data).
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor
{
    public abstract class ChartSeriesBase<T, TArgument, TValue> : DxComponentBase, IChartSeries, IDisposable
    {
        [CascadingParameter] IChartOwner Owner { get; set; }
        [CascadingParameter] IEnumerable<T> Data { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public Expression<Func<T, TArgument>> ArgumentField { get; set; }
        [Parameter] public Expression<Func<T, TValue>> ValueField { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        Func<T, TArgument> argument;
        Func<T, TValue> value;
        bool added;

        ChartElementFormat IChartSeries.LabelFormat { get; set; }

        /// <summary>
        /// Every argument becomes a string and every value a double here, so the stub keeps the
        /// arguments only as text in Data order, unlike DevExpress charts, which keep numeric and
        /// date arguments on typed axes.
        /// </summary>
        IEnumerable<(string Argument, double Value)> IChartSeries.Points =>
            Data == null || argument == null || value == null
                ? Enumerable.Empty<(string, double)>()
                : Data.Select(d => (Convert.ToString(argument(d)), Convert.ToDouble(value(d))));

        protected override void OnParametersSet()
        {
            argument = ArgumentField?.Compile();
            value = ValueField?.Compile();
            if (!added && Owner != null) { Owner.AddSeries(this); added = true; }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<IChartSeries>>(0);
            builder.AddComponentParameter(1, "Value", this);
            builder.AddComponentParameter(2, "IsFixed", true);
            builder.AddComponentParameter(3, "ChildContent", ChildContent);
            builder.CloseComponent();
        }

        public void Dispose() => Owner?.RemoveSeries(this);
    }
}
