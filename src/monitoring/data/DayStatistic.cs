using Newtonsoft.Json;

namespace VetDesktop.monitoring.data
{
    /// <summary>
    /// Загрузка сотрудника за день.
    /// </summary>
    public class DayStatistic
    {
        /// <summary>
        /// Число записей.
        /// </summary>
        [JsonProperty(PropertyName = "count")]
        public int Count { set; get; }
        /// <summary>
        /// Есть запись о выходном (тип 7).
        /// </summary>
        [JsonProperty(PropertyName = "is_holiday")]
        public bool IsHoliday { set; get; }
        /// <summary>
        /// Есть запись об отпуске (тип 8).
        /// </summary>
        [JsonProperty(PropertyName = "is_vacation")]
        public bool IsVacation { set; get; }
        /// <summary>
        /// Идентификатор сотрудника.
        /// </summary>
        [JsonProperty(PropertyName = "owner")]
        public long Owner { set; get; }
        /// <summary>
        /// Начало дня.
        /// </summary>
        [JsonProperty(PropertyName = "start")]
        public long Start { set; get; }
        /// <summary>
        /// Конец дня.
        /// </summary>
        [JsonProperty(PropertyName = "end")]
        public long End { set; get; }
    }
}
