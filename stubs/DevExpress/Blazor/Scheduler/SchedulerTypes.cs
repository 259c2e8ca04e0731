// Stand-in for DevExpress, written from the callers: the scheduler's storage, mappings, appointment items and template contexts.
using System.Collections;

namespace DevExpress.Blazor
{
    public class DxSchedulerCustomFieldMapping
    {
        public string Name { get; set; }
        public string Mapping { get; set; }
    }

    public class DxSchedulerAppointmentMappings
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public string AllDay { get; set; }
        public string RecurrenceInfo { get; set; }
        public string LabelId { get; set; }
        public string StatusId { get; set; }
        public string ResourceId { get; set; }
        public List<DxSchedulerCustomFieldMapping> CustomFieldMappings { get; set; }
    }

    public class DxSchedulerResourceMappings
    {
        public string Id { get; set; }
        public string Caption { get; set; }
        public string BackgroundCssClass { get; set; }
        public string TextCssClass { get; set; }
    }

    public class DxSchedulerAppointmentLabelItem
    {
        public int Id { get; init; }
        public string BackgroundCssClass { get; init; }
    }

    public class DxSchedulerDateTimeRange
    {
        public DxSchedulerDateTimeRange(DateTime start, DateTime end) { Start = start; End = end; }
        public DateTime Start { get; }
        public DateTime End { get; }
    }

    public class DxSchedulerDataStorage
    {
        public IEnumerable AppointmentsSource { get; set; }
        public DxSchedulerAppointmentMappings AppointmentMappings { get; set; }
        public IEnumerable ResourcesSource { get; set; }
        public DxSchedulerResourceMappings ResourceMappings { get; set; }

        /// <summary>
        /// This stub always builds a new label from the id alone, giving it only a CSS class made
        /// from that id, whereas DevExpress looks the label up among the storage's labels.
        /// </summary>
        public DxSchedulerAppointmentLabelItem GetLabelItemById(int id) =>
            new() { Id = id, BackgroundCssClass = "dxbl-sc-label-" + id };

        internal List<DxSchedulerAppointmentItem> Appointments()
        {
            var list = new List<DxSchedulerAppointmentItem>();
            if (AppointmentsSource == null) return list;
            foreach (var source in AppointmentsSource)
            {
                var item = DxSchedulerAppointmentItem.From(source, AppointmentMappings ?? new());
                if (item != null) list.Add(item);
            }
            return list;
        }
    }

    public class DxSchedulerAppointmentItem
    {
        public object SourceObject { get; init; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool AllDay { get; set; }
        public string RecurrenceInfo { get; set; }
        public object LabelId { get; set; }
        public DxSchedulerDateTimeRange Interval => new(Start, End);

        /// <summary>
        /// Only start, end, subject, description, location, all-day, recurrence and label are read
        /// here; the Id, Type, StatusId, ResourceId and custom field mappings are ignored, although
        /// DevExpress maps them too.
        /// </summary>
        internal static DxSchedulerAppointmentItem From(object source, DxSchedulerAppointmentMappings m)
        {
            if (ListItems.Member(source, m.Start) is not DateTime start) return null;
            var end = ListItems.Member(source, m.End) as DateTime? ?? start;
            return new DxSchedulerAppointmentItem
            {
                SourceObject = source,
                Start = start,
                End = end,
                Subject = m.Subject == null ? null : ListItems.Member(source, m.Subject)?.ToString(),
                Description = m.Description == null ? null : ListItems.Member(source, m.Description)?.ToString(),
                Location = m.Location == null ? null : ListItems.Member(source, m.Location)?.ToString(),
                AllDay = m.AllDay != null && ListItems.Member(source, m.AllDay) is true,
                RecurrenceInfo = m.RecurrenceInfo == null ? null : ListItems.Member(source, m.RecurrenceInfo)?.ToString(),
                LabelId = m.LabelId == null ? null : ListItems.Member(source, m.LabelId),
            };
        }

        /// <summary>
        /// Writes back the same fields except the label, so a label change made on the item never
        /// reaches the source object in this stub.
        /// </summary>
        internal void WriteTo(object target, DxSchedulerAppointmentMappings m)
        {
            void Set(string member, object value)
            {
                if (string.IsNullOrEmpty(member)) return;
                var prop = target.GetType().GetProperty(member);
                if (prop == null || !prop.CanWrite) return;
                var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                prop.SetValue(target, value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type));
            }
            Set(m.Start, Start);
            Set(m.End, End);
            Set(m.Subject, Subject);
            Set(m.Description, Description);
            Set(m.Location, Location);
            Set(m.AllDay, AllDay);
            Set(m.RecurrenceInfo, RecurrenceInfo);
        }
    }

    public class DxSchedulerAppointmentView
    {
        public DxSchedulerAppointmentItem Appointment { get; init; }
        public DxSchedulerAppointmentLabelItem Label { get; init; }
    }

    public class SchedulerAppointmentFormInfo
    {
        public DxSchedulerAppointmentItem SourceAppointment { get; init; }
    }

    public class SchedulerAppointmentTooltipInfo
    {
        public DxSchedulerAppointmentItem Appointment { get; init; }
    }

    public class SchedulerTimeCellInfo
    {
        public DxSchedulerDateTimeRange Interval { get; init; }
    }
}
