using System;
using System.Windows;
using VetDesktop.api;
using VetDesktop.service.data;
using VetDesktop.service.pages;
using VetDesktop.crm.data;
using VetDesktop.payment;
using VetDesktop.payment.data;
using VetDesktop.user.dialogs;
using VetDesktop.utils;

namespace VetDesktop
{
    /// <summary>
    /// Главное окно: рабочие разделы, профиль и выход.
    /// </summary>
    public partial class MainWindow : Window, UserHandler, PaymentHandler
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

        /// <summary>
        /// Shows the clients' tab with the client's card open (from the event dialog).
        /// </summary>
        public void ShowClient(Client client)
        {
            Tabs.SelectedIndex = 0;
            CrmPage.ShowClientAsync(client.ClientId);
        }

        /// <summary>
        /// The payment window reports to its owner, this window; the payments are the CRM page's.
        /// </summary>
        public void UpdatePayment(Payment payment, int position)
        {
            CrmPage.UpdatePayment(payment, position);
        }

        public int AddPayment(Payment payment)
        {
            return CrmPage.AddPayment(payment);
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
