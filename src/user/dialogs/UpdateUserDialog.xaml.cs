/*
 * Lets the signed-in user edit their own profile through a UserViewModel bound as the DataContext.
 * OK checks name and surname, stores the phone only when its mask is complete, and sends the
 * update. On success it replaces VetService.User and closes with a true result; every failure
 * leaves the dialog open.
 */
using System;
using System.Windows;
using VetDesktop.api;
using VetDesktop.data;
using VetDesktop.user.models;
using VetDesktop.utils;

namespace VetDesktop.user.dialogs {
    /// <summary>
    /// Логика взаимодействия для UpdateUserDialog.xaml
    /// </summary>
    public partial class UpdateUserDialog {
				
        private UserViewModel Model;

        public UpdateUserDialog() {
            InitializeComponent();
            Model = new UserViewModel(VetService.User);

            DataContext = Model;
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e) {
            if(!TextUtils.IsEmpty(Model.user.Name) && !TextUtils.IsEmpty(Model.user.Surname)) {
                try {
					if(TextBoxPhone.IsMaskCompleted) {
						Model.Phone = TextUtils.ConvertPhoneToLong(TextBoxPhone.Text);
					}

					// .Result blocks the UI thread until the server answers, and a failure arrives
					// wrapped in an AggregateException.
					User user =VetService.Instance.UpdateUser(VetService.Session.Token, Model.user).Result;
					if(user != null) { 
						VetService.User= user;
					} else
					{
						MessageBox.Show("Ошибка запроса к серверу.");
						return;
					}
                } catch(Exception ex) {
                    ErrorsUtils.HandleError(ex, Window.GetWindow(this));
                    return;
                }
            } else {
                MessageBox.Show("Имя и фамилия - обязательные поля для заполнения");
                return;
            }

            DialogResult = true;
        }
    }
}
