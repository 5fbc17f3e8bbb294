/*
 * Shows the shared SortHelper.Mode as one of five checked options and writes the chosen option
 * back on OK. Modes 0 to 4 map to ByDate, BySurname, BySurnameDes, ByName and ByNameDes, in that
 * order.
 */
using System.Windows;
using VetDesktop.scheduler.helpers;

namespace VetDesktop.scheduler.dialogs
{
    public partial class SortDialog : Window
    {
        public SortDialog()
        {
            InitializeComponent();
            // Any value outside 0 to 3 checks ByNameDes, so both 4 and 7 show as descending by
            // name.
            switch (SortHelper.Mode)
            {
                case 0:
                    ByDate.IsChecked = true;
                    break;
                case 1:
                    BySurname.IsChecked = true;
                    break;
                case 2:
                    BySurnameDes.IsChecked = true;
                    break;
                case 3:
                    ByName.IsChecked = true;
                    break;
                default:
                    ByNameDes.IsChecked = true;
                    break;
            }
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            // Each check overwrites Mode, so if several options were checked the last one wins; if
            // none is checked, Mode keeps its previous value.
            if (ByDate.IsChecked.GetValueOrDefault(false))
            {
                SortHelper.Mode = 0;
            }

            if (BySurname.IsChecked.GetValueOrDefault(false))
            {
                SortHelper.Mode = 1;
            }

            if (BySurnameDes.IsChecked.GetValueOrDefault(false))
            {
                SortHelper.Mode = 2;
            }

            if (ByName.IsChecked.GetValueOrDefault(false))
            {
                SortHelper.Mode = 3;
            }

            if (ByNameDes.IsChecked.GetValueOrDefault(false))
            {
                SortHelper.Mode = 4;
            }

            // Setting DialogResult to true closes the dialog.
            DialogResult = true;
        }
    }
}
