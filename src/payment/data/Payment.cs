using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using VetDesktop.crm.data;
using VetDesktop.service.data;
using VetDesktop.storage.data;

namespace VetDesktop.payment.data
{
    /// <summary>
    /// Продажа (чек) клиенту.
    /// Every payment endpoint returns the whole updated payment, so the sums are computed from the
    /// lines by the same rules as Service and TurnoverContent.
    /// </summary>
    public class Payment
    {
        /// <summary>
        /// Идентификатор питомца, если продажа без питомца.
        /// </summary>
        public const long NO_PET_ID = 0;

        /// <summary>
        /// Идентификатор продажи.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public long Id { set; get; }
        /// <summary>
        /// Идентификатор клиента.
        /// </summary>
        [JsonProperty(PropertyName = "client_id")]
        public long ClientId { set; get; }
        /// <summary>
        /// Идентификатор сотрудника, принявшего оплату, 0 - нет.
        /// </summary>
        [JsonProperty(PropertyName = "owner_id")]
        public long OwnerId { set; get; }
        /// <summary>
        /// Идентификатор питомца, NO_PET_ID - без питомца.
        /// </summary>
        [JsonProperty(PropertyName = "pet_id")]
        public long PetId { set; get; }
        /// <summary>
        /// Услуги: Total - количество, Discount и ExtraCharge - проценты.
        /// </summary>
        [JsonProperty(PropertyName = "services")]
        public List<Service> Services { set; get; } = new List<Service>();
        /// <summary>
        /// Товары: Total - количество, Discount - процент.
        /// </summary>
        [JsonProperty(PropertyName = "contents")]
        public List<TurnoverContent> Contents { set; get; } = new List<TurnoverContent>();
        /// <summary>
        /// Оплачено.
        /// </summary>
        [JsonProperty(PropertyName = "paid")]
        public int Paid { set; get; }
        /// <summary>
        /// Закрыта или нет.
        /// </summary>
        [JsonProperty(PropertyName = "closed")]
        public bool Closed { set; get; }
        /// <summary>
        /// День и время создания.
        /// </summary>
        [JsonProperty(PropertyName = "created_at")]
        public long CreatedAt { set; get; }

        /// <summary>
        /// Клиент; задаётся на клиенте, с сервера не приходит.
        /// </summary>
        [JsonIgnore]
        public Client Client { set; get; }

        /// <summary>
        /// Стоимость услуг.
        /// </summary>
        public int ServicesCost
        {
            get { return Services.Sum(service => service.TotalCost); }
        }
        /// <summary>
        /// Стоимость товаров.
        /// </summary>
        public int ContentsCost
        {
            get { return Contents.Sum(content => content.TotalCost); }
        }
        /// <summary>
        /// Итого к оплате.
        /// </summary>
        public int TotalCost
        {
            get { return ServicesCost + ContentsCost; }
        }
    }
}
