/*
 * Edits a confidant in a modal window and returns the result in Confidant only when it differs
 * from a clone taken when the dialog opened.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.crm.data;
using VetDesktop.crm.models;
using VetDesktop.utils;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Логика взаимодействия для UpdateConfidantDialog.xaml
    /// </summary>
    public partial class UpdateConfidantDialog : Window
    {
        private Confidant InitialConfidant;
        public Confidant Confidant { set; get; }
        private ConfidantViewModel Model;

        public UpdateConfidantDialog(Confidant confidant)
        {
            InitializeComponent();
            Model = new ConfidantViewModel(confidant);
            // The clone keeps the values from opening time, so they can be compared on OK against
            // what the model returns.
            InitialConfidant = (Confidant)confidant.Clone();
            ComboBoxSex.SelectedIndex = Model.GetConfidant().Sex - 1;
            DataContext = Model;
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            if (TextUtils.IsEmpty(Model.Surname) || !TextBoxPhone.IsMaskCompleted)
            {
                MessageBox.Show("Необходимо заполнить все поля ввода.");
            }
            else
            {
                Model.Sex = ComboBoxSex.SelectedIndex + 1;
                // TextUtils converts the masked phone text to a number before the comparison.
                Model.Phone = TextUtils.ConvertPhoneToLong(TextBoxPhone.Text);
                if (!InitialConfidant.Equals(Model.GetConfidant()))
                {
                    Confidant = Model.GetConfidant();
                    DialogResult = true;
                }
                // Close runs in both cases, so an unchanged confidant ends the dialog without
                // DialogResult true, and Confidant stays unset.
                Close();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }
}
