/*
 * Shows one radio button per pet of the given list, labelled "Nickname (Kind)". On OK it maps the
 * checked label back to its pet, stores it in CurrentPet and closes with DialogResult true.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.crm.data;

namespace VetDesktop.payment.dialogs
{
    /// <summary>
    /// Логика взаимодействия для ChoosePetDialog.xaml
    /// </summary>
    public partial class ChoosePetDialog : Window
    {
        private ObservableCollection<Pet> Pets;
        /// <summary>
        /// Stays null when no button is checked, and the dialog still closes with true.
        /// </summary>
        public Pet CurrentPet;

        public ChoosePetDialog(ObservableCollection<Pet> pets) 
        {
            InitializeComponent();
            Pets = pets;

            foreach (Pet pet in Pets)
            {
                RadioButton button = new RadioButton();
                // This label format must match the comparison in BtnDialogOkClick, which maps a
                // button back to its pet.
                button.Content = pet.Nickname + " (" + pet.Kind  + ")";
                button.Margin = new System.Windows.Thickness(5);
                // Radio buttons with no group name in the same parent panel exclude each other, so
                // at most one is checked.
                PetsPanel.Children.Add(button);
            }
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            foreach (var child in PetsPanel.Children)
            {
                if (child is RadioButton)
                {
                    RadioButton radio = child as RadioButton;
                    if (radio.IsChecked == true)
                    {
                        foreach (Pet pet in Pets)
                        {
                            // Picks the pet whose label is the checked one, so a nickname inside
                            // another's label does not match. If labels repeat, the last one wins.
                            if (radio.Content.ToString().Equals(pet.Nickname + " (" + pet.Kind + ")"))
                            {
                                CurrentPet = pet;
                            }
                        }
                    }
                }
            }

            // Closes the dialog whether or not a pet was found.
            DialogResult = true;
        }
    }
}
