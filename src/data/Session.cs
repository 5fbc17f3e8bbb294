using Newtonsoft.Json;

namespace VetDesktop.data
{
    /// <summary>
    /// Сессия авторизованного пользователя.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Действительна ли сессия.
        /// </summary>
        [JsonProperty(PropertyName = "alive")]
        public bool Alive { set; get; }
        /// <summary>
        /// Токен, который передается в каждом запросе.
        /// </summary>
        [JsonProperty(PropertyName = "token")]
        public string Token { set; get; }
        /// <summary>
        /// Идентификатор пользователя, которому принадлежит сессия.
        /// </summary>
        [JsonProperty(PropertyName = "owner")]
        public long Owner { set; get; }
    }
}
