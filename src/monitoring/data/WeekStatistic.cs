using Newtonsoft.Json;
using System.Collections.Generic;

namespace VetDesktop.monitoring.data
{
    /// <summary>
    /// Загрузка сотрудника за неделю.
    /// </summary>
    public class WeekStatistic
    {
        /// <summary>
        /// Идентификатор сотрудника.
        /// </summary>
        [JsonProperty(PropertyName = "owner")]
        public long Owner { set; get; }
        /// <summary>
        /// Семь дней недели, с понедельника по воскресенье.
        /// </summary>
        [JsonProperty(PropertyName = "week")]
        public List<DayStatistic> Week { set; get; }
    }
}
