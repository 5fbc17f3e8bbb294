/*
 * Collects a new pet in a modal window bound to a PetViewModel made from null, with a kind list
 * that holds a cat entry and a dog entry. Choosing a kind swaps the breed list. The year and month
 * boxes refuse keystrokes that would leave them out of range. On OK, after a required-field check,
 * the sex is copied into the model and the built Pet is exposed through the Pet property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.crm.models;
using VetDesktop.crm.utils;
using VetDesktop.utils;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Логика взаимодействия для AddPetDialog.xaml
    /// </summary>
    public partial class AddPetDialog : Window
    {
        private PetViewModel Model;
        public Pet Pet { set; get; }
        /// <summary>
        /// These two kind names are both the items of KindComboBox and the values OnKindChanged
        /// compares against, so changing one text changes both.
        /// </summary>
        private string mCat = "Кот";
        private string mDog = "Собака";
        private List<string> mKinds = new List<string>();

        public AddPetDialog()
        {
            InitializeComponent();
            Model = new PetViewModel(null);
            DataContext = Model;
            mKinds.Add(mCat);
            mKinds.Add(mDog);
            KindComboBox.ItemsSource = mKinds;
        }

        /// <summary>
        /// Any selection other than the cat or dog text, including no selection, leaves the breed
        /// list empty instead of keeping the previous kind's breeds.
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
            } else
            {
                BreedComboBox.ItemsSource = new List<string>();
            }
        }

        private void WindowContentRendered(object sender, EventArgs e)
        {
            TextBoxNickname.SelectAll();
            TextBoxNickname.Focus();
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            if (TextUtils.IsEmpty(Model.Nickname) || TextUtils.IsEmpty(Model.Kind)
                || TextUtils.IsEmpty(Model.Breed))
            {
                MessageBox.Show("Необходимо заполнить все поля ввода.");
            }
            else
            {
                // Sex values start at 1 while combo indexes start at 0, so the first item gives 1;
                // with nothing selected the index is -1 and Sex becomes 0.
                Model.Sex = ComboBoxSex.SelectedIndex + 1;
                this.Pet = Model.GetPet();
                DialogResult = true;
            }
        }

        private void YearValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // The typed text replaces the selection at the caret.
                string text = YearTextBox.Text.Remove(YearTextBox.SelectionStart, YearTextBox.SelectionLength).Insert(YearTextBox.SelectionStart, e.Text);
                // The keystroke is kept only if the resulting text parses to 0 through 150. For
                // example, with "15" and the caret at the end, typing 0 gives 150 and is kept,
                // while typing 1 gives 151 and is refused.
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
                // Text that is not numeric or is too large for Int32 makes Convert.ToInt32 throw,
                // so the keystroke is refused.
                e.Handled = true;
            }
        }

        private void MonthValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // The typed text replaces the selection at the caret.
                string text = MonthTextBox.Text.Remove(MonthTextBox.SelectionStart, MonthTextBox.SelectionLength).Insert(MonthTextBox.SelectionStart, e.Text);
                // The same rule applies with a range of 0 through 11, so typing 2 after 1 gives 12
                // and is refused.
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
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }
}
