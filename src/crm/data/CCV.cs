/*
 * Holds two string results, serialized by Json.NET under the keys cpv and ccv, in an internal
 * class.
 */
using Newtonsoft.Json;
using System;
using System.Windows;
using VetDesktop.utils;

namespace VetDesktop.crm.data
{
    class CCV
    {
        [JsonProperty(PropertyName = "cpv")]
        public String CPV { set; get; }

        [JsonProperty(PropertyName = "ccv")]
        public String ccv { set; get; }

        public CCV() { }
    }
}
