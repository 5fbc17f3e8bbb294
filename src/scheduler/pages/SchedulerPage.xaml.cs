/*
 * Shows one day-mode Scheduler per user, side by side, with a name label for each. OnPageLoaded
 * takes the users from VetService.Users. InitSchedulers sorts them, rebuilds the controls and
 * calls LoadEvents. LoadEvents fetches every owner's events for the Current day on a background
 * thread and gives each user's list to the Scheduler at the same index. Users, SchedulerList and
 * NamesPanel.Children are matched by position, so the three must be built and reordered together.
 * The navigation handlers move Current and reload, and the loads counter stops an older fetch from
 * overwriting a newer one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.data;
using VetDesktop.dialogs;
using VetDesktop.scheduler.data;
using VetDesktop.scheduler.dialogs;
using VetDesktop.scheduler.new_scheduler;
using VetDesktop.scheduler.helpers;
using VetDesktop.scheduler.windows;
using VetDesktop.utils;
using WpfScheduler;

namespace VetDesktop.scheduler.pages
{
    /// <summary>
    /// Interaction logic for SchedulerPage.xaml
    /// </summary>
    public partial class SchedulerPage : Page
    {
        
        /// <summary>
        /// This holds per-owner event lists from the last load. It is replaced on the UI thread,
        /// and only by the latest load.
        /// </summary>
        private List<UserSchedulerEvents> Events { get; set; }

        /// <summary>
        /// Counts the loads started, so that a load overtaken by a later one shows nothing.
        /// </summary>
        private int loads;

        /// <summary>
        /// Position i lines up with SchedulerList[i] and NamesPanel.Children[i]. GetOwnerBySender
        /// and LoadEvents both rely on that.
        /// </summary>
        private List<User> Users { get; set; }

        private List<Scheduler> SchedulerList = new List<Scheduler>();

        /// <summary>
        /// The day on display. from() and to() take the fetch range from it, not from the Scheduler
        /// controls.
        /// </summary>
        private DateTime Current { get; set; }

        /// <summary>
        /// The SortHelper.Mode that the current controls were built with. OnSortClick rebuilds only
        /// when this differs.
        /// </summary>
        private int lastSortMode;
        
        public SchedulerPage()
        {
            InitializeComponent();
            lastSortMode = SortHelper.Mode;
        }

        private void InitSchedulers()
        {
            // All three collections are cleared together so that the index pairing starts fresh.
            SchedulerList.Clear();
            Container.Children.Clear();
            NamesPanel.Children.Clear();
            
            // сортируем пользователя в соответствии с текущей сортировкой
            Users = SortHelper.SortUsers(Users);
            
            // Every rebuild, including one caused by a sort change, returns the view to today.
            Current = DateTime.Now;
            for(int i = 0; i < Users.Count; i++)
            {
                Scheduler scheduler = new Scheduler();
                scheduler.Mode = Mode.Day;
                scheduler.SelectedDate = Current;
                scheduler.StartJourney = new TimeSpan(10,00,00);
                scheduler.EndJourney = new TimeSpan(20,00, 00);
                scheduler.OnEventDoubleClick += OnEventDoubleClick;
                scheduler.OnScheduleDoubleClick += OnScheduleDoubleClick;
                // The label is written on each pass with the same date, so it ends up showing
                // Current.
                CurrentDate.Content = scheduler.SelectedDate.ToShortDateString();
                Container.Children.Add(scheduler);
                SchedulerList.Add(scheduler);

                Label label = new Label();
                label.Content = Users[i].Fullname;
                label.HorizontalAlignment = HorizontalAlignment.Center;
                NamesPanel.Children.Add(label);
            }
            
            ScrollViewer.ScrollToVerticalOffset(500);
            
            // Called last, because LoadEvents indexes SchedulerList and NamesPanel.Children, which
            // must be filled first.
            LoadEvents();
        }

        private void OnPageLoaded(object sender, EventArgs e)
        {
            Users = VetService.Users;
            InitSchedulers();
        }

        private void LoadEvents()
        {
            // For example, when the user clicks Forward twice, the first load captures 1 and the
            // second captures 2. When the first fetch finishes, loads is 2, so its UI update
            // returns without touching anything.
            int load = ++loads;
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                System.Threading.Thread.CurrentThread.IsBackground = true;
                try
                {
                    // .Result blocks the worker thread until the fetch completes. A failed task
                    // throws there, and the catch below reports it.
                    var events = VetService.Instance.SchedulerEventListNoMiss(VetService.Session.Token, from(), to()).Result;
                    for(int i = 0; i < SchedulerList.Count; i++)
                    {
                        // The loop stops at the shorter of Users and SchedulerList.
                        if (Users.Count <= i) break;
                        // Invoke waits for the UI thread to run the lambda, so i still holds this
                        // pass's value when the lambda reads it.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            if (load != loads) return;
                            Events = events;
                            ShowEventsOfUser(Users[i], SchedulerList[i], NamesPanel.Children[i]);
                        }));
                    }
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

        /// <summary>
        /// Looks for the first entry whose Owner equals the user's Id. If one is found, the column
        /// and its label are shown and the column gets a fresh ObservableCollection of that entry's
        /// events. If none is found, both are collapsed, so users without an entry are hidden.
        /// </summary>
        private void ShowEventsOfUser(User user, Scheduler scheduler, UIElement nameLabel)
        {
            foreach(UserSchedulerEvents events in Events)
            {
                if (events.Owner == user.Id)
                {
                    scheduler.Visibility = Visibility.Visible;
                    nameLabel.Visibility = Visibility.Visible;
                    scheduler.Events = new System.Collections.ObjectModel.ObservableCollection<Event>(events.Events);
                    return;
                }
            }
            scheduler.Visibility = Visibility.Collapsed;
            nameLabel.Visibility = Visibility.Collapsed;
        }

        private long from()
        {
            return DateUtils.ConvertDateTimeToLong(DateUtils.GetDateTimeStartDay(Current));
        }

        private long to()
        {
            return DateUtils.ConvertDateTimeToLong(DateUtils.GetDateTimeEndDay(Current));
        }

        /// <summary>
        /// The sender must be one of the controls in SchedulerList. IndexOf returns -1 for any
        /// other control, and Users[-1] throws.
        /// </summary>
        private User GetOwnerBySender(Scheduler scheduler)
        {
            return Users[SchedulerList.IndexOf(scheduler)];
        }

        private void OnScheduleDoubleClick(object sender, DateTime date)
        {
            // The double-clicked element is seven Parent steps below its Scheduler. The cast
            // depends on that nesting inside the control.
            var owner = GetOwnerBySender((Scheduler)((FrameworkElement)((FrameworkElement)((FrameworkElement)((FrameworkElement)((FrameworkElement)((FrameworkElement)((FrameworkElement)sender).Parent).Parent).Parent).Parent).Parent).Parent).Parent);
            // An own-events permission is always needed. Without the global permission, the user
            // may add only in their own column. For example, a user with only the own permission
            // who double-clicks a colleague's column gets no dialog.
            if (!VetService.User.CanHandleOwnSchedulerEvents() ||
                !VetService.User.CanHandleGlobalSchedulerEvents() && VetService.User.Id != owner.Id)
                return;

            AddEventDialog dialog = new AddEventDialog(date, owner.Id, null);
            dialog.Owner = Window.GetWindow(this);
            if (dialog.ShowDialog() == true)
            {
                LoadEvents();
            }
        }

        private void OnEventDoubleClick(object sender, Event schedulerEvent)
        {
            // The whole Users list is passed in, so the dialog is offered every shown user.
            UpdateEventDialog dialog = new UpdateEventDialog((scheduler.data.SchedulerEvent)schedulerEvent, Users);
            dialog.Owner = Window.GetWindow(this);
            if(dialog.ShowDialog() == true)
            {
                LoadEvents();
            }
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            if (NavigationService != null)
            {
                NavigationService.Refresh();
            }
        }

        private void OnBackClick(object sender, EventArgs e)
        {
            // All columns page together. Current is copied from each column in turn and ends with
            // the last column's date. With no columns, Current does not change, and the same day
            // is reloaded.
            foreach (Scheduler scheduler in SchedulerList)
            {
                scheduler.PrevPage();
                Current = scheduler.SelectedDate;
                CurrentDate.Content = Current.ToShortDateString();
            }
            LoadEvents();
        }

        private void OnForwardClick(object sender, EventArgs e)
        {
            foreach (Scheduler scheduler in SchedulerList)
            {
                scheduler.NextPage();
                Current = scheduler.SelectedDate;
                CurrentDate.Content = Current.ToShortDateString();
            }
            LoadEvents();
        }

        /// <summary>
        /// LoadEvents may run before the columns get the new SelectedDate, because the range is
        /// read from Current.
        /// </summary>
        private void OnCalendarClick(object sender, RoutedEventArgs e)
        {
            try
            {
                CalendarDialog dialog = new CalendarDialog();
                if (dialog.ShowDialog() == true)
                {
                    Current = dialog.From;
                    CurrentDate.Content = Current.ToShortDateString();
                    LoadEvents();
                    foreach (Scheduler scheduler in SchedulerList)
                    {
                        scheduler.SelectedDate = dialog.From;
                    }
                }
            }
            catch (Exception exception)
            {

                ErrorsUtils.HandleError(exception, Window.GetWindow(this));
            }
        }

        private void OnSortClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SortDialog dialog = new SortDialog();
                if (dialog.ShowDialog() == true)
                {
                    // A rebuild happens only when the dialog left SortHelper.Mode different from
                    // the mode the columns were built with.
                    if (lastSortMode != SortHelper.Mode)
                    {
                        lastSortMode = SortHelper.Mode;
                        InitSchedulers();
                    }
                }
            }
            catch (Exception exception)
            {

                ErrorsUtils.HandleError(exception, Window.GetWindow(this));
            }
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewer = (ScrollViewer) sender;
            // Positive Delta means the wheel turned up. For example, at offset 500 with Delta 120,
            // the view moves to 380. Marking the event handled stops inner controls from also
            // scrolling.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
