using Newtonsoft.Json;

namespace VetDesktop.monitoring.data
{
    /// <summary>
    /// Строка почасового листа наблюдения.
    /// </summary>
    public class MonitorData
    {
        /// <summary>
        /// Час наблюдения.
        /// </summary>
        [JsonProperty(PropertyName = "hour")]
        public int Hour { set; get; }
        /// <summary>
        /// Температура.
        /// </summary>
        [JsonProperty(PropertyName = "temperature")]
        public string Temperature { set; get; }
        /// <summary>
        /// ЧСС.
        /// </summary>
        [JsonProperty(PropertyName = "heart_rate")]
        public string HeartRate { set; get; }
        /// <summary>
        /// ЧДД.
        /// </summary>
        [JsonProperty(PropertyName = "respiratory_rate")]
        public string RespiratoryRate { set; get; }
        /// <summary>
        /// АД.
        /// </summary>
        [JsonProperty(PropertyName = "arterial_pressure")]
        public string ArterialPressure { set; get; }
        /// <summary>
        /// Масса тела.
        /// </summary>
        [JsonProperty(PropertyName = "body_mass")]
        public string BodyMass { set; get; }
        /// <summary>
        /// Сознание.
        /// </summary>
        [JsonProperty(PropertyName = "consciousness")]
        public string Consciousness { set; get; }
        /// <summary>
        /// СНК.
        /// </summary>
        [JsonProperty(PropertyName = "capillary_filling_rate")]
        public string CapillaryFillingRate { set; get; }
        /// <summary>
        /// Кормление.
        /// </summary>
        [JsonProperty(PropertyName = "feeding")]
        public string Feeding { set; get; }
        /// <summary>
        /// Жажда.
        /// </summary>
        [JsonProperty(PropertyName = "thirst")]
        public string Thirst { set; get; }
        /// <summary>
        /// Диурез.
        /// </summary>
        [JsonProperty(PropertyName = "diuresis")]
        public string Diuresis { set; get; }
        /// <summary>
        /// Дефекация.
        /// </summary>
        [JsonProperty(PropertyName = "defecation")]
        public string Defecation { set; get; }
        /// <summary>
        /// Рвота.
        /// </summary>
        [JsonProperty(PropertyName = "vomiting")]
        public string Vomiting { set; get; }
        /// <summary>
        /// Судороги.
        /// </summary>
        [JsonProperty(PropertyName = "convulsions")]
        public string Convulsions { set; get; }
        /// <summary>
        /// Прогулка.
        /// </summary>
        [JsonProperty(PropertyName = "walk")]
        public string Walk { set; get; }
        /// <summary>
        /// Дополнительный столбец 0.
        /// </summary>
        [JsonProperty(PropertyName = "reserve0")]
        public string Reserve0 { set; get; }
        /// <summary>
        /// Дополнительный столбец 1.
        /// </summary>
        [JsonProperty(PropertyName = "reserve1")]
        public string Reserve1 { set; get; }
        /// <summary>
        /// Дополнительный столбец 2.
        /// </summary>
        [JsonProperty(PropertyName = "reserve2")]
        public string Reserve2 { set; get; }
        /// <summary>
        /// Дополнительный столбец 3.
        /// </summary>
        [JsonProperty(PropertyName = "reserve3")]
        public string Reserve3 { set; get; }
        /// <summary>
        /// Дополнительный столбец 4.
        /// </summary>
        [JsonProperty(PropertyName = "reserve4")]
        public string Reserve4 { set; get; }
        /// <summary>
        /// Дополнительный столбец 5.
        /// </summary>
        [JsonProperty(PropertyName = "reserve5")]
        public string Reserve5 { set; get; }
        /// <summary>
        /// Дополнительный столбец 6.
        /// </summary>
        [JsonProperty(PropertyName = "reserve6")]
        public string Reserve6 { set; get; }
        /// <summary>
        /// Дополнительный столбец 7.
        /// </summary>
        [JsonProperty(PropertyName = "reserve7")]
        public string Reserve7 { set; get; }
        /// <summary>
        /// Дополнительный столбец 8.
        /// </summary>
        [JsonProperty(PropertyName = "reserve8")]
        public string Reserve8 { set; get; }
        /// <summary>
        /// Дополнительный столбец 9.
        /// </summary>
        [JsonProperty(PropertyName = "reserve9")]
        public string Reserve9 { set; get; }
        /// <summary>
        /// Название дополнительного столбца 0 (только в первой строке).
        /// </summary>
        [JsonProperty(PropertyName = "reserve_name0")]
        public string ReserveName0 { set; get; }
        /// <summary>
        /// Название дополнительного столбца 1 (только в первой строке).
        /// </summary>
        [JsonProperty(PropertyName = "reserve_name1")]
        public string ReserveName1 { set; get; }
        /// <summary>
        /// Название дополнительного столбца 2 (только в первой строке).
        /// </summary>
        [JsonProperty(PropertyName = "reserve_name2")]
        public string ReserveName2 { set; get; }
        /// <summary>
        /// Название дополнительного столбца 3 (только в первой строке).
        /// </summary>
        [JsonProperty(PropertyName = "reserve_name3")]
        public string ReserveName3 { set; get; }
        /// <summary>
        /// Название дополнительного столбца 4 (только в первой строке).
        /// </summary>
        [JsonProperty(PropertyName = "reserve_name4")]
        public string ReserveName4 { set; get; }
        /// <summary>
        /// Название дополнительного столбца 5 (только в первой строке).
        /// </summary>
        [JsonProperty(PropertyName = "reserve_name5")]
        public string ReserveName5 { set; get; }
        /// <summary>
        /// Название дополнительного столбца 6 (только в первой строке).
        /// </summary>
        [JsonProperty(PropertyName = "reserve_name6")]
        public string ReserveName6 { set; get; }
        /// <summary>
        /// Название дополнительного столбца 7 (только в первой строке).
        /// </summary>
        [JsonProperty(PropertyName = "reserve_name7")]
        public string ReserveName7 { set; get; }
        /// <summary>
        /// Название дополнительного столбца 8 (только в первой строке).
        /// </summary>
        [JsonProperty(PropertyName = "reserve_name8")]
        public string ReserveName8 { set; get; }
        /// <summary>
        /// Название дополнительного столбца 9 (только в первой строке).
        /// </summary>
        [JsonProperty(PropertyName = "reserve_name9")]
        public string ReserveName9 { set; get; }
    }
}
