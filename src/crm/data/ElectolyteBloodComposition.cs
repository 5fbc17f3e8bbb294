using Newtonsoft.Json;

namespace VetDesktop.crm.data
{
	/// <summary>
	/// Электролитный состав крови. Значения - строки, ключи JSON совпадают с именами свойств.
	/// </summary>
	public class ElectolyteBloodComposition
	{
		// Натрий
		[JsonProperty(PropertyName = "Na")]
		public string Na { get; set; }

		// Калий
		[JsonProperty(PropertyName = "K")]
		public string K { get; set; }

		// Хлор
		[JsonProperty(PropertyName = "Cl")]
		public string Cl { get; set; }

		// Кальций
		[JsonProperty(PropertyName = "Ca")]
		public string Ca { get; set; }
	}
}
