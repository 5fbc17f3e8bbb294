/*
 * Edits an existing pet in a modal window bound to a PetViewModel. The kind-to-breed lists and the
 * year and month keystroke checks repeat those of the add dialog. On OK, the model is compared
 * with a clone of the pet taken on opening, and only a changed pet is returned in Pet with
 * DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using VetDesktop.crm.data;
using VetDesktop.crm.models;
using VetDesktop.crm.utils;
using VetDesktop.utils;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Логика взаимодействия для UpdatePetDialog.xaml
    /// </summary>
    public partial class UpdatePetDialog : Window
    {
        /// <summary>
        /// This is a snapshot from Clone taken at construction, and it is used only for the change
        /// check on OK.
        /// </summary>
        private Pet InitialPet;
        public Pet Pet { set; get; }
        private PetViewModel Model;

        private string mCat = "Кот";
        private string mDog = "Собака";
        private List<string> mKinds = new List<string>();

        public UpdatePetDialog(Pet pet)
        {
            InitializeComponent();
            Model = new PetViewModel(pet);
            InitialPet = (Pet)pet.Clone();
            // Sex 1 maps to index 0, and Sex 0 gives index -1, which leaves the combo box with no
            // selection.
            ComboBoxSex.SelectedIndex = Model.GetPet().Sex - 1;
            DataContext = Model;

            mKinds.Add(mCat);
            mKinds.Add(mDog);
            KindComboBox.ItemsSource = mKinds;
        }

        /// <summary>
        /// Picking anything other than the cat or dog text, or nothing at all, gives an empty breed
        /// list.
        /// </summary>
        private void OnKindChanged(object sender, SelectionChangedEventArgs e)
        {
            var kind = (sender as ComboBox).SelectedItem as string;
            if (kind != null)
            {
                if (kind.Equals(mCat))
                {
                    BreedComboBox.ItemsSource = BreedUtils.GetCatBreeds();
                }
                else if (kind.Equals(mDog))
                {
                    BreedComboBox.ItemsSource = BreedUtils.GetDogBreeds();
                }
                else
                {
                    BreedComboBox.ItemsSource = new List<string>();
                }
            }
            else
            {
                BreedComboBox.ItemsSource = new List<string>();
            }
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            // Only kind and breed are required here, so an empty nickname passes.
            if (TextUtils.IsEmpty(Model.Kind) || TextUtils.IsEmpty(Model.Breed))
            {
                MessageBox.Show("Необходимо заполнить все поля ввода.");
            }
            else
            {
                // Sex is copied in before GetPet so that the comparison includes the current combo
                // box selection.
                Model.Sex = ComboBoxSex.SelectedIndex + 1;
                // With no change, the dialog closes with nothing to save.
                if (!InitialPet.Equals(Model.GetPet()))
                {
                    this.Pet = Model.GetPet();
                    DialogResult = true;
                }
                else
                {
                    // Setting DialogResult to false also closes the window, so ShowDialog returns
                    // false and Pet stays unset.
                    DialogResult = false;
                }
            }
        }

        private void YearValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // The typed text replaces the selection at the caret.
                string text = YearTextBox.Text.Remove(YearTextBox.SelectionStart, YearTextBox.SelectionLength).Insert(YearTextBox.SelectionStart, e.Text);
                // The candidate text must parse to 0 through 150, so "99" with 9 typed at the end
                // gives 999 and is refused.
                if (Convert.ToInt32(text) >= 0 &&
                    Convert.ToInt32(text) <= 150)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch
            {
                // Text that is not numeric or overflows makes Convert.ToInt32 throw, and the
                // keystroke is refused.
                e.Handled = true;
            }
        }

        private void MonthValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // The typed text replaces the selection at the caret.
                string text = MonthTextBox.Text.Remove(MonthTextBox.SelectionStart, MonthTextBox.SelectionLength).Insert(MonthTextBox.SelectionStart, e.Text);
                // The range here is 0 through 11, so "1" followed by a typed 1 gives 11 and is
                // kept.
                if (Convert.ToInt32(text) >= 0 &&
                    Convert.ToInt32(text) <= 11)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch
            {
                e.Handled = true;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Focus goes back to the owner window only if the close was not cancelled.
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }
}
