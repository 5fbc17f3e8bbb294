/*
 * Adds a quantity to an existing stock item. The typed amount is sent through
 * VetService.AddToStorage and, once the server accepts it, added to the item's local Total, so the
 * caller's object shows the new stock without a reload. Unlike the audit dialogs, this one can be
 * closed without saving.
 */
using System;
using System.Windows;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.storage.data;
using VetDesktop.utils;

namespace VetDesktop.storage.dialogs
{
    public partial class ContentAddDialog : Window
    {
        public StorageContent StorageContent { get; set; }

        public ContentAddDialog(StorageContent content)
        {
            InitializeComponent();
            StorageContent = content;
            DataContext = StorageContent;
        }
        
        /// <summary>
        /// Accepts a keystroke only if the whole text, with the typed characters appended, parses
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
                if (NumberTextBox.Text.Length > 0)
                {
                    SaveBtn.IsEnabled = false;
                    // Parsed after the length check; text that still does not parse throws and is
                    // reported through ErrorsUtils.
                    var count = float.Parse(NumberTextBox.Text);
                    if (await VetService.Instance.AddToStorage(VetService.Session.Token, count, StorageContent) != null)
                    {
                        // Runs only after the server accepted the amount; adding 2.5 to a Total of
                        // 10 leaves 12.5.
                        StorageContent.Total += count;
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
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }
}
