/*
 * Holds one set of blood chemistry readings, each mapped by Json.NET to a camel-case JSON key.
 */
using Newtonsoft.Json;
using System;
using System.Windows;
using VetDesktop.utils;

namespace VetDesktop.crm.data
{
    public class BloodChemistry
    {
        /// <summary>
        /// Every reading is a nullable Single, so a value that was not measured stays null and is
        /// not confused with a reading of 0.
        /// </summary>
        [JsonProperty(PropertyName = "creatinine")]
        public Single? Creatinine { set; get; }

        [JsonProperty(PropertyName = "urea")]
        public Single? Urea { set; get; }

        [JsonProperty(PropertyName = "bilirubin")]
        public Single? Bilirubin { set; get; }

        [JsonProperty(PropertyName = "acat")]
        public Single? AcAT { set; get; }

        [JsonProperty(PropertyName = "alat")]
        public Single? AlAT { set; get; }

        [JsonProperty(PropertyName = "ggt")] 
        public Single? GGT { set; get; }

        [JsonProperty(PropertyName = "protein")]
        public Single? Protein { set; get; }

        [JsonProperty(PropertyName = "albumen")]
        public Single? Albumen { set; get; }

        [JsonProperty(PropertyName = "glucose")]
        public Single? Glucose { set; get; }

        /// <summary>
        /// This is the only multi-word key, and it is written in camel case as alkalinePhosphatase.
        /// </summary>
        [JsonProperty(PropertyName = "alkalinePhosphatase")]
        public Single? AlkalinePhosphatase { set; get; }

        [JsonProperty(PropertyName = "phosphorus")]
        public Single? Phosphorus { set; get; }
    }
}
