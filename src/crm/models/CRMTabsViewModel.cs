namespace VetDesktop.crm.models {
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using VetDesktop.api;
    using VetDesktop.crm.data;
    using VetDesktop.payment.data;
    using VetDesktop.utils;

    /// <summary>
    /// The open client tabs of the CRM page, one Item per client.
    /// </summary>
    class CRMTabsViewModel {

        public ObservableCollection<Item> Items { get; } = new ObservableCollection<Item>();

        /// <summary>
        /// Selects the client's tab if it is open; otherwise loads the client and its payments and
        /// adds a tab at the end. Returns the tab's index, or -1 when the client could not be
        /// loaded (the error is shown).
        /// </summary>
        public async Task<int> AddTabItemAsync(long clientId) {
            for (int i = 0; i < Items.Count; i++) {
                if (Items[i].Id == clientId) {
                    return i;
                }
            }
            try {
                Client client = await VetService.Instance.ClientInfo(VetService.Session.Token, clientId);
                var payments = await VetService.Instance.PaymentListClient(VetService.Session.Token, clientId);
                Items.Add(new Item(client, new ObservableCollection<Payment>(payments)));
                return Items.Count - 1;
            } catch (Exception ex) {
                ErrorsUtils.HandleError(ex, null);
                return -1;
            }
        }

        /// <summary>
        /// The client of an open tab, or null.
        /// </summary>
        public Client GetClientById(long id) {
            foreach (var item in Items) {
                if (item.Id == id) {
                    return item.Client;
                }
            }
            return null;
        }

        /// <summary>
        /// Closes the tab whose Id, as text, is id.
        /// </summary>
        public void RemoveTabItem(string id) {
            foreach (var item in Items) {
                if (item.Id.ToString() == id) {
                    Items.Remove(item);
                    return;
                }
            }
        }

        /// <summary>
        /// One client's tab: the client, its payments and what the tab shows selected or opened.
        /// </summary>
        public class Item : INotifyPropertyChanged {
            public event PropertyChangedEventHandler PropertyChanged;

            private int petsSelectedTabIndex;
            private int confidantsSelectedTabIndex;
            private bool isPetEnabled;
            private bool isConfidantEnabled;
            private bool isPaymentEnabled;

            public Item(Client client, ObservableCollection<Payment> payments) {
                Client = client;
                Pets = new ObservableCollection<Pet>(client.Pets);
                Payments = payments;
            }

            public Client Client { get; private set; }

            public long Id => Client.ClientId;

            /// <summary>
            /// The pet tabs: Client.Pets in the same order, taken anew by UpdateClient so that the
            /// tabs are drawn anew.
            /// </summary>
            public ObservableCollection<Pet> Pets { get; private set; }

            /// <summary>
            /// The pet of the selected pet tab, or null. The pet's details are bound through it, so
            /// that UpdateClient refreshes them although Pet raises no notifications.
            /// </summary>
            public Pet SelectedPet => Pets != null && petsSelectedTabIndex >= 0 && petsSelectedTabIndex < Pets.Count ? Pets[petsSelectedTabIndex] : null;

            public ObservableCollection<Payment> Payments { get; set; }

            public int PaymentIndex { get; set; }

            public int PetsSelectedTabIndex {
                get => petsSelectedTabIndex;
                set { petsSelectedTabIndex = value; NotifyPropertyChanged("PetsSelectedTabIndex"); NotifyPropertyChanged("SelectedPet"); }
            }

            public int ConfidantsSelectedTabIndex {
                get => confidantsSelectedTabIndex;
                set { confidantsSelectedTabIndex = value; NotifyPropertyChanged("ConfidantsSelectedTabIndex"); }
            }

            /// <summary>
            /// Set by the page; it raises the change itself.
            /// </summary>
            public double TabContentHeight { get; set; }

            public bool IsPetEnabled {
                get => isPetEnabled;
                set { isPetEnabled = value; NotifyPropertyChanged("IsPetEnabled"); }
            }

            public bool IsConfidantEnabled {
                get => isConfidantEnabled;
                set { isConfidantEnabled = value; NotifyPropertyChanged("IsConfidantEnabled"); }
            }

            public bool IsPaymentEnabled {
                get => isPaymentEnabled;
                set { isPaymentEnabled = value; NotifyPropertyChanged("IsPaymentEnabled"); }
            }

            /// <summary>
            /// Takes the client (the same or a new instance) and refreshes everything the tab shows.
            /// </summary>
            public void UpdateClient(Client client) {
                Client = client;
                Pets = new ObservableCollection<Pet>(client.Pets);
                NotifyPropertyChanged();
            }

            public void HandlePaymentsUpdate() {
                NotifyPropertyChanged("Payments");
            }

            public void NotifyPropertyChanged(string prop = null) {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
            }
        }
    }
}
