/*
 * Shows one user's calendar in its own window, titled with that user's full name and opened at the
 * given date. When the Scheduler is loaded, LoadEvents computes a range from the control's Mode
 * and SelectedDate and fetches that user's events on a background thread. It then assigns them to
 * the control through the dispatcher. The edit and add dialogs reload the events when they return
 * true.
 */
using System;
using System.Windows;
using VetDesktop.api;
using VetDesktop.data;
using VetDesktop.scheduler.dialogs;
using VetDesktop.utils;
using WpfScheduler;

namespace VetDesktop.scheduler.windows
{
    /// <summary>
    /// Interaction logic for DaySchedulerWindow.xaml
    /// </summary>
    public partial class DaySchedulerWindow : Window
    {
        /// <summary>
        /// The calendar owner. Every fetch and every new event uses this user's Id.
        /// </summary>
        private User User;

        public DaySchedulerWindow(User user, DateTime dateTime)
        {
            InitializeComponent();
            Scheduler.SelectedDate = dateTime;
            User = user;
            Title = user.Fullname;
        }

        private void OnSchedulerLoaded(object sender, EventArgs e)
        {
            LoadEvents();
        }

        private void LoadEvents()
        {
            // The range is read on the UI thread before the thread starts, so the worker never
            // reads the Scheduler control.
            long From = from();
            long To = to();
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                System.Threading.Thread.CurrentThread.IsBackground = true;
                try
                {
                    // The collection is built on the worker thread. Only the assignment to the
                    // control is marshalled back to the UI thread.
                    var events = new System.Collections.ObjectModel.ObservableCollection<Event>(VetService.Instance.SchedulerEventListByOwner(VetService.Session.Token, From, To, User.Id).Result);
                    this.Dispatcher.Invoke(new Action(delegate { Scheduler.Events = events; }));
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

        private void OnEventDoubleClick(object sender, Event schedulerEvent)
        {
            var doctors = new System.Collections.Generic.List<User>();
            doctors.Add(User);
            // The dialog is given only this window's user as its list of doctors.
            UpdateEventDialog dialog = new UpdateEventDialog((scheduler.data.SchedulerEvent)schedulerEvent, doctors);
            dialog.Owner = Window.GetWindow(this);
            if (dialog.ShowDialog() == true)
            {
                LoadEvents();
            }
        }

        private void OnScheduleDoubleClick(object sender, DateTime date)
        {
            // Adding requires own-event permission. Without global permission, it is also limited
            // to the user's own calendar.
            if (!VetService.User.CanHandleOwnSchedulerEvents() ||
                !VetService.User.CanHandleGlobalSchedulerEvents() && VetService.User.Id != User.Id)
                return;

            AddEventDialog dialog = new AddEventDialog(date, User.Id, null);
            dialog.Owner = Window.GetWindow(this);
            if (dialog.ShowDialog() == true)
            {
                LoadEvents();
            }
        }

        /// <summary>
        /// The start of the range depends on the mode. Day gives the start of the selected day, and
        /// Week gives the Monday of its week (for example, a Wednesday maps back two days). Month
        /// gives the first day of the month. Any other mode gives 0.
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
        /// The end of the range mirrors from(): the end of the day, the end of the Monday-based
        /// week, or DateUtils.LastDayOfMonth. Any other mode gives 0.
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
