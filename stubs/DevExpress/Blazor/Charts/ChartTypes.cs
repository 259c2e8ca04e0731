// Stand-in for DevExpress, written from the callers: chart settings that a chart drawn as a table has little use for, and the label format.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public class ChartElementFormat
    {
        ChartElementFormat(string format) => Format = format;

        internal string Format { get; }

        public static ChartElementFormat FromLdmlString(string format) => new(format);
    }

    public interface IChartSeries
    {
        string Name { get; }
        ChartElementFormat LabelFormat { get; set; }
        IEnumerable<(string Argument, double Value)> Points { get; }
    }

    public interface IChartOwner
    {
        void AddSeries(IChartSeries series);
        void RemoveSeries(IChartSeries series);
    }

    /// <summary>
    /// Like the two classes below, this renders nothing and reaches no chart here, so its settings
    /// change nothing, unlike in DevExpress.
    /// </summary>
    public class DxChartLegend : DxComponentBase
    {
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public RelativePosition Position { get; set; }
        [Parameter] public HorizontalAlignment HorizontalAlignment { get; set; }
        [Parameter] public Orientation Orientation { get; set; }
    }

    public class DxChartTooltip : DxComponentBase
    {
        [Parameter] public bool Enabled { get; set; }
    }

    public class DxChartSeriesLabelConnector : DxComponentBase
    {
        [Parameter] public bool Visible { get; set; }
    }
}
