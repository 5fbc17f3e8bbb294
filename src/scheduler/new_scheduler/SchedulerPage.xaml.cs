/*
 * Shows a week of per-staff statistics in a grid, loaded from VetService for the week containing a
 * chosen date, and lets the user step by week, jump through a calendar dialog or refresh.
 * LastDateTime holds the date last requested, and each navigation or edit reloads relative to it.
 * Double-clicking a day cell opens that staff member's day scheduler. When the holiday or vacation
 * checkbox is ticked, the double-click instead toggles an all-day event of Type 7 or Type 8 on
 * that day. The two checkboxes clear each other and are hidden unless the user has HEAD or
 * ADMINISTRATOR rights.
 */
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.data;
using VetDesktop.db;
using VetDesktop.dialogs;
using VetDesktop.monitoring.data;
using VetDesktop.scheduler.data;
using VetDesktop.scheduler.windows;
using VetDesktop.utils;

namespace VetDesktop.scheduler.new_scheduler
{
    /// <summary>
    /// Логика взаимодействия для SchedulerPage.xaml
    /// </summary>
    public partial class SchedulerPage : Page
    {
        /// <summary>
        /// Rows returned by the server. Each row has an Owner and a Week list whose positions 0 to
        /// 6 back grid columns 1 to 7.
        /// </summary>
        private ObservableCollection<WeekStatistic> Statistic;
        /// <summary>
        /// Assigned at the start of LoadEvents before the request, so a failed load still moves the
        /// position and Refresh retries that same date.
        /// </summary>
        private DateTime LastDateTime;

        public SchedulerPage()
        {
            InitializeComponent();
            // Only HEAD and ADMINISTRATOR users can place days off and vacations.
            if (VetService.User.GetRights() != User.UserRights.HEAD && VetService.User.GetRights() != User.UserRights.ADMINISTRATOR)
            {
                CheckboxHolidays.Visibility = Visibility.Collapsed;
                CheckboxVacation.Visibility = Visibility.Collapsed;
            }
        }

        private void OnPageLoaded(object sender, EventArgs e)
        {
            LoadEvents(DateTime.Today);
        }
         
        private async void LoadEvents(DateTime dateTime)
        {
            try
            {
                LastDateTime = dateTime;
                // The chosen date is sent as a long from DateUtils.ConvertDateTimeToLong. The grid
                // is rebound to the new collection instead of being updated in place.
                Statistic = await VetService.Instance.SchedulerStatistic(VetService.Session.Token, DateUtils.ConvertDateTimeToLong(dateTime));
                dataGrid.ItemsSource = Statistic;
                // Columns 1 to 7 are titled with the result of DateUtils.StartOfWeek plus 0 to 6
                // days, so a Wednesday request titles column 1 with the Monday two days earlier
                // and column 7 with the following Sunday.
                dataGrid.Columns[1].Header = DateUtils.StartOfWeek(dateTime, DayOfWeek.Monday).ToString("dddd, dd MMMM yyyy");
                dataGrid.Columns[2].Header = DateUtils.StartOfWeek(dateTime, DayOfWeek.Monday).AddDays(1).ToString("dddd, dd MMMM yyyy");
                dataGrid.Columns[3].Header = DateUtils.StartOfWeek(dateTime, DayOfWeek.Monday).AddDays(2).ToString("dddd, dd MMMM yyyy");
                dataGrid.Columns[4].Header = DateUtils.StartOfWeek(dateTime, DayOfWeek.Monday).AddDays(3).ToString("dddd, dd MMMM yyyy");
                dataGrid.Columns[5].Header = DateUtils.StartOfWeek(dateTime, DayOfWeek.Monday).AddDays(4).ToString("dddd, dd MMMM yyyy");
                dataGrid.Columns[6].Header = DateUtils.StartOfWeek(dateTime, DayOfWeek.Monday).AddDays(5).ToString("dddd, dd MMMM yyyy");
                dataGrid.Columns[7].Header = DateUtils.StartOfWeek(dateTime, DayOfWeek.Monday).AddDays(6).ToString("dddd, dd MMMM yyyy");
            }
            catch (Exception e)
            {
                ErrorsUtils.HandleError(e, Window.GetWindow(this));
            }
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            LoadEvents(LastDateTime);
        }

        private void OnBackClick(object sender, EventArgs e)
        {
            // Back and Forward shift by exactly 7 days, which lands on the same weekday of the
            // neighbouring week.
            LoadEvents(LastDateTime.AddDays(-7));
        }

        private void OnForwardClick(object sender, EventArgs e)
        {
            LoadEvents(LastDateTime.AddDays(7));
        }

        private void OnCalendarClick(object sender, RoutedEventArgs e)
        {
            try
            {

                var dialog = new CalendarDialog();
                // ShowDialog returns a nullable bool; comparing with true treats both false and
                // null as a cancel.
                if (dialog.ShowDialog() == true)
                {
                    LoadEvents(dialog.From);
                }
            }
            catch (Exception exception)
            {
                ErrorsUtils.HandleError(exception, Window.GetWindow(this));
            }
        }

