using Newtonsoft.Json;

namespace VetDesktop.crm.data
{
	/// <summary>
	/// Тест на дирофиляриоз (HW). Одно строковое значение под ключом JSON "v".
	/// </summary>
	internal class HW
	{
		[JsonProperty(PropertyName = "v")]
		public string Value { get; set; }
	}
}
