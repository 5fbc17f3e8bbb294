using Newtonsoft.Json;

namespace VetDesktop.crm.data
{
	/// <summary>
	/// Тест на лямблии (GIARDIA). Одно строковое значение под ключом JSON "v".
	/// </summary>
	internal class GIARDIA
	{
		[JsonProperty(PropertyName = "v")]
		public string Value { get; set; }
	}
}
