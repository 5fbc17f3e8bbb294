/*
 * Edits a client's passport in a modal window. Keystroke filters limit the series and number boxes
 * to digits up to fixed lengths. OK requires every field to be complete, and a changed passport is
 * sent to the server and then stored on the caller's Client object.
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
    /// Логика взаимодействия для ClientPassportUpdateDialog.xaml
    /// </summary>
    public partial class ClientPassportUpdateDialog : Window
    {
        private PassportViewModel Model;
        private Client Client;

        public ClientPassportUpdateDialog(Client client)
        {
            InitializeComponent();
            if (client != null)
            {
                Model = new PassportViewModel(client.Passport);
                DataContext = Model;
                Client = client;
            }
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // The limit is checked against the whole current text plus the typed text, before the
            // digit check runs.
            if ((TextBoxNumber.Text + e.Text).Length > Passport.NUMBER_LENGHT)
            {
                e.Handled = true;
            }
            else
            {
                var regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
                e.Handled = regex.IsMatch(e.Text);
            }
        }

        private void SeriesValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            if ((TextBoxSeries.Text + e.Text).Length > Passport.SERIES_LENGHT)
            {
                e.Handled = true;
            }
            else
            {
                var regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
                e.Handled = regex.IsMatch(e.Text);
            }
        }


        /// <summary>
        /// The code boxes take digits only and have no length limit here.
        /// </summary>
        private void CodesValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            var regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            // The series and number must be exactly SERIES_LENGHT and NUMBER_LENGHT long, Place
            // must not be empty, and a Code of 0 counts as not filled in.
            if (TextBoxSeries.Text.Length != Passport.SERIES_LENGHT ||
                TextBoxNumber.Text.Length != Passport.NUMBER_LENGHT ||
                TextUtils.IsEmpty(Model.Place) || Model.Code == 0)
            {
                MessageBox.Show("Необходимо заполнить все поля ввода.");
            }
            else
            {
                // Only a new passport, or one that differs by Equals, triggers the request; an
                // unchanged one closes with DialogResult true and no server call.
                if ((Client.Passport == null && Model.GetPassport() != null)
                    || (Client.Passport != null && !Client.Passport.Equals(Model.GetPassport())))
                {
                    try
                    {
                        // This blocks on .Result until the server answers, and only an UpdateEvent
                        // result lets the change be written onto Client.
                        if (VetService.Instance.ClientPassportUpdate(VetService.Session.Token, Client.ClientId, Model.GetPassport()).Result is UpdateEvent updateEvent)
                        {
                            Client.Passport = Model.GetPassport();
                        }
                        else
                        {
                            MessageBox.Show("Ошибка запроса к серверу.");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // On an exception, the error is reported through ErrorsUtils and the
                        // window stays open with the edits.
                        ErrorsUtils.HandleError(ex, GetWindow(this));
                        return;
                    }
                }
                DialogResult = true;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }
}
