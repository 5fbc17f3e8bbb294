/*
 * Collects a new client's details from the dialog's controls, checks them and creates the client
 * on the server through VetService. Each private property reads one control and tidies its value:
 * names are capitalized and trimmed, email and other phones are lower-cased and trimmed, and phone
 * and birthday are turned into longs. The OK handler only combines these properties. On success
 * the server's reply is deserialized into Client and DialogResult is set to true, so the caller of
 * ShowDialog can read Client. Any failure shows a message and leaves the dialog open.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.api;
using VetDesktop.utils;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Interaction logic for AddClientDialog.xaml
    /// </summary>
    public partial class AddClientDialog : Window
    {
        public crm.data.Client Client { get; set; }
        public AddClientDialog()
        {
            InitializeComponent();
        }

        private async void BtnDialogOkClickAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty email is accepted; only a non-empty address that fails the format check
                // blocks saving.
                if (!TextUtils.IsEmpty(Email) && !TextUtils.IsValidEmailAddress(Email))
                {
                    MessageBox.Show("Неверный E-mail, введите ещё раз.");
                }
                else if (Name.Length > 0 && Surname.Length > 0 && Partonymic.Length > 0 && Phone.ToString().Length == 10)
                {
                    // Reached only when the three names are non-empty and the phone converts to a
                    // ten-digit number. For example, 9161234567 passes, but 0 or an eleven-digit
                    // value does not. Birthday and sex are not checked.
                    crm.data.Client client = new crm.data.Client(Name, Surname, Partonymic, Phone, OtherPhones, Email, Birthday, Sex);

                    // A null result is treated as a failed request, and the dialog stays open so
                    // the user can retry.
                    data.UpdateEvent result = await VetService.Instance.ClientCreate(VetService.Session.Token, client);
                    if (result != null)
                    {
                        // Client holds the object deserialized from the server's reply, not the
                        // locally built one.
                        Client = JsonConvert.DeserializeObject<crm.data.Client>(result.Content);
                        DialogResult = true;
                    }
                    else
                    {
                        MessageBox.Show("Ошибка запроса, повторите ещё раз.");
                    }
                }
                else
                {
                    MessageBox.Show("Не все поля были заполнены верно, попробуйте ещё раз.");
                }
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, GetWindow(this));
            }
        }

        private void WindowContentRendered(object sender, EventArgs e)
        {
            TextBoxSurname.SelectAll();
            TextBoxSurname.Focus();
        }

        private string Name
        {
            get
            {
                try
                {
                    // Any exception while reading or formatting gives an empty string, which then
                    // fails the required-field check in the OK handler.
                    return TextUtils.FirstCharToUpper(TextBoxName.Text).Trim();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        private string Surname
        {
            get
            {
                try
                {
                    return TextUtils.FirstCharToUpper(TextBoxSurname.Text).Trim();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        private string Partonymic
        {
            get
            {
                try
                {
                    return TextUtils.FirstCharToUpper(TextBoxPartonymic.Text).Trim();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        private long Phone
        {
            get
            {
                return TextUtils.ConvertPhoneToLong(TextBoxPhone.Text);
            }
        }
        private string OtherPhones
        {
            get
            {
                return TextBoxOtherPhones.Text.ToLower().Trim();
            }
        }

        private string Email
        {
            get
            {
                return TextBoxEmail.Text.ToLower().Trim();
            }
        }

        private long Birthday
        {
            get
            {
                try
                {
                    // When no date is selected, the cast of the null SelectedDate throws, and the
                    // birthday becomes 0.
                    return DateUtils.ConvertDateTimeToLong(((DateTime)DatePickerBirthday.SelectedDate).Date);
                }
                catch
                {
                    return 0;
                }
            }
        }

        private int Sex
        {
            get
            {
                // Maps the combo box's zero-based index to a one-based code, so no selection (-1)
                // gives 0.
                return ComboBoxSex.SelectedIndex + 1;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Gives focus back to the owner window only when the close was not cancelled.
            if (!e.Cancel && Owner != null)
                Owner.Focus();
        }
    }
}
