/*
 * Holds one string value stored under the JSON key "v".
 */
using Newtonsoft.Json;

namespace VetDesktop.crm.data
{
	internal class T4
	{
		[JsonProperty(PropertyName = "v")]
		public string Value { get; set; }
	}
}
