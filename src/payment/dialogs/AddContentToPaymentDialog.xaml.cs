/*
 * Lets the user pick a stock item by typing in a combo box and enter a quantity for it, taken
 * either from the main storage or from the clinic turnover, as chosen by a checkbox. Each key
 * press or checkbox change records the current search text or source and starts a background
 * thread that fetches matching items from VetService; the result replaces the combo box list on
 * the UI thread. Quantity keystrokes are checked against the chosen item's Total. OK checks
 * everything again, finds the item by name in the last loaded list, fills Barcode and Total and
 * closes with DialogResult true.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using VetDesktop.api;
using VetDesktop.storage.data;
using VetDesktop.utils;

namespace VetDesktop.payment.dialogs
{
    /// <summary>
    /// Логика взаимодействия для AddContentToPaymentDialog.xaml
    /// </summary>
    public partial class AddContentToPaymentDialog : Window
    {
        /// <summary>
        /// Last lists loaded for each source. They stay null until a load completes and are
        /// replaced only on the UI thread, inside the Dispatcher callbacks of
        /// LoadStorageContentsWorker.
        /// </summary>
        private ObservableCollection<TurnoverContent> TurnoverContents;
        private ObservableCollection<StorageContent> StorageContents;


        /// <summary>
        /// Set only by a successful OK, from the matched item.
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// Quantity entered by the user, set only by a successful OK.
        /// </summary>
        public float Total { get; set; }
        /// <summary>
        /// Picks both the service call and the list used for name lookups. It starts false, so
        /// turnover is used until CheckBoxChanged runs.
        /// </summary>
        public bool IsFromStorage { get; set; }
        /// <summary>
        /// Latest combo box text, stored by KeyUp. It is null until the first key press, so a
        /// checkbox change before typing loads with a null search text.
        /// </summary>
        private string SearchText { get; set; }

        public AddContentToPaymentDialog()
        {
            InitializeComponent();
        }

        //Прослушиватель на textbox для количества
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            try
            {
                float total = 0;
                if (IsFromStorage)
                {
                    StorageContent storageContent = GetStorageContentByName(ContentsComboBox.Text);
                    if (storageContent != null)
                    {
                        total = storageContent.Total;
                    }
                }
                else
                {
                    TurnoverContent turnoverContent = GetTurnoverContentByName(ContentsComboBox.Text);
                    if (turnoverContent != null)
                    {
                        total = turnoverContent.Total;
                    }

                }
                // The typed character is appended to the current text and the result must lie in
                // 0..total. Example: total 5 and text "1", typing "0" gives 10, which is more than
                // 5, so it is rejected. If no item is selected or the name matches nothing (total
                // stays 0), every key is rejected, except keys that keep the value at 0. A key
                // that does not parse, such as a letter, throws and is rejected in the catch.
                if (ContentsComboBox.SelectedIndex != -1 && float.Parse(NumberTextBox.Text + e.Text) >= 0 && float.Parse(NumberTextBox.Text + e.Text) <= total)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch
            {
                e.Handled = true;
            }
        }

        //событие для кнопки ок для добавления товара в продажу
        private void BtnDialogOkClick(object sender, RoutedEventArgs e)
        {
            try
            {
                //если ничего не выбранно
                if (ContentsComboBox.SelectedIndex == -1)
                {
                    MessageBox.Show("Необходимо выбрать товар.");
                    return;
                }
                //проверка на число
                if (NumberTextBox.Text.Length < 1 || float.Parse(NumberTextBox.Text) <= 0)
                {
                    MessageBox.Show("Введите положительное число.");
                    return;
                }

                //Если мы списываем с основного склада
                if (IsFromStorage)
                {
                    StorageContent storageContent = GetStorageContentByName(ContentsComboBox.Text);

                    // If no item matches, the lifted comparison with a null Total is false. The
                    // code then falls through to the null branch below instead of giving the stock
                    // message.
                    if (float.Parse(NumberTextBox.Text) > storageContent?.Total)
                    {
                        MessageBox.Show("Необходимое количество товара отсутствует на складе.");
                        return;
                    }
                    //Если выбранное имя совпало с именем товара
                    if (storageContent != null)
                    {
                        Barcode = storageContent.Barcode;
                    }
                    //если его нет(это если введенное имя не совпало с именем товара из списка в окне)
                    else
                    {
                        MessageBox.Show("Товар не выбран.");
                        return;
                    }
                }
                //если списываем с оборота
                else
                {
                    TurnoverContent turnoverContent = GetTurnoverContentByName(ContentsComboBox.Text);
                    if (float.Parse(NumberTextBox.Text) > turnoverContent?.Total)
                    {
                        MessageBox.Show("Необходимое количество товара отсутствует в обороте клиники.");
                        return;
                    }
                    //если выбранное имя совпало с именем товара
                    if (turnoverContent != null)
                    {
                        Barcode = turnoverContent.Barcode;
                    }
                    else
                    {
                        MessageBox.Show("Товар не выбран.");
                        return;
                    }
                }
                // Reached only after an item was matched and the amount fits its stock. Setting
                // DialogResult then closes the window.
                Total = float.Parse(NumberTextBox.Text);
                DialogResult = true;
            }
            catch
            {
                MessageBox.Show("Выберите существующий товар.");
            }
        }

        private void CheckBoxChanged(object sender, RoutedEventArgs e)
        {
            IsFromStorage = (bool)CheckBoxFromStorage.IsChecked;
            // A separate thread is used because the worker blocks on .Result; on the UI thread
            // this would freeze the dialog.
            Thread thread = new Thread(() => LoadStorageContentsWorker());
            thread.Start();
        }

        private void KeyUp(object sender, KeyEventArgs e)
        {
            // Stored before the thread starts, so the worker reads this key press's text.
            SearchText = ContentsComboBox.Text;
            Thread thread = new Thread(() => LoadStorageContentsWorker());
            thread.Start();
        }

        private void LoadStorageContentsWorker()
        {
            // A load whose text or source is no longer the current one is dropped, so a slower,
            // older answer never replaces a newer list.
            string searchText = SearchText;
            try
            {
                if (IsFromStorage)
                {
                    // Blocks this worker thread until the service answers. Any failure, including
                    // one wrapped by .Result, is caught below.
                    var contents = VetService.Instance.GetStorage(VetService.Session.Token, searchText).Result;
                    // Controls and the shared lists are only touched through the Dispatcher, on
                    // the UI thread.
                    this.Dispatcher.Invoke(new Action(
                        () =>
                        {
                            if (searchText != SearchText || !IsFromStorage) return;
                            StorageContents = contents;
                            ContentsComboBox.ItemsSource = StorageContents;
                            // Opens the list so the fresh matches show while the user types.
                            ContentsComboBox.IsDropDownOpen = true;

                        }
                        ));
                }
                else
                {
                    var contents = VetService.Instance.GetStorageTurnover(VetService.Session.Token, searchText).Result;
                    this.Dispatcher.Invoke(new Action(
                        () =>
                        {
                            if (searchText != SearchText || IsFromStorage) return;
                            TurnoverContents = contents;
                            ContentsComboBox.ItemsSource = TurnoverContents;
                            ContentsComboBox.IsDropDownOpen = true;
                        }
                        ));
                }
            }
            catch (Exception ex)
            {
                // The error is reported on the UI thread, with this window as owner.
                this.Dispatcher.Invoke(() => ErrorsUtils.HandleError(ex, GetWindow(this)));
            }
        }

        private TurnoverContent GetTurnoverContentByName(string name)
        {
            if (TurnoverContents == null)
            {
                return null;
            }
            // Only the text before the first '|' is compared, lowercased and trimmed. For example,
            // "Bandage | 12" is looked up as "bandage". The first item whose trimmed, lowercased
            // Name is equal wins; the method returns null when the list is not loaded or nothing
            // matches.
            name = name.Split('|')[0].ToLower().Trim();
            foreach (TurnoverContent turnoverContent in TurnoverContents)
            {
                if (turnoverContent.Name.ToLower().Trim().Equals(name))
                {
                    return turnoverContent;
                }
            }
            return null;
        }

        private StorageContent GetStorageContentByName(string name)
        {
            if (StorageContents == null)
            {
                return null;
            }
            // Same matching rule as GetTurnoverContentByName, applied to the storage list.
            name = name.Split('|')[0].ToLower().Trim();
            foreach (StorageContent storageContent in StorageContents)
            {
                if (storageContent.Name.ToLower().Trim().Equals(name))
                {
                    return storageContent;
                }
            }
            return null;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Returns focus to the owner window only when the close actually goes ahead.
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }
}
