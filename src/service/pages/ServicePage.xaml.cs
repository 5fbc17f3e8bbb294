/*
 * Shows the services fetched from the server in a list view and lets the user search, sort, add,
 * edit and export them to Excel. SwapServices holds the full list from the server, while Services
 * holds the rows the list view currently shows. The two are the same collection after loading. A
 * search rebuilds Services from SwapServices, and a sort rebuilds it from the rows already shown.
 * New services go into SwapServices, edits from the modeless update dialog come back through
 * UpdateService, and the export writes whatever Services holds at that moment.
 */
using FontAwesome.WPF;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using VetDesktop.api;
using VetDesktop.service.data;
using VetDesktop.service.dialogs;
using VetDesktop.utils;
using Application = Microsoft.Office.Interop.Excel.Application;
using ProgressBar = System.Windows.Controls.ProgressBar;
using Button = System.Windows.Controls.Button;
using Window = System.Windows.Window;
using System.Linq;

namespace VetDesktop.service.pages {
    /// <summary>
    /// Логика взаимодействия для ServicePage.xaml
    /// </summary>
    public partial class ServicePage {
        
        /// <summary>
        /// Rows the list view is bound to; every search and every sort replaces it with a new
        /// collection.
        /// </summary>
        private ObservableCollection<Service> Services { get; set; }
        /// <summary>
        /// Full list as loaded, plus added and edited services; a search always filters this one,
        /// so searching drops any sort order.
        /// </summary>
        private ObservableCollection<Service> SwapServices { get; set; }
        /// <summary>
        /// Shared by all columns and flipped on every recognised header click, so the first such
        /// click on any column gives descending order.
        /// </summary>
        private bool sortbydesc = false;

        public ServicePage() {
            InitializeComponent();
            // Users without write rights get the add button, its icon and its separator hidden,
            // which keeps their space in the layout.
            if(!VetService.User.HasWriteServicesRights()) {
                AddServiceImage.Visibility = Visibility.Hidden;
                AddServiceButton.Visibility = Visibility.Hidden;
                AddServiceSeparator.Visibility = Visibility.Hidden;
            }
        }

        private async void OnPageLoadedAsync(object sender, EventArgs e) {
            try {
                // Both fields start as one collection, so anything added to SwapServices shows in
                // the list until a search or sort replaces Services.
                SwapServices = await VetService.Instance.ServiceList(VetService.Session.Token);
                Services = SwapServices;

                ListViewServices.ItemsSource = Services;
            } catch(Exception ex) {
                ErrorsUtils.HandleError(ex, Window.GetWindow(this));
            }
        }

		private void OnExportToExcelClick(object sender, EventArgs e) {
			// Excel automation runs off the UI thread so the page stays responsive; IsBackground
			// lets the app exit without waiting for it.
			Thread thread = new Thread(ExportToExcelWorker) { IsBackground = true };
			thread.Start();
		}

