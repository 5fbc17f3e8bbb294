// Stand-in for the Xceed WPF Toolkit's TimePicker, which no registry here serves: a box for the
// time of day as HH:mm, holding the date and time in Value.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    public class TimePicker : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(DateTime?), typeof(TimePicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public DateTime? Value
        {
            get => (DateTime?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (TimePicker)d;
            picker.Text = picker.Value?.ToString("HH:mm") ?? "";
        }

        /// <summary>
        /// The typed time replaces the time of day of Value; text that is no time restores Value's.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            if (TimeSpan.TryParseExact(Text, @"h\:mm", CultureInfo.InvariantCulture, out TimeSpan time))
                Value = (Value ?? DateTime.Today).Date + time;
            else
                Text = Value?.ToString("HH:mm") ?? "";
        }
    }
}
