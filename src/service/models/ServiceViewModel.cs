/*
 * Wraps a private Service copy for WPF binding. Setters write through to it and raise
 * PropertyChanged, and text setters capitalise the first letter via TextUtils. The two visibility
 * properties show read or write controls by the current user's service rights. GetService returns
 * that same instance, not a copy.
 */
namespace VetDesktop.service.models {
	using System.ComponentModel;
	using System.Windows;
	using api;
	using data;
	using utils;

	internal class ServiceViewModel : INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;

		private Service service;

		/// <summary>
		/// Without an argument it starts from an empty Service; with one it clones it, so the
		/// caller's object is not changed by edits here.
		/// </summary>
		public ServiceViewModel(Service service = null) {
			this.service = new Service();
			if (service != null) {
				this.service = (Service) service.Clone();
			}
		}

		public Service GetService() {
			return service;
		}

		public string Title {
			get => service.Title;
			set { service.Title = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Title"); }
		}

		public string Description {
			get => service.Description;
			set { service.Description = TextUtils.FirstCharToUpper(value); NotifyPropertyChanged("Description"); }
		}

		public int Price {
			get => service.Price;
			set { service.Price = value; NotifyPropertyChanged("Price"); }
		}

		public int Discount {
			get => service.Discount;
			set { service.Discount = value; NotifyPropertyChanged("Discount"); }
		}

		public int Cost {
			get => service.Cost;
		}

		public Visibility ReadVisibility {
			get {
				if (!VetService.User.HasWriteServicesRights()) {
					return Visibility.Visible;
				} else {
					return Visibility.Collapsed;
				}
			}
		}

		public Visibility WriteVisibility {
			get {
				if (VetService.User.HasWriteServicesRights()) {
					return Visibility.Visible;
				} else {
					return Visibility.Collapsed;
				}
			}
		}

		public void NotifyPropertyChanged(string prop=null) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
		}
	}
}
