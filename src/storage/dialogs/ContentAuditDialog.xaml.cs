/*
 * Records an audit count for a stock item. The value sent is the item's whole Total rather than a
 * delta, read from the passed object that serves as DataContext. The window stays open until
 * AuditContent returns a non-null result, and on failure Save is re-enabled.
 */
using System;
using System.Windows;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.storage.data;
using VetDesktop.utils;

namespace VetDesktop.storage.dialogs
{
    public partial class ContentAuditDialog : Window
    {
        private StorageContent StorageContent { get; set; }

        public ContentAuditDialog(StorageContent content)
        {
            InitializeComponent();
            StorageContent = content;
            DataContext = StorageContent;
        }
        
        /// <summary>
        /// Blocks any keystroke that would leave text that does not parse as a non-negative float.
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
                // The box must be non-empty and Price must not be negative; otherwise the quantity
                // prompt is shown and nothing is sent.
                if (NumberTextBox.Text.Length > 0 && StorageContent.Price >= 0)
                {
                    SaveBtn.IsEnabled = false;
                    if (await VetService.Instance.AuditContent(VetService.Session.Token, StorageContent.Barcode, StorageContent.Total) != null)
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
                    MessageBox.Show("Введите количество товара на складе");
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
            // Cancels every close until a successful save has set DialogResult to true.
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
