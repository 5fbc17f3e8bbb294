/*
 * Describes one stock line for a report, as deserialized from JSON. It carries the quantities in
 * Total, Initial, End, Added and Taken, an audit flag, and two read-only strings for display.
 */
using Newtonsoft.Json;

namespace VetDesktop.storage.data
{
    public class StorageInfo
    {
        [JsonProperty(PropertyName = "id")]
        public long Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "barcode")]
        public string Barcode { get; set; }

        [JsonProperty(PropertyName = "total")]
        public float Total { get; set; }
        
        [JsonProperty(PropertyName = "initial")]
        public float Initial { get; set; }
        
        [JsonProperty(PropertyName = "end")]
        public float End { get; set; }
        
        [JsonProperty(PropertyName = "added")]
        public float Added { get; set; }
        
        [JsonProperty(PropertyName = "taken")]
        public float Taken { get; set; }
        
        [JsonProperty(PropertyName = "audit")]
        public bool Audit { get; set; }

        /// <summary>
        /// Same rule as StorageContent: a barcode starting with NO_BARCODE is displayed as empty
        /// text.
        /// </summary>
        public string BarcodeStr
        {
            get
            {
                if (Barcode.StartsWith("NO_BARCODE"))
                {
                    return "";
                }
                return Barcode;
            }
        }

        /// <summary>
        /// Shows a check mark when Audit is true and empty text otherwise, so a grid column can
        /// display it directly.
        /// </summary>
        public string AuditStr
        {
            get
            {
                if (Audit)
                {
                    return "✔";
                }
                return "";
            }
        }
    }
}