		private void ExportToExcelWorker(object state) {
			Application ExcelApp = null;
			try {
				// The controls belong to the UI thread, so every change to them goes through
				// Dispatcher.Invoke; the button is disabled so a second export cannot start
				// meanwhile.
				Dispatcher.Invoke(() => {
					ExportToExcelImage.Visibility = Visibility.Hidden;
					ExportToExcelLoading.Visibility = Visibility.Visible;
					ExportToExcelButton.IsEnabled = false;
				});

				// Starts a new Excel instance through COM; on success it is left running and shown
				// to the user.
				ExcelApp = new Application();
				Workbook wb = ExcelApp.Workbooks.Add(Missing.Value);
				Worksheet ws = (Worksheet)wb.Sheets[1];
				ws.Name = "Услуги";
				ws.Cells[1, 1].Font.Bold = true;
				ws.Cells[1, 2].Font.Bold = true;
				ws.Cells[1, 3].Font.Bold = true;
				ws.Cells[1, 4].Font.Bold = true;
				ws.Cells[1, 5].Font.Bold = true;
				// The header is row 1, so service i lands in row i + 2: the first service in row
				// 2, the tenth in row 11.
				ws.Cells[1, 1] = "#";
				ws.Cells[1, 2] = "Название";
				ws.Cells[1, 3] = "Стоимость(руб)";
				ws.Cells[1, 4] = "Описание";
				// Reads Services, so the export holds exactly the currently filtered rows in their
				// shown order.
				for(int i = 0; i < Services.Count; i++) {
					ws.Cells[i + 2, 1] = Services[i].Id.ToString();
					ws.Cells[i + 2, 2] = Services[i].Title;
					ws.Cells[i + 2, 3] = Services[i].Price.ToString();
					ws.Cells[i + 2, 4] = Services[i].Description;
				}
				ws.Columns.AutoFit();
				
				// Showing Excel hands the unsaved workbook to the user rather than saving it
				// anywhere.
				ExcelApp.Visible = true;
				
			} catch(Exception ex) {
				// Excel started before the failure is closed, so no hidden instance is left running.
				ExcelApp?.Quit();
				Dispatcher.Invoke(() => ErrorsUtils.HandleError(ex, Window.GetWindow(this)));
			}

			// The catch does not return, so the icon and button are restored after both success
			// and failure.
			Dispatcher.Invoke(() => {
				ExportToExcelImage.Visibility = Visibility.Visible;
				ExportToExcelLoading.Visibility = Visibility.Hidden;
				ExportToExcelButton.IsEnabled = true;
			});
		}


		//добавление услуги
		private async void OnServiceAddAsync(object sender, EventArgs e) {
			// ShowDialog blocks until the dialog closes; only a true result with a non-null
			// Service is sent to the server.
			AddServiceDialog dialog = new AddServiceDialog();
			var result = dialog.ShowDialog();

			if(result.GetValueOrDefault() == true) {
				var service = dialog.Service;
				//можно както обрабатывать то что работник принял
				//но мы обработаем результат
				if(service != null) {
					try {
						Service result_service = await VetService.Instance.ServiceAdd(VetService.Session.Token, service);
						if(result_service != null) {
							service = result_service;
						} else
						{
							MessageBox.Show("Ошибка запроса к серверу.");
							return;
						}

						// Only SwapServices gets the new service, so it shows at once only while
						// Services is still that same collection; otherwise it appears with the
						// next search.
						SwapServices.Add(service);
						ListViewServices.Items.Refresh();
					} catch(Exception ex) {
						ErrorsUtils.HandleError(ex, Window.GetWindow(this));
					}
				}
			}
		}


		private void OnServicesMouseDoubleClick(object sender, MouseEventArgs e) {
            if (ListViewServices.SelectedItems.Count > 0) {
                // Each selected service opens its own modeless dialog, so several can be edited at
                // once.
                foreach (Service item in ListViewServices.SelectedItems) {
                    // The index refers to the list as currently shown; UpdateService finds the
                    // item again by Id, as the list may be searched or sorted meanwhile.
                    var service_dialog = new UpdateServiceDialog(item, Services.IndexOf(item));
                    service_dialog.Owner = Window.GetWindow(this);
                    service_dialog.Show();
                }
            }
        }

        /// <summary>
        /// position indexes Services as it was when the dialog opened, but the dialog is modeless and
        /// a search or sort may have replaced Services since. Both lists are therefore searched by
        /// Id; a service that the search now hides is changed in SwapServices alone.
        /// </summary>
        public void UpdateService(Service service, int position) {
            // The passed position is discarded and recomputed by Id; -1 means a search currently
            // hides the service.
            position = Services.ToList().FindIndex(ser => ser.Id == service.Id);
            if (position >= 0) {
                Services.RemoveAt(position);
                Services.Insert(position, service);
            }
            ListViewServices.Items.Refresh();
            // The loop breaks right after changing the collection, since continuing a foreach over
            // a modified ObservableCollection would throw. When both fields are one collection,
            // the first replacement already happened and this just swaps the new object for
            // itself.
            foreach (var ser in SwapServices) {
                if(ser.Id == service.Id) {
                    var indx = SwapServices.IndexOf(ser);
                    SwapServices.RemoveAt(indx);
                    SwapServices.Insert(indx, service);
                    break;
                }
            }
        }

