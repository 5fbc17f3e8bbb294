/*
 * Lets the user pick one or more non-administrator users from VetService.Users, showing one
 * checkbox each, with the doctor passed in checked from the start. The load handler builds the
 * boxes and only then enables both buttons. OK collects the checked boxes' users into Doctors, and
 * the choose-all button adds every non-administrator. The caller reads Doctors after a true dialog
 * result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.api;
using VetDesktop.data;
using VetDesktop.scheduler.helpers;
using VetDesktop.scheduler.models;
using VetDesktop.utils;

namespace VetDesktop.scheduler.dialogs
{
    // ReSharper disable once RedundantExtendsListEntry
    public partial class ChooseDoctorsDialog : Window
    {
        /// <summary>
        /// Set on load; both buttons read it, and they are enabled only after it is set.
        /// </summary>
        private List<User> AllDoctors;
        /// <summary>
        /// Filled only by the two buttons just before the dialog closes; it stays empty otherwise.
        /// </summary>
        public List<User> Doctors;
        private User CurrentDoctor;
        /// <summary>
        ///     Создание объекта
        /// </summary>
        public ChooseDoctorsDialog(User doctor)
        {
            InitializeComponent();
            // Its Id is read on load to pre-check that doctor's box.
            CurrentDoctor = doctor;
            Doctors = new List<User>();
        }
        private async void OnLoadAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                AllDoctors = VetService.Users;
                foreach (User doctor in AllDoctors)
                {
                    if (doctor.GetRights() == User.UserRights.ADMINISTRATOR)
                    {
                        continue;
                    }
                    // Tag keeps the User object itself, which BtnDialogOkClick matches by
                    // reference.
                    CheckBox checkBox = new CheckBox
                    {
                        Content = doctor.FullFullname,
                        Tag = doctor,
                        Margin = new Thickness(5),
                        IsChecked = doctor.Id == CurrentDoctor.Id
                    };
                    DoctorsPanel.Children.Add(checkBox);
                }
                // The buttons are enabled only after every box exists, so a failed load leaves
                // them disabled.
                ChooseBtn.IsEnabled = true;
                ChooseAllBtn.IsEnabled = true;
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, GetWindow(this));
            }
        }
        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            foreach (UIElement child in DoctorsPanel.Children)
            {
                if (child is CheckBox)
                {
                    CheckBox checkBox = (child as CheckBox);
                    if (checkBox.IsChecked == true)
                    {
                        foreach (User doctor in AllDoctors)
                        {
                            // Boxes are matched to doctors by the doctor each box was made for,
                            // so two doctors sharing a FullFullname stay apart.
                            if (ReferenceEquals(checkBox.Tag, doctor))
                            {
                                // The break stops the search after the matching doctor, so each
                                // checked box adds one entry.
                                Doctors.Add(doctor);
                                break;
                            }
                        }
                    }
                }
            }
            DialogResult = true;
        }
        /// <summary>
        ///     Обработка нажатия кнопки "добавить всех"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDialogAllOkClick(object sender, RoutedEventArgs e)
        {
            // This applies the same administrator rule as the load, so the result equals checking
            // every box.
            foreach (User doctor in AllDoctors)
            {
                if (doctor.GetRights() == User.UserRights.ADMINISTRATOR)
                {
                    continue;
                }
                Doctors.Add(doctor);
            }
            DialogResult = true;
        }
    }
}
