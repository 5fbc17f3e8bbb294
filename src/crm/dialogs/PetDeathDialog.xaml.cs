/*
 * Confirms marking a pet as deceased. On OK it calls DeletePet on the server with the pet's id,
 * and only when a reply comes back does it set Alive to false and close with DialogResult true.
 * The Pet passed in is changed in place, so the caller's object reflects the new state.
 */
using System;
using System.Windows;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.utils;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Interaction logic for PetDeathDialog.xaml
    /// </summary>
    public partial class PetDeathDialog : Window
    {
        public Pet Pet;

        public PetDeathDialog(Pet pet)
        {
            InitializeComponent();

            Pet = pet;
            LabelPet.Content = pet.Nickname;
        }

        private async void BtnDialogOkClickAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                UpdateEvent result = await VetService.Instance.DeletePet(VetService.Session.Token, Pet.Id);
                if (result != null)
                {
                    // Alive is cleared only after the server has confirmed, so a failed request
                    // leaves the caller's pet unchanged.
                    Pet.Alive = false;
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
