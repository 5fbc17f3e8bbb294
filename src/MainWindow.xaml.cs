using System;
using System.Windows;
using VetDesktop.api;
using VetDesktop.service.data;
using VetDesktop.service.pages;
using VetDesktop.user.dialogs;
using VetDesktop.utils;

namespace VetDesktop
{
    /// <summary>
    /// Главное окно: рабочие разделы, профиль и выход.
    /// </summary>
    public partial class MainWindow : Window, UserHandler
    {
        public MainWindow()
        {
            InitializeComponent();
            UserUpdated();
            // The staff list that the schedule reads.
            try
            {
                VetService.Users = VetService.Instance.GetUsers(VetService.Session.Token).Result;
            }
            catch (Exception e)
            {
                ErrorsUtils.HandleError(e, this);
            }
        }

        public void UserUpdated()
        {
            UserLabel.Content = VetService.User.FullFullname;
        }

        private void OnProfileClick(object sender, RoutedEventArgs e)
        {
            if (new UpdateUserDialog { Owner = this }.ShowDialog() == true)
            {
                UserUpdated();
            }
        }

        /// <summary>
        /// Передаёт изменённую услугу странице услуг, которую сейчас показывает ServiceFrame.
        /// </summary>
        public void UpdateService(Service service, int position)
        {
            ((ServicePage)ServiceFrame.Content).UpdateService(service, position);
        }

        private void OnSignOutClick(object sender, RoutedEventArgs e)
        {
            VetService.CloseSession();
            new AuthWindow().Show();
            Close();
        }
    }
}
