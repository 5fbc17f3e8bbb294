using Newtonsoft.Json;

namespace VetDesktop.crm.data
{
	/// <summary>
	/// Тест на CPV. Одно строковое значение под ключом JSON "v".
	/// </summary>
	internal class CPV
	{
		[JsonProperty(PropertyName = "v")]
		public string Value { get; set; }
	}
}
