using Newtonsoft.Json;
using VetDesktop.data;
using VetDesktop.utils;
using WpfScheduler;

namespace VetDesktop.scheduler.data
{
    /// <summary>
    /// Запись в расписании врача.
    /// Only the members marked JsonProperty go to and from the server: the inherited Start, End,
    /// AllDay and Color (a WPF brush) are reached through From, To and AllDay_.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SchedulerEvent : Event
    {
        /// <summary>
        /// Сообщает об изменении имени клиента.
        /// </summary>
        public interface NameUpdateCallback
        {
            void OnNameUpdated();
        }

        private string clientName;

        /// <summary>
        /// Идентификатор записи.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public long Id { set; get; }
        /// <summary>
        /// Идентификатор врача.
        /// </summary>
        [JsonProperty(PropertyName = "doctor")]
        public long Doctor { set; get; }
        /// <summary>
        /// Начало записи.
        /// These are views of Start and End, so setting one moves the other.
        /// </summary>
        [JsonProperty(PropertyName = "from")]
        public long From
        {
            set { Start = DateUtils.ConvertLongToDateTime(value); }
            get { return DateUtils.ConvertDateTimeToLong(Start); }
        }
        /// <summary>
        /// Конец записи.
        /// </summary>
        [JsonProperty(PropertyName = "to")]
        public long To
        {
            set { End = DateUtils.ConvertLongToDateTime(value); }
            get { return DateUtils.ConvertDateTimeToLong(End); }
        }
        /// <summary>
        /// Идентификатор клиента, 0 - не указан.
        /// </summary>
        [JsonProperty(PropertyName = "client")]
        public long Client { set; get; }
        /// <summary>
        /// Телефон клиента, 0 - не указан.
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public long Phone { set; get; }
        /// <summary>
        /// Имя клиента.
        /// </summary>
        [JsonProperty(PropertyName = "client_name")]
        public string ClientName
        {
            set
            {
                clientName = value;
                NameCallback?.OnNameUpdated();
            }
            get { return clientName; }
        }
        /// <summary>
        /// Тема.
        /// </summary>
        [JsonProperty(PropertyName = "subject")]
        public new string Subject { set => base.Subject = value; get => base.Subject; }
        /// <summary>
        /// Описание.
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public new string Description { set => base.Description = value; get => base.Description; }
        /// <summary>
        /// Весь день.
        /// </summary>
        [JsonProperty(PropertyName = "all_day")]
        public bool AllDay_ { set => AllDay = value; get => AllDay; }
        /// <summary>
        /// Тип записи: номер в EventViewModel.GetTypes(), 7 - выходной, 8 - отпуск.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public int Type { set; get; }
        /// <summary>
        /// Приёмная, null - не указана.
        /// </summary>
        [JsonProperty(PropertyName = "room")]
        public Room Room { set; get; }

        /// <summary>
        /// Получатель уведомления об изменении имени клиента.
        /// </summary>
        public NameUpdateCallback NameCallback { set; get; }
    }
}
