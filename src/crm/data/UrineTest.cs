/*
 * Holds urinalysis results keyed by JSON names that match the property names, covering physical
 * and chemical readings as well as sediment findings. Every value is kept as a string, so numbers,
 * units and qualitative marks pass through as written, with no parsing or range checks.
 */
using Newtonsoft.Json;

namespace VetDesktop.crm.data
{
	/// <summary>
	/// No defaults are set, so a key absent from the JSON leaves its property null. Each key comes
	/// from the JsonProperty attribute rather than the C# name, so renaming a property keeps the
	/// stored key only while its attribute stays.
	/// </summary>
	public class UrineTest
	{
		// Цвет
		[JsonProperty(PropertyName = "Color")]
		public string Color { get; set; }

		// Прозрачность
		[JsonProperty(PropertyName = "Transparency")]
		public string Transparency { get; set; }

		//Значение pH
		[JsonProperty(PropertyName = "pH")]
		public string pH { get; set; }

		//Удельный вес
		[JsonProperty(PropertyName = "SpGravity")]
		public string SpGravity { get; set; }

		//Белок
		[JsonProperty(PropertyName = "Protein")]
		public string Protein { get; set; }

		//Глюкоза
		[JsonProperty(PropertyName = "Glucose")]
		public string Glucose { get; set; }

		//Кетоны
		[JsonProperty(PropertyName = "Ketones")]
		public string Ketones { get; set; }

		//Уробилиноген
		[JsonProperty(PropertyName = "Urobili")]
		public string Urobili { get; set; }

		//Эритроциты
		[JsonProperty(PropertyName = "Hgb")]
		public string Hgb { get; set; }

		//Билирубин
		[JsonProperty(PropertyName = "Bilirubin")]
		public string Bilirubin { get; set; }

		//Плоский эпителий
		[JsonProperty(PropertyName = "FlatEpithelium")]
		public string FlatEpithelium { get; set; }

		//Переходный эпителий
		[JsonProperty(PropertyName = "TransitionalEpithelium")]
		public string TransitionalEpithelium { get; set; }

		//Почечный эпителий
		[JsonProperty(PropertyName = "RenalEpithelium")]
		public string RenalEpithelium { get; set; }

		//Атипичный эпителий
		[JsonProperty(PropertyName = "AtypicalEpithelium")]
		public string AtypicalEpithelium { get; set; }
		 
		//Эритроциты
		[JsonProperty(PropertyName = "RBC")]
		public string RBC { get; set; }

		//Лейкоциты
		[JsonProperty(PropertyName = "WBC")]
		public string WBC { get; set; }

		//Цилиндры
		[JsonProperty(PropertyName = "Casts")]
		public string Casts { get; set; }

		//Бактерии
		[JsonProperty(PropertyName = "Bacteria")]
		public string Bacteria { get; set; }

		//Кристаллы
		[JsonProperty(PropertyName = "Crystals")]
		public string Crystals { get; set; }

		//Слизь
		[JsonProperty(PropertyName = "Mucus")]
		public string Mucus { get; set; }

		//Сперматозоиды
		[JsonProperty(PropertyName = "Sperm")]
		public string Sperm { get; set; }
	}
}
