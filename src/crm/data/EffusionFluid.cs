using Newtonsoft.Json;

namespace VetDesktop.crm.data
{
	/// <summary>
	/// Анализ выпотной жидкости. Значения - строки, ключи JSON совпадают с именами свойств.
	/// </summary>
	public class EffusionFluid
	{
		// Креатинин
		[JsonProperty(PropertyName = "Creatinine")]
		public string Creatinine { get; set; }

		// Белок
		[JsonProperty(PropertyName = "Protein")]
		public string Protein { get; set; }

		// Альбумин
		[JsonProperty(PropertyName = "Albumin")]
		public string Albumin { get; set; }

		// Глюкоза
		[JsonProperty(PropertyName = "Glucose")]
		public string Glucose { get; set; }

		// Билирубин
		[JsonProperty(PropertyName = "Bilirubin")]
		public string Bilirubin { get; set; }
	}
}
