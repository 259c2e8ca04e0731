namespace Client.Utilities
{
    /// <summary>
    /// Fixed lists the cards and lists offer in their combo boxes, and the date ranges of the date
    /// filters.
    /// </summary>
    public static class Constants
    {
        public static string PageCloseWarningMessage => "Kaydedilmemiş değişiklikler var. Sayfayı kapatırsanız değişiklikler kaybolacak. Devam etmek istiyor musunuz?";

        /// <summary>
        /// Which price a document line takes first for the account or the item (satış / alış).
        /// </summary>
        public static Dictionary<int, string> FiyatPolitikasiList { get; } = new()
        {
            { 1, "Kart Fiyatı" },
            { 2, "Özel Fiyat 1" },
            { 3, "Özel Fiyat 2" },
            { 4, "Özel Fiyat 3" },
            { 5, "Özel Fiyat 4" },
            { 6, "Özel Fiyat 5" },
            { 7, "Özel Fiyat 6" },
            { 8, "Son İşlem Fiyatı" },
            { 9, "Fiyat Listesi" }
        };

        /// <summary>
        /// Recipe and work-order line types. The first is material (counted in the material total),
        /// the last lists only semi-finished items.
        /// </summary>
        public static Dictionary<short, string> SarfTurleri { get; } = new()
        {
            { 1, "Malzeme" },
            { 2, "Masraf" },
            { 3, "Yarı Mamul" }
        };

        /// <summary>
        /// Products of a recipe or work order: the first row is the product, the rest are
        /// semi-finished.
        /// </summary>
        public static Dictionary<short, string> MamulTurleri { get; } = new()
        {
            { 1, "Mamul" },
            { 2, "Yarı Mamul" }
        };

        /// <summary>
        /// How the raw material cost is entered: 1 in local currency (USD derived), 2 in USD (local
        /// derived).
        /// </summary>
        public static Dictionary<int, string> MaliyetTurleri { get; } = new()
        {
            { 1, "TL Bazlı" },
            { 2, "USD Bazlı" }
        };

        /// <summary>
        /// The recipe's akpas value.
        /// </summary>
        public static Dictionary<int, string> ProductionFilter { get; } = new()
        {
            { 1, "Aktif" },
            { 0, "Pasif" }
        };

        /// <summary>
        /// A work order's plan_durumu.
        /// </summary>
        public static Dictionary<short, string> PlanlanmaDurumlari { get; } = new()
        {
            { 0, "Planlanıyor" },
            { 1, "Planlandı" }
        };

        /// <summary>
        /// Levels of the item group tree (a group of level n has n - 1 parents).
        /// </summary>
        public static Dictionary<int, int> StokGrupList { get; } = new()
        {
            { 1, 1 },
            { 2, 2 },
            { 3, 3 },
            { 4, 4 }
        };

        /// <summary>
        /// The ready date ranges, keyed by DateSelectionFilterEnum, computed from today each time.
        /// Both ends are dates (midnight), as the custom ranges the pages build.
        /// </summary>
        public static List<KeyValuePair<int, Tuple<string, DateTime, DateTime>>> GetDateSelectionDates()
        {
            DateTime bugun = DateTime.Today;
            int haftaGunu = ((int)bugun.DayOfWeek + 6) % 7;
            DateTime haftaBasi = bugun.AddDays(-haftaGunu);
            DateTime ayBasi = new DateTime(bugun.Year, bugun.Month, 1);
            DateTime ceyrekBasi = new DateTime(bugun.Year, (bugun.Month - 1) / 3 * 3 + 1, 1);
            DateTime yilBasi = new DateTime(bugun.Year, 1, 1);

            return new List<KeyValuePair<int, Tuple<string, DateTime, DateTime>>>
            {
                Aralik(DateSelectionFilterEnum.Today, "Bugün", bugun, bugun),
                Aralik(DateSelectionFilterEnum.Yesterday, "Dün", bugun.AddDays(-1), bugun.AddDays(-1)),
                Aralik(DateSelectionFilterEnum.ThisWeek, "Bu Hafta", haftaBasi, haftaBasi.AddDays(6)),
                Aralik(DateSelectionFilterEnum.LastWeek, "Geçen Hafta", haftaBasi.AddDays(-7), haftaBasi.AddDays(-1)),
                Aralik(DateSelectionFilterEnum.Last7Days, "Son 7 Gün", bugun.AddDays(-6), bugun),
                Aralik(DateSelectionFilterEnum.ThisMonth, "Bu Ay", ayBasi, ayBasi.AddMonths(1).AddDays(-1)),
                Aralik(DateSelectionFilterEnum.LastMonth, "Geçen Ay", ayBasi.AddMonths(-1), ayBasi.AddDays(-1)),
                Aralik(DateSelectionFilterEnum.Last30Days, "Son 30 Gün", bugun.AddDays(-29), bugun),
                Aralik(DateSelectionFilterEnum.ThisQuarter, "Bu Çeyrek", ceyrekBasi, ceyrekBasi.AddMonths(3).AddDays(-1)),
                Aralik(DateSelectionFilterEnum.LastQuarter, "Geçen Çeyrek", ceyrekBasi.AddMonths(-3), ceyrekBasi.AddDays(-1)),
                Aralik(DateSelectionFilterEnum.Last3Months, "Son 3 Ay", bugun.AddMonths(-3).AddDays(1), bugun),
                Aralik(DateSelectionFilterEnum.Last6Months, "Son 6 Ay", bugun.AddMonths(-6).AddDays(1), bugun),
                Aralik(DateSelectionFilterEnum.Last12Months, "Son 12 Ay", bugun.AddYears(-1).AddDays(1), bugun),
                Aralik(DateSelectionFilterEnum.ThisYear, "Bu Yıl", yilBasi, yilBasi.AddYears(1).AddDays(-1)),
                Aralik(DateSelectionFilterEnum.LastYear, "Geçen Yıl", yilBasi.AddYears(-1), yilBasi.AddDays(-1))
            };
        }

        /// <summary>
        /// The range the transaction lists open with: this year.
        /// </summary>
        public static KeyValuePair<int, Tuple<string, DateTime, DateTime>> GetDefaultSelectedDate()
        {
            return GetDateSelectionDates().First(x => x.Key == (int)DateSelectionFilterEnum.ThisYear);
        }

        private static KeyValuePair<int, Tuple<string, DateTime, DateTime>> Aralik(DateSelectionFilterEnum tur, string ad, DateTime baslangic, DateTime bitis)
        {
            return new KeyValuePair<int, Tuple<string, DateTime, DateTime>>((int)tur, Tuple.Create(ad, baslangic.Date, bitis.Date));
        }
    }

    /// <summary>
    /// Keys of Constants.GetDateSelectionDates.
    /// </summary>
    public enum DateSelectionFilterEnum
    {
        Today = 1,
        Yesterday = 2,
        ThisWeek = 3,
        LastWeek = 4,
        Last7Days = 5,
        ThisMonth = 6,
        LastMonth = 7,
        Last30Days = 8,
        ThisQuarter = 9,
        LastQuarter = 10,
        Last3Months = 11,
        Last6Months = 12,
        Last12Months = 13,
        ThisYear = 14,
        LastYear = 15
    }
}
