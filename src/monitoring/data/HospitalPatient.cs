using Newtonsoft.Json;
using VetDesktop.crm.data;

namespace VetDesktop.monitoring.data
{
    /// <summary>
    /// Животное в стационаре.
    /// </summary>
    public class HospitalPatient
    {
        /// <summary>
        /// Идентификатор владельца.
        /// </summary>
        [JsonProperty(PropertyName = "owner")]
        public long Owner { set; get; }
        /// <summary>
        /// Идентификатор питомца.
        /// </summary>
        [JsonProperty(PropertyName = "pet")]
        public long Pet { set; get; }
        /// <summary>
        /// Кличка.
        /// </summary>
        [JsonProperty(PropertyName = "nickname")]
        public string Nickname { set; get; }
        /// <summary>
        /// Имя владельца.
        /// </summary>
        [JsonProperty(PropertyName = "client_name")]
        public string ClientName { set; get; }
        /// <summary>
        /// С какого времени в стационаре (ставит сервер).
        /// </summary>
        [JsonProperty(PropertyName = "since")]
        public long Since { set; get; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public HospitalPatient()
        {

        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="pet">Питомец.</param>
        /// <param name="client">Владелец.</param>
        public HospitalPatient(Pet pet, Client client)
        {
            Owner = client.ClientId;
            Pet = pet.Id;
            Nickname = pet.Nickname;
            ClientName = client.Fullname;
        }
    }
}