        private async void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var week = (WeekStatistic)dataGrid.CurrentCell.Item;
                // DisplayIndex follows the on-screen column order. Only positions 1 to 7 are day
                // columns, and a double-click anywhere else does nothing.
                var index = dataGrid.CurrentColumn.DisplayIndex;
                // The else below belongs to the inner checkbox test, not to this range check.
                if(index >= 1 && index <= 7)
                    if (CheckboxHolidays.IsChecked == false && CheckboxVacation.IsChecked == false)
                    {
                        // Linear search for the row's Owner among the loaded users. With no match,
                        // nothing opens and the grid is not reloaded.
                        foreach (User user in VetService.Users)
                        {
                            if(user.Id == week.Owner)
                            {
                                // Column index 3, for example, opens the Wednesday of the
                                // displayed week.
                                var window = new DaySchedulerWindow(user, DateUtils.StartOfWeek(LastDateTime, DayOfWeek.Monday).AddDays(index - 1));
                                window.ShowDialog();
                                // Runs after the modal window closes, so changes made there appear
                                // in the counts.
                                LoadEvents(LastDateTime);
                                break;
                            }
                        }
                    } 
                    else
                    {
                        // Column index minus one selects the matching day in the row's Week list.
                        var daystat = week.Week[index - 1];
                        if (CheckboxHolidays.IsChecked == true)
                        {
                            if (daystat.IsHoliday)
                            {
                                // A day that is already a day off is toggled back by deleting Type
                                // 7 events in that day's range. The conflict checks below run only
                                // when placing a new one.
                                await VetService.Instance.SchedulerEventDeleteByDate(VetService.Session.Token, daystat.Owner, daystat.Start, daystat.End, 7);
                                LoadEvents(LastDateTime);
                                return;
                            }
                            if (daystat.IsVacation)
                            {
                                MessageBox.Show("Невозможно запланировать выходной: В этот день сотрудник в отпуске!");
                                return;
                            }
                            if(daystat.Count > 0)
                            {
                                MessageBox.Show("Невозможно запланировать выходной: Есть запланированные записи!");
                                return;
                            }
                            // The new day off is an all-day Type 7 event whose From and To are
                            // both set to the day's End value.
                            var ev = new SchedulerEvent();
                            ev.From = daystat.End;
                            ev.To = daystat.End;
                            ev.AllDay_ = true;
                            ev.Doctor = week.Owner;
                            ev.Type = 7;
                            // Wait blocks the handler until the create request finishes, so the
                            // reload that follows sees the new event. A failed request throws into
                            // the catch below.
                            VetService.Instance.SchedulerEventCreate(VetService.Session.Token, ev).Wait();
                            LoadEvents(LastDateTime);
                        }
                        else if (CheckboxVacation.IsChecked == true)
                        {
                            // Vacation mirrors the holiday branch with Type 8, and an existing day
                            // off counts as the conflict here.
                            if (daystat.IsVacation)
                            {
                                await VetService.Instance.SchedulerEventDeleteByDate(VetService.Session.Token, daystat.Owner, daystat.Start, daystat.End, 8);
                                LoadEvents(LastDateTime);
                                return;
                            }
                            if (daystat.IsHoliday)
                            {
                                MessageBox.Show("Невозможно запланировать отпуск: В этот день у сотрудника выходной!");
                                return;
                            }
                            if (daystat.Count > 0)
                            {
                                MessageBox.Show("Невозможно запланировать отпуск: Есть запланированные записи!");
                                return;
                            }
                            var ev = new SchedulerEvent();
                            ev.From = daystat.End;
                            ev.To = daystat.End;
                            ev.AllDay_ = true;
                            ev.Doctor = week.Owner;
                            ev.Type = 8;
                            VetService.Instance.SchedulerEventCreate(VetService.Session.Token, ev).Wait();
                            LoadEvents(LastDateTime);
                        }
                    }
            } catch (Exception)
            {
                // Any failure shows a generic message and reloads, so the grid shows the server's
                // current state.
                MessageBox.Show("Произошла ошибка, повторите запрос ещё раз");
                LoadEvents(LastDateTime);
            }
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollviewer = (ScrollViewer)sender;
            // Delta is positive when the wheel turns forward, so one notch of 120 moves the view
            // up 120 units. Marking the event handled keeps inner controls from scrolling as well.
            scrollviewer.ScrollToVerticalOffset(scrollviewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        private void CheckboxHolidaysChecked(object sender, RoutedEventArgs e)
        {
            // Ticking one checkbox clears the other, so at most one toggle mode is active on a
            // double-click.
            CheckboxVacation.IsChecked = false;
        }

        private void CheckboxVacationChecked(object sender, RoutedEventArgs e)
        {
            CheckboxHolidays.IsChecked = false;
        }
    }
}
