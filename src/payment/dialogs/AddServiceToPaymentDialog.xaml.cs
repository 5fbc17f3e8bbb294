/*
 * Picks a service and a count for the payment. When the window loads, the service list is fetched
 * asynchronously and only the titles are bound to the combo box. Typing filters those titles
 * through the collection view. OK maps the chosen title back to its Service, stores the count in
 * that object's Total, and returns it as Result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.service.data;
using VetDesktop.utils;

namespace VetDesktop.payment.dialogs
{
    /// <summary>
    /// Логика взаимодействия для AddServiceToPaymentDialog.xaml
    /// </summary>
    public partial class AddServiceToPaymentDialog : Window
    {
        /// <summary>
        /// Null until OnLoadAsync finishes; OK looks the selected title up here.
        /// </summary>
        private ObservableCollection<Service> Services;
        public Service Result { get; set; }

        /// <summary>
        /// Titles in the same order as Services. The combo box binds to these strings, so the
        /// filter below casts each item to string.
        /// </summary>
        private List<string> Titles;

        public AddServiceToPaymentDialog()
        {
            InitializeComponent();
            Titles = new List<string>();
        }

        //Загрузка списка услуг
        private async void OnLoadAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                // After the await, the method continues on the UI thread, so the combo box can be
                // set directly.
                Services = await VetService.Instance.ServiceList(VetService.Session.Token);
                foreach (Service serv in Services)
                {
                    Titles.Add(serv.Title);
                }
                ServicesComboBox.ItemsSource = Titles;
            }
            catch (Exception exception)
            {
                ErrorsUtils.HandleError(exception, System.Windows.Window.GetWindow(this));
            }
        }

        //Прослушиватель на textbox для количества услуги
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Refuses any typed text that contains a character other than 0-9.
            Regex regex = new Regex(@"[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        //Кнопка для добавления в список оплаты выбранной услуги в заданном колличестве
        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            if (ServicesComboBox.SelectedIndex == -1)
            {
                MessageBox.Show("Необходимо выбрать услугу.");
                return;
            }
            // An empty box or a number too long for an int is refused like any count below 1.
            if (!int.TryParse(NumberTextBox.Text, out int count) || count < 1)
            {
                MessageBox.Show("Введите положительное число.");
                return;
            }
            // The first service whose trimmed, lowercased title equals the combo box text is
            // chosen.
            foreach (Service service in Services)
            {
                if (service.Title.ToLower().Trim().Equals(ServicesComboBox.Text.ToLower().Trim()))
                {
                    Result = service;
                    break;
                }
            }
            // The count is written into the matched Service object itself, which is an item of the
            // loaded list.
            Result.Total = count;
            DialogResult = true;
        }

        // Фильтр текста в combolistbox'е
        private void Cmb_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Gets the default view over Titles, the ItemsSource, so filtering leaves the list
                // itself unchanged.
                CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(ServicesComboBox.ItemsSource);
                view.Filter = o =>
                {
                    if (String.IsNullOrEmpty(ServicesComboBox.Text))
                        return true;
                    else
                    {
                        // Case-insensitive substring match. For example, the text "vac" keeps
                        // "Vaccination".
                        if (((string)o).ToLower().Contains(ServicesComboBox.Text.ToLower()))
                            return true;
                        else
                            return false;
                    }

                };
                // Reapplies the filter so the dropdown reflects the new text.
                view.Refresh();
            }
            catch (Exception)
            {
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel && Owner != null) Owner.Focus();
        }

        
    }
}
