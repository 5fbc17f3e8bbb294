/*
 * Holds one hematological analysis as plain strings under explicit JSON keys, for Newtonsoft.Json
 * to read and write as one object. Unlike ClinicalBloodTest, no value is parsed, so nothing here
 * checks or converts the numbers.
 */
using Newtonsoft.Json;

namespace VetDesktop.crm.data
{
	/// <summary>
	/// Гематологический анализ. Значения - строки, ключи JSON совпадают с именами свойств; _proc - доля в процентах.
	/// </summary>
	public class HematologicalAnalysis
	{
		/// <summary>
		/// Text is stored exactly as it arrives, so an empty string and a missing key stay
		/// different: the first gives "", the second null.
		/// </summary>
		[JsonProperty(PropertyName = "WBC")]
		public string WBC { get; set; }

		[JsonProperty(PropertyName = "Neu")]
		public string Neu { get; set; }

		[JsonProperty(PropertyName = "Lym")]
		public string Lym { get; set; }

		[JsonProperty(PropertyName = "Mon")]
		public string Mon { get; set; }

		[JsonProperty(PropertyName = "Eos")]
		public string Eos { get; set; }

		[JsonProperty(PropertyName = "Bas")]
		public string Bas { get; set; }

		/// <summary>
		/// Each _proc key pairs by name with a count above, such as Neu with Neu_proc, but the two
		/// are stored separately, so one can be filled while the other stays null.
		/// </summary>
		[JsonProperty(PropertyName = "Neu_proc")]
		public string Neu_proc { get; set; }

		[JsonProperty(PropertyName = "Lym_proc")]
		public string Lym_proc { get; set; }

		[JsonProperty(PropertyName = "Mon_proc")]
		public string Mon_proc { get; set; }

		[JsonProperty(PropertyName = "Eos_proc")]
		public string Eos_proc { get; set; }

		[JsonProperty(PropertyName = "Bas_proc")]
		public string Bas_proc { get; set; }

		[JsonProperty(PropertyName = "RBC")]
		public string RBC { get; set; }

		[JsonProperty(PropertyName = "HGB")]
		public string HGB { get; set; }

		[JsonProperty(PropertyName = "HCT")]
		public string HCT { get; set; }

		[JsonProperty(PropertyName = "MCV")]
		public string MCV { get; set; }

		[JsonProperty(PropertyName = "MCH")]
		public string MCH { get; set; }

		[JsonProperty(PropertyName = "MCHC")]
		public string MCHC { get; set; }

		/// <summary>
		/// RDW_CV and RDW_SD are two independent keys; neither is derived from the other.
		/// </summary>
		[JsonProperty(PropertyName = "RDW_CV")]
		public string RDW_CV { get; set; }

		[JsonProperty(PropertyName = "RDW_SD")]
		public string RDW_SD { get; set; }

		[JsonProperty(PropertyName = "PLT")]
		public string PLT { get; set; }

		[JsonProperty(PropertyName = "MPV")]
		public string MPV { get; set; }

		[JsonProperty(PropertyName = "PDW")]
		public string PDW { get; set; }

		[JsonProperty(PropertyName = "PCT")]
		public string PCT { get; set; }

		/// <summary>
		/// Underscores in these keys are part of the JSON names, so they must match the other side
		/// character for character.
		/// </summary>
		[JsonProperty(PropertyName = "P_LCC")]
		public string P_LCC { get; set; }

		[JsonProperty(PropertyName = "P_LCR")]
		public string P_LCR { get; set; }

		[JsonProperty(PropertyName = "IPF")]
		public string IPF { get; set; }

		[JsonProperty(PropertyName = "RET")]
		public string RET { get; set; }

		/// <summary>
		/// RET and RET_proc, like the other pairs, are kept apart, and no value is computed from
		/// another.
		/// </summary>
		[JsonProperty(PropertyName = "RET_proc")]
		public string RET_proc { get; set; }

		[JsonProperty(PropertyName = "IRF")]
		public string IRF { get; set; }

		[JsonProperty(PropertyName = "LFR")]
		public string LFR { get; set; }

		[JsonProperty(PropertyName = "MFR")]
		public string MFR { get; set; }

		[JsonProperty(PropertyName = "HFR")]
		public string HFR { get; set; }

		[JsonProperty(PropertyName = "RHE")]
		public string RHE { get; set; }
	}
}
