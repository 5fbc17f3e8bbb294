using Newtonsoft.Json;
using System;

namespace VetDesktop.crm.data
{
    /// <summary>
    /// Исследование питомца: текст или JSON анализа, выбранного по заголовку.
    /// </summary>
    public class Examination
    {
        /// <summary>
        /// Идентификатор исследования.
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
        /// Название исследования.
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { set; get; }
        /// <summary>
        /// Содержимое: текст или JSON анализа.
        /// </summary>
        [JsonProperty(PropertyName = "content")]
        public string Content { set; get; }
        /// <summary>
        /// День и время создания записи.
        /// </summary>
        [JsonProperty(PropertyName = "created_at")]
        public long CreatedAt { set; get; }

        /// <summary>
        /// Конструктор создания записи исследования.
        /// </summary>
        /// <param name="pet">Индентификатор питомца.</param>
        /// <param name="client">Идентификатор владельца.</param>
        [JsonConstructor]
        public Examination(long pet, long client)
        {
            this.Pet = pet;
            this.Client = client;
            // Как у Visit: время создания ставится здесь, при чтении JSON его заменяет "created_at".
            CreatedAt = DateTimeOffset.Now.ToUnixTimeMilliseconds();
        }

        public DateTime CreatedAtStr
        {
            get
            {
                DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
                dateTime = dateTime.AddMilliseconds(CreatedAt);
                return dateTime.ToLocalTime();
            }
        }
        /// <summary>
        /// Можно ли изменить или удалить исследование: не позже двух полных суток после создания.
        /// </summary>
        public bool IsCanBeUpdated
        {
            get
            {
                long timeToday = DateTimeOffset.Now.ToUnixTimeMilliseconds();
                int valueDay = (int)((timeToday - CreatedAt) / 86400000L);
                return valueDay <= 2;
            }
        }
    }
}
