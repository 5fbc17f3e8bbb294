/*
 * Models one item in turnover as received in JSON and derives money values from it. Cost applies
 * the discount percent to Price, TotalCost multiplies that by the fractional quantity, and
 * DiscountValue gives the per-unit discount amount.
 */
using System;
using Newtonsoft.Json;

namespace VetDesktop.storage.data
{
    public class TurnoverContent
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; } 

        [JsonProperty(PropertyName = "barcode")]
        public string Barcode { get; set; }

        [JsonProperty(PropertyName = "total")]
        public float Total { get; set; }
        
        [JsonProperty(PropertyName = "updated_at")]
        public long UpdatedAt { get; set; }

        [JsonProperty(PropertyName = "price")]
        public int Price { get; set; }

        [JsonProperty(PropertyName = "discount")]
        public int Discount { get; set; }

        /// <summary>
        /// A barcode starting with NO_BARCODE is displayed as empty text, as in the other storage
        /// types.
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

        public int Cost
        {
            get
            {
                if (Discount != 0)
                {
                    // Price after discount percent, rounded up. Example: Price 199, Discount 15
                    // gives 199 * 85 / 100 = 169.15, which becomes 170. Multiplying first keeps a
                    // whole result whole: 110 at 10% gives 99, not 100.
                    return (int) Math.Ceiling(Price * (100 - Discount) / 100.0);   
                }
                return Price;
            }
        }
        
        /// <summary>
        /// Cost times the fractional Total, truncated toward zero by the cast: Cost 170 with Total
        /// 1.5 gives 255, and with Total 0.333 gives 56.61, which becomes 56.
        /// </summary>
        public int TotalCost
        {
            get { return (int) (Cost * Total); }
        }

        /// <summary>
        /// The discount amount per unit, rounded up on its own: Price 199 at 15% gives 29.85, which
        /// becomes 30.
        /// </summary>
        public int DiscountValue
        {
            get { return (int)Math.Ceiling(Price * Discount / 100.0); }
        }
        
        public override string ToString()
        {
            return Name + " | остаток - " + Total;
        }

    }
}
