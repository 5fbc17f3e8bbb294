// Stand-in for the Xceed WPF Toolkit's MaskedTextBox, which no registry here serves. In the mask,
// 0 is a place for a digit and every other character is written as it stands.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A text box that lays the digits typed into it out along its mask.
    /// </summary>
    public class MaskedTextBox : TextBox
    {
        public static readonly DependencyProperty MaskProperty =
            DependencyProperty.Register(nameof(Mask), typeof(string), typeof(MaskedTextBox), new PropertyMetadata(""));

        private bool formatting;

        public string Mask
        {
            get => (string)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        /// <summary>
        /// True when every digit place of the mask is filled.
        /// </summary>
        public bool IsMaskCompleted => Text != null && Text.Length == Mask.Length && Format(Text) == Text;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (!formatting && !string.IsNullOrEmpty(Mask))
            {
                string formatted = Format(Text);
                if (formatted != Text)
                {
                    formatting = true;
                    SetCurrentValue(TextProperty, formatted);
                    CaretIndex = formatted.Length;
                    formatting = false;
                }
            }
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Takes the digits the user gave (after the mask's leading characters, where the text
        /// begins with them) and writes them into the digit places in order.
        /// </summary>
        private string Format(string text)
        {
            text ??= "";
            int start = 0;
            while (start < text.Length && start < Mask.Length && Mask[start] != '0' && text[start] == Mask[start]) start++;
            var digits = new Queue<char>(text.Substring(start).Where(char.IsDigit));
            var result = new StringBuilder();
            foreach (char m in Mask)
            {
                if (digits.Count == 0) break;
                result.Append(m == '0' ? digits.Dequeue() : m);
            }
            return result.ToString();
        }
    }
}
