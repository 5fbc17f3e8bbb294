/*
 * A yes/no dialog in which each button sets DialogResult to true or false and closes, so the
 * caller reads the choice from ShowDialog's return value.
 */
using System.Windows;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Interaction logic for ChooseContractDialog.xaml
    /// </summary>
    public partial class ChooseContractDialog : Window
    {
        public ChooseContractDialog()
        {
            InitializeComponent();
        }

        private void BtnDialogYesClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void BtnDialogNoClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }

}
