/*
 * Asks for a positive whole refund amount and whether it goes back by card. OK returns them
 * through Result and ByCash with DialogResult true.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using VetDesktop.utils;

namespace VetDesktop.payment.dialogs
{
    /// <summary>
    /// Логика взаимодействия для ReturnPaymentDialog.xaml
    /// </summary>
    public partial class ReturnPaymentDialog : Window
    {
        /// <summary>
        /// Refund amount, valid only after DialogResult is true.
        /// </summary>
        public int Result { get; set; }
        /// <summary>
        /// True unless the card checkbox is ticked.
        /// </summary>
        public bool ByCash { get; set; }

        public ReturnPaymentDialog()
        {
            InitializeComponent();
        }

        //Прослушиватель на textbox суммы возврата платежа
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // The whole text after this key must be above 0, so a leading "0" is refused while
                // "10" typed as "1" then "0" is allowed. Non-digits throw and are rejected.
                if (Convert.ToInt32(NumberTextBox.Text + e.Text) > 0)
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

        //Кнопка для задачи наличного или безналичного расчета
        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty box throws a FormatException, which goes to ErrorsUtils.HandleError
                // rather than the message below.
                if (Convert.ToInt32(NumberTextBox.Text) > 0)
                {
                    Result = Convert.ToInt32(NumberTextBox.Text);
                    ByCash = !(bool)ByCardCheckBox.IsChecked;
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show("Введите положительное число.");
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
            // Focus returns to the owner only when the close was not cancelled.
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }
}
