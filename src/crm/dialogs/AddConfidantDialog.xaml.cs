/*
 * Collects a confidant's details through a ConfidantViewModel set as the DataContext, so the bound
 * fields write straight into Model. The OK handler requires the three names and a completed phone
 * mask. It then copies the sex and the parsed phone into the model and exposes the result as
 * Confidant, with DialogResult set to true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.files;
using VetDesktop.utils;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Interaction logic for AddConfidantDialog.xaml
    /// </summary>
    public partial class AddConfidantDialog : Window
    {
        private crm.models.ConfidantViewModel Model;

        public crm.data.Confidant Confidant { get; set; }

        public AddConfidantDialog()
        {
            InitializeComponent();
            Model = new crm.models.ConfidantViewModel(null);
            Model.Phone = 9; // set first numbers
            this.DataContext = Model;
        }


        private void WindowContentRendered(object sender, EventArgs e)
        {
            TextBoxSurname.SelectAll();
            TextBoxSurname.Focus();
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            if (TextUtils.IsEmpty(Model.Surname) || TextUtils.IsEmpty(Model.Name) || TextUtils.IsEmpty(Model.Patronymic) || !TextBoxPhone.IsMaskCompleted)
            {
                MessageBox.Show("Необходимо заполнить все поля ввода.");
                return;
            }

            // Same one-based mapping as the client dialog: the first item gives 1, and no
            // selection gives 0.
            Model.Sex = ComboBoxSex.SelectedIndex + 1;
            Model.Phone = TextUtils.ConvertPhoneToLong(TextBoxPhone.Text);
            Confidant = Model.GetConfidant();
            DialogResult = true;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            if (!e.Cancel && Owner != null)
                Owner.Focus();
        }

    }
}
