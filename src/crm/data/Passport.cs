using Newtonsoft.Json;
using System;
using VetDesktop.utils;

namespace VetDesktop.crm.data
{
    /// <summary>
    /// Паспорт клиента.
    /// </summary>
    public class Passport : IEquatable<Passport>
    {
        /// <summary>
        /// Число цифр серии и номера.
        /// </summary>
        public const int SERIES_LENGHT = 4;
        public const int NUMBER_LENGHT = 6;

        /// <summary>
        /// Серия: строка, чтобы не терять ведущие нули.
        /// </summary>
        [JsonProperty(PropertyName = "series")]
        public string Series { set; get; }
        /// <summary>
        /// Номер: строка, чтобы не терять ведущие нули.
        /// </summary>
        [JsonProperty(PropertyName = "number")]
        public string Number { set; get; }
        /// <summary>
        /// Код подразделения (0 - не указан).
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public int Code { set; get; }
        /// <summary>
        /// Кем выдан.
        /// </summary>
        [JsonProperty(PropertyName = "place")]
        public string Place { set; get; }
        /// <summary>
        /// Дата выдачи (мс от начала эпохи, 0 - не указана).
        /// </summary>
        [JsonProperty(PropertyName = "date")]
        public long Date { set; get; }

        /// <summary>
        /// Дата выдачи строкой; пустая, если дата не указана.
        /// </summary>
        public string DateStr => Date == 0 ? string.Empty : DateUtils.ConvertLongToDateTime(Date).ToShortDateString();

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public Passport()
        {

        }

        /// <summary>
        /// Сравнивает два паспорта по значениям полей.
        /// </summary>
        public bool Equals(Passport other) => other != null &&
                Series == other.Series &&
                Number == other.Number &&
                Code == other.Code &&
                Place == other.Place &&
                Date == other.Date;
    }
}
