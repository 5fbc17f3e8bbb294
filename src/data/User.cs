/*
 * Holds a clinic employee as sent by the server and answers permission checks from its Rights
 * code. GetRights casts that code to UserRights, and each check method compares the result. HEAD
 * and ADMINISTRATOR get storage, services and global scheduler rights. Every role but ASSISTANT
 * gets CRM write and confidential info, while CRM read and own scheduler events are open to all.
 * Fullname and FullFullname build display names from the three name parts.
 */
using Newtonsoft.Json;

namespace VetDesktop.data
{
    /// <summary>
    /// Сотрудник клиники.
    /// </summary>
    public class User : crm.data.Rights, scheduler.data.Rights
    {
        /// <summary>
        /// Роль сотрудника, которую назначает сервер.
        /// </summary>
        public enum UserRights
        {
            /// <summary>
            /// GetRights casts the raw code, so these values must keep their order. Any code
            /// outside 0 to 3 matches no member: the HEAD/ADMINISTRATOR checks deny it, and the
            /// not-ASSISTANT checks allow it.
            /// </summary>
            DOCTOR = 0,
            ASSISTANT = 1,
            HEAD = 2,
            ADMINISTRATOR = 3
        }

        [JsonProperty(PropertyName = "id")]
        public long Id { set; get; }

        [JsonProperty(PropertyName = "name")]
        public string Name { set; get; }

        [JsonProperty(PropertyName = "surname")]
        public string Surname { set; get; }

        [JsonProperty(PropertyName = "patronymic")]
        public string Patronymic { set; get; }

        [JsonProperty(PropertyName = "email")]
        public string Email { set; get; }

        /// <summary>
        /// Пароль передается только при регистрации.
        /// </summary>
        [JsonProperty(PropertyName = "password")]
        public string Password { set; get; }

        /// <summary>
        /// Телефон: 10 цифр без +7, 0 - не указан.
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public long Phone { set; get; }

        [JsonProperty(PropertyName = "rights")]
        public int Rights { set; get; }

        public User() { }

        public User(string name, string surname, string patronymic, string email, string password)
        {
            Name = name;
            Surname = surname;
            Patronymic = patronymic;
            Email = email;
            Password = password;
        }

        /// <summary>
        /// Фамилия и инициалы.
        /// </summary>
        public string Fullname
        {
            get
            {
                // Example: Surname "Smith", Name "Anna" and an empty Patronymic give "Smith A.";
                // empty parts are skipped, and a null Surname leaves only " A." with a leading
                // space.
                string fullname = Surname;
                if (!string.IsNullOrEmpty(Name)) fullname += " " + Name[0] + ".";
                if (!string.IsNullOrEmpty(Patronymic)) fullname += " " + Patronymic[0] + ".";
                return fullname;
            }
        }

        /// <summary>
        /// Фамилия, имя и отчество полностью.
        /// </summary>
        public string FullFullname
        {
            // Null parts join as empty strings, so Surname "Smith", Name null and Patronymic "B"
            // give "Smith  B" with two inner spaces; Trim only clears the ends.
            get { return string.Join(" ", new[] { Surname, Name, Patronymic }).Trim(); }
        }

        public UserRights GetRights()
        {
            return (UserRights)Rights;
        }

        /// <summary>
        /// Ревизия, удаление товара и отчет за период.
        /// </summary>
        public bool HasRootStorageRights()
        {
            return GetRights() == UserRights.HEAD || GetRights() == UserRights.ADMINISTRATOR;
        }

        public bool HasWriteServicesRights()
        {
            return GetRights() == UserRights.HEAD || GetRights() == UserRights.ADMINISTRATOR;
        }

        public bool HasWriteCrmRights()
        {
            return GetRights() != UserRights.ASSISTANT;
        }

        public bool HasReadCrmRights()
        {
            return true;
        }

        public bool CanSeeConfidentialInfo()
        {
            return GetRights() != UserRights.ASSISTANT;
        }

        public bool CanHandleGlobalSchedulerEvents()
        {
            return GetRights() == UserRights.HEAD || GetRights() == UserRights.ADMINISTRATOR;
        }

        public bool CanHandleOwnSchedulerEvents()
        {
            return true;
        }
    }
}
