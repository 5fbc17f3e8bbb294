/*
 * Collects a new service in a dialog bound to a fresh ServiceViewModel; OK with a non-blank title
 * exposes the edited object through Service and sets DialogResult true.
 */
namespace VetDesktop.service.dialogs {
	using System;
	using System.ComponentModel;
	using System.Text.RegularExpressions;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using data;
	using VetDesktop.service.models;
	using VetDesktop.utils;

	public partial class AddServiceDialog {
		public Service Service { get; set; }

		private ServiceViewModel Model;

		public AddServiceDialog() {
			InitializeComponent();
			Model = new ServiceViewModel();
			DataContext = Model;
		}

		private void WindowContentRendered(object sender, EventArgs e) {
			TextBoxTitle.SelectAll();
			TextBoxTitle.Focus();
		}

		/// <summary>
		/// Marks typed input as handled, so it is dropped, when it holds any character outside 0-9.
		/// </summary>
		private void NumberValidationTextBox(object sender, TextCompositionEventArgs e) {
			Regex regex = new Regex("[^0-9]+");
			e.Handled = regex.IsMatch(e.Text);
		}

		private void BtnDialogOkClick(object sender, RoutedEventArgs e) {
			if (TextUtils.IsEmpty(Model.Title)) {
				MessageBox.Show("Необходимо ввести название услуги.");
				return;
			}

			Service = Model.GetService();
			DialogResult = true;
		}

		/// <summary>
		/// Gives focus back to the owner only when closing was not cancelled.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {
			base.OnClosing(e);
			if (!e.Cancel && Owner != null) {
				Owner.Focus();
			}
		}
	}
}
