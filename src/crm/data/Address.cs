/*
 * Holds a postal address as text parts plus an apartment number, which Json.NET maps to and from
 * lowercase JSON keys.
 */
using Newtonsoft.Json;
using System;

namespace VetDesktop.crm.data
{

    public class Address
    {
        [JsonProperty(PropertyName = "region")]
        public String Region { set; get; }

        [JsonProperty(PropertyName = "city")]
        public String City { set; get; }

        [JsonProperty(PropertyName = "district")]
        public String District { set; get; }

        [JsonProperty(PropertyName = "street")]
        public String Street { set; get; }

        [JsonProperty(PropertyName = "house")]
        public String House { set; get; }

        /// <summary>
        /// Apartment is an int, so when it is not set it is 0 rather than null.
        /// </summary>
        [JsonProperty(PropertyName = "apartment")]
        public int Apartment { set; get; }

        /// <summary>
        /// Json.NET can use this public parameterless constructor and then fill the properties by
        /// their JSON names.
        /// </summary>
        public Address() { }

        public Address(String region, String city, String district, String street, String house, int apartment)
        {
            Region = region;
            City = city;
            District = district;
            Street = street;
            House = house;
            Apartment = apartment;
        }
    }
}
