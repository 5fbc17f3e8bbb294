using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.crm.models;
using VetDesktop.crm.patterns;
using VetDesktop.data;
using VetDesktop.files;
using VetDesktop.utils;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Логика взаимодействия для AddExaminationDialog.xaml
    /// </summary>
    public partial class AddExaminationDialog : Window
    {
        public Examination Examination { set; get; }
        private ExaminationViewModel Model;
        private Pet Pet;
        private Client Client;

        public AddExaminationDialog(Pet pet, Client client) : this(pet, client, null)
        {
        }

        /// <summary>
        /// A new examination opens for writing, with the signed-in user as its doctor. An existing
        /// one opens for reading, as a copy, so closing without saving leaves the caller's
        /// examination as it was; its title, which decides the kind, stays as it is.
        /// </summary>
        public AddExaminationDialog(Pet pet, Client client, Examination examination)
        {
            InitializeComponent();
            Pet = pet;
            Client = client;
            TitleComboBox.ItemsSource = ExaminationPatterns.GetPatterns();
            if (examination == null)
            {
                SetModel(null, VetService.User);
                TitleComboBox.SelectionChanged += OnTitleSelectionChanged;
            }
            else
            {
                TitleComboBox.IsEnabled = false;
                SetModel(JsonConvert.DeserializeObject<Examination>(JsonConvert.SerializeObject(examination)),
                    VetService.Users.Find(user => user.Id == examination.Doctor));
            }
        }

        private void SetModel(Examination examination, User doctor)
        {
            Model = new ExaminationViewModel(Pet, Client, examination);
            if (doctor != null)
            {
                Model.AddDoctor(doctor);
            }
            Model.IsEdit = examination == null;
            // Reading the title loads the analysis from Content before the fields are bound.
            _ = Model.Title;
            DataContext = Model;
        }

        /// <summary>
        /// The model sets the kind of analysis from the title once, so a template chosen in a new
        /// examination starts it afresh, with the template's text.
        /// </summary>
        private void OnTitleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string title = TitleComboBox.SelectedItem as string;
            if (title == null) return;
            SetModel(null, VetService.User);
            Model.Content = ExaminationPatterns.GetContent(title);
            Model.Title = title;
        }

        private void OnEditClick(object sender, RoutedEventArgs e)
        {
            Model.IsEdit = true;
        }

        /// <summary>
        /// The examination handed back is the one the server keeps, read from its reply.
        /// </summary>
        private async void OnSaveClickAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                Examination examination = Model.GetExamination();
                if (TextUtils.IsEmpty(examination.Title))
                {
                    MessageBox.Show("Необходимо указать название исследования.");
                    return;
                }
                UpdateEvent result = examination.Id == 0
                    ? await VetService.Instance.ExaminationCreate(VetService.Session.Token, examination)
                    : await VetService.Instance.ExaminationUpdate(VetService.Session.Token, examination);
                if (result != null)
                {
                    Examination = JsonConvert.DeserializeObject<Examination>(result.Content);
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

        /// <summary>
        /// The examination's files are kept under a label of their own, as a client's are.
        /// </summary>
        private async void OnFilesClickAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                string label = $"examination_{Model.GetExamination().Id}";
                List<VetFile> files = await VetService.Instance.FileListByLabel(label, VetService.Session.Token);
                files.Reverse();
                new ClientFilesDialog(Client, files, label, "Файлы исследования") { Owner = this }.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, GetWindow(this));
            }
        }
    }
}
