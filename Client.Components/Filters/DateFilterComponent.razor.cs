/*
 * Date-range filter that registers once with the cascading FilterComponent. The user picks a
 * preset from Araliklar, keyed 0 to 7 plus -1 for a caller-supplied DefaultDate, or types custom
 * dates under key 7. The chosen ends are kept in baslangic and bitis, and GetFilter sends them as
 * yyyy-MM-dd strings. The filter is active when either end is set.
 */
using Microsoft.AspNetCore.Components;
using QUAVINEXModels.Models.Api;

namespace Client.Components.FilterComponent
{
    public partial class DateFilterComponent : ComponentBase
    {
        /// <summary>
        /// Key of the selected preset: -1 for DefaultDate, 0 for no range and 7 for custom.
        /// </summary>
        private int seciliAralik;
        private DateTime? baslangic;
        private DateTime? bitis;
        private bool baslatildi;

        [CascadingParameter] public FilterComponent Parent { get; set; }
        [Parameter] public string Caption { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public KeyValuePair<int, Tuple<string, DateTime, DateTime>> DefaultDate { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

        protected override void OnParametersSet()
        {
            // Runs only on the first parameter set, so later renders keep the user's range.
            if (baslatildi) return;
            baslatildi = true;
            Reset();
            Parent?.Register(this);
        }

        public void Reset()
        {
            // A default KeyValuePair holds a null tuple, so a missing DefaultDate means key 0 with
            // no dates.
            if (DefaultDate.Value != null)
            {
                seciliAralik = -1;
                baslangic = DefaultDate.Value.Item2;
                bitis = DefaultDate.Value.Item3;
            }
            else
            {
                seciliAralik = 0;
                baslangic = bitis = null;
            }
        }

        private Dictionary<int, Tuple<string, DateTime?, DateTime?>> Araliklar()
        {
            var bugun = DateTime.Today;
            // Weeks start on Monday. DayOfWeek counts Sunday as 0, so (d+6)%7 gives the days since
            // Monday, e.g. Sunday 0 gives 6 and Wednesday 3 gives 2.
            var haftaBasi = bugun.AddDays(-(((int)bugun.DayOfWeek + 6) % 7));
            // Month ends below come from the next month's first day minus one, so 28-, 30- and
            // 31-day months all come out right.
            var ayBasi = new DateTime(bugun.Year, bugun.Month, 1);
            // Rebuilt on every call, so key 7 always carries the current custom dates. Key 5 runs
            // from the first day of last month to the day before this month's first.
            var liste = new Dictionary<int, Tuple<string, DateTime?, DateTime?>>
            {
                [0] = Tuple.Create("Tümü", (DateTime?)null, (DateTime?)null),
                [1] = Tuple.Create("Bugün", (DateTime?)bugun, (DateTime?)bugun),
                [2] = Tuple.Create("Dün", (DateTime?)bugun.AddDays(-1), (DateTime?)bugun.AddDays(-1)),
                [3] = Tuple.Create("Bu Hafta", (DateTime?)haftaBasi, (DateTime?)haftaBasi.AddDays(6)),
                [4] = Tuple.Create("Bu Ay", (DateTime?)ayBasi, (DateTime?)ayBasi.AddMonths(1).AddDays(-1)),
                [5] = Tuple.Create("Geçen Ay", (DateTime?)ayBasi.AddMonths(-1), (DateTime?)ayBasi.AddDays(-1)),
                [6] = Tuple.Create("Bu Yıl", (DateTime?)new DateTime(bugun.Year, 1, 1), (DateTime?)new DateTime(bugun.Year, 12, 31)),
                [7] = Tuple.Create("Özel", baslangic, bitis)
            };
            // Key -1 exists only when DefaultDate was given.
            if (DefaultDate.Value != null)
                liste[-1] = Tuple.Create(DefaultDate.Value.Item1, (DateTime?)DefaultDate.Value.Item2, (DateTime?)DefaultDate.Value.Item3);
            return liste;
        }

        private void AralikSecildi(ChangeEventArgs e)
        {
            // Non-numeric values are ignored.
            if (!int.TryParse(e.Value?.ToString(), out var anahtar)) return;
            seciliAralik = anahtar;
            // Choosing custom (7) keeps the current dates for editing. A key with no entry, such
            // as -1 without a default, changes the key but not the dates.
            if (anahtar != 7 && Araliklar().TryGetValue(anahtar, out var aralik))
            {
                baslangic = aralik.Item2;
                bitis = aralik.Item3;
            }
            Parent?.Refresh();
        }

        /// <summary>
        /// Empty or unparsable input gives null, which leaves that end of the range open.
        /// </summary>
        private static DateTime? Tarih(ChangeEventArgs e) => DateTime.TryParse(e.Value?.ToString(), out var t) ? t : null;

        /// <summary>
        /// The yyyy-MM-dd format drops the time of day, and either end may be null for an open
        /// range.
        /// </summary>
        public Filtre GetFilter() => new Filtre
        {
            FilterName = Name,
            FilterValue1 = baslangic?.ToString("yyyy-MM-dd"),
            FilterValue2 = bitis?.ToString("yyyy-MM-dd"),
            FilterActive = baslangic.HasValue || bitis.HasValue
        };

        /// <summary>
        /// Takes this filter out of the parent's registrations.
        /// </summary>
        public void Dispose() => Parent?.Unregister(this);
    }
}
