/*
 * Creates or edits one pet's visit. The constructor builds the working Visit (a new one for the
 * pet and client, or a copy), shows the pet, owner and visit time, and binds the fields to it.
 * Saving creates or updates it on the server, then replaces Visit with the server's reply and
 * closes with a true result.
 */
using Newtonsoft.Json;
using System;
using System.Windows;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.crm.patterns;
using VetDesktop.utils;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Логика взаимодействия для AddVisitDialog.xaml
    /// </summary>
    public partial class AddVisitDialog : Window
    {
        /// <summary>
        /// Before saving, the working copy the fields are bound to; after a successful save, the
        /// server's version.
        /// </summary>
        public Visit Visit { set; get; }

        public AddVisitDialog(Pet pet, Client client) : this(pet, client, null)
        {
        }

        /// <summary>
        /// An existing visit is edited as a copy, so closing without saving leaves the caller's
        /// visit as it was.
        /// </summary>
        public AddVisitDialog(Pet pet, Client client, Visit visit)
        {
            InitializeComponent();
            Visit = visit == null ? new Visit(pet.Id, client.ClientId) : new Visit(visit);
            LabelPet.Content = $"{pet.Nickname}, {client.Fullname}, {Visit.CreatedAtStr:dd.MM.yyyy HH:mm}";
            // A visit that can no longer be updated opens read-only, with no save and no dentistry
            // template.
            if (!Visit.IsCanBeUpdated)
            {
                SaveButton.Visibility = Visibility.Collapsed;
                DentistryButton.Visibility = Visibility.Collapsed;
            }
            DataContext = Visit;
        }

        private void OnDentistryTemplateClick(object sender, RoutedEventArgs e)
        {
            // The template's text replaces whatever the dentistry box already holds.
            DentistryTextBox.Text = ExaminationPatterns.GetContent(FindResource("visitDentistry") as string);
        }

        /// <summary>
        /// The visit handed back is the one the server keeps, read from its reply.
        /// </summary>
        private async void BtnDialogOkClickAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                // Id 0 means the server has not stored the visit yet.
                UpdateEvent result = Visit.Id == 0
                    ? await VetService.Instance.VisitCreate(VetService.Session.Token, Visit)
                    : await VetService.Instance.VisitUpdate(VetService.Session.Token, Visit);
                if (result != null)
                {
                    Visit = JsonConvert.DeserializeObject<Visit>(result.Content);
                    DialogResult = true;
                }
                else
                {
                    // A null reply leaves the dialog open, so the user can try again.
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
