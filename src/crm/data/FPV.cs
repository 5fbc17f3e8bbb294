using Newtonsoft.Json;

namespace VetDesktop.crm.data
{
	/// <summary>
	/// Тест на FPV. Одно строковое значение под ключом JSON "v".
	/// </summary>
	internal class FPV
	{
		[JsonProperty(PropertyName = "v")]
		public string Value { get; set; }
	}
}
