using Newtonsoft.Json;

namespace VetDesktop.crm.data
{
	/// <summary>
	/// Лейкоформула. Значения - строки, ключи JSON совпадают с именами свойств.
	/// </summary>
	public class Leucoformula
	{
		// Палочкоядерные нейтрофилы, %
		[JsonProperty(PropertyName = "RodShapedNeutrophilsPercent")]
		public string RodShapedNeutrophilsPercent { get; set; }

		// Палочкоядерные нейтрофилы
		[JsonProperty(PropertyName = "RodShapedNeutrophils")]
		public string RodShapedNeutrophils { get; set; }

		// Сегментоядерные нейтрофилы, %
		[JsonProperty(PropertyName = "SegmentedNeutrophilsPercent")]
		public string SegmentedNeutrophilsPercent { get; set; }

		// Сегментоядерные нейтрофилы
		[JsonProperty(PropertyName = "SegmentedNeutrophils")]
		public string SegmentedNeutrophils { get; set; }

		// Эозинофилы, %
		[JsonProperty(PropertyName = "EosinophilsPercent")]
		public string EosinophilsPercent { get; set; }

		// Эозинофилы
		[JsonProperty(PropertyName = "Eosinophils")]
		public string Eosinophils { get; set; }

		// Базофилы, %
		[JsonProperty(PropertyName = "BasophilsPercent")]
		public string BasophilsPercent { get; set; }

		// Базофилы
		[JsonProperty(PropertyName = "Basophils")]
		public string Basophils { get; set; }

		// Моноциты, %
		[JsonProperty(PropertyName = "MonocytesPercent")]
		public string MonocytesPercent { get; set; }

		// Моноциты
		[JsonProperty(PropertyName = "Monocytes")]
		public string Monocytes { get; set; }

		// Лимфоциты, %
		[JsonProperty(PropertyName = "LymphocytesPercent")]
		public string LymphocytesPercent { get; set; }

		// Лимфоциты
		[JsonProperty(PropertyName = "Lymphocytes")]
		public string Lymphocytes { get; set; }

		// Комментарий
		[JsonProperty(PropertyName = "Comment")]
		public string Comment { get; set; }
	}
}
