using Newtonsoft.Json;
using System.Collections.Generic;
using VetDesktop.api;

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
        /// Фамилия и инициалы сотрудника из списка сотрудников.
        /// </summary>
        public string OwnerName => VetService.Users.Find(user => user.Id == Owner)?.Fullname;
        /// <summary>
        /// Семь дней недели, с понедельника по воскресенье.
        /// </summary>
        [JsonProperty(PropertyName = "week")]
        public List<DayStatistic> Week { set; get; }
    }
}
