using Newtonsoft.Json;

namespace VetDesktop.crm.data
{
	/// <summary>
	/// Кортизол. Одно строковое значение под ключом JSON "v".
	/// </summary>
	internal class Cortisol
	{
		[JsonProperty(PropertyName = "v")]
		public string Value { get; set; }
	}
}
