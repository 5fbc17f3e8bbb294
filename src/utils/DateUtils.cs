using System;

namespace VetDesktop.utils
{
    /// <summary>
    /// Даты и время: сервер хранит время в миллисекундах от начала эпохи Unix.
    /// </summary>
    public static class DateUtils
    {
        /// <summary>
        /// Местное (или UTC) время в миллисекунды Unix.
        /// </summary>
        public static long ConvertDateTimeToLong(DateTime dateTime)
        {
            return new DateTimeOffset(dateTime).ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// Миллисекунды Unix в местное время.
        /// </summary>
        public static DateTime ConvertLongToDateTime(long milliseconds)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime;
        }

        public static DateTime GetDateTimeStartDay(DateTime dateTime)
        {
            return dateTime.Date;
        }

        /// <summary>
        /// Последняя миллисекунда того же дня.
        /// </summary>
        public static DateTime GetDateTimeEndDay(DateTime dateTime)
        {
            return dateTime.Date.AddDays(1).AddMilliseconds(-1);
        }

        public static DateTime StartOfWeek(DateTime dateTime, DayOfWeek startOfWeek)
        {
            int diff = (7 + (dateTime.DayOfWeek - startOfWeek)) % 7;
            return dateTime.Date.AddDays(-diff);
        }

        public static DateTime EndOfWeek(DateTime dateTime, DayOfWeek startOfWeek)
        {
            return GetDateTimeEndDay(StartOfWeek(dateTime, startOfWeek).AddDays(6));
        }

        public static DateTime FirstDayOfMonth(DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, 1);
        }

        /// <summary>
        /// Конец последнего дня месяца.
        /// </summary>
        public static DateTime LastDayOfMonth(DateTime dateTime)
        {
            return GetDateTimeEndDay(FirstDayOfMonth(dateTime).AddMonths(1).AddDays(-1));
        }
    }
}