        private void OnRefreshClick(object sender, EventArgs e) {
            NavigationService.Refresh();
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e) {
            try {
                Services = new ObservableCollection<Service>();
                // Lowercasing both sides makes the match case-insensitive; an empty box matches
                // every title and restores the full list in its stored order.
                var searchText = SearchTextBox.Text.ToLower();


                foreach(var item in SwapServices) {
                    if(item.Title.ToLower().Contains(searchText)) {
                        Services.Add(item);
                    }
                }

                ListViewServices.ItemsSource = Services;

            } catch(Exception ex) {
                // Errors are sent to App Center analytics rather than shown, keyed by message with
                // the stack trace as value. One example is typing before the load has set
                // SwapServices.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("ServicePage OnTextChanged Error", new Dictionary<string, string> { { ex.Message, ex.StackTrace } });
            }
        }

        private void OnHeaderClick(object sender, RoutedEventArgs e) {
            var header = e.OriginalSource as System.Windows.Controls.GridViewColumnHeader;
            if(header == null || header.Column == null || header.Column.Header == null) {
                return;
            }
            // Sorts a copy of the shown rows, so a filtered view stays filtered and SwapServices
            // keeps its order.
            List<Service> list = new List<Service>(Services);
            var headerText = header.Column.Header.ToString();
            switch(headerText) {
                case "#":
                    list.Sort(new ComparerById());
                    break;
                case "Наименование":
                    list.Sort(new ComparerByTitle());
                    break;
                case "Цена":
                    list.Sort(new ComparerByPrice());
                    break;
                case "Скидка":
                    list.Sort(new ComparerByDiscount());
                    break;
                case "Стоимость":
                    list.Sort(new ComparerByCost());
                    break;
                // Unknown header texts return before the direction flips, so they leave the next
                // sort's direction unchanged.
                default:
                    return;
            }

            // For example, the first click on Цена sorts ascending, flips the flag to true and
            // reverses the list to descending. A following click on any listed column flips it
            // back to false and leaves that column ascending.
            sortbydesc = !sortbydesc;
            if(sortbydesc) {
                list.Reverse();
            }

            Services = new ObservableCollection<Service>(list);
            ListViewServices.ItemsSource = Services;
        }

        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e) {
            ScrollViewer scv = (ScrollViewer)sender;
            // A positive Delta means the wheel turned up, so subtracting it moves the view up: a
            // notch of 120 scrolls 120 units. Marking the event handled keeps other elements from
            // acting on the same turn.
            scv.ScrollToVerticalOffset(scv.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        /// <summary>
        /// This and the four comparers below order ascending, and a null service compares equal to
        /// anything.
        /// </summary>
        private class ComparerById : System.Collections.Generic.IComparer<Service> {
            public int Compare(Service x, Service y) {
                if(x == null || y == null) {
                    return 0;
                } else {
                    return x.Id.CompareTo(y.Id);
                }
            }
        }

        private class ComparerByTitle : System.Collections.Generic.IComparer<Service> {
            public int Compare(Service x, Service y) {
                if(x == null || y == null) {
                    return 0;
                } else {
                    // String.CompareTo compares using the current culture.
                    return x.Title.CompareTo(y.Title);
                }
            }
        }

        private class ComparerByPrice : System.Collections.Generic.IComparer<Service> {
            public int Compare(Service x, Service y) {
                if(x == null || y == null) {
                    return 0;
                } else {
                    return x.Price.CompareTo(y.Price);
                }
            }
        }

        private class ComparerByDiscount : System.Collections.Generic.IComparer<Service> {
            public int Compare(Service x, Service y) {
                if(x == null || y == null) {
                    return 0;
                } else {
                    return x.Discount.CompareTo(y.Discount);
                }
            }
        }

        private class ComparerByCost : System.Collections.Generic.IComparer<Service> {
            public int Compare(Service x, Service y) {
                if(x == null || y == null) {
                    return 0;
                } else {
                    return x.Cost.CompareTo(y.Cost);
                }
            }
        }
    }
}
