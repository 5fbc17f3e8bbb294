using System;
using System.Threading.Tasks;
using System.Windows;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.data;
using VetDesktop.payment.data;
using VetDesktop.payment.dialogs;
using VetDesktop.service.data;
using VetDesktop.storage.data;
using VetDesktop.utils;

namespace VetDesktop.payment.windows
{
    /// <summary>
    /// Окно продажи: клиент, питомец, услуги и товары, оплата и возврат, закрытие.
    /// Every change goes to the server; the window shows the payment the server returns and hands
    /// it to the owner window (a PaymentHandler) for the payment list at Position.
    /// </summary>
    public partial class PaymentWindow : Window
    {
        private Client Client;
        private Payment Payment;
        private int Position;
        private Pet Pet;

        /// <summary>
        /// Opens the payment beside the owner. user is the employee shown as having taken the
        /// payment (may be null); pet may be null for a payment without a pet.
        /// </summary>
        public static void openWindow(Window owner, Client client, Payment payment, int position, User user, Pet pet)
        {
            new PaymentWindow(client, payment, position, user, pet) { Owner = owner }.Show();
        }

        private PaymentWindow(Client client, Payment payment, int position, User user, Pet pet)
        {
            InitializeComponent();
            Client = client;
            Position = position;
            Pet = pet;
            PetLabel.Content = "Питомец: " + (pet == null ? "без питомца" : pet.Nickname + " (" + pet.Kind + ")");
            UserLabel.Content = "Сотрудник: " + (user == null ? "" : user.Fullname);
            ShowPayment(payment);
        }

        private void ShowPayment(Payment payment)
        {
            Payment = payment;
            // The server does not send the client, so the copy it returns gets it here.
            Payment.Client = Client;
            DataContext = Payment;
            Title = "Продажа № " + Payment.Id;
            ClientLabel.Content = "Клиент: " + Client.Fullname;
            StateLabel.Content = (Payment.Closed ? "Закрыта" : "Открыта") + ", создана " + DateUtils.ConvertLongToDateTime(Payment.CreatedAt).ToString("dd.MM.yyyy HH:mm");
            // A closed payment can only be copied.
            OpenPanel.IsEnabled = ServicesMenu.IsEnabled = ContentsMenu.IsEnabled = !Payment.Closed;
        }

        /// <summary>
        /// Sends one change, shows the payment that comes back and reports it to the owner.
        /// </summary>
        private async void Change(Func<Task<Payment>> request)
        {
            try
            {
                ShowPayment(await request());
                ((PaymentHandler)Owner).UpdatePayment(Payment, Position);
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, this);
            }
        }

        private void OnServiceAddClick(object sender, RoutedEventArgs e)
        {
            var dialog = new AddServiceToPaymentDialog { Owner = this };
            if (dialog.ShowDialog() == true)
            {
                Change(() => VetService.Instance.PaymentServiceAdd(VetService.Session.Token, Payment.Id, dialog.Result.Id, dialog.Result.Total));
            }
        }

        private void OnContentAddClick(object sender, RoutedEventArgs e)
        {
            var dialog = new AddContentToPaymentDialog { Owner = this };
            if (dialog.ShowDialog() == true)
            {
                Change(() => VetService.Instance.PaymentContentAdd(VetService.Session.Token, Payment.Id, dialog.Barcode, dialog.Total, dialog.IsFromStorage));
            }
        }

        private void OnServiceDiscountClick(object sender, RoutedEventArgs e)
        {
            var dialog = new AddDiscountToPaymentDialog { Owner = this };
            if (ListViewServices.SelectedItem is Service service && dialog.ShowDialog() == true)
            {
                Change(() => VetService.Instance.PaymentServiceDiscount(VetService.Session.Token, Payment.Id, service.Id, dialog.Result));
            }
        }

