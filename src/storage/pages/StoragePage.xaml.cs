/*
 * Shows the storage contents in one list and, after a period is chosen, a per-period summary in a
 * second list. Each view has two collections: a Swap collection holds everything last fetched, and
 * the other holds the shown rows, which search and sort rebuild from it. Which view search, sort
 * and export act on depends only on whether ScrollViewerStorageInfo is visible. The period request
 * and the Excel export run on background threads and do all control work through
 * Dispatcher.Invoke. Users without root storage rights do not get the audit, delete and calendar
 * controls.
 */
using FontAwesome.WPF;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.api;
using VetDesktop.storage.data;
using VetDesktop.storage.dialogs;
using VetDesktop.utils;
using Application = Microsoft.Office.Interop.Excel.Application;
using Window = System.Windows.Window;

namespace VetDesktop.storage.pages;

/// <summary>
/// Логика взаимодействия для StoragePage.xaml
/// </summary>
public partial class StoragePage
{
    /// <summary>
    /// One direction flag shared by both lists and all columns and flipped on each recognized
    /// header click: it starts false, so the first click sorts, flips to true and reverses
    /// (descending), and the next click sorts ascending.
    /// </summary>
    private bool sortbydesc;

    /// <summary>
    /// Null until a period has been loaded. They are passed to PeriodDialog as its starting values
    /// and updated after each successful load.
    /// </summary>
    private DateTime? PeriodFrom = new DateTime?();
    private DateTime? PeriodTo = new DateTime?();

    /// <summary>
    /// Rows bound to ListViewContent; search and sort replace this collection, so code that edits
    /// rows must use the current instance.
    /// </summary>
    private ObservableCollection<StorageContent>
        Storage { get; set; }

    /// <summary>
    /// Full content list from the server, which the search filters from; removing a row must also
    /// touch this list or a later search shows it again.
    /// </summary>
    private ObservableCollection<StorageContent>
        SwapStorage { get; set; }

    /// <summary>
    /// Used only during page load to fill TurnoverTotal on the storage rows.
    /// </summary>
    private ObservableCollection<TurnoverContent>
        Turnover { get; set; }

    private ObservableCollection<StorageInfo>
        StorageInfo { get; set; }

    /// <summary>
    /// Set only after a period loads, and the info view becomes visible only then, so searching in
    /// that view always has data here.
    /// </summary>
    private ObservableCollection<StorageInfo>
        SwapStorageInfo { get; set; }


