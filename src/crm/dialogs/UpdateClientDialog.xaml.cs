/*
 * Edits a client's details through a ClientViewModel and hands the result of GetClient back in
 * UpdatedClient; no server call is made here.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.crm.data;
using VetDesktop.crm.models;
using VetDesktop.utils;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Логика взаимодействия для UpdateClientDialog.xaml
    /// </summary>
    public partial class UpdateClientDialog : Window
    {
        public Client UpdatedClient { set; get; }
        private ClientViewModel Model;

        public UpdateClientDialog(Client client)
        {
            InitializeComponent();
            Model = new ClientViewModel(client);
            DataContext = Model;
            // Sex values start at 1 and combo box indexes start at 0, so Sex 1 selects the first
            // item.
            ComboBoxSex.SelectedIndex = Model.GetClient().Sex - 1;
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            // Until the phone mask is complete, OK does nothing and shows no message.
            if (TextBoxPhone.IsMaskCompleted)
            {
                Model.Sex = ComboBoxSex.SelectedIndex + 1;
                Model.Phone = TextUtils.ConvertPhoneToLong(TextBoxPhone.Text);
                UpdatedClient = Model.GetClient();
                DialogResult = true;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }
}
