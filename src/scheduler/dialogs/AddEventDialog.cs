/*
 * Builds a new scheduler event for a given day, owner and client, and sends it to the server. The
 * EventViewModel is the DataContext, so the date and time pickers edit its Start and End directly.
 * The time must be fixed first: the fix-time button asks the server for the doctors and rooms free
 * in that interval, fills both combo boxes and unlocks saving, and the change-time button reverses
 * this. Users and Rooms are shared state: the combo boxes list their names in the same order,
 * which lets the index helpers map a selection back to an object. Saving stores the server's reply
 * in SchedulerEvent and closes the dialog with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.data;
using VetDesktop.scheduler.data;
using VetDesktop.scheduler.helpers;
using VetDesktop.scheduler.models;
using VetDesktop.utils;

namespace VetDesktop.scheduler.dialogs
{
    // ReSharper disable once RedundantExtendsListEntry
    public partial class AddEventDialog : Window
    {
        /// <summary>
        /// Set only after the server returns the created event, so callers should read it only when
        /// the dialog result is true.
        /// </summary>
        public SchedulerEvent SchedulerEvent { get; set; }
        private EventViewModel Model;
        /// <summary>
        /// Null until the fix-time button or the time checkbox fills it; ComboBoxUsers lists the
        /// names in this order, so combo index i is list index i.
        /// </summary>
        private List<User> Users { get; set; }
        /// <summary>
        /// ComboBoxRooms has one extra leading entry, so combo index i is list index i - 1.
        /// </summary>
        private List<Room> Rooms { get; set; }

        public AddEventDialog(DateTime day, long owner, Client client)
        {
            InitializeComponent();
            Model = new EventViewModel(day, owner, client);
            DataContext = Model;
            EventTypes.ItemsSource = EventViewModel.GetTypes();
        }
        private void WindowContentRendered(object sender, EventArgs e)
        {
            // ContentRendered fires after the window is first drawn, and at that point the phone
            // box takes the keyboard focus.
            TextBoxPhone.Focus();
        }

        private List<string> GetUserNames()
        {
            List<string> list = new List<string>();
            foreach (User user in Users)
            {
                list.Add(user.Fullname);
            }
            return list;
        }

        private List<string> GetRoomNames()
        {
            List<string> list = new List<string>();
            // This entry stands for no room and must stay at index 0, because GetRoomIndex and
            // GetRoomByIndex count the real rooms from 1.
            list.Add("не указывать приёмную");
            foreach (Room room in Rooms)
            {
                list.Add(room.Name);
            }
            return list;
        }

        private int GetOwnerIndex()
        {
            // Returns the position of Model.Doctor in Users, e.g. 2 if that doctor is the third
            // free one.
            int i = 0;
            foreach (User user in Users)
            {
                if (user.Id == Model.Doctor)
                {
                    return i;
                }
                ++i;
            }
            // When the doctor is not in the list, for example because they are busy in the fixed
            // interval, the first user is selected instead.
            return 0;
        }

        private int GetRoomIndex()
        {
            // A null room maps to the leading no-room entry.
            if (Model.Room == null)
            {
                return 0;
            }
            // Counting starts at 1 to skip the no-room entry, so the room at Rooms[2] gives combo
            // index 3.
            int i = 1;
            foreach (Room room in Rooms)
            {
                if (room.Id == Model.Room.Id)
                {
                    return i;
                }
                ++i;
            }
            // A room that is not free in the interval falls back to no room.
            return 0;
        }

        /// <summary>
        /// The index is turned into a name and the name back into the user at that index, so two
        /// users with the same Fullname stay apart.
        /// </summary>
        private User GetUserByIndex(int index)
        {
            // A combo box with no selection reports -1.
            if (index < 0)
            {
                return null;
            }
            string name = GetUserNames()[index];
            foreach (User user in Users)
            {
                if (user.Fullname.Equals(name) && Users.IndexOf(user) == index)
                {
                    return user;
                }
            }
            return null;
        }

        private Room GetRoomByIndex(int index)
        {
            // For index 0 this is the no-room text; when no room has that name the loop finds
            // nothing and null is returned, which OnRoomChanged stores as no room.
            string name = GetRoomNames()[index];
            foreach (Room room in Rooms)
            {
                if (room.Name.Equals(name))
                {
                    return room;
                }
            }
            return null;
        }

        private void OnUserChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
            User user = GetUserByIndex(ComboBoxUsers.SelectedIndex);
            if (user != null)
            {
                // After storing the chosen doctor, the selection is set again from Model.Doctor
                // through GetOwnerIndex.
                Model.Doctor = user.Id;
                ComboBoxUsers.SelectedIndex = GetOwnerIndex();
            }
        }

        private void OnRoomChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
            // The index is -1 while nothing is selected, for example while ItemsSource is being
            // replaced, and Model.Room is then left unchanged.
            if (ComboBoxRooms.SelectedIndex < 0)
            {
                return;
            }
            Model.Room = GetRoomByIndex(ComboBoxRooms.SelectedIndex);
        }

        /// <summary>
        ///     Обработка нажатия кнопки "фиксировать время"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFixTimeClick(object sender, RoutedEventArgs e)
        {
            ((System.Windows.Controls.Control)sender).IsEnabled = false;
            try
            {
                // .Result blocks the UI thread until the server answers; Start and End go over as
                // longs from DateUtils, and the list is sorted before administrators are dropped.
                List<User> users = SortHelper.SortUsers(VetService.Instance.SchedulerFreeUsersListHandler(VetService.Session.Token, DateUtils.ConvertDateTimeToLong(Model.Start), DateUtils.ConvertDateTimeToLong(Model.End)).Result);
                Users = new List<User>();
                foreach (User user in users)
                {
                    if (user.GetRights() != User.UserRights.ADMINISTRATOR)
                    {
                        Users.Add(user);
                    }
                }
                // With no free doctor, the controls keep their current state; the sender is
                // re-enabled here because the return skips the final re-enable.
                if (Users.Count == 0)
                {
                    System.Windows.MessageBox.Show("В выбранное время все врачи заняты. Попробуйте указать другое время");
                    ((System.Windows.Controls.Control)sender).IsEnabled = true;
                    return;
                }
                // Users must be rebuilt before this line, because both the names and the index are
                // computed from it.
                ComboBoxUsers.ItemsSource = GetUserNames();
                ComboBoxUsers.SelectedIndex = GetOwnerIndex();

                // Rooms is loaded for the same interval, after the users, so a failure here still
                // lands in the catch block that resets everything.
                Rooms = VetService.Instance.SchedulerFreeRoomsListHandler(VetService.Session.Token, DateUtils.ConvertDateTimeToLong(Model.Start), DateUtils.ConvertDateTimeToLong(Model.End)).Result;
                ComboBoxRooms.ItemsSource = GetRoomNames();
                ComboBoxRooms.SelectedIndex = GetRoomIndex();

                // The time controls are locked so the free lists stay valid for the interval they
                // were fetched for.
                AllDayCheckBox.IsEnabled = false;
                DateDP.IsEnabled = false;
                StartTP.IsEnabled = false;
                EndTP.IsEnabled = false;

                FixTimeBtn.Visibility = Visibility.Hidden;
                ChangeTimeBtn.Visibility = Visibility.Visible;

                // Saving becomes possible only here, once both free lists are loaded.
                SaveBtn.IsEnabled = true;

                ComboBoxUsers.IsEnabled = true;
                ComboBoxRooms.IsEnabled = true;

                CheckBoxTime.IsEnabled = true;
            }
            catch (Exception exception)
            {
                // On failure the controls return to the same edit-time state that
                // BtnChangeTimeClick sets.
                AllDayCheckBox.IsEnabled = true;
                DateDP.IsEnabled = true;
                StartTP.IsEnabled = true;
                EndTP.IsEnabled = true;

                FixTimeBtn.Visibility = Visibility.Visible;
                ChangeTimeBtn.Visibility = Visibility.Hidden;

                SaveBtn.IsEnabled = false;

                ComboBoxUsers.IsEnabled = false;
                ComboBoxRooms.IsEnabled = false;

                CheckBoxTime.IsEnabled = false;

                ErrorsUtils.HandleError(exception, GetWindow(this));
            }
            ((System.Windows.Controls.Control)sender).IsEnabled = true;
        }

        /// <summary>
        /// Unchecking goes back to offering only doctors free in the fixed interval. When none is
        /// free, or the request fails, the dialog returns to edit-time mode, as the fix button
        /// leaves it, so that no busy doctor can be saved.
        /// </summary>
        private void OnTimeUnchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // This repeats the fix-time query for the current Model.Start and End.
                List<User> users = SortHelper.SortUsers(VetService.Instance.SchedulerFreeUsersListHandler(VetService.Session.Token, DateUtils.ConvertDateTimeToLong(Model.Start), DateUtils.ConvertDateTimeToLong(Model.End)).Result);
                Users = new List<User>();
                foreach (User user in users)
                {
                    if (user.GetRights() != User.UserRights.ADMINISTRATOR)
                    {
                        Users.Add(user);
                    }
                }
                if (Users.Count == 0)
                {
                    System.Windows.MessageBox.Show("В выбранное время все врачи заняты. Попробуйте указать другое время");
                    ((System.Windows.Controls.Control)sender).IsEnabled = true;
                    // BtnChangeTimeClick runs after the sender is re-enabled, so its own settings
                    // are the ones that remain.
                    BtnChangeTimeClick(sender, e);
                }
                else
                {
                    ComboBoxUsers.ItemsSource = GetUserNames();
                    ComboBoxUsers.SelectedIndex = GetOwnerIndex();
                }
            }
            catch (Exception exception)
            {
                BtnChangeTimeClick(sender, e);
                ErrorsUtils.HandleError(exception, GetWindow(this));
            }
        }

        private void OnTimeChecked(object sender, RoutedEventArgs e)
        {
            // Checking the box offers every user in VetService.Users, sorted by SortHelper,
            // without the free-time query and without dropping administrators.
            Users = SortHelper.SortUsers(VetService.Users);
            if (Users.Count == 0)
            {
                System.Windows.MessageBox.Show("В выбранное время все врачи заняты. Попробуйте указать другое время");
                ((System.Windows.Controls.Control)sender).IsEnabled = true;
            }
            else
            {
                ComboBoxUsers.ItemsSource = GetUserNames();
                // The previous doctor is reselected when present, otherwise the first one.
                ComboBoxUsers.SelectedIndex = GetOwnerIndex();
            }
        }
        /// <summary>
        ///     Обработка нажатия кнопки "изменить время"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnChangeTimeClick(object sender, RoutedEventArgs e)
        {
            // This undoes the fix-time state; with saving disabled, an event can only be saved
            // after the time has been fixed again.
            AllDayCheckBox.IsEnabled = true;
            DateDP.IsEnabled = true;
            StartTP.IsEnabled = true;
            EndTP.IsEnabled = true;

            FixTimeBtn.Visibility = Visibility.Visible;
            ChangeTimeBtn.Visibility = Visibility.Hidden;

            SaveBtn.IsEnabled = false;

            ComboBoxUsers.IsEnabled = false;
            ComboBoxRooms.IsEnabled = false;

            CheckBoxTime.IsEnabled = false;
        }

        private async void BtnDialogOkClickAsync(object sender, RoutedEventArgs e)
        {
            // An end time equal to the start time is also rejected, e.g. start 10:00 and end
            // 10:00.
            if (Model.Start >= Model.End)
            {
                System.Windows.MessageBox.Show("Время окончания события должно превышать время начала.");
                return;
            }
            try
            {
                // The request is awaited, so the window stays responsive; Model.GetEvent builds
                // the payload from the bound fields.
                SchedulerEvent response = await VetService.Instance.SchedulerEventCreate(VetService.Session.Token, Model.GetEvent());
                if (response != null)
                {
                    SchedulerEvent = response;
                    // Setting DialogResult closes the dialog and hands SchedulerEvent to the
                    // caller.
                    DialogResult = true;
                }
                else
                {
                    // A null reply keeps the dialog open, so the user can press save again.
                    System.Windows.MessageBox.Show("Ошибка запроса на сервер. Пожалуйста, повторите ещё раз.");
                }

            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, GetWindow(this));
            }
        }

        private void OnShowClient(object sender, EventArgs e)
        {
            // The client is opened only when the owner is the main window and the model has a
            // client.
            if (Owner is MainWindow)
            {
                if (Model.GetClient() != null)
                {
                    (Owner as MainWindow).ShowClient(Model.GetClient());
                }
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Focus returns to the owner only when nothing cancelled the close.
            if (!e.Cancel && Owner != null) Owner.Focus();
        }
    }

}
