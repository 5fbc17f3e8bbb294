/*
 * Records an audit of an item's turnover quantity. It works like ContentAuditDialog but sends the
 * item's TurnoverTotal instead of Total, and passes true as the last argument to AuditContent. The
 * item passed in is the DataContext and the source of the value sent, and the window cannot be
 * closed until the server returns a non-null result.
 */
using System;
using System.Windows;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.storage.data;
using VetDesktop.utils;

namespace VetDesktop.storage.dialogs
{
    public partial class TurnoverContentAuditDialog : Window
    {
        private StorageContent StorageContent { get; set; }

        public TurnoverContentAuditDialog(StorageContent content)
        {
            InitializeComponent();
            StorageContent = content;
            DataContext = StorageContent;
        }
        
        /// <summary>
        /// Accepts a keystroke only when the box text, with the typed characters appended, parses
        /// as a non-negative float.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (float.Parse(NumberTextBox.Text + e.Text) < 0)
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
                // Requires non-empty text and a non-negative Price before sending; the value sent
                // comes from TurnoverTotal, not from the text itself.
                if (NumberTextBox.Text.Length > 0 && StorageContent.Price >= 0)
                {
                    // Disabled during the request; the failure and exception paths enable it
                    // again.
                    SaveBtn.IsEnabled = false;
                    if (await VetService.Instance.AuditContent(VetService.Session.Token, StorageContent.Barcode, StorageContent.TurnoverTotal, true) != null)
                    {
                        DialogResult = true;
                    }
                    else
                    {
                        SaveBtn.IsEnabled = true;
                        MessageBox.Show("Ошибка запроса к серверу.");
                    }
                }
                else
                {
                    SaveBtn.IsEnabled = true;
                    MessageBox.Show("Введите количество товара в обороте");
                }
            }
            catch (Exception ex)
            {
                SaveBtn.IsEnabled = true;
                ErrorsUtils.HandleError(ex, Window.GetWindow(this));
            }
        }
        
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Any close attempt is cancelled until DialogResult is true.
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
