// Stand-in for the WpfScheduler library's Scheduler control, which no registry serves: a plain
// calendar of one day, of a week (Monday to Sunday) or of a month around SelectedDate. It draws
// the Events that fall in the days shown and reports a double-click on an event
// (OnEventDoubleClick) or on a free half-hour (OnScheduleDoubleClick, with the slot's start).
// In Day and Week mode the sender of OnScheduleDoubleClick is the half-hour slot, seven logical
// Parent steps below the control: root grid, scroll viewer, days grid, day grid, slots panel,
// hour panel, slot. The program walks that way back to the control.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace WpfScheduler
{
    public enum Mode { Day, Week, Month }

    public class Scheduler : UserControl
    {
        private const double HourHeight = 50;

        private Mode mode = Mode.Day;
        private DateTime selectedDate = DateTime.Today;
        private TimeSpan startJourney = new TimeSpan(8, 0, 0);
        private TimeSpan endJourney = new TimeSpan(20, 0, 0);
        private ObservableCollection<Event> events = new ObservableCollection<Event>();

        public event EventHandler<Event> OnEventDoubleClick;

        public event EventHandler<DateTime> OnScheduleDoubleClick;

        public Scheduler()
        {
            Loaded += (sender, e) => Draw();
        }

        public Mode Mode
        {
            get => mode;
            set { mode = value; Draw(); }
        }

        public DateTime SelectedDate
        {
            get => selectedDate;
            set { selectedDate = value; Draw(); }
        }

        /// <summary>
        /// The working hours: drawn white, the rest grey; the day view opens scrolled to the start.
        /// </summary>
        public TimeSpan StartJourney
        {
            get => startJourney;
            set { startJourney = value; Draw(); }
        }

        public TimeSpan EndJourney
        {
            get => endJourney;
            set { endJourney = value; Draw(); }
        }

        public ObservableCollection<Event> Events
        {
            get => events;
            set { events = value; Draw(); }
        }

        /// <summary>
        /// One page back: a day, a week or a month, by Mode.
        /// </summary>
        public void PrevPage()
        {
            Move(-1);
        }

        public void NextPage()
        {
            Move(1);
        }

        private void Move(int pages)
        {
            SelectedDate = Mode == Mode.Day ? SelectedDate.AddDays(pages)
                : Mode == Mode.Week ? SelectedDate.AddDays(7 * pages)
                : SelectedDate.AddMonths(pages);
        }

        private static DateTime Monday(DateTime date)
        {
            return date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));
        }

        /// <summary>
        /// An all-day event covers its days whole; any other one the part of the day it overlaps.
        /// </summary>
        private static bool InDay(Event ev, DateTime day)
        {
            if (ev.AllDay) return ev.Start.Date <= day && day <= ev.End.Date;
            return ev.Start < day.AddDays(1) && (ev.End > day || ev.Start >= day);
        }

        private void Draw()
        {
            if (!IsLoaded) return;
            var root = new Grid();
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition());
            var header = new UniformGrid { Rows = 1 };
            root.Children.Add(header);
            var scroll = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            Grid.SetRow(scroll, 1);
            root.Children.Add(scroll);
            if (Mode == Mode.Month)
                DrawMonth(header, scroll);
            else
                DrawDays(header, scroll, Mode == Mode.Week ? Monday(SelectedDate) : SelectedDate.Date, Mode == Mode.Week ? 7 : 1);
            Content = root;
        }

        private void DrawDays(UniformGrid header, ScrollViewer scroll, DateTime first, int count)
        {
            header.Margin = new Thickness(40, 0, 0, 0);
            var days = new Grid();
            scroll.Content = days;
            days.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            var ruler = new StackPanel();
            for (int hour = 0; hour < 24; hour++)
                ruler.Children.Add(new TextBlock { Text = hour + ":00", Height = HourHeight, FontSize = 10, Margin = new Thickness(2, 0, 0, 0) });
            days.Children.Add(ruler);
            for (int i = 0; i < count; i++)
            {
                DateTime day = first.AddDays(i);
                var title = new StackPanel();
                title.Children.Add(new TextBlock { Text = day.ToString("ddd dd.MM"), HorizontalAlignment = HorizontalAlignment.Center });
                foreach (Event ev in Events.Where(e => e.AllDay && InDay(e, day)))
                    title.Children.Add(EventBlock(ev, ev.Subject));
                header.Children.Add(title);

                days.ColumnDefinitions.Add(new ColumnDefinition());
                var dayGrid = new Grid();
                Grid.SetColumn(dayGrid, i + 1);
                days.Children.Add(dayGrid);
                var slots = new StackPanel();
                dayGrid.Children.Add(slots);
                for (int hour = 0; hour < 24; hour++)
                {
                    var hourPanel = new StackPanel();
                    slots.Children.Add(hourPanel);
                    for (int half = 0; half < 2; half++)
                    {
                        DateTime start = day.AddMinutes(hour * 60 + half * 30);
                        bool working = start.TimeOfDay >= StartJourney && start.TimeOfDay < EndJourney;
                        var slot = new Border
                        {
                            Height = HourHeight / 2,
                            Background = working ? Brushes.White : Brushes.WhiteSmoke,
                            BorderBrush = half == 0 ? Brushes.Gainsboro : Brushes.Silver,
                            BorderThickness = new Thickness(1, 0, 0, 1)
                        };
                        slot.MouseLeftButtonDown += (sender, e) => { if (e.ClickCount == 2) OnScheduleDoubleClick?.Invoke(sender, start); };
                        hourPanel.Children.Add(slot);
                    }
                }
                // Over the slots; a panel without a background lets clicks through to them.
                var layer = new Grid();
                dayGrid.Children.Add(layer);
                int shift = 0;
                DateTime lastEnd = DateTime.MinValue;
                foreach (Event ev in Events.Where(e => !e.AllDay && InDay(e, day)).OrderBy(e => e.Start))
                {
                    DateTime from = ev.Start < day ? day : ev.Start;
                    DateTime to = ev.End > day.AddDays(1) ? day.AddDays(1) : ev.End;
                    // Overlapping events are shifted to the right, so each one stays in reach.
                    shift = from < lastEnd ? shift + 1 : 0;
                    if (to > lastEnd) lastEnd = to;
                    var block = EventBlock(ev, ev.Start.ToString("HH:mm") + "-" + ev.End.ToString("HH:mm") + " " + ev.Subject);
                    block.VerticalAlignment = VerticalAlignment.Top;
                    block.Height = Math.Max((to - from).TotalHours * HourHeight, 16);
                    block.Margin = new Thickness(2 + 12 * shift, from.TimeOfDay.TotalHours * HourHeight, 2, 0);
                    layer.Children.Add(block);
                }
            }
            scroll.ScrollToVerticalOffset(StartJourney.TotalHours * HourHeight);
        }

        private void DrawMonth(UniformGrid header, ScrollViewer scroll)
        {
            var month = new DateTime(SelectedDate.Year, SelectedDate.Month, 1);
            DateTime first = Monday(month);
            DateTime last = Monday(month.AddMonths(1).AddDays(-1)).AddDays(6);
            var cells = new UniformGrid { Columns = 7 };
            scroll.Content = cells;
            for (DateTime day = first; day <= last; day = day.AddDays(1))
            {
                if (day < first.AddDays(7))
                    header.Children.Add(new TextBlock { Text = day.ToString("ddd"), HorizontalAlignment = HorizontalAlignment.Center });
                var cell = new StackPanel { MinHeight = 90 };
                cell.Children.Add(new TextBlock { Text = day.Day.ToString(), Margin = new Thickness(2), FontWeight = day == DateTime.Today ? FontWeights.Bold : FontWeights.Normal });
                foreach (Event ev in Events.Where(e => InDay(e, day)).OrderBy(e => e.Start))
                    cell.Children.Add(EventBlock(ev, (ev.AllDay ? "" : ev.Start.ToString("HH:mm ")) + ev.Subject));
                var border = new Border
                {
                    Child = cell,
                    Background = day.Month == month.Month ? Brushes.White : Brushes.WhiteSmoke,
                    BorderBrush = Brushes.Silver,
                    BorderThickness = new Thickness(0, 0, 1, 1)
                };
                DateTime start = day + StartJourney;
                border.MouseLeftButtonDown += (sender, e) => { if (e.ClickCount == 2) OnScheduleDoubleClick?.Invoke(sender, start); };
                cells.Children.Add(border);
            }
        }

        private Border EventBlock(Event ev, string text)
        {
            var block = new Border
            {
                Background = ev.Color,
                BorderBrush = Brushes.SteelBlue,
                BorderThickness = new Thickness(1),
                Margin = new Thickness(1),
                Padding = new Thickness(2, 0, 2, 0),
                ToolTip = ev.Description,
                Child = new TextBlock { Text = text, FontSize = 11, TextWrapping = TextWrapping.Wrap }
            };
            block.MouseLeftButtonDown += (sender, e) =>
            {
                if (e.ClickCount != 2) return;
                e.Handled = true;
                OnEventDoubleClick?.Invoke(this, ev);
            };
            return block;
        }
    }
}
