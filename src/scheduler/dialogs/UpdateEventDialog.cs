using System;
using System.Collections.Generic;
using System.Windows;
using Newtonsoft.Json;
using VetDesktop.api;
using VetDesktop.data;
using VetDesktop.scheduler.data;
using VetDesktop.scheduler.models;
using VetDesktop.utils;

namespace VetDesktop.scheduler.dialogs
{
    /// <summary>
    /// Просмотр, изменение и удаление записи в расписании.
    /// </summary>
    public partial class UpdateEventDialog : Window
    {
        private EventViewModel Model;

        /// <summary>
        /// The dialog edits a copy, so that an edit left unsaved does not stay in the calendar.
        /// The doctors are those the event may be moved to; the buttons show only for users with
        /// the rights on it (EventViewModel.IsButtonVisible).
        /// </summary>
        public UpdateEventDialog(SchedulerEvent schedulerEvent, List<User> doctors)
        {
            InitializeComponent();
            Model = new EventViewModel(JsonConvert.DeserializeObject<SchedulerEvent>(JsonConvert.SerializeObject(schedulerEvent)));
            DataContext = Model;
            EventTypes.ItemsSource = EventViewModel.GetTypes();
            ComboBoxUsers.ItemsSource = doctors;
        }

        private async void BtnSaveClickAsync(object sender, RoutedEventArgs e)
        {
            // A day off or a vacation is stored with From = To, so only timed events are checked.
            if (!Model.AllDay && Model.Start >= Model.End)
            {
                MessageBox.Show("Время окончания события должно превышать время начала.");
                return;
            }
            try
            {
                if (await VetService.Instance.SchedulerEventUpdate(VetService.Session.Token, Model.GetEvent()) != null)
                {
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show("Ошибка запроса на сервер. Пожалуйста, повторите ещё раз.");
                }
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, GetWindow(this));
            }
        }

        private async void BtnDeleteClickAsync(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Удалить запись?", "", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
            try
            {
                await VetService.Instance.SchedulerEventDelete(VetService.Session.Token, Model.GetEvent().Id);
                DialogResult = true;
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, GetWindow(this));
            }
        }
    }
}
