// Stand-in for DevExpress, written from the callers: the scheduler's views (they name a date range and templates) and form items.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor
{
    public abstract class DxSchedulerViewBase : DxComponentBase
    {
        [CascadingParameter] DxScheduler Scheduler { get; set; }
        [Parameter] public int CellMinWidth { get; set; }
        [Parameter] public RenderFragment<DxSchedulerAppointmentView> HorizontalAppointmentTemplate { get; set; }
        [Parameter] public RenderFragment<SchedulerTimeCellInfo> TimeCellTemplate { get; set; }

        internal abstract SchedulerViewType ViewType { get; }

        internal virtual (DateTime From, DateTime To) Range(DateTime date, DayOfWeek firstDay)
        {
            var start = date.Date.AddDays(-(((int)date.DayOfWeek - (int)firstDay + 7) % 7));
            return (start, start.AddDays(7));
        }

        internal virtual bool ShowsDay(DateTime day) => true;

        protected override void OnInitialized() => Scheduler?.AddView(this);
    }

    public class DxSchedulerMonthView : DxSchedulerViewBase
    {
        [Parameter] public bool ShowWorkDaysOnly { get; set; }

        internal override SchedulerViewType ViewType => SchedulerViewType.Month;

        /// <summary>
        /// The range here is exactly the calendar month, for example 1 March to 1 April, while the
        /// DevExpress month view spans whole weeks and shows the neighbouring months' days that
        /// fill them.
        /// </summary>
        internal override (DateTime From, DateTime To) Range(DateTime date, DayOfWeek firstDay)
        {
            var start = new DateTime(date.Year, date.Month, 1);
            return (start, start.AddMonths(1));
        }

        internal override bool ShowsDay(DateTime day) => !ShowWorkDaysOnly || (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday);
    }

    public class DxSchedulerWeekView : DxSchedulerViewBase
    {
        internal override SchedulerViewType ViewType => SchedulerViewType.Week;
    }

    public class DxSchedulerWorkWeekView : DxSchedulerViewBase
    {
        internal override SchedulerViewType ViewType => SchedulerViewType.WorkWeek;

        internal override bool ShowsDay(DateTime day) => day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday;
    }

    public class DxSchedulerTimelineView : DxSchedulerViewBase
    {
        [Parameter] public RenderFragment Scales { get; set; }

        internal override SchedulerViewType ViewType => SchedulerViewType.Timeline;

        internal override (DateTime From, DateTime To) Range(DateTime date, DayOfWeek firstDay) => (date.Date, date.Date.AddDays(1));
    }

    public class DxSchedulerTimeScale : DxComponentBase
    {
        [Parameter] public SchedulerTimeScaleUnit Unit { get; set; }
        [Parameter] public int UnitCount { get; set; } = 1;
    }

    /// <summary>
    /// The form items here render plain HTML inputs, a text area and a checkbox bound straight to
    /// the edited appointment, where DevExpress renders its own editor components inside the
    /// appointment form layout.
    /// </summary>
    public abstract class DxSchedulerFormLayoutItemBase : DxComponentBase
    {
        [CascadingParameter] protected DxSchedulerAppointmentItem Editing { get; set; }
        [Inject] IServiceProvider Services { get; set; }

        protected abstract string Caption { get; }

        protected string Text(string id, string fallback) =>
            (Services.GetService(typeof(Localization.IDxLocalizationService)) as Localization.IDxLocalizationService)?.GetString("DxBlazorStringId." + id) ?? fallback;
        protected abstract void RenderEditor(RenderTreeBuilder builder);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Editing == null) return;
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", Css("dxbl-sc-form-item d-flex gap-2 align-items-center mb-2", CssClass, ExtraClass));
            builder.OpenElement(2, "span");
            builder.AddContent(3, Caption);
            builder.CloseElement();
            builder.OpenRegion(4);
            RenderEditor(builder);
            builder.CloseRegion();
            builder.CloseElement();
        }

        protected void Input(RenderTreeBuilder b, string type, string value, Action<string> set)
        {
            b.OpenElement(0, type == "textarea" ? "textarea" : "input");
            if (type != "textarea") b.AddAttribute(1, "type", type);
            b.AddAttribute(2, "class", "form-control");
            b.AddAttribute(3, "value", value);
            b.AddAttribute(4, "onchange", EventCallback.Factory.CreateBinder<string>(this, set, value));
            b.CloseElement();
        }

        protected static DateTime WithDate(DateTime at, string text) => DateTime.TryParse(text, out var d) ? d.Date + at.TimeOfDay : at;
        protected static DateTime WithTime(DateTime at, string text) => TimeSpan.TryParse(text, out var t) ? at.Date + t : at;
    }

    public class DxSchedulerSubjectFormLayoutItem : DxSchedulerFormLayoutItemBase
    {
        protected override string Caption => Text("Scheduler_Form_Subject", "Subject");
        protected override void RenderEditor(RenderTreeBuilder b) => Input(b, "text", Editing.Subject, v => Editing.Subject = v);
    }

    public class DxSchedulerDescriptionFormLayoutItem : DxSchedulerFormLayoutItemBase
    {
        protected override string Caption => Text("Scheduler_Form_Description", "Description");
        protected override void RenderEditor(RenderTreeBuilder b) => Input(b, "textarea", Editing.Description, v => Editing.Description = v);
    }

    public class DxSchedulerStartDateFormLayoutItem : DxSchedulerFormLayoutItemBase
    {
        protected override string Caption => Text("Scheduler_Form_StartDate", "Start");
        protected override void RenderEditor(RenderTreeBuilder b) => Input(b, "date", Editing.Start.ToString("yyyy-MM-dd"), v => Editing.Start = WithDate(Editing.Start, v));
    }

    public class DxSchedulerStartTimeFormLayoutItem : DxSchedulerFormLayoutItemBase
    {
        protected override string Caption => "";
        protected override void RenderEditor(RenderTreeBuilder b) => Input(b, "time", Editing.Start.ToString("HH:mm"), v => Editing.Start = WithTime(Editing.Start, v));
    }

    public class DxSchedulerEndDateFormLayoutItem : DxSchedulerFormLayoutItemBase
    {
        protected override string Caption => Text("Scheduler_Form_EndDate", "End");
        protected override void RenderEditor(RenderTreeBuilder b) => Input(b, "date", Editing.End.ToString("yyyy-MM-dd"), v => Editing.End = WithDate(Editing.End, v));
    }

    public class DxSchedulerEndTimeFormLayoutItem : DxSchedulerFormLayoutItemBase
    {
        protected override string Caption => "";
        protected override void RenderEditor(RenderTreeBuilder b) => Input(b, "time", Editing.End.ToString("HH:mm"), v => Editing.End = WithTime(Editing.End, v));
    }

    public class DxSchedulerAllDayFormLayoutItem : DxSchedulerFormLayoutItemBase
    {
        protected override string Caption => Text("Scheduler_Form_AllDay", "All day");
        protected override void RenderEditor(RenderTreeBuilder b)
        {
            b.OpenElement(0, "input");
            b.AddAttribute(1, "type", "checkbox");
            b.AddAttribute(2, "checked", Editing.AllDay);
            b.AddAttribute(3, "onchange", EventCallback.Factory.CreateBinder<bool>(this, v => Editing.AllDay = v, Editing.AllDay));
            b.CloseElement();
        }
    }

    public class DxSchedulerRepeatFormLayoutItem : DxSchedulerFormLayoutItemBase
    {
        protected override string Caption => Text("Scheduler_Form_Repeat", "Repeat");
        protected override void RenderEditor(RenderTreeBuilder b) => Input(b, "text", Editing.RecurrenceInfo, v => Editing.RecurrenceInfo = v);
    }
}
