/*
 * Creates a new stock item. The user enters a name, an optional barcode and a starting quantity,
 * and the save handler builds a StorageContent and sends it with that quantity through
 * VetService.AddToStorage. On success the dialog closes with a true result and keeps the built
 * item in the public StorageContent property. On failure the Save button is re-enabled for another
 * try.
 */
using System;
using System.Windows;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.storage.data;
using VetDesktop.utils;

namespace VetDesktop.storage.dialogs
{
    public partial class AddNewContentDialog : Window
    {
        /// <summary>
        /// Replaced on every save attempt, including attempts the server rejects.
        /// </summary>
        public StorageContent StorageContent { get; set; }
        
        public AddNewContentDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Accepts the keystroke only if the barcode text plus the typed characters still parses as
        /// a non-negative Int64, so a 13-digit product barcode fits. Letters, a lone minus sign and
        /// values past the Int64 range all throw and are blocked. The typed text is checked as if
        /// appended at the end, whatever the caret position.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (Convert.ToInt64(BarcodeTextBox.Text + e.Text) < 0)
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

        /// <summary>
        /// Same check for the quantity box, but parsed as a float so a fractional amount can be
        /// typed. A negative value, or text that does not parse, cancels the keystroke through
        /// e.Handled.
        /// </summary>
        private void FloatNumberValidationTextBox(object sender, TextCompositionEventArgs e)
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
                // The quantity is checked before the name, so when both are empty only the
                // quantity message appears.
                if (NumberTextBox.Text.Length == 0)
                {
                    MessageBox.Show("Введите количество товара на складе");
                    return;
                }

                if (NameTextBox.Text.Length == 0)
                {
                    MessageBox.Show("Введите наименование товара");
                    return;
                }

                // Disabled while the request runs so a second click cannot send the item again;
                // every failure path turns it back on.
                SaveBtn.IsEnabled = false;
                var count = float.Parse(NumberTextBox.Text);
                // An empty barcode box sends the barcode 0.
                StorageContent = new StorageContent(NameTextBox.Text, BarcodeTextBox.Text.Length == 0 ? "0" : BarcodeTextBox.Text);
                // A null result is treated as a server error, while a thrown exception goes to
                // ErrorsUtils.HandleError instead.
                if (await VetService.Instance.AddToStorage(VetService.Session.Token, count, StorageContent) != null)
                {
                    DialogResult = true;
                }
                else
                {
                    SaveBtn.IsEnabled = true;
                    MessageBox.Show("Ошибка запроса к серверу.");
                }
            }
            catch (Exception ex)
            {
                SaveBtn.IsEnabled = true;
                ErrorsUtils.HandleError(ex, Window.GetWindow(this));
            }
        }
        
         /// <summary>
         /// Gives focus back to the owner window once the dialog actually closes, and not when the
         /// close was cancelled.
         /// </summary>
         protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }
}
