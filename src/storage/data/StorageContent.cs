/*
 * Holds one stock item as it is read from or sent to the server in JSON, plus two display helpers:
 * BarcodeStr hides placeholder barcodes and ToString gives the name with the remaining total. Two
 * instances are equal when they have the same runtime type and share Id, whatever their other
 * fields hold.
 */
using System;
using Newtonsoft.Json;

namespace VetDesktop.storage.data
{
    public class StorageContent
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; } 

        [JsonProperty(PropertyName = "barcode")]
        public string Barcode { get; set; }

        [JsonProperty(PropertyName = "total")]
        public float Total { get; set; }

        [JsonProperty(PropertyName = "min")]
        public int Min { get; set; }
        
        [JsonProperty(PropertyName = "created_at")]
        public long CreatedAt { get; set; }
            
        [JsonProperty(PropertyName = "updated_at")]
        public long UpdatedAt { get; set; }

        [JsonProperty(PropertyName = "price")]
        public int Price { get; set; }

        [JsonProperty(PropertyName = "discount")]
        public int Discount { get; set; }

        /// <summary>
        /// A barcode beginning with NO_BARCODE is shown as empty text; any other barcode is
        /// returned unchanged.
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
        /// This property has no JSON name attribute; TurnoverContentAuditDialog sends its value as
        /// the turnover quantity.
        /// </summary>
        public float TurnoverTotal { get; set; }

        /// <summary>
        /// There is no parameterless constructor, so Json.NET builds instances through this one,
        /// matching name and barcode to the JSON keys, and then sets the remaining properties.
        /// </summary>
        public StorageContent(string name, string barcode)
        {
            Name = name;
            Barcode = barcode;
        }
        
        /// <summary>
        /// Compares by Id only, so two items with the same Id but different names or totals count
        /// as equal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            StorageContent c = (StorageContent) obj;
            return Id == c.Id;
        }

        public override string ToString()
        {
            return Name + " | остаток - " + Total;
        }

    }
}
