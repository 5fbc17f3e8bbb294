/*
 * Checks the text and date helpers against fixed inputs, including the empty and null cases.
 */
using System;
using VetDesktop.utils;
using Xunit;

namespace VetDesktop.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void TextRules()
        {
            // Spaces, brackets, dashes and the leading +7 are dropped, leaving ten digits. Empty
            // text gives 0.
            Assert.Equal(9123456789, TextUtils.ConvertPhoneToLong("+7 (912) 345-67-89"));
            Assert.Equal(0, TextUtils.ConvertPhoneToLong(""));
            Assert.True(TextUtils.IsEmpty(null));
            Assert.True(TextUtils.IsValidEmailAddress("vet@clinic.ru"));
            // An address whose domain has no dot is rejected.
            Assert.False(TextUtils.IsValidEmailAddress("vet@clinic"));
            Assert.Null(TextUtils.FirstCharToUpper(null));
            Assert.Equal("Кот", TextUtils.FirstCharToUpper("кот"));
            // The form is chosen by the number: 1 and 21 take the first form, 3 the second, and 5
            // and 12 the third (12 falls in the teens).
            Assert.Equal(new[] { "год", "года", "лет", "лет", "год" },
                Array.ConvertAll(new[] { 1, 3, 5, 12, 21 }, n => TextUtils.GetDeclension(n, "год", "года", "лет")));
        }

        [Fact]
        public void DateRules()
        {
            var sunday = new DateTime(2026, 3, 15, 18, 30, 0);
            // A Sunday evening maps back to the Monday six days earlier at midnight. EndOfWeek
            // from that Monday gives that Sunday's last millisecond.
            Assert.Equal(new DateTime(2026, 3, 9), DateUtils.StartOfWeek(sunday, DayOfWeek.Monday));
            Assert.Equal(new DateTime(2026, 3, 15, 23, 59, 59, 999), DateUtils.EndOfWeek(new DateTime(2026, 3, 9), DayOfWeek.Monday));
            Assert.Equal(new DateTime(2026, 2, 28, 23, 59, 59, 999), DateUtils.LastDayOfMonth(new DateTime(2026, 2, 10)));
            Assert.Equal(sunday, DateUtils.ConvertLongToDateTime(DateUtils.ConvertDateTimeToLong(sunday)));
            // The Unix epoch in UTC converts to 0, and the line above checks that a round trip
            // returns the same time.
            Assert.Equal(0, DateUtils.ConvertDateTimeToLong(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)));
        }
    }
}
