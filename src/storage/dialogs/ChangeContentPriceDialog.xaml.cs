/*
 * Sets a stock item's price on the server, using its barcode as the key. The price is read from
 * the passed item, which is the DataContext; the text box only has to be non-empty. The window
 * cannot be closed until the server accepts the price.
 */
using System;
using System.Windows;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.storage.data;
using VetDesktop.utils;

namespace VetDesktop.storage.dialogs
{
    public partial class ChangeContentPriceDialog : Window
    {
        private StorageContent StorageContent { get; set; }

        public ChangeContentPriceDialog(StorageContent content)
        {
            InitializeComponent();
            StorageContent = content;
            DataContext = StorageContent;
        }

        /// <summary>
        /// Only text that parses as a non-negative Int32 is accepted, so letters, a lone minus sign
        /// and values above 2147483647 cancel the keystroke. The typed characters are tested as if
        /// they were appended at the end of the text.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (Convert.ToInt32(NumberTextBox.Text + e.Text) < 0)
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            catch
            {
                e.Handled = true;
            }
        }

        private async void BtnDialogOkClickAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty box and a negative Price both lead to the same prompt.
                if (NumberTextBox.Text.Length > 0 && StorageContent.Price >= 0)
                {
                    if (await VetService.Instance.SetContentPrice(VetService.Session.Token, StorageContent.Barcode, StorageContent.Price) != null)
                    {
                        DialogResult = true;
                    }
                    else
                    {
                        MessageBox.Show("Ошибка запроса к серверу.");
                    }
                }
                else
                {
                    MessageBox.Show("Введите стоимость");
                }
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, Window.GetWindow(this));
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Closing is cancelled until DialogResult is true, which the save handler sets only
            // after the server returns a non-null result.
            if (DialogResult == null || !(bool) DialogResult)
            {
                e.Cancel = true;
            }
            else
            {
                if (!e.Cancel && Owner != null) Owner.Focus();   
            }
        }
    }
}
