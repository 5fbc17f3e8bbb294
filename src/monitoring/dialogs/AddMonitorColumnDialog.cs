/*
 * Code-behind for a dialog that sets DialogResult to true only when the name text box passes a
 * non-empty check; otherwise it shows a message and stays open.
 */
using System.Windows;
using VetDesktop.utils;

namespace VetDesktop.monitoring.dialogs
{
    /// <summary>
    /// Interaction logic for the add monitor column Dialog window.
    /// </summary>
    public partial class AddMonitorColumnDialog : Window
    {
        public AddMonitorColumnDialog()
        {
            InitializeComponent();
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            if (TextUtils.IsEmpty(NameTextBox.Text))
            {
                MessageBox.Show("Имя поля не должно быть пустым.");
                return;
            }

            DialogResult = true;
        }



    }
}
