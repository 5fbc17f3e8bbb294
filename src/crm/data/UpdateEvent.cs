/*
 * Maps a JSON event record onto typed properties: its id, owner, client, numeric event type, text
 * content and creation time.
 */
using Newtonsoft.Json;

namespace VetDesktop.crm.data
{
    internal class UpdateEvent
    {
        [JsonProperty(PropertyName = "id")]
        public long EventId { get; set;}
        [JsonProperty(PropertyName = "owner")]
        public long Owner { get; set;}
        [JsonProperty(PropertyName = "client")]
        public long Client { get; set;}
        [JsonProperty(PropertyName = "event_type")]
        public int EventType { get; set;}
        [JsonProperty(PropertyName = "content")]
        public string Content { get; set;}
        [JsonProperty(PropertyName = "created_at")]
        public long CreatedAt { get; set;}

        /// <summary>
        /// Being private, this constructor lets only the class itself or reflection create
        /// instances, as Json.NET does when no public constructor exists.
        /// </summary>
        private UpdateEvent()
        {

        }
    }
}
