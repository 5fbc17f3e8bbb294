/*
 * Shows one monitoring record in an editable grid. The user can add up to ten extra named columns,
 * save through VetService, print the window, or export the record to an Excel workbook that is
 * either shown on screen or uploaded and linked in a mailto message. The constructor binds the
 * grid to Monitor.Data and rebuilds the extra columns from names stored on the first data row.
 * AddReserve and SetReserve both map a slot number to a Reserve0..Reserve9 property and advance
 * reserveCount. The Save button's enabled state acts as the unsaved-changes flag: edits set it,
 * saving clears it, and OnClosing refuses to close while it is set. Exports run on a worker thread
 * and touch controls only through the Dispatcher.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VetDesktop.api;
using VetDesktop.monitoring.data;
using VetDesktop.utils;
using Window = System.Windows.Window;
using Style = System.Windows.Style;
using TextBox = System.Windows.Controls.TextBox;
using Monitor = VetDesktop.monitoring.data.Monitor;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace VetDesktop.monitoring.dialogs
{
    /// <summary>
    /// Interaction logic for MonitoringDialog.xaml
    /// </summary>
    public partial class MonitoringDialog : Window
    {
        /// <summary>
        /// Number of extra columns now in the grid, which is also the slot that AddReserve fills
        /// next. It is static, so all dialog instances share it, and each constructor resets it to
        /// 0 before rebuilding its columns.
        /// </summary>
        private static int reserveCount = 0;
        /// <summary>
        /// Record being edited. The grid rows and the Excel export both read Monitor.Data, and the
        /// extra-column names are stored on Data[0], so Data needs at least one entry.
        /// </summary>
        private Monitor Monitor;
        private string Fullname;
        private string Email;
        private string Nickname;
        private string Kind;

        public MonitoringDialog(Monitor monitor, string fullname, string email, string nickname, string kind)
        {
            InitializeComponent();

            Monitor = monitor;
            dataGrid.ItemsSource = Monitor.Data;

            Fullname = fullname;
            Email = email;
            Nickname = nickname;
            Kind = kind;

            // Without an address there is no recipient for the mailto link, so the email export
            // image is hidden.
            if (Email == null || TextUtils.IsEmpty(Email))
            {
                ExportToEmailImage.Visibility = Visibility.Hidden;
            }

            // Slots are rebuilt from 0 upward and the scan stops at the first empty name. For
            // example, with names in slots 0 and 1 and none in slot 2, two columns are built and
            // reserveCount ends at 2. A name left in slot 3 is then ignored, and the next
            // AddReserve uses slot 2.
            reserveCount = 0;
            for (int i = 0; i < 10; i++)
            {
                string name = ReserveName(i);
                if (!TextUtils.IsEmpty(name))
                {
                    SetReserve(i, name);
                }
                else
                {
                    break;
                }
            }

            // Monitor.Date is stored as a long and is converted by DateUtils before it is shown;
            // the export does the same.
            DateLabel.Content = DateUtils.ConvertLongToDateTime(Monitor.Date).ToShortDateString();
            ClientLabel.Content = Fullname;
            PetLabel.Content = Nickname;
            PetKindLabel.Content = Kind;
        }

        /// <summary>
        /// Asks for a column name in a modal dialog and adds the column only if the dialog returns
        /// true.
        /// </summary>
        private void OnColumnAddClick(object sender, EventArgs e)
        {
            AddMonitorColumnDialog dlg = new AddMonitorColumnDialog();
            if (dlg.ShowDialog() == true)
            {
                string name = dlg.NameTextBox.Text;
                // An empty name is rejected because the constructor's scan stops at the first
                // empty name. A column saved with one would not come back when the dialog is
                // reopened.
                if (TextUtils.IsEmpty(name))
                {
                    MessageBox.Show("Имя поля не должно быть пустым.");
                    return;
                }
                
                AddReserve(name);
            }
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            // .Result waits for the update call to finish. A null response counts as a failed
            // save.
            Monitor response = VetService.Instance.MonitorUpdate(VetService.Session.Token, Monitor).Result;
            if (response != null)
            {
                Save.IsEnabled = false;
                SaveImage.IsEnabled = false;
            }
            else
            {
                // Choosing Yes leaves Save enabled, so the user can press it again. Choosing No
                // clears the flag, which lets the window close without saving.
                MessageBoxResult messageBoxResult = MessageBox.Show("Изменения не сохранены, попробовать ещё раз?", "Ошибка сохранения", MessageBoxButton.YesNo);
                if (messageBoxResult == MessageBoxResult.No)
                {
                    Save.IsEnabled = false;
                    SaveImage.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Handler for the TextChanged event of extra-column editors, set up in AddReserve and
        /// SetReserve. Each keystroke marks the record as unsaved.
        /// </summary>
        private void OnCellChanged(object sender, EventArgs e)
        {
            Save.IsEnabled = true;
            SaveImage.IsEnabled = true;
        }

        /// <summary>
        /// While Save is enabled the close is cancelled and the user is asked to save first. A
        /// clean close sets DialogResult to true for whoever opened the dialog.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (Save.IsEnabled)
            {
                e.Cancel = true;
                MessageBox.Show("Сохраните изменения перед закрытием окна");
            }
            else
            {
                DialogResult = true;
            }
        }

        private void OnPrintClick(object sender, EventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == true)
            {
                // The toolbar is hidden while the window is printed, so it does not appear on
                // paper, and is shown again afterwards.
                toolbar.Visibility = Visibility.Hidden;

                printDialog.PrintVisual(this, "Window Printing.");

                toolbar.Visibility = Visibility.Visible;
            }
        }

        private void OnExportToExcelClick(object sender, EventArgs e)
        {
            // Each click starts a new thread, so the Excel interop calls and the wait on the
            // upload do not run on the UI thread.
            Thread thread = new Thread(() => ExportToExcelWorker(false));
            thread.Start();
        }

        private void OnExportToEmailClick(object sender, EventArgs e)
        {
            // The email path disables no button, it only swaps the icon for the spinner. This
            // means a second click can start another export while one is running.
            Thread thread = new Thread(() => ExportToExcelWorker(true));
            thread.Start();
        }

        /// <summary>
        /// Builds the workbook on the calling worker thread. With email true it uploads the file
        /// and opens a mail message; otherwise it hands the visible Excel window to the user. The
        /// final Dispatcher block runs after both success and failure.
        /// </summary>
        private void ExportToExcelWorker(bool email)
        {
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            try
            {
                // Invoke runs on the UI thread and waits there, because controls cannot be changed
                // from this worker thread.
                this.Dispatcher.Invoke(() =>
                {
                    if (email)
                    {
                        ExportToEmailLoading.Visibility = Visibility.Visible;
                        ExportToEmailImage.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        ExportToExcelImage.Visibility = Visibility.Hidden;
                        ExportToExcelLoading.Visibility = Visibility.Visible;
                        ExportToExcelButton.IsEnabled = false;
                    }
                });

                // This starts a separate Excel instance. In the email path it is never made
                // visible, and it is quit once the workbook is uploaded.
                excelApp = new Microsoft.Office.Interop.Excel.Application();
                var workbook = excelApp.Workbooks.Add();

                Worksheet worksheet = workbook.ActiveSheet;
                worksheet.PageSetup.Orientation = XlPageOrientation.xlPortrait;
                // Zoom must be false for FitToPagesTall and FitToPagesWide to apply, so the sheet
                // prints on one page.
                worksheet.PageSetup.Zoom = false;
                worksheet.PageSetup.FitToPagesTall = 1;
                worksheet.PageSetup.FitToPagesWide = 1;
                worksheet.Name = "Стационар";

                // Layout: rows 1 to 4 hold the header labels in column A and values in column B,
                // row 5 is blank, row 6 holds the hours, rows 7 to 20 hold the fixed parameters,
                // and rows 21 to 30 hold the extra columns.
                worksheet.Cells[1, 1] = "Дата:";
                worksheet.Cells[1, 2] = DateUtils.ConvertLongToDateTime(Monitor.Date).ToShortDateString();
                worksheet.Cells[2, 1] = "Клиент:";
                worksheet.Cells[2, 2] = Fullname;
                worksheet.Cells[3, 1] = "Питомец:";
                worksheet.Cells[3, 2] = Nickname;
                worksheet.Cells[4, 1] = "Вид:";
                worksheet.Cells[4, 2] = Kind;

                worksheet.Cells[7, 1] = "Температура";
                worksheet.Cells[8, 1] = "ЧСС";
                worksheet.Cells[9, 1] = "ЧДД";
                worksheet.Cells[10, 1] = "АД";
                worksheet.Cells[11, 1] = "Масса тела";
                worksheet.Cells[12, 1] = "Сознание";
                worksheet.Cells[13, 1] = "СНК";
                worksheet.Cells[14, 1] = "Кормление";
                worksheet.Cells[15, 1] = "Жажда";
                worksheet.Cells[16, 1] = "Диурез";
                worksheet.Cells[17, 1] = "Дефекация";
                worksheet.Cells[18, 1] = "Рвота";
                worksheet.Cells[19, 1] = "Судороги";
                worksheet.Cells[20, 1] = "Прогулка";
                // Uses the same stop-at-first-empty scan as the constructor, so the label rows
                // match the grid's extra columns. For example, with three names, labels go in rows
                // 21 to 23 and the bold and autofit range below ends at row 23.
                int reserves = 0;
                for (int i = 0; i < 10; i++)
                {
                    string name = ReserveName(i);
                    if (!TextUtils.IsEmpty(name))
                    {
                        worksheet.Cells[21 + i, 1] = name;
                        reserves++;
                    }
                    else
                    {
                        break;
                    }
                }

                ((Range)worksheet.Range[worksheet.Cells[1, 1], worksheet.Cells[20 + reserves, 1]].Columns).AutoFit();

                ((Range)worksheet.Range[worksheet.Cells[1, 1], worksheet.Cells[20 + reserves, 1]].Cells).Font.Bold = true;

                // Each MonitorData entry becomes one sheet column: entry i goes to column i + 2,
                // so the first entry lands in column B. Null values leave the cell blank. Reserve
                // values are written even when their row has no label.
                for (int i = 0; i < Monitor.Data.Count; i++)
                {
                    MonitorData data = Monitor.Data[i];
                    worksheet.Cells[6, i + 2] = data.Hour;
                    if (data.Temperature != null) worksheet.Cells[7, i + 2] = data.Temperature;
                    if (data.HeartRate != null) worksheet.Cells[8, i + 2] = data.HeartRate;
                    if (data.RespiratoryRate != null) worksheet.Cells[9, i + 2] = data.RespiratoryRate;
                    if (data.ArterialPressure != null) worksheet.Cells[10, i + 2] = data.ArterialPressure;
                    if (data.BodyMass != null) worksheet.Cells[11, i + 2] = data.BodyMass;
                    if (data.Consciousness != null) worksheet.Cells[12, i + 2] = data.Consciousness;
                    if (data.CapillaryFillingRate != null) worksheet.Cells[13, i + 2] = data.CapillaryFillingRate;
                    if (data.Feeding != null) worksheet.Cells[14, i + 2] = data.Feeding;
                    if (data.Thirst != null) worksheet.Cells[15, i + 2] = data.Thirst;
                    if (data.Diuresis != null) worksheet.Cells[16, i + 2] = data.Diuresis;
                    if (data.Defecation != null) worksheet.Cells[17, i + 2] = data.Defecation;
                    if (data.Vomiting != null) worksheet.Cells[18, i + 2] = data.Vomiting;
                    if (data.Convulsions != null) worksheet.Cells[19, i + 2] = data.Convulsions;
                    if (data.Walk != null) worksheet.Cells[20, i + 2] = data.Walk;
                    if (data.Reserve0 != null) worksheet.Cells[21, i + 2] = data.Reserve0;
                    if (data.Reserve1 != null) worksheet.Cells[22, i + 2] = data.Reserve1;
                    if (data.Reserve2 != null) worksheet.Cells[23, i + 2] = data.Reserve2;
                    if (data.Reserve3 != null) worksheet.Cells[24, i + 2] = data.Reserve3;
                    if (data.Reserve4 != null) worksheet.Cells[25, i + 2] = data.Reserve4;
                    if (data.Reserve5 != null) worksheet.Cells[26, i + 2] = data.Reserve5;
                    if (data.Reserve6 != null) worksheet.Cells[27, i + 2] = data.Reserve6;
                    if (data.Reserve7 != null) worksheet.Cells[28, i + 2] = data.Reserve7;
                    if (data.Reserve8 != null) worksheet.Cells[29, i + 2] = data.Reserve8;
                    if (data.Reserve9 != null) worksheet.Cells[30, i + 2] = data.Reserve9;
                }

                if (email)
                {
                    // The workbook is saved to a temporary file and read back as bytes, because
                    // the upload takes a byte array.
                    byte[] bytes = GetActiveWorkbook(excelApp);

                    // The file name uses the current time: day, month without a leading zero,
                    // four-digit year, then hours, minutes and seconds. .Result waits for the
                    // upload to return the link.
                    string url = VetService.Instance.UploadCard(new Refit.ByteArrayPart(bytes, "Monitoring_" + DateTime.Now.ToString("ddMyyyy_HHmmss") + ".xlsx"), VetService.Session.Token).Result;

                    // If the upload returns no URL, no mail is opened and no message is shown.
                    // Excel is still quit.
                    if (url != null)
                    {
                        string subject = "Ветеринарная клиника Лапушка: результаты мониторинга от " + DateUtils.ConvertLongToDateTime(Monitor.Date).ToShortDateString();
                        string body = Fullname + "<br><br>Высылаем Вам результаты мониторинга стационара.<br>Документ доступен по ссылке в течении месяца: " + url + "<br><br>Подписывайтесь на наши страницы в соц сетях:<br>ВКонтакте: https://vk.example/vetclinic";

                        // UseShellExecute hands the mailto URI to the system, which opens the
                        // default mail client. Email, subject and body are inserted into the URI
                        // as they are, and the body uses HTML line breaks around the link.
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(string.Format("mailto:{0}?subject={1}&body={2}", Email, subject, body)) { UseShellExecute = true });
                    }
                    excelApp.Quit();
                }
                else
                {
                    // In the Excel path the instance is left running and made visible, so the user
                    // now owns the workbook and the instance.
                    excelApp.Visible = true;
                }
            }
            catch (Exception ex)
            {
                // Excel is quit, errors are reported on the UI thread and the code then falls
                // through, so the spinners below are reset on both success and failure.
                excelApp?.Quit();
                // The error is reported on the UI thread, with this window as owner.
                this.Dispatcher.Invoke(() => ErrorsUtils.HandleError(ex, Window.GetWindow(this)));
            }
            // Puts the icons back, and for Excel re-enables the button, whether the export
            // succeeded or failed.
            this.Dispatcher.Invoke(() =>
            {
                if (email)
                {
                    ExportToEmailLoading.Visibility = Visibility.Hidden;
                    ExportToEmailImage.Visibility = Visibility.Visible;
                }
                else
                {
                    ExportToExcelImage.Visibility = Visibility.Visible;
                    ExportToExcelLoading.Visibility = Visibility.Hidden;
                    ExportToExcelButton.IsEnabled = true;
                }
            });
        }

        /// <summary>
        /// GetTempFileName creates an empty file, and SaveCopyAs writes the workbook over it
        /// without changing the open workbook's own path. The finally block deletes the temporary
        /// file whether the read succeeds or throws.
        /// </summary>
        private byte[] GetActiveWorkbook(Microsoft.Office.Interop.Excel.Application app)
        {
            string tmpFile = System.IO.Path.GetTempFileName();
            try
            {
                app.ActiveWorkbook.SaveCopyAs(tmpFile);
                return System.IO.File.ReadAllBytes(tmpFile);
            }
            finally
            {
                if (System.IO.File.Exists(tmpFile))
                    System.IO.File.Delete(tmpFile);
            }
        }

        /// <summary>
        /// Fills the next free slot, chosen by reserveCount. The name is stored on Data[0], so it
        /// is saved with the record and read back by ReserveName when the dialog reopens. Past slot
        /// 9 the default branch shows a message and returns before any column is added or the
        /// counter changes.
        /// </summary>
        private void AddReserve(string name)
        {
            DataGridTextColumn column = new DataGridTextColumn
            {
                Header = name
            };
            // TwoWay with PropertyChanged writes each edit into the MonitorData property while the
            // user is typing, so Save sends current values.
            Binding binding = new Binding
            {
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            switch (reserveCount)
            {
                case 0:
                    Monitor.Data[0].ReserveName0 = name;
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve0));
                    break;

                case 1:
                    Monitor.Data[0].ReserveName1 = name;
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve1));
                    break;

                case 2:
                    Monitor.Data[0].ReserveName2 = name;
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve2));
                    break;

                case 3:
                    Monitor.Data[0].ReserveName3 = name;
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve3));
                    break;

                case 4:
                    Monitor.Data[0].ReserveName4 = name;
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve4));
                    break;

                case 5:
                    Monitor.Data[0].ReserveName5 = name;
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve5));
                    break;

                case 6:
                    Monitor.Data[0].ReserveName6 = name;
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve6));
                    break;

                case 7:
                    Monitor.Data[0].ReserveName7 = name;
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve7));
                    break;

                case 8:
                    Monitor.Data[0].ReserveName8 = name;
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve8));
                    break;

                case 9:
                    Monitor.Data[0].ReserveName9 = name;
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve9));
                    break;

                default:
                    MessageBox.Show("Вы можете добавить не более 10-ти дополнительных полей.");
                    return;
            }
            column.Binding = binding;
            // Only the editing TextBox gets the TextChanged handler, so the record is marked dirty
            // as soon as a cell edit changes text.
            column.EditingElementStyle = new Style(typeof(TextBox))
            {
                Setters = {
                    new EventSetter(TextBox.TextChangedEvent, new TextChangedEventHandler(OnCellChanged))
                }
            };

            dataGrid.Columns.Add(column);
            // ItemsSource is reassigned after the column is added, so the grid re-reads the rows.
            dataGrid.ItemsSource = Monitor.Data; // Refresh datagrid

            reserveCount++;

            // Adding a column changes Data[0] by giving it a new name, so it counts as an unsaved
            // change.
            Save.IsEnabled = true;
            SaveImage.IsEnabled = true;
        }

        /// <summary>
        /// Builds the column for a slot that already has a name, given by its number. Unlike
        /// AddReserve, it writes no name and does not mark the record dirty. It still advances
        /// reserveCount, so after the constructor's loop the counter equals the number of loaded
        /// slots.
        /// </summary>
        private void SetReserve(int number, string name)
        {
            DataGridTextColumn column = new DataGridTextColumn
            {
                Header = name
            };
            Binding binding = new Binding
            {
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            switch (number)
            {
                case 0:
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve0));
                    break;

                case 1:
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve1));
                    break;

                case 2:
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve2));
                    break;

                case 3:
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve3));
                    break;

                case 4:
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve4));
                    break;

                case 5:
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve5));
                    break;

                case 6:
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve6));
                    break;

                case 7:
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve7));
                    break;

                case 8:
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve8));
                    break;

                case 9:
                    binding.Path = new PropertyPath(nameof(MonitorData.Reserve9));
                    break;

                default:
                    MessageBox.Show("Вы можете добавить не более 10-ти дополнительных полей.");
                    return;
            }
            column.Binding = binding;
            column.EditingElementStyle = new Style(typeof(TextBox))
            {
                Setters = {
                    new EventSetter(TextBox.TextChangedEvent, new TextChangedEventHandler(OnCellChanged))
                }
            };

            dataGrid.Columns.Add(column);
            dataGrid.ItemsSource = Monitor.Data; // Refresh datagrid

            reserveCount++;
        }

        /// <summary>
        /// Reads the name for slot 0 to 9 from Data[0]. Any other number returns an empty string.
        /// </summary>
        private string ReserveName(int number)
        {
            switch (number)
            {
                case 0:
                    return Monitor.Data[0].ReserveName0;

                case 1:
                    return Monitor.Data[0].ReserveName1;

                case 2:
                    return Monitor.Data[0].ReserveName2;

                case 3:
                    return Monitor.Data[0].ReserveName3;

                case 4:
                    return Monitor.Data[0].ReserveName4;

                case 5:
                    return Monitor.Data[0].ReserveName5;

                case 6:
                    return Monitor.Data[0].ReserveName6;

                case 7:
                    return Monitor.Data[0].ReserveName7;

                case 8:
                    return Monitor.Data[0].ReserveName8;

                case 9:
                    return Monitor.Data[0].ReserveName9;

                default:
                    return "";
            }
        }
    }
}