        private void OnServiceExtraChargeClick(object sender, RoutedEventArgs e)
        {
            var dialog = new AddDiscountToPaymentDialog { Owner = this, Title = "Наценка" };
            dialog.ValueLabel.Content = "Наценка, %";
            if (ListViewServices.SelectedItem is Service service && dialog.ShowDialog() == true)
            {
                Change(() => VetService.Instance.PaymentServiceExtraCharge(VetService.Session.Token, Payment.Id, service.Id, dialog.Result));
            }
        }

        private void OnContentDiscountClick(object sender, RoutedEventArgs e)
        {
            var dialog = new AddDiscountToPaymentDialog { Owner = this };
            if (ListViewContents.SelectedItem is TurnoverContent content && dialog.ShowDialog() == true)
            {
                Change(() => VetService.Instance.PaymentContentDiscount(VetService.Session.Token, Payment.Id, content.Barcode, dialog.Result));
            }
        }

        private void OnServiceRemoveClick(object sender, RoutedEventArgs e)
        {
            if (ListViewServices.SelectedItem is Service service && Confirm("Удалить услугу «" + service.Title + "»?"))
            {
                Change(() => VetService.Instance.PaymentServiceRemove(VetService.Session.Token, Payment.Id, service.Id, service.Total));
            }
        }

        private void OnContentRemoveClick(object sender, RoutedEventArgs e)
        {
            if (ListViewContents.SelectedItem is TurnoverContent content && Confirm("Удалить товар «" + content.Name + "»?"))
            {
                Change(() => VetService.Instance.PaymentContentRemove(VetService.Session.Token, Payment.Id, content.Barcode, content.Total));
            }
        }

        private void OnPayClick(object sender, RoutedEventArgs e)
        {
            var dialog = new AddPaymentDialog { Owner = this };
            if (dialog.ShowDialog() == true)
            {
                Change(() => VetService.Instance.PaymentPay(VetService.Session.Token, Payment.Id, dialog.ByCash, dialog.Result));
            }
        }

        /// <summary>
        /// Money given back is a payment of a negative amount.
        /// </summary>
        private void OnReturnClick(object sender, RoutedEventArgs e)
        {
            var dialog = new ReturnPaymentDialog { Owner = this };
            if (dialog.ShowDialog() == true)
            {
                Change(() => VetService.Instance.PaymentPay(VetService.Session.Token, Payment.Id, dialog.ByCash, -dialog.Result));
            }
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            if (Confirm("Закрыть продажу? Закрытую продажу нельзя изменить."))
            {
                Change(() => VetService.Instance.PaymentClose(VetService.Session.Token, Payment.Id));
            }
        }

        /// <summary>
        /// Moves the payment to another client; the pet stays as it was.
        /// </summary>
        private void OnClientChangeClick(object sender, RoutedEventArgs e)
        {
            var dialog = new ChooseClientDialog { Owner = this };
            if (dialog.ShowDialog() == true && dialog.Client != null)
            {
                Change(async () =>
                {
                    Payment payment = await VetService.Instance.PaymentOwnerUpdate(VetService.Session.Token, Payment.Id, dialog.Client.ClientId);
                    Client = dialog.Client;
                    return payment;
                });
            }
        }

        /// <summary>
        /// A new open payment with the same lines, for the same client and pet, added to the owner's
        /// list and opened in a window of its own.
        /// </summary>
        private async void OnCloneClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Payment clone = await VetService.Instance.PaymentClone(VetService.Session.Token, Payment.ClientId, Payment.PetId, Payment.Id);
                clone.Client = Client;
                int position = ((PaymentHandler)Owner).AddPayment(clone);
                // The copy goes in ahead of this payment in the same list, which moves this one down.
                if (position >= 0 && position <= Position) Position++;
                openWindow(Owner, Client, clone, position, VetService.User, Pet);
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, this);
            }
        }

        private bool Confirm(string question)
        {
            return MessageBox.Show(this, question, Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }
    }
}
