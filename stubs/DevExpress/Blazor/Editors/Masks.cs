// Stand-in for DevExpress, written from the callers: named masks (as .NET format strings) and the mask-property children, which only carry settings.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public static class DateTimeMask
    {
        public const string ShortDate = "d";
        public const string ShortTime = "t";
    }

    public static class NumericMask
    {
        public const string RealNumberWithThousandSeparator = "#,##0.##";
    }

    public class DxDateTimeMaskProperties : DxComponentBase
    {
        [Parameter] public MaskCaretMode CaretMode { get; set; }
        [Parameter] public System.Globalization.CultureInfo Culture { get; set; }
    }

    public class DxTimeSpanMaskProperties : DxComponentBase
    {
        [Parameter] public MaskCaretMode CaretMode { get; set; }
        [Parameter] public TimeSpanOutOfBoundsValueProcessMode OutOfBoundsValueProcessMode { get; set; }
    }
}
