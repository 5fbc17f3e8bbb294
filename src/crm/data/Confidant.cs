using Newtonsoft.Json;
using System;

namespace VetDesktop.crm.data
{
    /// <summary>
    /// Доверенное лицо клиента.
    /// </summary>
    public class Confidant : ICloneable, IEquatable<Confidant>
    {
        /// <summary>
        /// Идентификатор доверенного лица.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public long Id { set; get; }
        /// <summary>
        /// Фамилия.
        /// </summary>
        [JsonProperty(PropertyName = "surname")]
        public string Surname { set; get; }
        /// <summary>
        /// Имя.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { set; get; }
        /// <summary>
        /// Отчество.
        /// </summary>
        [JsonProperty(PropertyName = "patronymic")]
        public string Patronymic { set; get; }
        /// <summary>
        /// Телефон: 10 цифр без +7.
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public long Phone { set; get; }
        /// <summary>
        /// Пол: 1 - мужской, 2 - женский.
        /// </summary>
        [JsonProperty(PropertyName = "sex")]
        public int Sex { set; get; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public Confidant()
        {

        }

        /// <summary>
        /// Создает поверхностную копию доверенного лица.
        /// </summary>
        public object Clone() => MemberwiseClone();
        /// <summary>
        /// Сравнивает два доверенных лица по значениям полей.
        /// </summary>
        public bool Equals(Confidant other) => other != null &&
                Id == other.Id &&
                Surname == other.Surname &&
                Name == other.Name &&
                Patronymic == other.Patronymic &&
                Phone == other.Phone &&
                Sex == other.Sex;
    }
}
