using Newtonsoft.Json;
using System;

namespace VetDesktop.crm.data
{
    /// <summary>
    /// Комбинированный тест GIA (CPV, CCV, Gia). Значения - строки под ключами JSON в нижнем регистре.
    /// </summary>
    class GIA
    {
        [JsonProperty(PropertyName = "cpv")]
        public String CPV { set; get; }

        [JsonProperty(PropertyName = "ccv")]
        public String CCV { set; get; }

        [JsonProperty(PropertyName = "gia")]
        public String Gia { set; get; }

        public GIA() { }
    }
}
