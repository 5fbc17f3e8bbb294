/*
 * Edits an existing service: the view model works on one clone, and InitialService keeps a second
 * clone as the baseline. OK sends a discount change and a change to title, price or description as
 * two separate server calls. The owner's row at Position is refreshed after each success. A null
 * result or an exception shows an error and returns early, leaving the dialog open.
 */
namespace VetDesktop.service.dialogs {
	using System;
	using System.ComponentModel;
	using System.Text.RegularExpressions;
	using System.Windows;
	using System.Windows.Input;
	using api;
	using data;
	using VetDesktop.service.models;
	using utils;

	public partial class UpdateServiceDialog {
		public Service InitialService { get; set; }

		private ServiceViewModel Model;

		/// <summary>
		/// Row index passed back to the owner's UpdateService.
		/// </summary>
		private int Position;

		public UpdateServiceDialog(Service service, int position) {
			InitializeComponent();
			Model = new ServiceViewModel(service);
			Position = position;
      // A separate copy, so edits made through Model cannot alter the baseline compared on OK.
      InitialService = (Service) service.Clone();
			DataContext = Model;
		}

		private void WindowContentRendered(object sender, EventArgs e) {
			TextBoxTitle.SelectAll();
			TextBoxTitle.Focus();
		}

		private void NumberValidationTextBox(object sender, TextCompositionEventArgs e) {
			Regex regex = new Regex("[^0-9]+");
			e.Handled = regex.IsMatch(e.Text);
		}

		/// <summary>
		/// Checks the text as the keystroke would leave it, replacing any selection at the caret:
		/// "10" + "0" gives 100 and is accepted, "10" + "1" gives 101 and is rejected, and "20"
		/// selected and replaced by "5" gives 5.
		/// </summary>
		private void DiscountValidationTextBox(object sender, TextCompositionEventArgs e) {
			string text = DiscountTextBox.Text.Remove(DiscountTextBox.SelectionStart, DiscountTextBox.SelectionLength).Insert(DiscountTextBox.SelectionStart, e.Text);
			if (int.TryParse(text, out int discount) && discount >= 0 && discount <= 100) {
				e.Handled = false;
			} else {
				e.Handled = true;
			}
		}

		private async void BtnDialogOkClickAsync(object sender, RoutedEventArgs e) {
			if (TextUtils.IsEmpty(Model.Title)) {
				MessageBox.Show("Необходимо ввести название услуги.");
				return;
			}

			// Discount is not part of Service.Equals, so it is checked here on its own; only the
			// discount and id are sent.
			if (!InitialService.Discount.Equals(Model.Discount)) {
				try {
					var result = await VetService.Instance.ServiceDiscountSet(VetService.Session.Token, Model.GetService().Discount, Model.GetService().Id);
					if (result != null) {
						((MainWindow)Owner).UpdateService(Model.GetService(), Position);
					} else {
						MessageBox.Show("Ошибка запроса к серверу.");
						return;
					}
				} catch (Exception ex) {
					ErrorsUtils.HandleError(ex, Window.GetWindow(this));
					return;
				}
			} 

			// Compares title, price and description only, so a discount-only edit skips this
			// request.
			if (!InitialService.Equals(Model.GetService())) {
				try {
					var result = await VetService.Instance.ServiceUpdate(VetService.Session.Token, Model.GetService());
					if (result != null) {
						((MainWindow)Owner).UpdateService(Model.GetService(), Position);
					} else {
						MessageBox.Show("Ошибка запроса к серверу.");
						return;
					}
				} catch (Exception ex) {
					ErrorsUtils.HandleError(ex, Window.GetWindow(this));
					return;
				}
			}

			// Reached only when every needed request succeeded or nothing changed.
			Close();
		}

		protected override void OnClosing(CancelEventArgs e) {
			base.OnClosing(e);
			if (!e.Cancel && Owner != null) {
				Owner.Focus();
			}
		}
	}
}
