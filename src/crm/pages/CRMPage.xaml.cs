/*
 * Runs the client records page: a client list loaded a page at a time as the user scrolls, a
 * search that swaps that list's source for server results, a list of hospital patients, and one
 * tab per opened client held in CRMTabsViewModel. Double-clicking a client or a hospital patient
 * opens or selects that client's tab. The handlers below then act on whichever tab is selected,
 * reading its Client and its selected pet, confidant, visit, examination or payment index. Most
 * edits open a dialog, call VetService with the session token, write the result into the client
 * object and push it to the tab through the tab item's UpdateClient. The paging fields are shared
 * by scrolling, searching, adding and refreshing, and errors go to ErrorsUtils.HandleError or a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.crm.dialogs;
using VetDesktop.crm.models;
using Newtonsoft.Json;
using Spire.Doc;
using Microsoft.AppCenter.Analytics;
using VetDesktop.files;
using VetDesktop.scheduler.windows;
using VetDesktop.scheduler.dialogs;
using System.Threading;
using VetDesktop.payment.dialogs;
using VetDesktop.payment.data;
using VetDesktop.payment.windows;
using VetDesktop.utils;
using VetDesktop.monitoring.data;
using VetDesktop.dialogs;
using VetDesktop.monitoring.dialogs;
using VetDesktop.data;

namespace VetDesktop.crm.pages
{
    public partial class CRMPage : Page
    {
        /// <summary>
        /// Source for ListViewClients while no search is active. The scroll handler fills it page
        /// by page, and refresh replaces it with a new empty instance. Search results are bound
        /// directly and never stored here.
        /// </summary>
        private ObservableCollection<Client> Clients { get; set; }
        /// <summary>
        /// The collection from the latest UpdateHospitalAsync call. Each refresh assigns a new
        /// instance here rather than clearing the old one.
        /// </summary>
        private ObservableCollection<HospitalPatient> HospitalPatients { get; set; }
        /// <summary>
        /// Holds the open client tabs. It is the page's DataContext, and the handlers reach its
        /// items through TabControl.SelectedItem.
        /// </summary>
        private CRMTabsViewModel Model;
        /// <summary>
        /// False until the first bottom-of-list scroll. That first scroll requests offset 0 without
        /// advancing it, and later scrolls advance the offset before requesting.
        /// </summary>
        private bool isStarted = false;
        /// <summary>
        /// True while search results are bound. The scroll handler then loads no pages, so server
        /// results and paged clients are never mixed in one list.
        /// </summary>
        private bool isSearch = false;
        /// <summary>
        /// Page size sent with each ClientsList request and used to tell whether the last page came
        /// back full.
        /// </summary>
        private int count = 50;
        /// <summary>
        /// Start of the last page requested, plus one for each client inserted locally by
        /// OnAddClientClick, so that it stays in step with Clients.Count.
        /// </summary>
        private int offset = 0;
        /// <summary>
        /// Height given to each opened tab's content, computed once in the constructor.
        /// </summary>
        private double tabContentHeight = 0;

        /// <summary>
        /// Sizes the two lists and the tab control from the primary screen height minus the
        /// toolbar. For example, with a screen height of 1080 and a toolbar of 40, each list gets
        /// (1080 - 40) / 4 = 260, the tab control gets 1040 / 3 * 2 ≈ 693.3, and tab content gets
        /// 693.3 - 40 * 3.6 ≈ 549.3.
        /// </summary>
        public CRMPage()
        {
            // Must run before Toolbar.Height is read. The toolbar needs an explicit height in the
            // markup, because an unset WPF Height is NaN and would make every size below NaN.
            InitializeComponent();
            Model = new CRMTabsViewModel();
            Clients = new ObservableCollection<Client>();
            HospitalPatients = new ObservableCollection<HospitalPatient>();
            ListViewClients.Height = (SystemParameters.PrimaryScreenHeight - Toolbar.Height) / 4;
            ListViewHospital.Height = (SystemParameters.PrimaryScreenHeight - Toolbar.Height) / 4;
            TabControl.Height = (SystemParameters.PrimaryScreenHeight - Toolbar.Height) / 3 * 2;
            tabContentHeight = TabControl.Height - Toolbar.Height * 3.6;
            // Set last, once all sizes are fixed, so bindings start from the sized layout.
            this.DataContext = Model;
        }

        /// <summary>
        /// Only a dialog result of true adds anything. While a search is shown, the new client goes
        /// into Clients but stays out of view until the search is cleared.
        /// </summary>
        private void OnAddClientClick(object sender, RoutedEventArgs e)
        {
            var dialog = new AddClientDialog();
            if (dialog.ShowDialog() == true)
            {
                // New clients go to the top of the paged list, as the server lists them newest
                // first. The offset moves on by one with them, so the paging check
                // `Clients.Count == offset + count` still matches and the next page starts at the
                // client that was last before.
                Clients.Insert(0, dialog.Client);
                offset++;
            }
        }

        /// <summary>
        /// Opens a tab for each selected client. Each ShowClientAsync call runs without being
        /// awaited, so with several clients selected, the one whose tab request finishes last ends
        /// up as the selected tab.
        /// </summary>
        private void OnListViewMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ListViewClients.SelectedItems.Count > 0)
            {
                foreach (var item in ListViewClients.SelectedItems)
                {
                    Client client = (Client)item;
                    ShowClientAsync(client.ClientId);
                }
            }
        }

        /// <summary>
        /// Opens or selects the owner's tab and then selects the hospitalised pet inside it. An
        /// empty selection does nothing.
        /// </summary>
        private void OnHospitalMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var patient = (HospitalPatient)ListViewHospital.SelectedItem;
            if (patient != null)
            {
                ShowClientAsync(patient.Owner, patient.Pet);
            }
        }

        /// <summary>
        /// Opens a client's tab without choosing a pet. A pet id of 0 tells the overload below to
        /// skip pet selection.
        /// </summary>
        public void ShowClientAsync(long id)
        {
            ShowClientAsync(id, 0);
        }

        /// <summary>
        /// Awaits the tab's index from the model, selects that tab and gives it the shared content
        /// height. When pet is not 0, walks client.Pets to find that pet's position and selects the
        /// matching pet sub-tab. For example, if pet id 42 sits third, PetsSelectedTabIndex becomes
        /// 2 and that pet's visits and examinations are loaded. An unknown pet id leaves the pet
        /// selection as it was.
        /// </summary>
        public async void ShowClientAsync(long id, long pet)
        {
            int tabIndex = await Model.AddTabItemAsync(id);
            TabControl.SelectedIndex = tabIndex;
            var item = (CRMTabsViewModel.Item)TabControl.SelectedItem;
            // If the returned index selects no tab item, the height and pet steps are skipped.
            if (item == null) return;
            item.TabContentHeight = tabContentHeight;
            // TabContentHeight is assigned directly, and this call then tells the tab's bindings
            // that the item changed.
            item.NotifyPropertyChanged();
            if (pet != 0)
            {
                // The client is taken from the model, not from Clients. A tab opened from the
                // hospital list or from search results may hold a client that was never loaded
                // into the paged list.
                var client = Model.GetClientById(id);
                if (client != null)
                {
                    int index = 0;
                    foreach (var p in client.Pets)
                    {
                        if (p.Id == pet)
                        {
                            item.PetsSelectedTabIndex = index;
                            // A sub-tab selected before it is shown raises no SelectionChanged.
                            UpdateVisitsAndExaminationsAsync(client, p);
                            break;
                        }
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the paged-list entry whose ClientId matches. Only the first match is replaced.
        /// A client that is not in Clients, such as one found only by search, is ignored.
        /// </summary>
        public void UpdateClient(Client client)
        {
            int position = -1;
            foreach (var it in Clients)
            {
                if (it.ClientId == client.ClientId)
                {
                    position = Clients.IndexOf(it);
                    break;
                }
            }
            if (position >= 0)
            {
                UpdateClient(client, position);
            }
        }

        /// <summary>
        /// Removing and then inserting at the same index makes the collection report a removal and
        /// an addition, so the row is rebuilt from the new object, and Items.Refresh then
        /// re-renders the view. The position must be in 0..Count-1, or RemoveAt throws.
        /// </summary>
        public void UpdateClient(Client client, int position)
        {
            Clients.RemoveAt(position);
            Clients.Insert(position, client);
            ListViewClients.Items.Refresh();
        }

        /// <summary>
        /// Loads the next page when the client list is scrolled exactly to its bottom. With a count
        /// of 50, the first bottom hit only sets isStarted and requests offset 0. At the next hit,
        /// Clients.Count of 50 equals 0 + 50, so the offset becomes 50 and clients 50 to 99 are
        /// requested. If that page returns only 30, the next hit finds 80, not 100, and returns, so
        /// loading stops for good until refresh.
        /// </summary>
        private async void ListViewClients_ScrollChangedAsync(object sender, ScrollChangedEventArgs e)
        {
            if (!isSearch)
            {
                try
                {
                    // Only an exact match of the scroll offset plus the viewport height against
                    // the extent height counts as the bottom. A partly scrolled list triggers
                    // nothing.
                    if (e.VerticalOffset + e.ViewportHeight == e.ExtentHeight)
                    {
                        if (isStarted)
                        {
                            // A full last page is detected by count. Local inserts keep this
                            // equality, because OnAddClientClick raises Count and offset together.
                            if (Clients.Count == offset + count)
                                offset += count;
                            else
                                return;
                        }
                        else
                            isStarted = true;
                        // Requests count clients starting at offset and appends them in the order
                        // the server returns them.
                        var items = await VetService.Instance.ClientsList(VetService.Session.Token, count, offset);
                        foreach (var item in items)
                            Clients.Add(item);
                        // Rebinding here restores the paged list as the list's source after
                        // refresh has created a new Clients instance.
                        ListViewClients.ItemsSource = Clients;
                    }
                }
                catch(Exception ex)
                {
                    // A failed page request leaves the offset already advanced. The same equality
                    // check then decides whether the next bottom hit tries again.
                    ErrorsUtils.HandleError(ex, Window.GetWindow(this));
                }
            }
        }

        private void OnHospitalLoad(object sender, RoutedEventArgs e)
        {
            // The hospital list is loaded when its view loads, and again on refresh and after each
            // hospital toggle.
            UpdateHospitalAsync();
        }

        /// <summary>
        /// Replaces the collection on each call instead of clearing it. An earlier call that is
        /// still awaiting fills its own instance and binds it last, so overlapping refreshes bind
        /// whichever request finishes last. A failed request is shown and leaves the list as it was.
        /// </summary>
        private async void UpdateHospitalAsync()
        {
            try
            {
                // Keeps a local reference as well as assigning the field, so this call fills and
                // binds its own collection even if a later call replaces the field while this one
                // is waiting.
                var patients = HospitalPatients = new ObservableCollection<HospitalPatient>();
                var items = await VetService.Instance.HospitalList(VetService.Session.Token);
                foreach (var item in items)
                    patients.Add(item);
                ListViewHospital.ItemsSource = patients;
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// The Return key in a search box runs the same search as the search button.
        /// </summary>
        private void OnKeyDownHandler(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                OnSearch();
        }

        private void OnSearchClick(object sender, RoutedEventArgs e)
        {
            OnSearch();
        }

        /// <summary>
        /// Reads every filter with surrounding spaces trimmed. A phone of 0 and a doctor id of -1
        /// both mean "no filter". When every filter is empty, the paged list is bound again and
        /// paging resumes. Otherwise isSearch stops paging and the server's result list is bound as
        /// returned.
        /// </summary>
        private async void OnSearch()
        {
            try
            {
                string qId = IdTextBox.Text.Trim();
                string qName = NameTextBox.Text.Trim();
                string qSurname = SurnameTextBox.Text.Trim();
                string qPet = NicknameTextBox.Text.Trim();
                // The converted phone is a number. The check below treats 0 as "no phone entered".
                long qPhone = TextUtils.ConvertPhoneToLong(PhoneTextBox.Text.Trim());
                string qDiagnosis = DiagnosisTextBox.Text.Trim();
                // Checking the box limits the search to the current user's id. Otherwise -1 marks
                // the doctor filter as unset.
                long qDoctor = MyPatientsCheckBox.IsChecked.Value ? VetService.User.Id : -1;

                if (TextUtils.IsEmpty(qId) &&
                    TextUtils.IsEmpty(qSurname) &&
                    TextUtils.IsEmpty(qName) &&
                    TextUtils.IsEmpty(qPet) &&
                    qPhone == 0 &&
                    TextUtils.IsEmpty(qDiagnosis) &&
                    qDoctor == -1
                    )
                {
                    isSearch = false;
                    // Rebinding the existing Clients brings back the paged list exactly as it was
                    // before the search, with its offset unchanged.
                    ListViewClients.ItemsSource = Clients;
                }
                else
                {
                    isSearch = true;
                    // Results are not copied into Clients, so a later empty search returns to the
                    // paged list rather than to these results.
                    ListViewClients.ItemsSource = await VetService.Instance.ClientsList(VetService.Session.Token, qId, qName, qSurname, qPet, qPhone, qDiagnosis, qDoctor);
                }
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, Window.GetWindow(this));
            }
        }

        private void OnRemoveClick(object sender, RoutedEventArgs e)
        {
            // The clicked button's CommandParameter identifies the tab to close, and its text form
            // is passed to the model.
            string id = (sender as Button).CommandParameter.ToString();
            Model.RemoveTabItem(id);
        }

        /// <summary>
        /// Returns paging to its starting state: a new empty Clients, isStarted false and offset 0,
        /// so the next bottom-of-list scroll requests the first page again. The name, surname,
        /// nickname, phone and diagnosis boxes are cleared. The id box and the check box keep their
        /// values. The hospital list is reloaded as well.
        /// </summary>
        private void OnRefreshClick(object sender, EventArgs e)
        {
            Clients = new ObservableCollection<Client>();
            isStarted = false;
            isSearch = false;
            NameTextBox.Text = "";
            SurnameTextBox.Text = "";
            NicknameTextBox.Text = "";
            PhoneTextBox.Text = "";
            DiagnosisTextBox.Text = "";
            offset = 0;
            // Binding the new empty collection drops the old pages from view before any new page
            // arrives.
            ListViewClients.ItemsSource = Clients;
            UpdateHospitalAsync();
        }

        private void OnPetItemClick(object sender, RoutedEventArgs e)
        {
            // Sets a flag on the selected tab item. Here it is only ever set to true, so the pet
            // section stays enabled once opened. The next two handlers do the same for payments
            // and confidants.
            var item = (CRMTabsViewModel.Item)TabControl.SelectedItem;
            item.IsPetEnabled = true;
        }

        private void OnPaymentItemClick(object sender, RoutedEventArgs e)
        {
            var item = (CRMTabsViewModel.Item)TabControl.SelectedItem;
            item.IsPaymentEnabled = true;
        }

        private void OnConfidantItemClick(object sender, RoutedEventArgs e)
        {
            var item = (CRMTabsViewModel.Item)TabControl.SelectedItem;
            item.IsConfidantEnabled = true;
        }

        private void OnFilesItemClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Files are looked up by the label client_<ClientId>. For example, client 17 gives
                // "client_17", and the same label is passed on to the dialog.
                Client client = ((CRMTabsViewModel.Item)TabControl.SelectedItem).Client;
                string label = $"client_{client.ClientId}";

                // Result blocks until the file list arrives. The list is then reversed, so the
                // dialog shows it in the opposite order from the server's.
                List<VetFile> files = VetService.Instance.FileListByLabel(label, VetService.Session.Token).Result;
                files.Reverse();
                var dialog = new ClientFilesDialog(client, files, label, "Файлы клиента");
                dialog.ShowDialog();
            } catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Checks the edited client before calling the server. A non-empty e-mail must pass
        /// IsValidEmailAddress, the surname must not be empty, and the phone's decimal text must be
        /// exactly 10 characters long. For example, 9161234567 passes and 89161234567 fails. Only a
        /// non-null server reply writes the new client to the tab and to the paged list.
        /// </summary>
        private async void OnClientUpdateInfoAsync(object sender, RoutedEventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null) return;
            var dialog = new UpdateClientDialog(client);
            if (dialog.ShowDialog() == true)
            {
                // An empty e-mail is allowed and skips the format check.
                if (dialog.UpdatedClient.Email.Length > 0 && !TextUtils.IsValidEmailAddress(dialog.UpdatedClient.Email)) 
                {
                    MessageBox.Show("Обновить клиента не удалось: Вы ввели неверный E-mail.");
                    return;
                }

                if (dialog.UpdatedClient.Surname.Length > 0 && dialog.UpdatedClient.Phone.ToString().Length == 10)
                {
                    try
                    {
                        // The update is sent under the original ClientId taken from the selected
                        // tab, whatever id the updated object holds.
                        if (await VetService.Instance.ClientUpdate(VetService.Session.Token, client.ClientId, dialog.UpdatedClient) != null)
                        {
                            ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(dialog.UpdatedClient);
                            // Also replaces the row in the paged list when that client is loaded
                            // there. A client opened only from search stays unchanged in the list.
                            UpdateClient(dialog.UpdatedClient);
                        }
                        else
                        {
                            MessageBox.Show("Ошибка запроса к серверу.");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorsUtils.HandleError(ex, Window.GetWindow(this));
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Обновить клиента не удалось: не все поля были заполнены верно.");
                    return;
                }
            }
        }

        /// <summary>
        /// The dialog gets the tab's own client object, and on true the tab is refreshed with that
        /// same object. This handler changes no field itself, and the paged list is not updated
        /// here.
        /// </summary>
        private void OnClientAddressUpdate(object sender, EventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null) return;
            var dialog = new ClientAddressUpdateDialog(client);
            if (dialog.ShowDialog() == true) ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
        }

        /// <summary>
        /// Works the same way as the address update, with the passport dialog.
        /// </summary>
        private void OnClientPassportUpdate(object sender, EventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null) return;
            var dialog = new ClientPassportUpdateDialog(client);
            if (dialog.ShowDialog() == true) ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
        }

        /// <summary>
        /// Opens the event dialog for today, the current user and the selected client, owned by
        /// this page's window. The dialog's result is not used here.
        /// </summary>
        private void OnAddSchedulerEventClick(object sender, EventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null)
                return;

            var dialog = new AddEventDialog(DateTime.Today, VetService.User.Id, client);
            dialog.Owner = Window.GetWindow(this);
            dialog.ShowDialog();
        }

        /// <summary>
        /// The server's UpdateEvent carries the created pet as JSON in Content. The parsed pet, not
        /// the dialog's object, is appended to the client. The new pet's sub-tab is then selected
        /// by its last index, so a client who had 2 pets moves to index 2.
        /// </summary>
        private async void OnPetAddAsync(object sender, EventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null) return;
            var dialog = new AddPetDialog();
            if (dialog.ShowDialog() == true)
            {
                if (dialog.Pet != null)
                {
                    try
                    {
                        UpdateEvent updateEvent;
                        if ((updateEvent = await VetService.Instance.PetCreate(VetService.Session.Token, client.ClientId, dialog.Pet)) != null)
                        {
                            // Appending to client.Pets before UpdateClient means the tab is
                            // refreshed with the pet already in the list, and the index set next
                            // points at it.
                            client.Pets.Add(JsonConvert.DeserializeObject<Pet>(updateEvent.Content));
                            ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
                            ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex = client.Pets.Count - 1;
                        }
                        else
                        {
                            MessageBox.Show("Ошибка запроса к серверу.");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorsUtils.HandleError(ex, Window.GetWindow(this));
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Works the same way as adding a pet. The server's reply content is parsed as a Confidant,
        /// appended, and its sub-tab selected by the last index.
        /// </summary>
        private async void OnConfidantAddAsync(object sender, EventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null) return;
            var dialog = new AddConfidantDialog();
            if (dialog.ShowDialog() == true)
            {
                if (dialog.Confidant != null)
                {
                    try
                    {
                        UpdateEvent updateEvent;
                        if ((updateEvent = await VetService.Instance.ConfidantCreate(VetService.Session.Token, client.ClientId, dialog.Confidant)) != null)
                        {
                            client.Confidants.Add(JsonConvert.DeserializeObject<Confidant>(updateEvent.Content));
                            ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
                            ((CRMTabsViewModel.Item)TabControl.SelectedItem).ConfidantsSelectedTabIndex = client.Confidants.Count - 1;
                        }
                        else
                        {
                            MessageBox.Show("Ошибка запроса к серверу.");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorsUtils.HandleError(ex, Window.GetWindow(this));
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Loads visits and examinations for the first pet when this view loads, because selecting
        /// a pet sub-tab that is not yet shown raises no SelectionChanged. A client with no pets
        /// loads nothing.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null) return;
            if (client.Pets.Count > 0)
            {
                Pet pet = client.Pets[0];
                UpdateVisitsAndExaminationsAsync(client, pet);
            }
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so it also arrives from nested lists. Only
        /// events whose source is a TabControl are handled, and that control's selected item is
        /// taken as the pet. An item that is not a Pet gives null, which the loader ignores.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null) return;
            if (e.Source is TabControl)
            {
                Pet pet = (e.Source as TabControl).SelectedItem as Pet;
                UpdateVisitsAndExaminationsAsync(client, pet);
            }
        }

        /// <summary>
        /// Loads a pet's visits and examinations once and keeps them on the Pet object. Both lists
        /// are fetched, one after the other, only when either one is null. A pet whose lists came
        /// back empty is therefore not fetched again. The loading indicator covers the whole call
        /// and is hidden on success and on failure.
        /// </summary>
        private async void UpdateVisitsAndExaminationsAsync(Client client, Pet pet)
        {
            try
            {
                Loading.Visibility = Visibility.Visible;
                if (pet != null)
                {
                    if (pet.Visits == null || pet.Examinations == null)
                    {
                        pet.Visits = await VetService.Instance.PetVisitsList(VetService.Session.Token, pet.Id);
                        pet.Examinations = await VetService.Instance.PetExaminationsList(VetService.Session.Token, pet.Id);
                        // The tab is refreshed only when at least one list has entries. Empty
                        // results change nothing that is shown.
                        if (pet.Visits.Count != 0 || pet.Examinations.Count != 0)
                        {
                            ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
                        }
                    }
                }
                Loading.Visibility = Visibility.Collapsed;
            } 
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, Window.GetWindow(this));
                Loading.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns null when no tab is selected, otherwise the selected tab item's Client. Most
        /// handlers below start here and stop on null.
        /// </summary>
        private Client GetSelectedClient()
        {
            if (TabControl.SelectedItem == null)
            {
                return null;
            }
            return ((CRMTabsViewModel.Item)TabControl.SelectedItem).Client;
        }

        /// <summary>
        /// Looks up the pet by the selected pet sub-tab index and the visit by that pet's
        /// VisitIndex. The index is read from the tab item's Pets, while the visit is read from
        /// client.Pets, and both are indexed by the same petIndex. On true with a visit, the edited
        /// visit replaces the old one at the same position.
        /// </summary>
        private void OnVisitsMouseDoubleClick(object sender, MouseEventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null) return;
            int petIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex;
            int visitIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).Pets[petIndex].VisitIndex;
            // Nothing is opened while no visit is selected or the visits are still loading.
            if (client.Pets[petIndex].Visits == null || visitIndex < 0 || visitIndex >= client.Pets[petIndex].Visits.Count) return;
            Visit visit = client.Pets[petIndex].Visits[visitIndex];
            
            var dialog = new AddVisitDialog(client.Pets[petIndex], client, visit);
            if (dialog.ShowDialog() == true)
            {
                if (dialog.Visit != null)
                {
                    // Replaced in place, so the list order and the stored VisitIndex still line up
                    // after the tab refresh.
                    client.Pets[petIndex].Visits[visitIndex] = dialog.Visit;
                    ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
                }
            }
        }

        /// <summary>
        /// Mirrors the visit editor for examinations, using the pet's ExaminationIndex into
        /// client.Pets[petIndex].Examinations. An exception inside the block ends the handler
        /// without a message.
        /// </summary>
        private void OnExaminationsMouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                Client client = GetSelectedClient();
                if (client == null)
                {
                    return;
                }
                int petIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex;
                int examinationIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).Pets[petIndex].ExaminationIndex;
                Examination examination = client.Pets[petIndex].Examinations[examinationIndex];

                var dialog = new AddExaminationDialog(client.Pets[petIndex], client, examination);
                if (dialog.ShowDialog() == true)
                {
                    if (dialog.Examination != null)
                    {
                        client.Pets[petIndex].Examinations[examinationIndex] = dialog.Examination;
                        ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
                    }
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Opens an empty visit dialog for the selected pet. A client with no pets returns first.
        /// The visit list must already be loaded, because the new visit is inserted into it at
        /// position 0 so that the newest is first.
        /// </summary>
        private void OnVisitAdd(object sender, EventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null || client.Pets == null || client.Pets.Count == 0) return;
            int petIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex;

            var dialog = new AddVisitDialog(client.Pets[petIndex], client);
            if (dialog.ShowDialog() == true)
            {
                if (dialog.Visit != null)
                {
                    client.Pets[petIndex].Visits.Insert(0, dialog.Visit);
                    ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
                }
            }
        }

        /// <summary>
        /// Works the same way as adding a visit: the examination list must already be loaded, and
        /// the new examination is inserted first.
        /// </summary>
        private void OnExaminationAdd(object sender, EventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null || client.Pets == null || client.Pets.Count == 0) return;
            int petIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex;

            var dialog = new AddExaminationDialog(client.Pets[petIndex], client);
            if (dialog.ShowDialog() == true)
            {
                if (dialog.Examination != null)
                {
                    client.Pets[petIndex].Examinations.Insert(0, dialog.Examination);
                    ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
                }
            }
        }

        /// <summary>
        /// Opens the death dialog for the selected pet.
        /// </summary>
        private void OnDeath(object sender, EventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null || client.Pets == null || client.Pets.Count == 0) return;
            int petIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex;

            var dialog = new PetDeathDialog(client.Pets[petIndex]);
            if (dialog.ShowDialog() == true)
            {
                // Only the Alive flag is copied back from the dialog's pet. Any other field on
                // dialog.Pet is not applied here.
                client.Pets[petIndex].Alive = dialog.Pet.Alive;
                ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
            }
        }

        /// <summary>
        /// Requires write rights. The pet is removed from the current client locally. If the new
        /// owner has an open tab, the pet is appended there too. The selected pet index then moves
        /// back one, or to 0. For example, index 3 becomes 2, and both 0 and 1 become 0. Any
        /// exception is shown.
        /// </summary>
        private void OnOwnerChange(object sender, EventArgs e)
        {
            try
            {
                Client client = GetSelectedClient();
                if (client == null || client.Pets == null || client.Pets.Count == 0) return;

                // Rights are checked before the index is read or any dialog is opened.
                if (!VetService.User.HasWriteCrmRights())
                {
                    MessageBox.Show("У вас недостаточно прав для изменения владельца питомца. Пожалуйста, обратитесь к администратору.");
                    return;
                }

                int petIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex;
                Pet pet = client.Pets[petIndex];

                var dialog = new ChangePetOwnerDialog(client, pet);
                if (dialog.ShowDialog() == true)
                {
                    // Removed by reference from this client's list, before the tabs are refreshed.
                    client.Pets.Remove(pet);
                    Client newOwner = dialog.GetNewOwner();
                    // Finds an open tab for the new owner by ClientId. With no such tab, the pet
                    // is only dropped from the current tab.
                    CRMTabsViewModel.Item newOwnerModel = GetModelByClient(newOwner);
                    if (newOwnerModel != null)
                    {
                        if (newOwnerModel.Client.Pets == null)
                        {
                            newOwnerModel.Client.Pets = new ObservableCollection<Pet>();
                        }
                        newOwnerModel.Client.Pets.Add(pet);
                        newOwnerModel.UpdateClient(newOwnerModel.Client);
                    }
                    ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
                    // Replaces the new owner's row in the paged list, if that client is loaded
                    // there.
                    UpdateClient(newOwner);
                    if (petIndex > 1)
                    {
                        ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex = petIndex - 1;
                    }
                    else
                    {
                        ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Scans the open tabs in order for one whose Id equals the client's ClientId and returns
        /// the first match. It returns null for a null client, a null entry is skipped, and no
        /// match also gives null.
        /// </summary>
        private CRMTabsViewModel.Item GetModelByClient(Client client)
        {
            if (client == null)
            {
                return null;
            }
            foreach (CRMTabsViewModel.Item model in TabControl.Items)
            {
                if (model == null)
                {
                    continue;
                }
                if (model.Id == client.ClientId)
                {
                    return model;
                }
            }
            return null;
        }

        /// <summary>
        /// Toggles the selected pet's hospital state. A pet already in hospital is removed with a
        /// blocking call; otherwise a HospitalPatient built from the pet and client is added. The
        /// flag flips only when the reply is non-null and its Pet equals this pet's id, so a reply
        /// for pet 42 flips only pet 42. The hospital list is reloaded afterwards whether or not
        /// the flag changed.
        /// </summary>
        private async void OnHospital(object sender, EventArgs e)
        {
            try
            {
                Client client = GetSelectedClient();
                if (client == null || client.Pets == null || client.Pets.Count == 0) return;

                CRMTabsViewModel.Item selectedItem = (CRMTabsViewModel.Item)TabControl.SelectedItem;

                if (selectedItem == null) return;
                int petIndex = selectedItem.PetsSelectedTabIndex;

                Pet pet = client.Pets[petIndex];

                if (pet.Hospital)
                {

                    var patient = VetService.Instance.HospitalDelete(VetService.Session.Token, pet.Id).Result;
                    if (patient != null && patient.Pet == pet.Id)
                    {
                        pet.Hospital = false;
                        // Writing the same object back at its index makes the collection raise a
                        // Replace, and the pet sub-tab is then reselected after the tab refresh.
                        client.Pets[petIndex] = pet;
                        selectedItem.UpdateClient(client);
                        selectedItem.PetsSelectedTabIndex = petIndex;
                    }
                }
                else
                {
                    HospitalPatient hospitalPatient = new HospitalPatient(pet, client);
                    var patient = await VetService.Instance.HospitalAdd(VetService.Session.Token, hospitalPatient);
                    if (patient != null && patient.Pet == pet.Id)
                    {
                        pet.Hospital = true;
                        client.Pets[petIndex] = pet;
                        selectedItem.UpdateClient(client);
                        selectedItem.PetsSelectedTabIndex = petIndex;
                    }
                }
                UpdateHospitalAsync();
            }
            catch (Exception ex)
            {
                // Failures here show the exception text in a message box instead of going through
                // ErrorsUtils.
                MessageBox.Show("При отправке запроса возникла ошибка (" + ex.Message + ")");
            }
        }

        /// <summary>
        /// Passes the selected pet and its owner's details to the monitoring flow. A client with no
        /// pets returns first.
        /// </summary>
        private void OnMonitoring(object sender, EventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null || client.Pets == null || client.Pets.Count == 0) return;
            int petIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex;
            Pet pet = client.Pets[petIndex];
            OpenMonitor(pet.Id, client.ClientId, client.Fullname, client.Email, pet.Nickname, pet.Kind);
        }

        /// <summary>
        /// Gets the pet's existing monitoring records and shows their dates in a calendar. The
        /// chosen From date is turned into a day start and used to look up a record for that day.
        /// With no record, the user is asked whether to create one; Yes creates a Monitor with the
        /// current user, client, pet, that day and kind value 1, then opens it. All server calls
        /// here block on Result.
        /// </summary>
        private void OpenMonitor (long petId, long client, string fullname, string email, string nickname, string kind)
        {
            var monitors = VetService.Instance.MonitorList(VetService.Session.Token, petId).Result;
            var monitoringList = new List<DateTime>();
            foreach (var monitor in monitors)
            {
                monitoringList.Add(DateUtils.ConvertLongToDateTime(monitor.Date));
            }
            var calendar = new CalendarDialog(monitoringList);
            if (calendar.ShowDialog() == true)
            {
                DateTime from = DateUtils.GetDateTimeStartDay(calendar.From);
                var monitoring = VetService.Instance.MonitorItem(VetService.Session.Token, petId, DateUtils.ConvertDateTimeToLong(from)).Result;
                if (monitoring == null || monitoring.Count == 0)
                {
                    MessageBoxResult result = MessageBox.Show("Стационар для " + nickname + " " + from.ToShortDateString() + " ещё не создан. Хотите создать?", "Открыть стационар?", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.No)
                    {
                        return;
                    }
                    // The created record is opened in the same dialog as existing records whose
                    // Kind is not 0.
                    var monitor = VetService.Instance.MonitorCreate(VetService.Session.Token, new VetDesktop.monitoring.data.Monitor(VetService.User.Id, client, petId, from, 1)).Result;
                    var standartMonitorigDialog = new StandartMonitorigDialog(monitor, fullname, email, nickname, kind);
                    standartMonitorigDialog.ShowDialog();
                }
                else if (monitoring[0].Kind == 0)
                    new MonitoringDialog(monitoring[0], fullname, email, nickname, kind).ShowDialog();
                else
                {
                    var standartMonitorigDialog = new StandartMonitorigDialog(monitoring[0], fullname, email, nickname, kind);
                    standartMonitorigDialog.ShowDialog();
                }
            }
        }
        /// <summary>
        /// The contract dialog's result picks the template: true gives res/ContractTemplate.docx,
        /// false gives res/ContractTemplate2.docx, and null returns. These paths are relative, so
        /// they resolve against the process's current directory, and the output file is saved there
        /// too.
        /// </summary>
        private void OnExportToWordClick(object sender, EventArgs e)
        {
            ChooseContractDialog dialog = new ChooseContractDialog();
            bool? needPhone = dialog.ShowDialog();
            string contract = "";
            if (needPhone == null)
            {
                return;
            }
            if (needPhone == true)
            {
                contract = "res/ContractTemplate.docx";
            }
            if (needPhone == false)
            {
                contract = "res/ContractTemplate2.docx";
            }
            Client client = GetSelectedClient();
            if (client == null) return;
            // The document is filled and saved on a new thread, so the UI thread is not held.
            // IsBackground lets the process exit without waiting for this thread.
            new Thread(new ThreadStart(() =>
            {
                Thread.CurrentThread.IsBackground = true;
                Document document = new Document();
                try
                {
                    document.LoadFromFile(contract);
                    // Each placeholder in the template is replaced with client data. The phone
                    // line differs from the others only in its last argument being false.
                    document.Replace("<PHONE_NUMBER>", client.Phone.ToString(), true, false);
                    document.Replace("<E-MAIL>", client.Email.ToString(), true, true);
                    document.Replace("<FULL_NAME>", client.Fullname, true, true);
                    // Only the first pet goes into the contract. A client with no pets throws
                    // here, and the catch below shows the message.
                    document.Replace("<PET>", client.Pets[0].Nickname, true, true);
                    document.Replace("<PET_KIND>", client.Pets[0].Kind, true, true);
                    document.Replace("<PET_BREED>", client.Pets[0].Breed, true, true);
                    document.Replace("<DATE>", DateTime.Now.ToString("dd.MM.yyyy"), true, true);
                    document.Replace("<CONTRACT_NUMBER>", client.ClientId.ToString(), true, true);

                    // A missing address or passport has each of its placeholders replaced by a run
                    // of underscores of fixed length.
                    if (client.Address != null)
                    {
                        document.Replace("<REGION>", client.Address.Region, true, true);
                        document.Replace("<CITY>", client.Address.City, true, true);
                        document.Replace("<STREET>", client.Address.Street, true, true);
                        document.Replace("<HOUSE>", client.Address.House, true, true);
                        document.Replace("<APARTMENT>", client.Address.Apartment.ToString(), true, true);
                    }
                    else
                    {
                        document.Replace("<REGION>", "__________", true, true);
                        document.Replace("<CITY>", "__________", true, true);
                        document.Replace("<STREET>", "__________", true, true);
                        document.Replace("<HOUSE>", "__________", true, true);
                        document.Replace("<APARTMENT>", "__________", true, true);
                    }

                    if (client.Passport != null)
                    {
                        document.Replace("<PASS_SERIES>", client.Passport.Series.ToString(), true, true);
                        document.Replace("<PASS_NUMBER>", client.Passport.Number.ToString(), true, true);
                        document.Replace("<PASS_PLACE>", client.Passport.Place.ToUpper(), true, true);
                        document.Replace("<PASS_CODE>", client.Passport.Code.ToString(), true, true);
                        document.Replace("<PASS_DATE>", client.Passport.DateStr, true, true);
                    }
                    else
                    {
                        document.Replace("<PASS_SERIES>", "____", true, true);
                        document.Replace("<PASS_NUMBER>", "________", true, true);
                        document.Replace("<PASS_PLACE>", "______________________________", true, true);
                        document.Replace("<PASS_CODE>", "__________", true, true);
                        document.Replace("<PASS_DATE>", "__________", true, true);
                    }

                    // Builds the file name from the local time's string with spaces turned into
                    // underscores and colons removed. For example, a time part of 14:05:09 becomes
                    // 140509. The format of that string follows the current culture.
                    string result = "Сontract_" + DateTime.Now.ToLocalTime().ToString() + ".docx";
                    result = result.Replace(" ", "_").Replace(":", "");
                    document.SaveToFile(result, FileFormat.Docx);
                    // Opens the saved file with the application the shell associates with .docx.
                    Process.Start(new ProcessStartInfo(result) { UseShellExecute = true });
                }
                catch (Exception ex)
                {
                    // Any failure, such as a missing field or pet, shows one message with the
                    // exception text.
                    System.Windows.MessageBox.Show("Недостаточно данных о клиенте! Пожалуйста, заполните все данные! (" + ex.Message + ")");
                }
                finally
                {
                    // Runs on both the success and the failure path, so the document is always
                    // closed.
                    document.Close();
                }
            })).Start();
        }

        /// <summary>
        /// Opens DocsDialog without blocking, so the page stays usable. A missing client or a pet
        /// index outside client.Pets shows a message and opens nothing.
        /// </summary>
        private void OnDocsClick(object sender, EventArgs e)
        {
            var client = GetSelectedClient();
            if (client == null)
            {
                MessageBox.Show("Проблема с получением информации о клиенте");
                return;
            }
            int petIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex;
            // A client with no pets has no selected pet to write the documents for.
            var petTmp = petIndex >= 0 && petIndex < client.Pets.Count ? client.Pets[petIndex] : null;
            if (petTmp == null)
            {
                MessageBox.Show("Проблема с получением информации о питомце");
                return;
            }
            var dialog = new DocsDialog(client, petTmp);
            dialog.Show();
        }

        /// <summary>
        /// Opens the selected pet in the update dialog. On a non-null server reply, the dialog's
        /// pet replaces the old one at the same index, and that sub-tab is reselected after the tab
        /// refresh.
        /// </summary>
        private async void OnPetUpdateAsync(object sender, EventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null) return;
            int petIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex;
            var dialog = new UpdatePetDialog(client.Pets[petIndex]);
            if (dialog.ShowDialog() == true)
            {
                if (dialog.Pet != null)
                {
                    try
                    {
                        UpdateEvent updateEvent;
                        if ((updateEvent = await VetService.Instance.PetUpdate(VetService.Session.Token, dialog.Pet.Id, dialog.Pet)) != null)
                        {
                            client.Pets[petIndex] = dialog.Pet;
                            ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
                            ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex = petIndex;
                        }
                        else
                        {
                            MessageBox.Show("Ошибка запроса к серверу.");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorsUtils.HandleError(ex, Window.GetWindow(this));
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the payment at position in the selected tab's Payments by removing and
        /// inserting, then lets the tab recompute through HandlePaymentsUpdate. The position is
        /// expected to be the index passed to PaymentWindow.openWindow. An out-of-range position
        /// throws and is shown as a message.
        /// </summary>
        public void UpdatePayment(Payment payment, int position)
        {
            try
            {
                if (TabControl != null && TabControl.SelectedItem != null)
                {
                    var model = (CRMTabsViewModel.Item)TabControl.SelectedItem;
                    if (model.Payments != null)
                    {
                        model.Payments.RemoveAt(position);
                        model.Payments.Insert(position, payment);
                        model.HandlePaymentsUpdate();
                    }
                }
            } catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Finds the open tab whose Id equals the payment's ClientId, puts the payment first in its
        /// list and returns 0. It returns -1 when no tab matches or an error was shown.
        /// </summary>
        public int AddPayment(Payment payment)
        {
            try
            {
                foreach (CRMTabsViewModel.Item item in TabControl.Items)
                {
                    if (item != null && item.Id == payment.ClientId)
                    {
                        item.Payments.Insert(0, payment);
                        item.HandlePaymentsUpdate();
                        return 0;
                    }
                }
            } catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return -1;
        }

        /// <summary>
        /// The button is disabled during creation to avoid duplicate payments. It is re-enabled
        /// when the creation ends, whether it succeeded, returned early or failed. With several
        /// pets the user picks one. Cancelling that dialog creates a payment with no pet
        /// (Payment.NO_PET_ID).
        /// </summary>
        private async void OnPaymentCreateClickAsync(object sender, EventArgs e)
        {
            try
            {
                ((Control)sender).IsEnabled = false;
                Client client = GetSelectedClient();
                CRMTabsViewModel.Item itemModel = (CRMTabsViewModel.Item)TabControl.SelectedItem;
                if (client == null || itemModel == null) return;

                // Pets are read from the tab item. One pet is used without asking, and no pets
                // gives a null pet, which is sent as Payment.NO_PET_ID.
                ObservableCollection<Pet> pets = itemModel.Pets;
                Pet pet = null;
                if (pets != null && pets.Count > 0)
                {
                    if (pets.Count == 1)
                    {
                        pet = pets[0];
                    }
                    else
                    {
                        var dialog = new ChoosePetDialog(pets);
                        if (dialog.ShowDialog() == true)
                        {
                            pet = dialog.CurrentPet;
                        }
                    }
                }

                Payment payment;
                if ((payment = await VetService.Instance.PaymentCreate(VetService.Session.Token, client.ClientId, pet == null ? Payment.NO_PET_ID : pet.Id)) != null)
                {
                    payment.Client = client;
                    ((CRMTabsViewModel.Item)TabControl.SelectedItem).Payments.Insert(0, payment);
                    ((CRMTabsViewModel.Item)TabControl.SelectedItem).HandlePaymentsUpdate();
                    // The index given to the window is the payment's position after insertion.
                    // UpdatePayment later relies on it.
                    PaymentWindow.openWindow(Window.GetWindow(this), client, payment, ((CRMTabsViewModel.Item)TabControl.SelectedItem).Payments.IndexOf(payment), VetService.User, pet);
                }
                else
                {
                    MessageBox.Show("Ошибка запроса к серверу.");
                    return;
                }
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, Window.GetWindow(this));
                return;
            }
            finally
            {
                ((Control)sender).IsEnabled = true;
            }
        }

        /// <summary>
        /// Show is modeless and returns at once, so the button is disabled only for the time it
        /// takes to create and show the window.
        /// </summary>
        private void OnSchedulerClick(object sender, RoutedEventArgs e)
        {
            ((Control)sender).IsEnabled = false;
            MySchedulerWindow windowScheduler = new MySchedulerWindow();
            windowScheduler.Show();
            ((Control)sender).IsEnabled = true;
        }

        /// <summary>
        /// Opens the payment at the tab's PaymentIndex. A non-zero OwnerId is fetched as a user
        /// with a blocking call, and the pet is matched by PetId among the tab's pets, falling back
        /// to null. Errors are only sent to analytics, with the message as the key and the stack
        /// trace as the value.
        /// </summary>
        private void OnPaymentsMouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                Client client = GetSelectedClient();
                CRMTabsViewModel.Item itemModel = (CRMTabsViewModel.Item)TabControl.SelectedItem;
                if (client == null || itemModel == null)
                {
                    return;
                }
                int index = itemModel.PaymentIndex;
                // Stops when the index is past the end of the list. For example, a PaymentIndex of
                // 3 with 3 payments returns.
                if (!(itemModel.Payments.Count > index))
                {
                    return;
                }
                Payment payment = itemModel.Payments[index];
                User payUser = null;
                if (payment.OwnerId != 0)
                {
                    payUser = VetService.Instance.GetUserByID(payment.OwnerId, VetService.Session.Token).Result;
                }
                Pet pet = null;
                foreach (Pet petTmp in itemModel.Pets)
                {
                    if (petTmp.Id == payment.PetId)
                    {
                        pet = petTmp;
                        break;
                    }
                }
                PaymentWindow.openWindow(Window.GetWindow(this), client, payment, index, payUser, pet);
            }
            catch (Exception ex)
            {
                Analytics.TrackEvent("CRMPage OnPaymentsMouseDoubleClick Error", new Dictionary<string, string> { { ex.Message, ex.StackTrace } });
            }
        }

        /// <summary>
        /// Works the same way as updating a pet, but for the selected confidant: the dialog's
        /// confidant replaces the old one at its index after a non-null reply, and its sub-tab is
        /// reselected.
        /// </summary>
        private async void OnConfidantUpdateAsync(object sender, EventArgs e)
        {
            Client client = GetSelectedClient();
            if (client == null || client.Confidants == null || client.Confidants.Count == 0) return;
            int confidantIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).ConfidantsSelectedTabIndex;
            var dialog = new UpdateConfidantDialog(client.Confidants[confidantIndex]);
            if (dialog.ShowDialog() == true)
            {
                if (dialog.Confidant != null)
                {
                    try
                    {
                        UpdateEvent updateEvent;
                        if ((updateEvent = await VetService.Instance.ConfidantUpdate(VetService.Session.Token, dialog.Confidant.Id, dialog.Confidant)) != null)
                        {
                            client.Confidants[confidantIndex] = dialog.Confidant;
                            ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
                            ((CRMTabsViewModel.Item)TabControl.SelectedItem).ConfidantsSelectedTabIndex = confidantIndex;
                        }
                        else
                        {
                            MessageBox.Show("Ошибка запроса к серверу.");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorsUtils.HandleError(ex, Window.GetWindow(this));
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selected visit only while visit.IsCanBeUpdated is true; otherwise it
        /// explains the two-day limit. After a non-null server reply, the visit is removed from the
        /// pet's list by reference and the tab is refreshed. A null reply falls through to the
        /// server error message.
        /// </summary>
        private async void OnVisitDeleteContextMenuClickAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                Client client = GetSelectedClient();
                if (client == null)
                {
                    return;
                }

                int petIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex;
                int visitIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).Pets[petIndex].VisitIndex;
                Visit visit = client.Pets[petIndex].Visits[visitIndex];
                if (!visit.IsCanBeUpdated)
                {
                    MessageBox.Show("Визит может быть удалён только в течении 2-ух дней после его создания.");
                    return;
                }
                if (visit != null)
                {
                    UpdateEvent updateEvent;
                    if ((updateEvent = await VetService.Instance.DeleteVisit(VetService.Session.Token, visit.Id)) != null)
                    {
                        client.Pets[petIndex].Visits.Remove(visit);
                        ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
                        return;
                    }
                }
                MessageBox.Show("Ошибка запроса к серверу.");
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, Window.GetWindow(this));
                return;
            }
        }

        /// <summary>
        /// Works the same way as deleting a visit, for the pet's selected examination and its own
        /// IsCanBeUpdated flag.
        /// </summary>
        private async void OnExaminationDeleteContextMenuClickAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                Client client = GetSelectedClient();
                if (client == null)
                {
                    return;
                }

                int petIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).PetsSelectedTabIndex;
                int examinationIndex = ((CRMTabsViewModel.Item)TabControl.SelectedItem).Pets[petIndex].ExaminationIndex;
                Examination examination = client.Pets[petIndex].Examinations[examinationIndex];
                if (!examination.IsCanBeUpdated)
                {
                    MessageBox.Show("Обследование может быть удалено только в течении 2-ух дней после его создания.");
                    return;
                }
                if (examination != null)
                {
                    UpdateEvent updateEvent;
                    if ((updateEvent = await VetService.Instance.DeleteExamination(VetService.Session.Token, examination.Id)) != null)
                    {
                        client.Pets[petIndex].Examinations.Remove(examination);
                        ((CRMTabsViewModel.Item)TabControl.SelectedItem).UpdateClient(client);
                        return;
                    }
                }
                MessageBox.Show("Ошибка запроса к серверу.");
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, Window.GetWindow(this));
                return;
            }
        }

        /// <summary>
        /// Scrolls the sender by the raw wheel delta in the viewer's offset units. For example, an
        /// offset of 500 and a delta of 120 upward gives 380. Marking the event handled stops other
        /// handlers along its route from scrolling as well.
        /// </summary>
        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollviewer = (ScrollViewer)sender;
            scrollviewer.ScrollToVerticalOffset(scrollviewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
