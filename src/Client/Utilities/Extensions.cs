/*
 * Static helpers for the client. They store a time of day as an offset from 1900-01-01 and read
 * query strings from the NavigationManager's current URI. Decimals are rounded either through
 * their string form or by scaling. Other helpers check an 11-digit number, make random letter
 * tokens, and generate and validate barcodes. BARKOD_URET and Ean13Ean8Kontrol both compute a
 * weighted mod-10 check digit, and BarkodKontrol relies on Ean13Ean8Kontrol for EAN8 and EAN13
 * input. No member keeps state.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Runtime;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Web;

namespace Client.Utilities
{
    public static class Extensions
    {
        /// <summary>
        /// Inverse of CreateTime: returns how far the date lies past 1900-01-01, so
        /// CreateTime(d.GetTime()) gives d back. An unset DateTime maps to a zero TimeSpan instead
        /// of a large negative one.
        /// </summary>
        public static TimeSpan GetTime(this DateTime date)
        {
            if (date == default(DateTime))
                return new TimeSpan();
            return date-new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// Drops the time of day; the result has DateTimeKind.Unspecified whatever the input's Kind
        /// was.
        /// </summary>
        public static DateTime GetDate(this DateTime date)
        {
           return new DateTime(date.Year, date.Month, date.Day);
        }
        public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)//bulunduðu haftanýn baþlangýcýný verir
        {
            // Days back to the requested weekday, kept in 0..6 by adding 7 before the modulo.
            // Example: Wednesday (3) with Monday (1) gives (7 + 2) % 7 = 2; Sunday (0) with Monday
            // gives 6, the Monday before.
            int diff = (7 + (dt.DayOfWeek - startOfWeek)) % 7;
            return dt.AddDays(-1 * diff).Date;
        }

        public static DateTime CreateTime(this TimeSpan time)
        {
            return new DateTime(1900, 1, 1) + time;
        }

        /// <summary>
        /// Parses the current URI's query each time it is called, so it always reflects the latest
        /// navigation.
        /// </summary>
        public static NameValueCollection QueryString(this NavigationManager navigationManager)
        {
            var uri = new Uri(navigationManager.Uri);
            return HttpUtility.ParseQueryString(uri.Query);
        }
        public static string QueryString(this NavigationManager navigationManager,string key)
        {
            // Returns null when the key is absent, following the NameValueCollection indexer.
            return QueryString(navigationManager)[key];
        }
        /// <summary>
        /// Rounds half up on the magnitude to basamak decimals (capped at 7) by cutting the
        /// number's string form, then restores the sign; basamak of zero or less returns the input
        /// unchanged.
        /// </summary>
        public static double Kurus(this double giren, int basamak = 2)
        {
            if (basamak > 7) basamak = 7;
            if (basamak <= 0) return giren;

            bool negatif = false;
            if (giren < 0)
            {
                negatif = true;
                giren = -giren;
            }

            string sayiStr = giren.ToString().Trim();

            // Bilimsel gösterim kontrolü
            if (sayiStr.Contains("E-"))
            {
                // ToString switches to exponent form for very small magnitudes, and this path
                // returns 0 for them.
                return 0;
            }

            // "." yerini bul
            int pIndex = sayiStr.IndexOf('.');
            if (pIndex == -1) // tam sayý girildiyse
            {
                return negatif ? -giren : giren;
            }

            string sol = sayiStr.Substring(0, pIndex).Trim();
            string sag = sayiStr.Substring(pIndex + 1).Trim();

            // Ondalýk kýsmý en az 8 basamaða tamamla
            sag = sag.PadRight(8, '0');
            sag = sag.Substring(0, basamak + 1);

            string sonDeger;
            // Example: 2.345 with basamak 2 keeps "345"; the third digit is 5, so 0.34 + 0.01 =
            // 0.35 and the result is 2.35. With 2.344 the else branch truncates to 2.34.
            if (int.Parse(sag.Substring(basamak, 1)) >= 5)
            {
                sag = sag.Substring(0, basamak);
                double ekle = double.Parse("0." + sag);

                // Builds the value of one unit in the last kept place, such as "0.01" for two
                // decimals.
                string stringBir = new string('0', basamak - 1);
                stringBir = "0." + stringBir + "1";

                ekle += double.Parse(stringBir);

                return negatif ? -(double.Parse(sol) + ekle) : double.Parse(sol) + ekle;
            }
            else
            {
                sag = sag.Substring(0, basamak);
                sonDeger = sol + "." + sag;
            }

            return negatif ? -double.Parse(sonDeger) : double.Parse(sonDeger);
        }
        /// <summary>
        /// Keeps basamak decimals (capped at 10, and 2 when zero or less) by scaling and casting to
        /// long, which drops the remaining fraction toward zero. Example: 2.129 with 2 gives 212.9,
        /// then 212, then 2.12. The Round to 9 places first removes floating error such as
        /// 212.99999999999997.
        /// </summary>
        public static double BasamakDuzelt(double deger, int basamak)
        {
            if (basamak > 10) basamak = 10;
            if (basamak <= 0) basamak = 2;
            double sonuc2;
            int basamaksayisi = basamak;
            double bolen = 0;
            long sonuc = 0;

            bolen = Math.Pow(10, (double)basamaksayisi);//10, 100, 1000 , 10000 

            sonuc = (long)Math.Round(bolen * deger, 9); //2.1*10=21
            sonuc2 = sonuc / bolen;

            return sonuc2;
        }
        public static bool TCKimlikDogrulama(this string KimlikNo)
        {
            int[] ATCno = new int[11];
            int C2;

            // Accepts only 11 characters, all single ASCII digits, with a nonzero first digit. The
            // last digit must equal the sum of the first ten modulo 10. Example: first ten digits
            // summing to 47 need a last digit of 7.
            if (KimlikNo.Length != 11)
                return false;

            // Rakam bilgileri bir diziye aktarýlýr 
            for (int i = 1; i <= KimlikNo.Length; i++)
            {
                if (!Numerik_mi(KimlikNo.Substring(i - 1, 1)))
                    return false;

                ATCno[i - 1] = Convert.ToInt32(KimlikNo.Substring(i - 1, 1));
                if (ATCno[0] == 0) return false;
            }

            int Hane = 0;
            for (int i = 0; i < 10; i++)
                Hane += ATCno[i];

            C2 = Hane % 10;

            if (C2 == ATCno[10])
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True only for a one-character string holding an ASCII digit; longer strings, signs and
        /// other Unicode digits fail.
        /// </summary>
        public static bool Numerik_mi(string s)
        {
            switch (s)
            {
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                    return true;
                default:
                    return false;
            }
        }
        public static string GenerateGuid()
        {
            // Picks 12 letters from a–z, each drawn independently with the cryptographic
            // RandomNumberGenerator; the result holds no dashes or hex digits.
            string result = new string(Enumerable.Repeat("abcdefghijklmnopqrstuvwxyz", 12)
              .Select(s => s[RandomNumberGenerator.GetInt32(s.Length)]).ToArray());

            return result;
        }
        /// <summary>
        /// Builds a barcode from digits of the current UTC tick count rearranged by fixed
        /// positions, then appends a mod-10 check digit. An unknown TIP returns the 13-digit
        /// rearrangement with no check digit.
        /// </summary>
        public static string BARKOD_URET(string TIP)
        {
            string STRKOD;
            long N = 0;
            int P = 0;
            byte SON = 0;
            if (string.IsNullOrEmpty(TIP)) TIP = "EAN13";
            STRKOD = DateTimeOffset.UtcNow.Ticks.ToString();
            STRKOD = STRKOD.Substring(0, 1) + STRKOD.Substring(8, 2) + STRKOD.Substring(3, 2) + STRKOD.Substring(0, 2) + STRKOD.Substring(11, 2) + STRKOD.Substring(14, 2) + STRKOD.Substring(17, 1) + STRKOD.Substring(16, 1);

            switch (TIP)
            {
                case "EAN8":
                    do
                    {
                        STRKOD = DateTimeOffset.UtcNow.Ticks.ToString();
                        STRKOD = STRKOD.Substring(0, 1) + STRKOD.Substring(2, 1) + STRKOD.Substring(11, 1) + STRKOD.Substring(13, 1) + STRKOD.Substring(14, 1) + STRKOD.Substring(15, 1) + STRKOD.Substring(16, 1);
                        N = 0;
                        for (P = 0; P < 7; P++)
                        {
                            N += (P % 2 == 0 ? 3 : 1) * int.Parse(STRKOD.Substring(P, 1));
                        }
                        // Rounds N up to the next multiple of ten; a multiple of ten itself gives
                        // 10, making the code one character too long, so the loop sleeps and draws
                        // new ticks.
                        SON = (byte)((N / 10 + 1) * 10 - N);
                        STRKOD = STRKOD.Substring(0, 7) + SON.ToString();
                        if (STRKOD.Length > 8)
                            System.Threading.Thread.Sleep(30);

                    } while (STRKOD.Length > 8);
                    break;
                case "EAN13":
                    do
                    {
                        STRKOD = DateTimeOffset.UtcNow.Ticks.ToString();
                        STRKOD = STRKOD.Substring(0, 1) + STRKOD.Substring(8, 2) + STRKOD.Substring(3, 2) + STRKOD.Substring(0, 2) + STRKOD.Substring(11, 2) + STRKOD.Substring(14, 2) + STRKOD.Substring(17, 1) + STRKOD.Substring(16, 1);
                        N = 0;
                        for (P = 0; P < 12; P++)
                        {
                            // Weights alternate 1, 3 from the first digit; for example N = 57
                            // gives 60 - 57 = 3.
                            N += (P % 2 == 0 ? 1 : 3) * int.Parse(STRKOD.Substring(P, 1));
                        }
                        SON = (byte)((N / 10 + 1) * 10 - N);
                        STRKOD = STRKOD.Substring(0, 12) + SON.ToString();
                        if (STRKOD.Length > 13) //EAN13 için error Exception
                        {
                            System.Threading.Thread.Sleep(30);
                            STRKOD = DateTimeOffset.UtcNow.Ticks.ToString();
                            STRKOD = STRKOD.Substring(6, 1) + STRKOD.Substring(8, 2) + STRKOD.Substring(3, 2) + STRKOD.Substring(0, 2) + STRKOD.Substring(11, 2) + STRKOD.Substring(14, 2) + STRKOD.Substring(17, 1) + STRKOD.Substring(16, 1);
                        }
                        else if (!STRKOD.StartsWith("0"))//EAN13 "0" Yazdýrýlamayacaði için "0" ile baþlayanlar tekrar üretilir
                            break;
                    } while (true);
                    break;
                case "EAN14":
                    // Works on the 13 characters built before the switch, weighting 3, 1 from the
                    // first digit and turning a check value of 10 into 0.
                    N = 0;
                    for (P = 0; P < 13; P++)
                    {
                        N += (P % 2 == 0 ? 3 : 1) * int.Parse(STRKOD.Substring(P, 1));
                    }
                    SON = (byte)((N / 10 + 1) * 10 - N);
                    if (SON == 10)
                        SON = 0;
                    STRKOD = STRKOD.Substring(0, 13) + SON.ToString();
                    break;
            }
            return STRKOD;
        }
        /// <summary>
        /// Returns a message and validity flag. Types it does not recognise pass with an empty
        /// message. EAN8 and EAN13 also need their last digit to equal the check digit computed by
        /// Ean13Ean8Kontrol.
        /// </summary>
        public static (string, bool) BarkodKontrol(string barkod, string tur)
        {
            int i;
            if (tur == "PLU")
            {
                if (barkod.Length != 4)
                    return ("PLU için Barkod 4 basamaklı olmalıdır.", false);

                if (!int.TryParse(barkod, out i))
                    return ("PLU için Barkod nümerik olmalıdır.", false);
            }
            else if (tur == "TERAZİ")
            {
                if (barkod.Length != 5 && barkod.Length != 6)
                    return ("TERAZİ için Barkod 5 veya 6 basamaklı olmalıdır.", false);

                if (!int.TryParse(barkod, out i))
                    return ("TERAZİ için Barkod nümerik olmalıdır.", false);
            }
            else if (tur == "INT2of5")
            {
                // Any nonzero length of ASCII digits passes; no check digit is tested for this
                // type.
                if (barkod.Length == 0 || !barkod.All(ch => ch >= '0' && ch <= '9'))
                    return ("Barkod nümerik olmalıdır.", false);
            }
            else if (tur == "EAN14")
            {
                if (barkod.Length != 14)
                    return ("Barkod 14 basamaklı olmalıdır.", false);

                if (!barkod.All(ch => ch >= '0' && ch <= '9'))
                    return ("Barkod nümerik olmalıdır.", false);
            }
            else if (tur == "EAN13")
            {
                if (barkod.Length != 13)
                    return ("Barkod 13 basamaklı olmalıdır.", false);

                if (!barkod.All(ch => ch >= '0' && ch <= '9'))
                    return ("Barkod nümerik olmalıdır.", false);

                if (Ean13Ean8Kontrol("EAN13", barkod).ToString() != barkod.Substring(12, 1))
                    return ("EAN13 formatında bir barkod olmalıdır.", false);

            }
            else if (tur == "EAN8")
            {
                if (barkod.Length != 8)
                    return ("Barkod 8 basamaklı olmalıdır.", false);

                if (!int.TryParse(barkod, out i))
                    return ("Barkod nümerik olmalıdır.", false);

                if (Ean13Ean8Kontrol("EAN8", barkod).ToString() != barkod.Substring(7, 1))
                    return ("EAN8 formatında bir barkod olmalıdır.", false);

            }
            return ("", true);
        }
        /// <summary>
        /// Computes the check digit from the first 7 (EAN8) or 12 (EAN13) digits, mapping 10 to 0
        /// so the result is one digit. An unknown tip returns 0. The caller must supply enough
        /// digits, because int.Parse throws on a non-digit.
        /// </summary>
        public static byte Ean13Ean8Kontrol(string tip, string barkod)
        {
            var BARKOD = barkod;
            long N = 0;
            int SON = 0;
            switch (tip)
            {
                case "EAN8":
                    N = 0;
                    for (int i = 1; i <= 7; i++)
                    {
                        var b = int.Parse(BARKOD.Substring(i - 1, 1));

                        // EAN8 weights odd positions by 3, counting from 1. Example: digits
                        // 1234567 give 3·(1+3+5+7) + (2+4+6) = 60, so the check value is 70 - 60 =
                        // 10, stored as 0.
                        if (i % 2 == 0)
                        {
                            N += b;
                        }
                        else
                        {
                            N += b * 3;
                        }
                    }
                    SON = (int)(((N / 10) + 1) * 10 - N);

                    if (SON == 10)
                        SON = 0;
                    break;
                case "EAN13":
                    N = 0;
                    for (int i = 1; i <= 12; i++)
                    {
                        int b = int.Parse(BARKOD.Substring(i - 1, 1));
                        // EAN13 puts the weight of 3 on even positions instead, which is the
                        // reverse of EAN8.
                        if (i % 2 == 0)
                        {
                            N += b * 3;
                        }
                        else
                        {
                            N += b;
                        }
                    }
                    SON = (int)(((N / 10) + 1) * 10 - N);
                    if (SON == 10)
                        SON = 0;
                    break;
            }
            return (byte)SON;
        }
    }
}
