/*
 * Wraps a SchedulerEvent for WPF binding: each property reads or writes the wrapped event, and
 * most setters raise PropertyChanged so bound controls refresh. The first constructor builds a new
 * event from a day, an owner id and an optional client, and the second wraps an existing event.
 * Both constructors register the view model as the event's NameCallback, so OnNameUpdated
 * refreshes the client-name bindings when the event reports a change. GetEvent returns the same
 * object the properties edit, so the caller sees every change without copying anything back.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.data;
using VetDesktop.scheduler.data;
using VetDesktop.utils;

namespace VetDesktop.scheduler.models
{
    class EventViewModel : INotifyPropertyChanged, SchedulerEvent.NameUpdateCallback
    {
        /// <summary>
        /// The single backing object; every property below delegates to it.
        /// </summary>
        private SchedulerEvent schedulerEvent;
        /// <summary>
        /// Set only by the first constructor when a client is passed, so GetClient returns null for
        /// events wrapped by the second constructor.
        /// </summary>
        private Client client;

        public event PropertyChangedEventHandler PropertyChanged;

        public EventViewModel(System.DateTime day, long owner, Client client) {
            // One hour by default, but at 23:xx that would cross midnight: 23:00 gives 23:59, a
            // minute m up to 30 gives m + 29, e.g. 23:30 gives 23:59 and 23:15 gives 23:44, and a
            // later minute gives 23:59 too.
            schedulerEvent = new SchedulerEvent
            {
                Doctor = owner,
                Start = day,
                End = day.Hour == 23 ? 
                    day.AddMinutes(day.Minute == 0 || day.Minute > 30 ? 59 - day.Minute : 29) :
                    day.AddHours(1),

            };
            // The client's id and phone are copied into the event. ClientName is assigned through
            // its property, but no handler is attached yet during construction, so that
            // notification reaches no one.
            if(client != null)
            {
                this.client = client;
                schedulerEvent.Client = client.ClientId;
                schedulerEvent.Phone = client.Phone;
                ClientName = client.Fullname;
            }
            schedulerEvent.NameCallback = this;
        }

        public EventViewModel(SchedulerEvent schedulerEvent)
        {
            this.schedulerEvent = schedulerEvent;
            schedulerEvent.NameCallback = this;
        }

        public SchedulerEvent GetEvent()
        {
            return schedulerEvent;
        }

        public Client GetClient()
        {
            return client;
        }

        public System.DateTime Day
        {
            // Day reads the date from Start through DateUtils.GetDateTimeStartDay.
            get { return DateUtils.GetDateTimeStartDay(schedulerEvent.Start); }
            set { 
                // The setter keeps the hour and minute of Start and End and adds them to the given
                // value. For example, a 10:30 start moved to a midnight value lands at 10:30 on
                // that day. Seconds are dropped, and any time of day already carried by value is
                // added on top.
                schedulerEvent.Start = value.AddHours(schedulerEvent.Start.Hour).AddMinutes(schedulerEvent.Start.Minute);
                schedulerEvent.End = value.AddHours(schedulerEvent.End.Hour).AddMinutes(schedulerEvent.End.Minute);
                NotifyPropertyChanged("End");
                NotifyPropertyChanged("Start");
            }
        }

        public string Subject
        {
            get { return TextUtils.FirstCharToUpper(schedulerEvent.Subject); }
            set { schedulerEvent.Subject = TextUtils.FirstCharToUpper(value); 
                NotifyPropertyChanged("Subject");
            }
        }
        public string ClientName
        {
            get { return schedulerEvent.ClientName; }
            set { schedulerEvent.ClientName = value;
                NotifyPropertyChanged("ClientName");
            }
        }
        
        public string Description
        {
            get { return TextUtils.FirstCharToUpper(schedulerEvent.Description); }
            set { schedulerEvent.Description = TextUtils.FirstCharToUpper(value);
                NotifyPropertyChanged("Description");
            }
        }

        public string Phone
        {
            // A stored phone of 0 means none and is shown as an empty string.
            get { return schedulerEvent.Phone != 0 ? schedulerEvent.Phone.ToString() : ""; }
            set { var phone = TextUtils.ConvertPhoneToLong(value);
                // An unchanged number returns early, so typing the same digits again raises no
                // notification.
                if (phone == schedulerEvent.Phone)
                    return;
                schedulerEvent.Phone = phone;
                NotifyPropertyChanged("Phone");
            }
        }

        public System.DateTime Start
        {
            get { return schedulerEvent.Start; }
            set { 
                schedulerEvent.Start = value;
                // When the event's To falls before its From after the change, End is set to the
                // new Start through the End property, which runs its own check and raises its own
                // notifications.
                if (schedulerEvent.To < schedulerEvent.From)
                {
                    End = Start;
                    NotifyPropertyChanged("End");
                }
                NotifyPropertyChanged("Start");
            }

        }
        public System.DateTime End
        {
            get { return schedulerEvent.End; }
            set { 
                schedulerEvent.End = value;
                // This mirrors the Start setter: a From later than To pulls Start to the new End.
                if (schedulerEvent.From > schedulerEvent.To)
                {
                    Start = End;
                    NotifyPropertyChanged("Start");
                }
                NotifyPropertyChanged("End");
            }
        }

        public bool AllDay
        {
            get { return schedulerEvent.AllDay_; }
            // Start, End and IsTimeEnabled are raised as well, because their bound controls depend
            // on the all-day flag.
            set { schedulerEvent.AllDay_ = value;
                NotifyPropertyChanged("AllDay");
                NotifyPropertyChanged("Start");
                NotifyPropertyChanged("End");
                NotifyPropertyChanged("IsTimeEnabled");
            }
        }
        public int Type
        {
            get { return schedulerEvent.Type; }
            set { schedulerEvent.Type = value;
                NotifyPropertyChanged("Type");
            }
        }
        public long Doctor
        {
            get { return schedulerEvent.Doctor; }
            // Doctor and Room raise no PropertyChanged, so bound controls do not refresh when code
            // sets them.
            set { schedulerEvent.Doctor = value; }
        }

        public Room Room
        {
            get { return schedulerEvent.Room; }
            set { schedulerEvent.Room = value; }
        }
        

        /// <summary>
        /// Builds a new list on each call. The entries at index 7 and 8 name a day off and a
        /// vacation, the same numbers SchedulerPage uses as Type for the events it creates in its
        /// holiday and vacation modes.
        /// </summary>
        public static List<string> GetTypes()
        {
            var types = new List<string>();
            types.Add("Первичный приём");
            types.Add("Повторный приём");
            types.Add("Операция");
            types.Add("Узи");
            types.Add("Рентген");
            types.Add("Анализы");
            types.Add("Вакцинация");
            types.Add("Выходной");
            types.Add("Отпуск");
            types.Add("Стационар");
            types.Add("Другое");
            return types;
        }

        public bool IsTimeEnabled
        {
            get { return !schedulerEvent.AllDay_; }
        }

        public Visibility IsClientVisible
        {
            // A client id of 0 means the event has no client, so the client area collapses.
            get { return schedulerEvent.Client == 0 ? Visibility.Collapsed : Visibility.Visible;  }
        }

        public Visibility IsButtonVisible
        {
            get
            {
                // Users with global scheduler rights see the button on every event. Users with
                // only own-event rights see it only when their Id equals this event's Doctor.
                if (VetService.User.CanHandleGlobalSchedulerEvents())
                    return Visibility.Visible;
                if (VetService.User.CanHandleOwnSchedulerEvents() && VetService.User.Id == Doctor)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public void NotifyPropertyChanged(string prop = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }

        /// <summary>
        /// Called by the wrapped event through NameUpdateCallback. Visibility is raised together
        /// with the name, because a client may have just been attached.
        /// </summary>
        public void OnNameUpdated()
        {
            NotifyPropertyChanged("ClientName");
            NotifyPropertyChanged("IsClientVisible");
        }
    }
}
