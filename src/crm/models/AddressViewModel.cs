/*
 * Wraps an Address for two-way WPF binding. The constructor copies its six fields into a new
 * Address. Each setter writes into that copy and raises PropertyChanged with its own name, and
 * GetAddress hands the copy to whoever sends it.
 */
namespace VetDesktop.crm.models {
    using System.ComponentModel;
    using VetDesktop.crm.data;
    using VetDesktop.utils;

    /// <summary>
    /// Edits a copy, so the client's Address changes only when the dialog has sent it.
    /// </summary>
    class AddressViewModel : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        private Address address;

        public AddressViewModel(Address address) {
            // A null source leaves an empty Address, so the getters never dereference null.
            this.address = new Address();
            if (address != null) {
                this.address = new Address(address.Region, address.City, address.District, address.Street, address.House, address.Apartment);
            }
        }

        /// <summary>
        /// Returns the live instance, not a copy.
        /// </summary>
        public Address GetAddress() {
            return address;
        }

        public string Region {
            get => address.Region;
            // Region, City, District and Street pass through TextUtils.FirstCharToUpper before
            // they are stored, and the notification makes the bound box show the changed text.
            // House and Apartment are stored as given.
            set { address.Region = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Region"); }
        }

        public string City {
            get => address.City;
            set { address.City = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("City"); }
        }

        public string District {
            get => address.District;
            set { address.District = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("District"); }
        }

        public string Street {
            get => address.Street;
            set { address.Street = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Street"); }
        }

        public string House {
            get => address.House;
            set { address.House = value; NotifyPropertyChanged("House"); }
        }

        public int Apartment {
            get => address.Apartment;
            set { address.Apartment = value; NotifyPropertyChanged("Apartment"); }
        }

        /// <summary>
        /// A name passed here must match the property name exactly, or its binding will not
        /// refresh. The default null tells WPF that every property changed.
        /// </summary>
        public void NotifyPropertyChanged(string prop = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }
    }
}
