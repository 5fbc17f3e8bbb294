/*
 * String helpers: a check of e-mail shape, phone digits turned into a number, a capital first
 * letter, and the Russian noun form that follows a number.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace VetDesktop.utils
{
    /// <summary>
    /// Работа со строками.
    /// </summary>
    public static class TextUtils
    {
        public static bool IsEmpty(string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }

        public static bool IsValidEmailAddress(string email)
        {
            return email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// Телефон из маски "+7 (000) 000-00-00" в 10 цифр без +7; пустой - 0.
        /// </summary>
        public static long ConvertPhoneToLong(string phone)
        {
            if (phone == null) return 0;
            string digits = new string(phone.Where(char.IsDigit).ToArray());
            // For "+7 (912) 345-67-89" the digits are 79123456789, and dropping the leading
            // country 7 gives 9123456789.
            if (phone.TrimStart().StartsWith("+7")) digits = digits.Substring(1);
            return digits.Length == 0 ? 0 : long.Parse(digits);
        }

        public static string FirstCharToUpper(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return char.ToUpper(text[0]) + text.Substring(1);
        }

        /// <summary>
        /// Склонение слова после числа: 1 год, 2 года, 5 лет.
        /// </summary>
        public static string GetDeclension(int number, string nominative, string genitive, string plural)
        {
            // Only the last two digits count: 111 and 12 give the plural, 21 the nominative and 23
            // the genitive.
            number = System.Math.Abs(number) % 100;
            if (number >= 11 && number <= 14) return plural;
            switch (number % 10)
            {
                case 1: return nominative;
                case 2:
                case 3:
                case 4: return genitive;
                default: return plural;
            }
        }
    }
}
