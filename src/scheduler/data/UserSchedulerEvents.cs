using Newtonsoft.Json;
using System.Collections.Generic;

namespace VetDesktop.scheduler.data
{
    /// <summary>
    /// Записи одного сотрудника.
    /// </summary>
    public class UserSchedulerEvents
    {
        /// <summary>
        /// Идентификатор сотрудника.
        /// </summary>
        [JsonProperty(PropertyName = "owner")]
        public long Owner { set; get; }
        /// <summary>
        /// Записи сотрудника.
        /// </summary>
        [JsonProperty(PropertyName = "events")]
        public List<SchedulerEvent> Events { set; get; }
    }
}
