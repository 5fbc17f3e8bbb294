/*
 * Asks for a positive whole payment amount and whether it is paid by card. Both are returned
 * through Result and ByCash when OK closes the dialog with DialogResult true.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using VetDesktop.utils;

namespace VetDesktop.payment.dialogs
{
    /// <summary>
    /// Логика взаимодействия для AddPaymentDialog.xaml
    /// </summary>
    public partial class AddPaymentDialog : Window
    {
        public int Result { get; set; }
        /// <summary>
        /// True unless the card checkbox is ticked.
        /// </summary>
        public bool ByCash { get; set; }

        public AddPaymentDialog()
        {
            InitializeComponent();
        }

        //Прослушиватель на textbox суммы платежа
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // The whole text after this key must be above 0. A leading "0" alone is therefore
                // refused, while "1" followed by "0" gives 10 and is accepted. Non-digits throw
                // and are rejected.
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

        //Кнопка для задачи оплаты наличными или картой
        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty box throws a FormatException here, which goes to
                // ErrorsUtils.HandleError instead of the message below.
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
            // Focus goes back to the owner only if the close was not cancelled.
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
        
    }
}
