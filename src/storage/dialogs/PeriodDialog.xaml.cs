/*
 * Lets the user pick a date range and turns it into millisecond timestamps. The two pickers
 * correct each other so that the end stays after the start. OK stores both the picked dates and
 * the timestamps, then closes with a true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace VetDesktop.storage.dialogs
{
    public partial class PeriodDialog : Window
    {
        /// <summary>
        /// Unix-epoch milliseconds for the chosen period, the end day included; From and To hold
        /// the picked days, for the label and the next dialog.
        /// </summary>
        public long from;
        public long to;

        public DateTime From;
        public DateTime To;

        public PeriodDialog(DateTime? start, DateTime? end)
        {
            InitializeComponent();
            
            if (start != null)
            {
                DatePickerFrom.SelectedDate = start;
            }

            if (end != null)
            {
                DatePickerTo.SelectedDate = end;
            }
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            // OK does nothing, and the dialog stays open, while either date is empty.
            if (DatePickerFrom.SelectedDate == null || DatePickerTo.SelectedDate == null)
            {
                return;
            }

            // DateTime subtraction ignores Kind, so the picked date's clock time is counted as if
            // it were UTC.
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            from = (long) (DatePickerFrom.SelectedDate.Value - epoch).TotalMilliseconds;
            // One day in milliseconds is added so the range runs to the end of the last picked
            // day. For example, a start and an end one day apart give to minus from equal to
            // 172,800,000.
            to =  (long)(DatePickerTo.SelectedDate.Value - epoch).TotalMilliseconds + ((1000L * 60 * 60 * 24));
            From = DatePickerFrom.SelectedDate.Value;
            To = DatePickerTo.SelectedDate.Value;
            DialogResult = true;
        }
        
        private void DatePickerFromChanged(object sender, SelectionChangedEventArgs e)
        {
            // If the new start is on or after the end, the end moves to the day after the start.
            // Setting it fires DatePickerToChanged, whose check is then false, so the two handlers
            // do not loop. A cleared start compares false and changes nothing.
            if (DatePickerTo.SelectedDate != null && DatePickerTo.SelectedDate <= DatePickerFrom.SelectedDate)
            {
                DatePickerTo.SelectedDate = DatePickerFrom.SelectedDate.Value.AddDays(1);
            }
        }

        private void DatePickerToChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mirror of the start handler: an end on or before the start pulls the start back to
            // the day before. A cleared end compares false and is left alone.
            if (DatePickerFrom.SelectedDate != null && DatePickerTo.SelectedDate <= DatePickerFrom.SelectedDate)
            {
                DatePickerFrom.SelectedDate = DatePickerTo.SelectedDate.Value.AddDays(-1);
            }
        }
        
         protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }
}
