/*
 * Code-behind for a window that edits one monitor record: labels show date, client and pet, and
 * the fields bind to a MonitorDataStandartModel built from monitor.MonitorData. Saving sends the
 * whole Monitor to VetService. The model's unsaved flag is cleared on success or when the user
 * declines a retry, and closing is refused while the flag stays set.
 */
using System.Windows;
using System.Windows.Controls;
using VetDesktop.api;
using VetDesktop.monitoring.data;
using VetDesktop.monitoring.models;
using VetDesktop.utils;

namespace VetDesktop.monitoring.dialogs
{
    /// <summary>
    /// Interaction logic for the monitoring Dialog window.
    /// </summary>
    public partial class StandartMonitorigDialog : Window
    {
        private Monitor Monitor = null;
        private MonitorDataStandartModel MonitorDataModel = null;
        private string Fullname = null;
        private string Email = null;
        private string Nickname = null;
        private string Kind = null;

        public StandartMonitorigDialog(Monitor monitor, string fullname, string email, string nickname, string kind)
        {
            InitializeComponent();

            Monitor = monitor;
            // Bindings in the window target this model.
            MonitorDataModel = new MonitorDataStandartModel(monitor.MonitorData);
            DataContext = MonitorDataModel;
            Fullname = fullname;
            Kind = kind;
            Email = email;
            Nickname = nickname;


            // Monitor.Date is a long, converted via DateUtils and shown as a culture-dependent
            // short date.
            DateLabel.Content = DateUtils.ConvertLongToDateTime(Monitor.Date).ToShortDateString();
            ClientLabel.Content = Fullname;
            PetLabel.Content = Nickname + " (" + Kind + ")";
        }

        private void OnSaveClick(object sender, System.EventArgs e)
        {
            // .Result waits for the update synchronously, and a null response is the only failure
            // this handler checks for.
            var response = VetService.Instance.MonitorUpdate(VetService.Session.Token, Monitor).Result;
            if (response != null)
                MonitorDataModel.DataSaved();
            else
            {
                // Yes leaves the flag set so the user can press save again; No clears it, which
                // lets the window close even though the update was not confirmed.
                MessageBoxResult messageBoxResult = MessageBox.Show("Изменения не сохранены, попробовать ещё раз?", "Ошибка сохранения", System.Windows.MessageBoxButton.YesNo);
                if (messageBoxResult == MessageBoxResult.No)
                    MonitorDataModel.DataSaved();
            }

        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            if (MonitorDataModel.SaveBtnVisibility)
            {
                e.Cancel = true;
                MessageBox.Show("Сохраните изменения перед закрытием окна");
            }
            else
                this.DialogResult = true;
        }



    }
}
