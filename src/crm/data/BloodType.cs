/*
 * Holds blood type results for cats and for dogs in two classes of string properties, serialized
 * by Json.NET under keys equal to the property names.
 */
using Newtonsoft.Json;
using System;
using System.Windows;
using VetDesktop.utils;

namespace VetDesktop.crm.data
{
    /// <summary>
    /// The class has no access modifier, so it is internal to this assembly.
    /// </summary>
    class BloodTypeCat
    {
        [JsonProperty(PropertyName = "A")]
        public String A { set; get; }

        [JsonProperty(PropertyName = "B")]
        public String B { set; get; }

        [JsonProperty(PropertyName = "AB")]
        public String AB { set; get; }

        public BloodTypeCat() { }
    }

    class BloodTypeDog
    {
        [JsonProperty(PropertyName = "DEA11")]
        public String DEA11 { set; get; }

        [JsonProperty(PropertyName = "DEA12")]
        public String DEA12 { set; get; }

        [JsonProperty(PropertyName = "DEA1")]
        public String DEA1 { set; get; }

        public BloodTypeDog() { }
    }
}