    /// <summary>
    /// Storage and SwapStorage start as one empty collection, so a search before loading finishes
    /// filters an empty list instead of hitting null.
    /// </summary>
    public StoragePage()
    {
        InitializeComponent();
        Storage = new ObservableCollection<StorageContent>();
        SwapStorage = Storage;

        // Root users keep every control; everyone else returns past this point with audit, delete
        // and period controls collapsed.
        if (VetService.User.HasRootStorageRights()) return;

        ContentAuditMenuItem.Visibility = Visibility.Collapsed;
        TurnoverAuditMenuItem.Visibility = Visibility.Collapsed;
        ContentDeleteMenuItem.Visibility = Visibility.Collapsed;
        CalendarBtn.Visibility = Visibility.Collapsed;
        CalendarSprtr.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// The whole body sits in try/catch because an async void handler has no task through which a
    /// caller could see the exception.
    /// </summary>
    private async void OnPageLoadedAsync(object sender,
        EventArgs e)
    {
        try
        {
            SwapStorage = await VetService.Instance
                .GetStorage(VetService.Session.Token, 0, 0);
            Turnover = await VetService.Instance
                .GetStorageTurnover(VetService.Session.Token, 0, 0);
            // Copies each turnover entry's Total onto the storage row with the same Id, skipping
            // entries with no match; e.g. turnover Id 7 with Total 3 and row Id 7 at index 2 sets
            // SwapStorage[2].TurnoverTotal to 3.
            foreach (var content in Turnover)
            {
                // GetStorageContentIndexById searches SwapStorage, which is why the fetched list
                // is put there before this loop instead of into Storage.
                var i = GetStorageContentIndexById(content.Id);
                if (i < 0) continue;

                SwapStorage[i].TurnoverTotal = content.Total;
            }

            // Shown and full lists are the same instance here until a search or sort replaces
            // Storage.
            Storage = SwapStorage;
            ListViewContent.ItemsSource = Storage;
        }
        catch (Exception exception)
        {
            ErrorsUtils.HandleError(exception, Window.GetWindow(this));
        }
    }

    private void OnCalendarClick(object sender,
        RoutedEventArgs e)
    {
        // A separate thread lets the blocking wait on the period request below run without
        // freezing the window; IsBackground keeps it from holding the process open on exit.
        new Thread(() =>
        {
            Thread.CurrentThread.IsBackground = true;
            try
            {
                PeriodDialog? dialog = null;
                var dialogResult = false;
                // Invoke runs synchronously on the UI thread, where WPF windows must be created,
                // so dialog and dialogResult are set once it returns.
                Dispatcher.Invoke(() =>
                {
                    dialog = new PeriodDialog(PeriodFrom, PeriodTo);
                    // A null ShowDialog result counts as cancel; the spinner is shown only when a
                    // request will follow.
                    dialogResult = dialog.ShowDialog().GetValueOrDefault(false);

                    if (dialogResult) Loading.Visibility = Visibility.Visible;
                });
                if (dialogResult && dialog != null)
                {
                    // Result blocks this worker thread until the request ends; a failed task
                    // throws here as an AggregateException, which the catch below reports.
                    SwapStorageInfo = VetService.Instance.StorageInfo(VetService.Session.Token, dialog.from,
                        dialog.to).Result;
                    Dispatcher.Invoke(() =>
                    {
                        StorageInfo = SwapStorageInfo;
                        ListViewStorageInfo.ItemsSource = StorageInfo;
                        // The label shows the chosen period, and the same dates become the next
                        // starting values of the dialog.
                        TextBlockStorageInfo.Content = dialog.From.ToShortDateString() + " - " +
                                                       dialog.To.ToShortDateString();
                        PeriodFrom = dialog.From;
                        PeriodTo = dialog.To;

                        // Making ScrollViewerStorageInfo visible is what switches search, sort and
                        // export over to the period summary.
                        ScrollViewerContent.Visibility = Visibility.Collapsed;
                        TextBlockContent.Visibility = Visibility.Collapsed;
                        ScrollViewerStorageInfo.Visibility = Visibility.Visible;
                        StackPanelStorageInfo.Visibility = Visibility.Visible;
                        Loading.Visibility = Visibility.Collapsed;
                    });
                }
            }
            catch (Exception exception)
            {
                // The spinner is hidden on failure too, otherwise it would stay visible after the
                // error.
                Dispatcher.Invoke(() =>
                {
                    Loading.Visibility = Visibility.Collapsed;
                    ErrorsUtils.HandleError(exception, Window.GetWindow(this));
                });
            }
        }).Start();
    }

    /// <summary>
    /// Returns the position of the first row in SwapStorage whose Id matches, or -1 when none does;
    /// the load loop skips such ids.
    /// </summary>
    private int GetStorageContentIndexById(int id)
    {
        foreach (var content in SwapStorage)
        {
            if (content.Id == id) return SwapStorage.IndexOf(content);
        }

        return -1;
    }

    private void OnRefreshClick(object sender, EventArgs e)
    {
        Refresh();
    }

    /// <summary>
    /// The info view is collapsed before the search box is cleared, so the TextChanged raised by
    /// clearing non-empty text filters the content list and not the period summary.
    /// </summary>
    private void Refresh()
    {
        ScrollViewerStorageInfo.Visibility = Visibility.Collapsed;
        ScrollViewerContent.Visibility = Visibility.Visible;
        NavigationService.Refresh();
        SearchTextBox.Text = "";
        TextBlockContent.Visibility = Visibility.Visible;
        StackPanelStorageInfo.Visibility = Visibility.Collapsed;
    }

    private void OnNewContentAdd(object sender,
        EventArgs e)
    {
        var addDialog = new AddNewContentDialog();
        // The page reloads only when the dialog is confirmed and produced content; cancel leaves
        // the list as it is.
        if (addDialog.ShowDialog() != true || addDialog.StorageContent == null) return;
        Refresh();
    }

    /// <summary>
    /// Puts the dialog's returned StorageContent at the selected row's index in the shown list, so
    /// the row keeps its position without a reload.
    /// </summary>
    private void OnAddToStorageContextMenuClick(object sender,
        RoutedEventArgs e)
    {
        if (ListViewContent.SelectedItem is not StorageContent content) return;

        var dialog = new ContentAddDialog(content)
        {
            Owner = Window.GetWindow(this)
        };
        if (dialog.ShowDialog() != true) return;

        var index = Storage.IndexOf(content);
        Storage.RemoveAt(index);
        Storage.Insert(index, dialog.StorageContent);
    }

    private void OnNameUpdateContextMenuClick(object sender,
        RoutedEventArgs e)
    {
        // The name, price and audit dialogs get the selected row; their results are not checked
        // here.
        if (ListViewContent.SelectedItem is not StorageContent content) return;

        var dialog = new ChangeContentNameDialog(content)
        {
            Owner = Window.GetWindow(this)
        };
        dialog.ShowDialog();
    }

    private void OnPriceUpdateContextMenuClick(object sender,
        RoutedEventArgs e)
    {
        if (ListViewContent.SelectedItem is not StorageContent content) return;

        var dialog = new ChangeContentPriceDialog(content)
        {
            Owner = Window.GetWindow(this)
        };
        dialog.ShowDialog();
    }

    private void OnContentAuditContextMenuClick(object sender,
        RoutedEventArgs e)
    {
        if (ListViewContent.SelectedItem is not StorageContent content) return;

        var dialog = new ContentAuditDialog(content)
        {
            Owner = Window.GetWindow(this)
        };
        dialog.ShowDialog();
    }

    private void OnTurnoverContentAuditContextMenuClick(object sender,
        RoutedEventArgs e)
    {
        if (ListViewContent.SelectedItem is not StorageContent content) return;

        var dialog = new TurnoverContentAuditDialog(content)
        {
            Owner = Window.GetWindow(this)
        };
        dialog.ShowDialog();
    }

    private async void OnContentDeleteContextMenuClick(object sender,
        RoutedEventArgs e)
    {
        if (ListViewContent.SelectedItem is not StorageContent content) return;

        // Both No and Cancel end the handler; only Yes goes on to the server request.
        var result = MessageBox.Show($"Вы уверены, что хотите удалить товар?\n{content.Name}", "Удаление товара",
            MessageBoxButton.YesNoCancel);
        if (result != MessageBoxResult.Yes) return;

        // The row is removed only after the server has deleted the item, from the shown list and
        // from the full one, so a search does not bring it back. A failed request leaves both.
        try
        {
            // The item is deleted on the server by its Barcode, not its Id.
            await VetService.Instance.StorageDelete(VetService.Session.Token, content.Barcode);
            Storage.Remove(content);
            SwapStorage.Remove(content);
        }
        catch (Exception exception)
        {
            ErrorsUtils.HandleError(exception, Window.GetWindow(this));
        }
    }

    /// <summary>
    /// Case-insensitive substring filter: both sides are lowered, so "аспирин" matches "Аспирин
    /// 500", and empty text matches every row. The result is rebuilt from the Swap list in server
    /// order, so an earlier sort is lost.
    /// </summary>
    private void OnTextChanged(object sender,
        TextChangedEventArgs e)
    {
        if (IsStorageInfoMode())
        {
            StorageInfo = new ObservableCollection<StorageInfo>();
            var searchText = SearchTextBox.Text.ToLower();
            foreach (var item in SwapStorageInfo.Where(item => item.Name.ToLower().Contains(searchText)))
            {
                StorageInfo.Add(item);
            }

            ListViewStorageInfo.ItemsSource = StorageInfo;
        }
        else
        {
            Storage = new ObservableCollection<StorageContent>();
            var searchText = SearchTextBox.Text.ToLower();
            foreach (var item in SwapStorage.Where(item => item.Name.ToLower().Contains(searchText)))
            {
                Storage.Add(item);
            }

            ListViewContent.ItemsSource = Storage;
        }
    }

    /// <summary>
    /// Sorts a copy of the shown rows and binds a new collection, so any search filter stays in
    /// place. Clicks on headers not listed below return before the direction flag changes.
    /// </summary>
    private void OnHeaderClick(object sender,
        RoutedEventArgs e)
    {
        if (IsStorageInfoMode())
        {
            var list = new List<StorageInfo>(StorageInfo);
            // A header with no Column yields null, which falls to the default case and returns.
            var header = ((GridViewColumnHeader)e.OriginalSource).Column?.Header.ToString();

            switch (header)
            {
                case "#":
                    list.Sort(new InfoComparerById());
                    break;

                case "Наименование":
                    list.Sort(new InfoComparerByName());
                    break;

                default: return;
            }

            sortbydesc = !sortbydesc;
            if (sortbydesc)
            {
                list.Reverse();
            }

            StorageInfo = new ObservableCollection<StorageInfo>(list);
            ListViewStorageInfo.ItemsSource = StorageInfo;
        }
        else
        {
            var list = new List<StorageContent>(Storage);
            var header = ((GridViewColumnHeader)e.OriginalSource).Column?.Header.ToString();

            switch (header)
            {
                case "#":
                    list.Sort(new ComparerById());
                    break;

                case "Наименование":
                    list.Sort(new ComparerByName());
                    break;

                case "На складе":
                    list.Sort(new ComparerByTotal());
                    break;

                case "В обороте":
                    list.Sort(new ComparerByTurnoverTotal());
                    break;

                case "Стоимость":
                    list.Sort(new ComparerByPrice());
                    break;

                default: return;
            }

            sortbydesc = !sortbydesc;
            if (sortbydesc)
            {
                list.Reverse();
            }

            Storage = new ObservableCollection<StorageContent>(list);
            ListViewContent.ItemsSource = Storage;
        }
    }

    /// <summary>
    /// Excel automation runs on a background thread so writing many cells does not block the
    /// window.
    /// </summary>
    private void OnExportToExcelClick(object sender,
        EventArgs e)
    {
        var exportThread = new Thread(ExportToExcelWorker) { IsBackground = true };
        exportThread.Start();
    }

    private void ExportToExcelWorker(object? state)
    {
        Application? xlApp = null;
        try
        {
            var storageInfoMode = false;
            List<StorageInfo>? storageInfo = null;
            List<StorageContent>? storage = null;
            // The spinner and disabled button stop a second export from starting until the final
            // Invoke below restores them.
            Dispatcher.Invoke(() =>
            {
                ExportToExcelImage.Visibility = Visibility.Collapsed;
                ExportToExcelLoading.Visibility = Visibility.Visible;
                ExportToExcelButton.IsEnabled = false;
                storageInfoMode = IsStorageInfoMode();
                if (storageInfoMode) storageInfo = StorageInfo.ToList();
                else storage = Storage.ToList();
            });


            // Starts Excel. This fails if Excel is not available, and the catch below then
            // reports the error.
            xlApp = new Application();

            // Type.Missing asks for a default new workbook; Sheets is 1-based, so index 1 is its
            // first sheet.
            var xlWorkBook = xlApp.Workbooks.Add(Type.Missing);
            Worksheet xlWorkSheet = (Worksheet)xlWorkBook.Sheets[1];
            xlWorkSheet.Name = "Склад";

            // Nine header cells are bolded for the wider period layout; the content layout fills
            // only the first six.
            xlWorkSheet.Cells[1, 1].Font.Bold = true;
            xlWorkSheet.Cells[1, 2].Font.Bold = true;
            xlWorkSheet.Cells[1, 3].Font.Bold = true;
            xlWorkSheet.Cells[1, 4].Font.Bold = true;
            xlWorkSheet.Cells[1, 5].Font.Bold = true;
            xlWorkSheet.Cells[1, 6].Font.Bold = true;
            xlWorkSheet.Cells[1, 7].Font.Bold = true;
            xlWorkSheet.Cells[1, 8].Font.Bold = true;
            xlWorkSheet.Cells[1, 9].Font.Bold = true;

            // The view is checked and its rows are copied on the UI thread above, before Excel
            // starts, so a search, sort or delete meanwhile does not change what is written. The
            // view that was visible when the export ran decides which sheet layout is written.
            if (storageInfoMode)
            {
                xlWorkSheet.Cells[1, 1] = "#";
                xlWorkSheet.Cells[1, 2] = "Наименование";
                xlWorkSheet.Cells[1, 3] = "Штрих-код";
                xlWorkSheet.Cells[1, 4] = "Пришло";
                xlWorkSheet.Cells[1, 5] = "Ушло";
                xlWorkSheet.Cells[1, 6] = "Сейчас на складе";
                xlWorkSheet.Cells[1, 7] = "Начало периода";
                xlWorkSheet.Cells[1, 8] = "Конец периода";
                xlWorkSheet.Cells[1, 9] = "Аудит за период";

                // Data starts at row 2 below the headers, so item i is written to row i + 2;
                // values go in as text through ToString.
                for (var i = 0; i < storageInfo.Count; i++)
                {
                    xlWorkSheet.Cells[i + 2, 1] = storageInfo[i].Id.ToString();
                    xlWorkSheet.Cells[i + 2, 2] = storageInfo[i].Name;
                    xlWorkSheet.Cells[i + 2, 3] = storageInfo[i].BarcodeStr;
                    xlWorkSheet.Cells[i + 2, 4] = storageInfo[i].Added.ToString();
                    xlWorkSheet.Cells[i + 2, 5] = storageInfo[i].Taken.ToString();
                    xlWorkSheet.Cells[i + 2, 6] = storageInfo[i].Total.ToString();
                    xlWorkSheet.Cells[i + 2, 7] = storageInfo[i].Initial.ToString();
                    xlWorkSheet.Cells[i + 2, 8] = storageInfo[i].End.ToString();
                    // True Audit is written as "да"; false leaves the cell empty.
                    xlWorkSheet.Cells[i + 2, 9] = storageInfo[i].Audit ? "да" : "";
                }
            }
            else
            {
                xlWorkSheet.Cells[1, 1] = "#";
                xlWorkSheet.Cells[1, 2] = "Наименование";
                xlWorkSheet.Cells[1, 3] = "Штрих-код";
                xlWorkSheet.Cells[1, 4] = "Количество на складе";
                xlWorkSheet.Cells[1, 5] = "Количество в обороте";
                xlWorkSheet.Cells[1, 6] = "Стоимость(руб)";


                for (var i = 0; i < storage.Count; i++)
                {
                    xlWorkSheet.Cells[i + 2, 1] = storage[i].Id.ToString();
                    xlWorkSheet.Cells[i + 2, 2] = storage[i].Name;
                    xlWorkSheet.Cells[i + 2, 3] = storage[i].BarcodeStr;
                    xlWorkSheet.Cells[i + 2, 4] = storage[i].Total.ToString();
                    xlWorkSheet.Cells[i + 2, 5] = storage[i].TurnoverTotal.ToString();
                    xlWorkSheet.Cells[i + 2, 6] = storage[i].Price.ToString();
                }
            }


            // autofit width of Columns
            xlWorkSheet.Columns.AutoFit();

            // Show Excel application.
            xlApp.Visible = true;
        }
        catch (Exception exception)
        {
            // Excel started before the failure is closed, so no hidden instance is left running.
            xlApp?.Quit();
            // The error is reported on the UI thread, since it opens UI tied to the page's window.
            Dispatcher.Invoke(() => ErrorsUtils.HandleError(exception, Window.GetWindow(this)));
        }

        // Runs after both success and a caught failure, so the export button is always enabled
        // again.
        Dispatcher.Invoke(() =>
        {
            ExportToExcelImage.Visibility = Visibility.Visible;
            ExportToExcelLoading.Visibility = Visibility.Collapsed;
            ExportToExcelButton.IsEnabled = true;
        });
    }

    /// <summary>
    /// The page's mode is read from control visibility alone; no separate flag tracks it.
    /// </summary>
    private bool IsStorageInfoMode()
    {
        return ScrollViewerStorageInfo.Visibility == Visibility.Visible;
    }

    /// <summary>
    /// Every comparer below returns 0 when either item is null, so null rows count as equal to any
    /// other row.
    /// </summary>
    private class ComparerById : IComparer<StorageContent>
    {
        public int Compare(StorageContent? x, StorageContent? y)
        {
            return x == null || y == null ? 0 : x.Id.CompareTo(y.Id);
        }
    }

    private class InfoComparerById : IComparer<StorageInfo>
    {
        public int Compare(StorageInfo? x, StorageInfo? y)
        {
            return x == null || y == null ? 0 : x.Id.CompareTo(y.Id);
        }
    }

    /// <summary>
    /// String.CompareTo compares by the current culture, so names order as the user's locale sorts
    /// them.
    /// </summary>
    private class ComparerByName : IComparer<StorageContent>
    {
        public int Compare(StorageContent? x, StorageContent? y)
        {
            return x == null || y == null ? 0 : x.Name.CompareTo(y.Name);
        }
    }

    private class InfoComparerByName : IComparer<StorageInfo>
    {
        public int Compare(StorageInfo? x, StorageInfo? y)
        {
            return x == null || y == null ? 0 : x.Name.CompareTo(y.Name);
        }
    }

    private class ComparerByTotal : IComparer<StorageContent>
    {
        public int Compare(StorageContent? x, StorageContent? y)
        {
            return x == null || y == null ? 0 : x.Total.CompareTo(y.Total);
        }
    }

    private class ComparerByTurnoverTotal : IComparer<StorageContent>
    {
        public int Compare(StorageContent? x, StorageContent? y)
        {
            return x == null || y == null ? 0 : x.TurnoverTotal.CompareTo(y.TurnoverTotal);
        }
    }

    private class ComparerByPrice : IComparer<StorageContent>
    {
        public int Compare(StorageContent? x, StorageContent? y)
        {
            return x == null || y == null ? 0 : x.Price.CompareTo(y.Price);
        }
    }

    /// <summary>
    /// Scrolls by the wheel delta directly and marks the event handled so inner lists do not take
    /// it; one forward notch with Delta 120 lowers the offset by 120, moving the view up.
    /// </summary>
    private void OnPreviewMouseWheel(object sender,
        System.Windows.Input.MouseWheelEventArgs e)
    {
        var scrollViewer =
            (ScrollViewer)sender;
        scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
        e.Handled = true;
    }
}
