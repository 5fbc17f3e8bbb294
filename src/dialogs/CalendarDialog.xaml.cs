using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace VetDesktop.dialogs
{
    /// <summary>
    /// Выбор дня; отмеченные дни выделены цветом.
    /// </summary>
    public partial class CalendarDialog : Window
    {
        /// <summary>
        /// Выбранный день, 00:00.
        /// </summary>
        public DateTime From;

        public CalendarDialog()
        {
            InitializeComponent();
            Calendar.SelectedDate = DateTime.Today;
        }

        public CalendarDialog(List<DateTime> markedDays) : this()
        {
            // A day button's DataContext is its date, so one trigger per marked day colours it.
            var style = new Style(typeof(CalendarDayButton));
            foreach (DateTime day in markedDays)
            {
                var trigger = new DataTrigger { Binding = new Binding(), Value = day.Date };
                trigger.Setters.Add(new Setter(BackgroundProperty, Brushes.LightGreen));
                style.Triggers.Add(trigger);
            }
            Calendar.CalendarDayButtonStyle = style;
        }

        /// <summary>
        /// The calendar keeps the mouse after a day is picked; it is let go, so that the next
        /// click reaches the button.
        /// </summary>
        private void OnCalendarMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.Captured is CalendarItem) Mouse.Capture(null);
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            From = Calendar.SelectedDate ?? DateTime.Today;
            DialogResult = true;
        }
    }
}
