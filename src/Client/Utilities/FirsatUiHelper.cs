using System.Globalization;

namespace Client.Utilities
{
    /// <summary>
    /// How a person shows on the opportunity cards: initials in a coloured circle.
    /// </summary>
    public static class FirsatUiHelper
    {
        private static readonly string[] renkler =
        {
            "#1b84ff", "#17c653", "#f6b100", "#f8285a", "#7239ea", "#00a3ff", "#e4572e", "#2d9cdb", "#0bb783", "#8950fc"
        };

        private static readonly CultureInfo tr = new("tr-TR");

        /// <summary>
        /// Upper-case first letters of the first and last word: "ayşe nur kaya" gives "AK", "Ali"
        /// gives "A", an empty name gives "".
        /// </summary>
        public static string Kisalt(string adSoyad)
        {
            var kelimeler = (adSoyad ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (kelimeler.Length == 0)
                return string.Empty;
            string ilk = kelimeler[0][..1];
            string son = kelimeler.Length > 1 ? kelimeler[^1][..1] : string.Empty;
            return (ilk + son).ToUpper(tr);
        }

        /// <summary>
        /// The same name always gets the same colour of the palette.
        /// </summary>
        public static string AvatarRenkUret(string adSoyad)
        {
            uint h = 17;
            foreach (char c in (adSoyad ?? string.Empty).Trim().ToLower(tr))
                h = unchecked(h * 31 + c);
            return renkler[h % (uint)renkler.Length];
        }
    }
}
