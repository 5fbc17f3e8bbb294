/*
 * Maps a room's JSON id and name fields onto Id and Name for Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace VetDesktop.data
{
    /// <summary>
    /// Кабинет клиники.
    /// </summary>
    public class Room
    {
        [JsonProperty(PropertyName = "id")]
        public long Id { set; get; }

        [JsonProperty(PropertyName = "name")]
        public string Name { set; get; }
    }
}
