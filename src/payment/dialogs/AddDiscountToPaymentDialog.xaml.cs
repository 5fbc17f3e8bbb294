/*
 * Asks for a whole-number discount percentage from 0 to 100. Keystrokes are filtered as they are
 * typed, the value is checked again on OK, and then it is exposed in Result with DialogResult
 * true.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using VetDesktop.utils;

namespace VetDesktop.payment.dialogs
{
    /// <summary>
    /// Логика взаимодействия для AddDiscountToPaymentDialog.xaml
    /// </summary>
    public partial class AddDiscountToPaymentDialog : Window
    {
        /// <summary>
        /// Percentage chosen, valid only after DialogResult is true.
        /// </summary>
        public int Result { get; set; }

        public AddDiscountToPaymentDialog()
        {
            InitializeComponent();
        }

        //Прослушиватель на textbox для скидки
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Example: text "10" plus "0" gives 100, which is accepted; "100" plus "0" gives
                // 1000, which is rejected. A non-digit makes Convert.ToInt32 throw, so that key is
                // rejected.
                if (Convert.ToInt32(NumberTextBox.Text + e.Text) >= 0 && Convert.ToInt32(NumberTextBox.Text + e.Text) <= 100)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch
            {
                e.Handled = true;
            }
        }

        //Кнопка для задачи скидки
        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty box makes Convert.ToInt32 throw a FormatException. That goes to
                // ErrorsUtils.HandleError rather than to the range message.
                if (Convert.ToInt32(NumberTextBox.Text) >= 0 && Convert.ToInt32(NumberTextBox.Text) <= 100)
                {
                    Result = Convert.ToInt32(NumberTextBox.Text);
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show("Введите число от 0 до 100.");
                    return;
                }
            }
            catch (Exception exception)
            {
                ErrorsUtils.HandleError(exception, System.Windows.Window.GetWindow(this));

            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Returns focus to the owner only when closing is not cancelled.
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }
}
