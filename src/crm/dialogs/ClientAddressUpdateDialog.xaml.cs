/*
 * Edits a client's address in a modal window. On OK it sends a changed address to the server, then
 * writes it back onto the same Client object the caller passed in.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.utils;
using VetDesktop.crm.models;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Логика взаимодействия для ClientAddressUpdateDialog.xaml
    /// </summary>
    public partial class ClientAddressUpdateDialog : Window
    {
        private AddressViewModel Model;
        private Client Client;

        public ClientAddressUpdateDialog(Client client)
        {
            InitializeComponent();
            if (client != null)
            {
                Model = new AddressViewModel(client.Address);
                DataContext = Model;
                Client = client;
            }
        }

        /// <summary>
        /// Refuses any typed text that contains a character other than a digit.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            var regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            // The server is called only when the address differs: either there was none before and
            // there is one now, or Equals rejects the existing one. Otherwise OK just closes the
            // dialog.
            if ((Client.Address == null && Model.GetAddress() != null)
                || (Client.Address != null && !Client.Address.Equals(Model.GetAddress())))
            {                
                try
                {           
                    // .Result blocks the UI thread until the request finishes. A result that is
                    // not an UpdateEvent counts as a failure and keeps the dialog open.
                    if (VetService.Instance.ClientAddressUpdate(VetService.Session.Token, Client.ClientId, Model.GetAddress()).Result is UpdateEvent updateEvent)
                    {
                        Client.Address = Model.GetAddress();
                    }
                    else
                    {
                        MessageBox.Show("Ошибка запроса к серверу.");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the request, including those wrapped by the task, go to
                    // ErrorsUtils, and the dialog stays open with the edits.
                    ErrorsUtils.HandleError(ex, GetWindow(this));
                    return;
                }    
            }            
            DialogResult = true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }
}
