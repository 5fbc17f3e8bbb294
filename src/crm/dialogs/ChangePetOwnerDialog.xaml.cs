/*
 * Searches for clients by id, name, surname and phone, then moves the pet to the client picked
 * from the results. The OK handler asks the server to make the move, copies the owner from the
 * reply onto the passed Pet, and remembers the chosen client. The caller reads that client through
 * GetNewOwner once ShowDialog returns true.
 */
using System;
using System.Windows;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.utils;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Логика взаимодействия для ChangePetOwnerDialog.xaml
    /// </summary>
    public partial class ChangePetOwnerDialog : Window
    {
        private Client Client;
        private Pet Pet;
        /// <summary>
        /// Stays null unless a move succeeds, so GetNewOwner returns null after a cancel or a
        /// failed request.
        /// </summary>
        private Client NewOwner;

        public ChangePetOwnerDialog(Client client, Pet pet)
        {
            InitializeComponent();
            Client = client;
            Pet = pet;
            LabelPet.Content = $"Питомец: {pet.Nickname}. Владелец: {client.Fullname}. Найдите нового владельца:";
        }

        public Client GetNewOwner()
        {
            return NewOwner;
        }

        private async void OnSearchClickAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                long qPhone = TextUtils.ConvertPhoneToLong(PhoneTextBox.Text.Trim());
                // The fifth, seventh and eighth arguments are always "", "" and -1, whatever the
                // user types. A failure goes to ErrorsUtils, because an exception escaping an
                // async void handler would crash the application.
                ListViewClients.ItemsSource = await VetService.Instance.ClientsList(VetService.Session.Token,
                    IdTextBox.Text.Trim(), NameTextBox.Text.Trim(), SurnameTextBox.Text.Trim(), "", qPhone, "", -1);
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, GetWindow(this));
            }
        }

        /// <summary>
        /// The pet's owner changes here only once the server has moved it.
        /// </summary>
        private async void BtnDialogOkClickAsync(object sender, RoutedEventArgs e)
        {
            Client owner = ListViewClients.SelectedItem as Client;
            // The move is refused both when nothing is picked and when the current owner is
            // picked, so it always goes to a different client.
            if (owner == null || owner.ClientId == Client.ClientId)
            {
                MessageBox.Show("Выберите нового владельца в списке.");
                return;
            }
            try
            {
                Pet result = await VetService.Instance.ChangePetOwner(VetService.Session.Token, Pet.Id, owner.ClientId);
                if (result != null)
                {
                    // Only Owner is taken from the server's reply; every other field of the local
                    // pet keeps its value.
                    Pet.Owner = result.Owner;
                    NewOwner = owner;
                    // Setting DialogResult closes the modal window and makes ShowDialog return
                    // true.
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show("Ошибка запроса, повторите ещё раз.");
                }
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, GetWindow(this));
            }
        }
    }
}
