/*
 * Shows the signed-in user's own calendar in day, week or month mode. Each load reads the range
 * for the current mode on the UI thread and fetches VetService.User's events in the background.
 * The result is applied only if no newer load has started since. Paging, Refresh, mode switches
 * and dialogs that return true all lead back to LoadEvents.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.api;
using VetDesktop.data;
using VetDesktop.scheduler.dialogs;
using VetDesktop.utils;
using WpfScheduler;

namespace VetDesktop.scheduler.windows
{
    /// <summary>
    /// Interaction logic for MySchedulerWindow.xaml
    /// </summary>
    public partial class MySchedulerWindow : Window
    {
        /// <summary>
        /// This holds the last loaded list. It is replaced on the UI thread, when the load that
        /// fetched it is still the latest one, and then handed to Scheduler.
        /// </summary>
        private ObservableCollection<Event> Events { get; set; }

        /// <summary>
        /// Counts the loads started, so that a load overtaken by a later one shows nothing.
        /// </summary>
        private int loads;

        public MySchedulerWindow()
        {
            InitializeComponent();
        }

        private void OnSchedulerLoaded(object sender, EventArgs e)
        {
            // The date is set before the first load, so from() and to() start from today.
            Scheduler.SelectedDate = DateTime.Now;
            LoadEvents();
        }

        private void LoadEvents()
        {
            long From = from();
            long To = to();
            // For example, if a load with number 3 is still fetching when Forward starts load 4,
            // load 3's result is dropped when it arrives.
            int load = ++loads;
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                System.Threading.Thread.CurrentThread.IsBackground = true;
                try
                {
                    var events = new ObservableCollection<Event>(VetService.Instance.SchedulerEventListByOwner(VetService.Session.Token, From, To, VetService.User.Id).Result);
                    this.Dispatcher.Invoke(new Action(delegate
                    {
                        // The check runs on the UI thread, where loads is incremented, so it
                        // compares against the latest count.
                        if (load != loads) return;
                        Events = events;
                        Scheduler.Events = Events;
                    }));
                }
                catch (Exception ex)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        ErrorsUtils.HandleError(ex, Window.GetWindow(this));
                    }));
                }
            })).Start();
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            LoadEvents();
        }

        private void OnBackClick(object sender, EventArgs e)
        {
            // Paging happens first, so the range is taken from the control's new SelectedDate.
            Scheduler.PrevPage();
            LoadEvents();
        }

        private void OnForwardClick(object sender, EventArgs e)
        {
            Scheduler.NextPage();
            LoadEvents();
        }

        private void OnDayClick(object sender, EventArgs e)
        {
            // Switching to Day does not reload, so the events already loaded for the wider range
            // stay on the control.
            if (Scheduler.Mode == Mode.Day)
                return;
            else Scheduler.Mode = Mode.Day;
        }

        private void OnWeekClick(object sender, EventArgs e)
        {
            if (Scheduler.Mode == Mode.Week) return;
            Mode before = Scheduler.Mode;
            Scheduler.Mode = Mode.Week;
            // A week is wider than a single day and may run past the loaded month, so events are
            // reloaded unless the week lies inside that month.
            if (before == Mode.Day || DateUtils.StartOfWeek(Scheduler.SelectedDate, DayOfWeek.Monday).Month != DateUtils.EndOfWeek(Scheduler.SelectedDate, DayOfWeek.Monday).Month)
                LoadEvents();
        }

        private void OnMonthClick(object sender, EventArgs e)
        {
            if (Scheduler.Mode == Mode.Month) return;
            // Month is always reloaded, because a day's or a week's events cover less than the
            // whole month.
            Scheduler.Mode = Mode.Month;
            LoadEvents();
        }

        private void OnEventDoubleClick(object sender, Event schedulerEvent)
        {
            var doctors = new System.Collections.Generic.List<User>();
            // Only the signed-in user is offered, matching the calendar's owner.
            doctors.Add(VetService.User);
            UpdateEventDialog dialog = new UpdateEventDialog((scheduler.data.SchedulerEvent)schedulerEvent, doctors);
            dialog.Owner = Window.GetWindow(this);
            if (dialog.ShowDialog() == true)
            {
                LoadEvents();
            }
        }

        private void OnScheduleDoubleClick(object sender, DateTime date)
        {
            // Only the own-events permission is checked, because the new event's owner is always
            // the signed-in user.
            if (!VetService.User.CanHandleOwnSchedulerEvents()) return;

            AddEventDialog dialog = new AddEventDialog(date, VetService.User.Id, null);
            dialog.Owner = Window.GetWindow(this);
            if (dialog.ShowDialog() == true)
            {
                LoadEvents();
            }
        }

        /// <summary>
        /// Same mapping as the range in the day window. Day gives the start of the day, Week gives
        /// the Monday of its week, Month gives DateUtils.FirstDayOfMonth, and any other mode gives
        /// 0.
        /// </summary>
        private long from()
        {
            switch (Scheduler.Mode)
            {
                case Mode.Day:
                    return DateUtils.ConvertDateTimeToLong(DateUtils.GetDateTimeStartDay(Scheduler.SelectedDate));
                case Mode.Week:
                    return DateUtils.ConvertDateTimeToLong(DateUtils.StartOfWeek(Scheduler.SelectedDate, DayOfWeek.Monday));
                case Mode.Month:
                    return DateUtils.ConvertDateTimeToLong(DateUtils.FirstDayOfMonth(Scheduler.SelectedDate));
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The end of the range for the same modes. Any other mode gives 0.
        /// </summary>
        private long to()
        {
            switch (Scheduler.Mode)
            {
                case Mode.Day:
                    return DateUtils.ConvertDateTimeToLong(DateUtils.GetDateTimeEndDay(Scheduler.SelectedDate));
                case Mode.Week:
                    return DateUtils.ConvertDateTimeToLong(DateUtils.EndOfWeek(Scheduler.SelectedDate, DayOfWeek.Monday));
                case Mode.Month:
                    return DateUtils.ConvertDateTimeToLong(DateUtils.LastDayOfMonth(Scheduler.SelectedDate));
                default:
                    return 0;
            }
        }
    }
}
