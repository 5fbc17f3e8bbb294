/*
 * Maps the snake_case keys of a storage event's JSON onto properties for Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace VetDesktop.storage.data
{
    internal class StorageEvent
    {
		[JsonProperty("id")]                public long Id    { get; set; }
        [JsonProperty("content")]           public string Content  { get; set; }
        [JsonProperty("created_at")]        public long CreatedAt    { get; set; }
        [JsonProperty("count")]             public float Count    { get; set; }
        [JsonProperty("event_type")]        public int EventType   { get; set; }
        [JsonProperty("owner")]             public long Owner { get; set; }

        /// <summary>
        /// With the constructor private, code outside the class cannot create one with new.
        /// </summary>
        private StorageEvent()
        {
        }
    }
}
