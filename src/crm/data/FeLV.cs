using Newtonsoft.Json;
using System;

namespace VetDesktop.crm.data
{
    /// <summary>
    /// Тест на FeLV и FIV. Значения - строки под ключами JSON в нижнем регистре.
    /// </summary>
    class FeLV
    {
        [JsonProperty(PropertyName = "felv")]
        public String Felv { set; get; }

        [JsonProperty(PropertyName = "fiv")]
        public String FIV { set; get; }

        public FeLV() { }
    }
}
