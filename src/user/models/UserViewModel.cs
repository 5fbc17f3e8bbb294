namespace VetDesktop.user.models {
	using System.ComponentModel;
	using data;
	using utils;

	/// <summary>
	/// Edits a copy of the signed-in user, which the dialog sends to the server.
	/// </summary>
	internal class UserViewModel : INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;

		public User user;

		public UserViewModel(User user) {
			this.user = user;
		}

		public string Surname {
			get => user.Surname;
			set { user.Surname = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Surname"); }
		}

		public string Name {
			get => user.Name;
			set { user.Name = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Name"); }
		}

		public string Patronymic {
			get => user.Patronymic;
			set { user.Patronymic = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Patronymic"); }
		}

		public long Phone {
			get => user.Phone;
			set { user.Phone = value; NotifyPropertyChanged("Phone"); NotifyPropertyChanged("PhoneStr"); }
		}

		/// <summary>
		/// The digits for the masked box, empty when no phone is set.
		/// </summary>
		public string PhoneStr {
			get => user.Phone == 0 ? "" : user.Phone.ToString();
		}

		public void NotifyPropertyChanged(string prop=null) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
		}
	}
}
