namespace VetDesktop.crm.models {
    using System.ComponentModel;
    using VetDesktop.crm.data;
    using VetDesktop.utils;

    /// <summary>
    /// Edits a clone, so the caller's Client is untouched until the dialog sends it. The clone
    /// carries everything else (id, e-mail, address, passport, pets, confidants), because the page
    /// puts it in place of the old client.
    /// </summary>
    class ClientViewModel : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        private Client client;

        public ClientViewModel(Client client) {
            this.client = (Client)client.Clone();
        }

        /// <summary>
        /// Returns the live instance, not a copy.
        /// </summary>
        public Client GetClient() {
            return client;
        }

        public string Surname {
            get => client.Surname;
            set { client.Surname = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Surname"); }
        }

        public string Name {
            get => client.Name;
            set { client.Name = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Name"); }
        }

        public string Patronymic {
            get => client.Patronymic;
            set { client.Patronymic = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Patronymic"); }
        }

        public long Phone {
            get => client.Phone;
            set { client.Phone = value; NotifyPropertyChanged("Phone"); }
        }

        public int Sex {
            get => client.Sex;
            set { client.Sex = value; NotifyPropertyChanged("Sex"); }
        }

        public void NotifyPropertyChanged(string prop = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }
    }
}
