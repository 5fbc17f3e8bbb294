/*
 * Lets the user pick a client from a list. While no search is active, the list grows in pages of
 * 50 fetched from VetService each time it is scrolled to the bottom. Pressing Enter or the search
 * button with any field filled replaces the list with server search results and stops paging.
 * Clearing every field restores the accumulated list and resumes paging. A double-click or OK
 * stores the selected row in Client and closes with DialogResult true.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.utils;

namespace VetDesktop.payment.dialogs
{
    public partial class ChooseClientDialog : Window
    {
        /// <summary>
        /// All pages loaded so far. Search results are shown separately and never added here.
        /// </summary>
        private ObservableCollection<Client> Clients { get; set; }
        public Client Client { get; set; }
        /// <summary>
        /// False until the first bottom reach. That first load uses offset 0 without moving the
        /// offset forward.
        /// </summary>
        private bool isStarted = false;
        /// <summary>
        /// True while search results are shown, which turns off scroll paging.
        /// </summary>
        private bool isSearch = false;

        /// <summary>
        /// Page size and start index of the last requested page.
        /// </summary>
        private int count = 50;
        private int offset = 0;

        public ChooseClientDialog()
        {
            InitializeComponent();
            Clients = new ObservableCollection<Client>();
        }

        private void OnListViewMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ListViewClients.SelectedItems.Count > 0)
            {
                Client = (Client)ListViewClients.SelectedItems[0];
                DialogResult = true;
            }
        }
        private async void ListViewClients_ScrollChangedAsync(object sender, ScrollChangedEventArgs e)
        {
            if (!isSearch)
            {
                try
                {
                    // True only when the scroll position has reached the end of the content.
                    if (e.VerticalOffset + e.ViewportHeight == e.ExtentHeight)
                    {
                        if (isStarted)
                        {
                            // A new page is requested only if the last one came back full.
                            // Example: 50 loaded with offset 0, so 50 == 0 + 50 and offset becomes
                            // 50. If a page adds only 30, the count is 80, not 100, so paging
                            // stops.
                            if (Clients.Count == offset + count)
                                offset += count;
                            else
                                return;
                        }
                        else
                            isStarted = true;

                        ObservableCollection<Client> items = await VetService.Instance.ClientsList(VetService.Session.Token, count, offset);
                        foreach (Client item in items)
                        {
                            Clients.Add(item);
                        }
                        // Rebinds to the accumulated collection in case a search had replaced the
                        // source.
                        ListViewClients.ItemsSource = Clients;
                    }
                }
                catch (Exception ex)
                {
                    ErrorsUtils.HandleError(ex, GetWindow(this));
                }
            }
        }

        private void OnKeyDownHandler(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Handled, so that Enter searches without also pressing the default OK button.
                e.Handled = true;
                OnSearch();
            }
        }

        private void OnSearchClick(object sender, RoutedEventArgs e)
        {
            OnSearch();
        }

        private async void OnSearch()
        {
            try
            {
                string qId = IdTextBox.Text.Trim();
                string qName = NameTextBox.Text.Trim();
                string qSurname = SurnameTextBox.Text.Trim();
                string qPet = NicknameTextBox.Text.Trim();
                // Phone converted to a number; 0 is treated below as an empty phone field.
                long qPhone = TextUtils.ConvertPhoneToLong(PhoneTextBox.Text.Trim());
                string qDiagnosis = DiagnosisTextBox.Text.Trim();
                
                // Если все поля пустые, то отображаем все данные из базы
                if (TextUtils.IsEmpty(qId) && TextUtils.IsEmpty(qName) && TextUtils.IsEmpty(qSurname) && TextUtils.IsEmpty(qPet) && qPhone == 0 && TextUtils.IsEmpty(qDiagnosis))
                {
                    isSearch = false;
                    // All fields empty: the accumulated paged list returns and scroll paging works
                    // again.
                    ListViewClients.ItemsSource = Clients;
                }
                else
                {
                    isSearch = true;
                    // Search results replace the list source directly, without touching Clients.
                    ListViewClients.ItemsSource = await VetService.Instance.ClientsList(VetService.Session.Token, qId, qName, qSurname, qPet, qPhone, qDiagnosis, -1);
                }
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, GetWindow(this));
            }
        }

        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            // If no row is selected, Client becomes null while DialogResult is still true.
            Client = (Client)ListViewClients.SelectedItem;
            DialogResult = true;
        }
    }
}
