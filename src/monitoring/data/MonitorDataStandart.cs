using Newtonsoft.Json;

namespace VetDesktop.monitoring.data
{
    /// <summary>
    /// Данные стандартного листа наблюдения: показатели днём и ночью, терапия и комментарии.
    /// </summary>
    public class MonitorDataStandart
    {
        /// <summary>
        /// ЧДД днём.
        /// </summary>
        [JsonProperty(PropertyName = "respiratory_rate_day")]
        public string RespiratoryRateDay { set; get; }
        /// <summary>
        /// ЧСС днём.
        /// </summary>
        [JsonProperty(PropertyName = "heart_rate_day")]
        public string HeartRateDay { set; get; }
        /// <summary>
        /// АД днём.
        /// </summary>
        [JsonProperty(PropertyName = "arterial_pressure_day")]
        public string ArterialPressureDay { set; get; }
        /// <summary>
        /// Температура днём.
        /// </summary>
        [JsonProperty(PropertyName = "temperature_day")]
        public string TemperatureDay { set; get; }
        /// <summary>
        /// Тургор кожи днём.
        /// </summary>
        [JsonProperty(PropertyName = "skin_turgor_day")]
        public string SkinTurgorDay { set; get; }
        /// <summary>
        /// Слизистые днём.
        /// </summary>
        [JsonProperty(PropertyName = "membranese_day")]
        public string MembraneseDay { set; get; }
        /// <summary>
        /// СНК днём.
        /// </summary>
        [JsonProperty(PropertyName = "capillary_rate_day")]
        public string CapillaryRateDay { set; get; }
        /// <summary>
        /// ЧДД ночью.
        /// </summary>
        [JsonProperty(PropertyName = "respiratory_rate_night")]
        public string RespiratoryRateNight { set; get; }
        /// <summary>
        /// ЧСС ночью.
        /// </summary>
        [JsonProperty(PropertyName = "heart_rate_night")]
        public string HeartRateNight { set; get; }
        /// <summary>
        /// АД ночью.
        /// </summary>
        [JsonProperty(PropertyName = "arterial_pressure_night")]
        public string ArterialPressureNight { set; get; }
        /// <summary>
        /// Температура ночью.
        /// </summary>
        [JsonProperty(PropertyName = "temperature_night")]
        public string TemperatureNight { set; get; }
        /// <summary>
        /// Тургор кожи ночью.
        /// </summary>
        [JsonProperty(PropertyName = "skin_turgor_night")]
        public string SkinTurgorNight { set; get; }
        /// <summary>
        /// Слизистые ночью.
        /// </summary>
        [JsonProperty(PropertyName = "membranese_night")]
        public string MembraneseNight { set; get; }
        /// <summary>
        /// СНК ночью.
        /// </summary>
        [JsonProperty(PropertyName = "capillary_rate_night")]
        public string CapillaryRateNight { set; get; }
        /// <summary>
        /// Терапия.
        /// </summary>
        [JsonProperty(PropertyName = "therapy")]
        public string Therapy { set; get; }
        /// <summary>
        /// Лечение.
        /// </summary>
        [JsonProperty(PropertyName = "treatment")]
        public string Treatment { set; get; }
        /// <summary>
        /// Комментарии.
        /// </summary>
        [JsonProperty(PropertyName = "comments")]
        public string Comments { set; get; }
    }
}
