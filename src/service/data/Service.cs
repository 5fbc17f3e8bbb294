/*
 * Holds one priced service as JSON-mapped data and derives its money values: Cost is Price minus a
 * rounded-up discount plus a rounded-up extra charge, and TotalCost multiplies Cost by Total.
 * Equals compares Title, Price and Description only, and Clone copies every field into a new
 * instance.
 */
namespace VetDesktop.service.data {
	using System;
	using Newtonsoft.Json;

	public class Service : ICloneable {
		[JsonProperty(PropertyName = "id")]
		public long Id { get; set; }

		[JsonProperty(PropertyName = "title")]
		public string Title { get; set; }

		[JsonProperty(PropertyName = "description")]
		public string Description { get; set; }

		[JsonProperty(PropertyName = "price")]
		public int Price { get; set; }

		[JsonProperty(PropertyName = "discount")]
		public int Discount { get; set; }

		[JsonProperty(PropertyName = "extra_charge")]
		public int ExtraCharge { get; set; }

		[JsonProperty(PropertyName = "total")]
		public int Total { get; set; }

		public Service() {}

		/// <summary>
		/// Title must be non-null on both sides, so two services without titles are never equal;
		/// Description counts as matching when both are null or both are equal.
		/// </summary>
		public override bool Equals(object obj) {
			if ((obj == null) || !GetType().Equals(obj.GetType())) {
				return false;
			} else {
				Service service = (Service)obj;

				if (service.Title != null && Title != null
					&& service.Title.Equals(Title)
					&& service.Price.Equals(Price)) {
						if (service.Description != null && Description != null && service.Description.Equals(Description)) {
							return true;
						}

						if (service.Description == null && Description == null) {
							return true;
						}
				}

				return false;
			}
		}

		public object Clone() {
			return new Service {
				Id = Id,
				Title = Title,
				Description = Description,
				Price = Price,
				Discount = Discount,
				ExtraCharge = ExtraCharge,
				Total = Total
			};
		}

		public int Cost {
			get {
				return Price - DiscountValue + ExtraChargeValue;
			}
		}

		public int TotalCost {
			get {
				return Cost * Total;
			}
		}

		/// <summary>
		/// Rounds up, so Price 150 with Discount 15 gives 22.5, stored as 23, and Cost becomes 127.
		/// </summary>
		public int DiscountValue {
			get {
				return (int) Math.Ceiling(Price * Discount / 100.0);
			}
		}

		public int ExtraChargeValue {
			get {
				return (int) Math.Ceiling(Price * ExtraCharge / 100.0);
			}
		}
	}
}
