using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;

namespace VetDesktop.crm.data
{
    /// <summary>
    /// Клиент - владелец животных.
    /// </summary>
    public class Client : ICloneable
    {
        /// <summary>
        /// Идентификатор клиента.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public long ClientId { set; get; }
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
        /// Другие телефоны.
        /// </summary>
        [JsonProperty(PropertyName = "other_phones")]
        public string OtherPhones { set; get; }
        /// <summary>
        /// Электронная почта.
        /// </summary>
        [JsonProperty(PropertyName = "email")]
        public string Email { set; get; }
        /// <summary>
        /// День рождения клиента (мс от начала эпохи, 0 - не указан).
        /// </summary>
        [JsonProperty(PropertyName = "birthday")]
        public long Birthday { set; get; }
        /// <summary>
        /// Пол: 1 - мужской, 2 - женский.
        /// </summary>
        [JsonProperty(PropertyName = "sex")]
        public int Sex { set; get; }
        /// <summary>
        /// Адрес.
        /// </summary>
        [JsonProperty(PropertyName = "address")]
        public Address Address { set; get; }
        /// <summary>
        /// Паспорт.
        /// </summary>
        [JsonProperty(PropertyName = "passport")]
        public Passport Passport { set; get; }
        /// <summary>
        /// Животные клиента.
        /// </summary>
        [JsonProperty(PropertyName = "pets")]
        public ObservableCollection<Pet> Pets { set; get; }
        /// <summary>
        /// Доверенные лица.
        /// </summary>
        [JsonProperty(PropertyName = "confidants")]
        public ObservableCollection<Confidant> Confidants { set; get; }

        /// <summary>
        /// Фамилия, имя и отчество.
        /// </summary>
        public string Fullname => string.Format("{0} {1} {2}", Surname, Name, Patronymic).Trim();
        /// <summary>
        /// Фамилия и инициалы.
        /// </summary>
        public string ShortName
        {
            get
            {
                string shortName = Surname;
                if (!string.IsNullOrEmpty(Name)) shortName += " " + Name[0] + ".";
                if (!string.IsNullOrEmpty(Patronymic)) shortName += " " + Patronymic[0] + ".";
                return shortName;
            }
        }
        /// <summary>
        /// Телефон в виде "+7 (912) 345-67-89".
        /// </summary>
        public string PhoneStr => Phone.ToString("+7 (000) 000-00-00");

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public Client()
        {

        }

        /// <summary>
        /// Конструктор нового клиента.
        /// </summary>
        public Client(string name, string surname, string patronymic, long phone, string otherPhones, string email, long birthday, int sex)
        {
            Name = name;
            Surname = surname;
            Patronymic = patronymic;
            Phone = phone;
            OtherPhones = otherPhones;
            Email = email;
            Birthday = birthday;
            Sex = sex;
        }

        /// <summary>
        /// Создает поверхностную копию клиента.
        /// </summary>
        public object Clone() => MemberwiseClone();
    }
}
