/*
 * Holds one clinical blood count as optional single-precision numbers, which Newtonsoft.Json reads
 * from and writes to a single JSON object. The serializer finds each value by its JsonProperty
 * key, so renaming a C# property leaves the wire format unchanged. A key missing from the JSON
 * leaves its property null, while a value that is not a number makes the whole deserialization
 * fail.
 */
using Newtonsoft.Json;
using System;

namespace VetDesktop.crm.data
{
    /// <summary>
    /// Клинический анализ крови. Значения nullable: неизмеренный показатель остается null.
    /// Имена RВС, НGВ, НСТ, МСV, МСН, МСНС, WВС набраны с кириллическими буквами,
    /// как в ExaminationViewModel; ключи JSON латинские.
    /// </summary>
    public class ClinicalBloodTest
    {
        /// <summary>
        /// Any code that names this property must use the same mixed spelling; the same name typed
        /// in Latin letters is a different identifier.
        /// </summary>
        [JsonProperty(PropertyName = "rbc")]
        public Single? RВС { set; get; }

        [JsonProperty(PropertyName = "hgb")]
        public Single? НGВ { set; get; }

        [JsonProperty(PropertyName = "hct")]
        public Single? НСТ { set; get; }

        [JsonProperty(PropertyName = "mcv")]
        public Single? МСV { set; get; }

        [JsonProperty(PropertyName = "mch")]
        public Single? МСН { set; get; }

        [JsonProperty(PropertyName = "mchc")]
        public Single? МСНС { set; get; }

        [JsonProperty(PropertyName = "rdw")]
        public Single? RDW { set; get; }

        [JsonProperty(PropertyName = "wbc")]
        public Single? WВС { set; get; }

        /// <summary>
        /// Lymph and Lymphocyte are separate keys, each read and written on its own, and nothing
        /// here links one to the other; the same holds for Mon and Monocyte and for Gran and
        /// Granulocytes.
        /// </summary>
        [JsonProperty(PropertyName = "lymph")]
        public Single? Lymph { set; get; }

        [JsonProperty(PropertyName = "mon")]
        public Single? Mon { set; get; }

        [JsonProperty(PropertyName = "gran")]
        public Single? Gran { set; get; }

        [JsonProperty(PropertyName = "lymphocyte")]
        public Single? Lymphocyte { set; get; }

        [JsonProperty(PropertyName = "monocyte")]
        public Single? Monocyte { set; get; }

        [JsonProperty(PropertyName = "granulocytes")]
        public Single? Granulocytes { set; get; }

        [JsonProperty(PropertyName = "plt")]
        public Single? PLT { set; get; }

        [JsonProperty(PropertyName = "mpv")]
        public Single? MPV { set; get; }

        [JsonProperty(PropertyName = "pdv")]
        public Single? PDV { set; get; }

        [JsonProperty(PropertyName = "pct")]
        public Single? PCT { set; get; }

        [JsonProperty(PropertyName = "eos")]
        public Single? Eos { set; get; }
    }
}
