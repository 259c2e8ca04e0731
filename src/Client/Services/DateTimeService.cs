/*
 * Formats dates for display with fixed patterns. Each nullable overload returns its default text
 * for null (empty when no default is given). Otherwise it delegates to the non-nullable overload,
 * which applies the matching static format.
 */
namespace Client.Services
{
    public class DateTimeService
    {
        /// <summary>
        /// In these patterns '.' is copied literally, while ':' becomes the current culture's time
        /// separator; dd and MM pad day and month to two digits.
        /// </summary>
        public static string DateTimeFormat => "dd.MM.yyyy HH:mm";
        public static string DateFormat => "dd.MM.yyyy";
        public static string TimeFormat => "dd.MM.yyyy HH:mm";
        public string GetDateTime(DateTime? date)
        {
            return GetDateTime(date, "");
        }
        public string GetDateTime(DateTime? date, string defaultVal)
        {
            if (date == null)
            {
                return defaultVal;
            }
            return GetDateTime(date.Value);
        }
        public string GetDateTime(DateTime date)
        {
            return date.ToString(DateTimeFormat);
        }
        public string GetDate(DateTime? date)
        {
            return GetDate(date, "");
        }
        public string GetDate(DateTime? date, string defaultVal)
        {
            if (date == null)
            {
                return defaultVal;
            }
            return GetDate(date.Value);
        }
        public string GetDate(DateTime date)
        {
            return date.ToString(DateFormat);
        }
        public string GetTime(DateTime? date)
        {
            return GetTime(date, "");
        }
        public string GetTime(DateTime? date, string defaultVal)
        {
            if (date == null)
            {
                return defaultVal;
            }
            return GetTime(date.Value);
        }
        public string GetTime(DateTime date)
        {
            return date.ToString(TimeFormat);
        }
    }
}
