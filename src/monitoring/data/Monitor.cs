using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using VetDesktop.utils;

namespace VetDesktop.monitoring.data
{
    /// <summary>
    /// Лист наблюдения за животным в стационаре за один день.
    /// </summary>
    public class Monitor
    {
        /// <summary>
        /// Идентификатор листа.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public long Id { set; get; }
        /// <summary>
        /// Идентификатор врача.
        /// </summary>
        [JsonProperty(PropertyName = "doctor")]
        public long Doctor { set; get; }
        /// <summary>
        /// Идентификатор владельца.
        /// </summary>
        [JsonProperty(PropertyName = "client")]
        public long Client { set; get; }
        /// <summary>
        /// Идентификатор питомца.
        /// </summary>
        [JsonProperty(PropertyName = "pet")]
        public long Pet { set; get; }
        /// <summary>
        /// День наблюдения.
        /// </summary>
        [JsonProperty(PropertyName = "date")]
        public long Date { set; get; }
        /// <summary>
        /// Вид листа: 1 - стандартный (MonitorData), 0 - почасовой (Data).
        /// </summary>
        [JsonProperty(PropertyName = "kind")]
        public int Kind { set; get; }
        /// <summary>
        /// Почасовые строки; имена дополнительных столбцов хранятся в первой строке.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public List<MonitorData> Data { set; get; }
        /// <summary>
        /// Данные стандартного листа.
        /// </summary>
        [JsonProperty(PropertyName = "monitor_data")]
        public MonitorDataStandart MonitorData { set; get; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public Monitor()
        {

        }

        /// <summary>
        /// Конструктор нового листа.
        /// A standard sheet (kind 1) starts with empty data, so its dialog has a record to edit.
        /// </summary>
        /// <param name="doctor">Идентификатор врача.</param>
        /// <param name="client">Идентификатор владельца.</param>
        /// <param name="pet">Идентификатор питомца.</param>
        /// <param name="date">День наблюдения.</param>
        /// <param name="kind">Вид листа.</param>
        public Monitor(long doctor, long client, long pet, DateTime date, int kind)
        {
            Doctor = doctor;
            Client = client;
            Pet = pet;
            Date = DateUtils.ConvertDateTimeToLong(date);
            Kind = kind;
            if (kind == 1)
            {
                MonitorData = new MonitorDataStandart();
            }
        }
    }
}
