/*
 * Renames a stock item on the server, using its barcode as the key. The item passed in is both the
 * DataContext and the source of the name sent on save, so edits made through it land on the
 * caller's instance. The window refuses to close until a rename succeeds.
 */
using System;
using System.Windows;
using VetDesktop.api;
using VetDesktop.storage.data;
using VetDesktop.utils;

namespace VetDesktop.storage.dialogs
{
    public partial class ChangeContentNameDialog : Window
    {
        private StorageContent StorageContent { get; set; }

        public ChangeContentNameDialog(StorageContent content)
        {
            InitializeComponent();
            StorageContent = content;
            DataContext = StorageContent;
        }

        private async void BtnDialogOkClickAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty name shows a prompt and sends nothing.
                if (StorageContent.Name.Length > 0)
                {
                    if (await VetService.Instance.RenameContent(VetService.Session.Token, StorageContent.Barcode, StorageContent.Name) != null)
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
                    MessageBox.Show("Введите новое название");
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
            // Any close while DialogResult is not true is cancelled, so the close button does
            // nothing until the save handler sets DialogResult to true.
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
