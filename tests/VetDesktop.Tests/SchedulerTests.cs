/*
 * Exercises the scheduler through the API and through the event dialog's view model. The API tests
 * sign in fresh users with TestServer.SignIn; the last sign-in sets the session that Token reads.
 * They then create events with Create and Absence and read them back by owner and day, and through
 * the free-doctor and free-room lists, the weekly statistic and the board. Times go to the server
 * as longs from DateUtils.ConvertDateTimeToLong, and a day runs from its midnight to
 * DateUtils.GetDateTimeEndDay. The view-model tests build EventViewModel directly and check its
 * end time, client copying, linked times, phone parsing, change notifications and button
 * visibility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.data;
using VetDesktop.scheduler.data;
using VetDesktop.scheduler.models;
using VetDesktop.utils;
using Xunit;

namespace VetDesktop.Tests
{
    public class SchedulerTests
    {
        static string Token => VetService.Session.Token;

        /// <summary>
        /// Every time sent to the server passes through here, so expected bounds such as a week's
        /// Start and End are compared in the same form.
        /// </summary>
        static long Ms(DateTime time) => DateUtils.ConvertDateTimeToLong(time);

        static SchedulerEvent Create(long doctor, DateTime start, DateTime end, int type = 0, Room room = null)
        {
            // Start and End are set as DateTimes here, while Absence sets the long From and To.
            // Subject is fixed so the list checks can compare it.
            var ev = new SchedulerEvent { Doctor = doctor, Start = start, End = end, Type = type, Room = room, Subject = "Осмотр" };
            return VetService.Instance.SchedulerEventCreate(Token, ev).Result;
        }

        /// <summary>
        /// A day off (7) or a vacation (8) as the week grid writes it: at the day's end, all day.
        /// </summary>
        static void Absence(long doctor, DateTime day, int type)
        {
            // Both bounds are the same end-of-day instant, with AllDay_ set. DeleteByDate later
            // finds this event by type within that day's range.
            var ev = new SchedulerEvent { From = Ms(DateUtils.GetDateTimeEndDay(day)), To = Ms(DateUtils.GetDateTimeEndDay(day)), AllDay_ = true, Doctor = doctor, Type = type };
            VetService.Instance.SchedulerEventCreate(Token, ev).Wait();
        }

        /// <summary>
        /// Covers one owner from the given DateTime, which the tests pass at midnight, to that
        /// day's end.
        /// </summary>
        static List<SchedulerEvent> DayOf(long doctor, DateTime day) =>
            VetService.Instance.SchedulerEventListByOwner(Token, Ms(day), Ms(DateUtils.GetDateTimeEndDay(day)), doctor).Result;

        static List<long> FreeDoctors(DateTime start, DateTime end) =>
            VetService.Instance.SchedulerFreeUsersListHandler(Token, Ms(start), Ms(end)).Result.Select(u => u.Id).ToList();

        static List<long> FreeRooms(DateTime start, DateTime end) =>
            VetService.Instance.SchedulerFreeRoomsListHandler(Token, Ms(start), Ms(end)).Result.Select(r => r.Id).ToList();

        [Fact]
        public void CreatedEventIsListedForItsOwnerAndDay()
        {
            // The second sign-in becomes the active session, so the event is created under the
            // doctor. The first user only shows that another owner sees nothing.
            var other = TestServer.SignIn();
            var doctor = TestServer.SignIn();
            var day = new DateTime(2031, 3, 10);
            var created = Create(doctor.Id, day.AddHours(10), day.AddHours(11));

            var listed = Assert.Single(DayOf(doctor.Id, day));
            Assert.Equal(created.Id, listed.Id);
            Assert.Equal(day.AddHours(10), listed.Start);
            Assert.Equal("Осмотр", listed.Subject);
            Assert.Empty(DayOf(other.Id, day));
            Assert.Empty(DayOf(doctor.Id, day.AddDays(1)));
        }

        [Fact]
        public void EventIsUpdatedAndDeletedById()
        {
            var doctor = TestServer.SignIn();
            var day = new DateTime(2031, 3, 11);
            var ev = Create(doctor.Id, day.AddHours(10), day.AddHours(11));
            ev.Subject = "Повторный осмотр";
            ev.End = day.AddHours(12);

            Assert.NotNull(VetService.Instance.SchedulerEventUpdate(Token, ev).Result);
            var listed = Assert.Single(DayOf(doctor.Id, day));
            Assert.Equal("Повторный осмотр", listed.Subject);
            Assert.Equal(day.AddHours(12), listed.End);
            VetService.Instance.SchedulerEventDelete(Token, ev.Id).Wait();
            Assert.Empty(DayOf(doctor.Id, day));
        }

        [Fact]
        public void FreeDoctorsAndRoomsLeaveOutTheBusyOnes()
        {
            var free = TestServer.SignIn();
            var busy = TestServer.SignIn();
            var day = new DateTime(2031, 4, 15);
            // Takes a room that is free from 10 to 11, so the booking visibly removes it from the
            // free list.
            var room = VetService.Instance.SchedulerFreeRoomsListHandler(Token, Ms(day.AddHours(10)), Ms(day.AddHours(11))).Result.First();
            Create(busy.Id, day.AddHours(10), day.AddHours(11), room: room);

            // 10:30 to 11:30 overlaps the 10 to 11 booking, and 9:30 to 10:30 overlaps it for the
            // room, so both lists leave them out.
            var doctors = FreeDoctors(day.AddHours(10.5), day.AddHours(11.5));
            Assert.Contains(free.Id, doctors);
            Assert.DoesNotContain(busy.Id, doctors);
            Assert.DoesNotContain(room.Id, FreeRooms(day.AddHours(9.5), day.AddHours(10.5)));
            // The next slot starts as the appointment ends.
            Assert.Contains(busy.Id, FreeDoctors(day.AddHours(11), day.AddHours(12)));
            Assert.Contains(room.Id, FreeRooms(day.AddHours(11), day.AddHours(12)));
            // A day off, though written at the day's end, takes the whole day.
            Absence(free.Id, day.AddDays(1), 7);
            Assert.DoesNotContain(free.Id, FreeDoctors(day.AddDays(1).AddHours(10), day.AddDays(1).AddHours(11)));
        }

        [Fact]
        public void StatisticCountsAppointmentsAndMarksDaysOffAndVacationsOfTheWeek()
        {
            var doctor = TestServer.SignIn();
            var monday = new DateTime(2031, 5, 5);
            // Two appointments fall on monday plus 2 (index 2), a day off on plus 4, and vacations
            // on plus 6 and plus 7. The last one lies in the next week and must not show.
            Create(doctor.Id, monday.AddDays(2).AddHours(10), monday.AddDays(2).AddHours(11));
            Create(doctor.Id, monday.AddDays(2).AddHours(15), monday.AddDays(2).AddHours(16));
            Absence(doctor.Id, monday.AddDays(4), 7);
            Absence(doctor.Id, monday.AddDays(6), 8);
            Absence(doctor.Id, monday.AddDays(7), 8);

            // Any day of the week gives the same week, Monday to Sunday.
            VetService.Users = VetService.Instance.GetUsers(Token).Result;
            // The user list is loaded just before, and OwnerName is expected to match the doctor's
            // Fullname. Single picks this doctor's row out of all owners.
            var statistic = VetService.Instance.SchedulerStatistic(Token, Ms(monday.AddDays(3).AddHours(13))).Result.Single(w => w.Owner == doctor.Id);
            Assert.Equal(doctor.Fullname, statistic.OwnerName);
            var week = statistic.Week;
            Assert.Equal(new[] { 0, 0, 2, 0, 0, 0, 0 }, week.Select(d => d.Count));
            Assert.Equal(new[] { false, false, false, false, true, false, false }, week.Select(d => d.IsHoliday));
            Assert.Equal(new[] { false, false, false, false, false, false, true }, week.Select(d => d.IsVacation));
            // The week starts at monday's midnight, and the seventh day ends at its end of day.
            Assert.Equal(Ms(monday), week[0].Start);
            Assert.Equal(Ms(DateUtils.GetDateTimeEndDay(monday.AddDays(6))), week[6].End);
            Assert.All(week, d => Assert.Equal(doctor.Id, d.Owner));
        }

        [Fact]
        public void DeleteByDateRemovesThatTypeOnThatDayAndTheDoctorIsBackOnTheBoard()
        {
            var doctor = TestServer.SignIn();
            var day = new DateTime(2031, 6, 10);
            var end = DateUtils.GetDateTimeEndDay(day);
            // An appointment and a day off share the day, with another day off on the next day.
            Create(doctor.Id, day.AddHours(10), day.AddHours(11));
            Absence(doctor.Id, day, 7);
            Absence(doctor.Id, day.AddDays(1), 7);
            // While the day off stands, the board for that day leaves the doctor out.
            Assert.DoesNotContain(doctor.Id, VetService.Instance.SchedulerEventListNoMiss(Token, Ms(day), Ms(end)).Result.Select(u => u.Owner));

            // Type 7 with this day's range removes only that day's day off. The appointment and
            // the next day's day off remain, and the doctor returns to the board with one event.
            VetService.Instance.SchedulerEventDeleteByDate(Token, doctor.Id, Ms(day), Ms(end), 7).Wait();

            Assert.Equal(0, Assert.Single(DayOf(doctor.Id, day)).Type);
            Assert.Equal(7, Assert.Single(DayOf(doctor.Id, day.AddDays(1))).Type);
            var board = VetService.Instance.SchedulerEventListNoMiss(Token, Ms(day), Ms(end)).Result.Single(u => u.Owner == doctor.Id);
            Assert.Single(board.Events);
        }

        [Theory]
        [InlineData(10, 15, 11, 15)]
        [InlineData(23, 0, 23, 59)]
        [InlineData(23, 30, 23, 59)]
        [InlineData(23, 15, 23, 44)]
        public void NewEventLastsAnHourWithoutPassingMidnight(int hour, int minute, int endHour, int endMinute)
        {
            var day = new DateTime(2031, 1, 1);
            // 10:15 ends at 11:15, but near midnight the end stays on the start's day: 23:00 and
            // 23:30 end at 23:59, and 23:15 at 23:44. With no client, GetClient is null and the
            // client row is collapsed.
            var model = new EventViewModel(day.AddHours(hour).AddMinutes(minute), 5, null);
            Assert.Equal(day.AddHours(endHour).AddMinutes(endMinute), model.End);
            Assert.Equal(5, model.Doctor);
            Assert.Null(model.GetClient());
            Assert.Equal(Visibility.Collapsed, model.IsClientVisible);
        }

        [Fact]
        public void ClientIsCopiedAndNameChangesReachTheView()
        {
            var client = new Client { ClientId = 7, Phone = 9991234567, Surname = "Иванова", Name = "Анна" };
            var model = new EventViewModel(new DateTime(2031, 1, 1, 10, 0, 0), 5, client);
            // The client's id, phone and "Surname Name" are copied into the event and shown.
            Assert.Equal(7, model.GetEvent().Client);
            Assert.Equal("9991234567", model.Phone);
            Assert.Equal("Иванова Анна", model.ClientName);
            Assert.Equal(Visibility.Visible, model.IsClientVisible);

            var raised = new List<string>();
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            // A name change on the underlying event reaches the model as ClientName, then
            // IsClientVisible.
            model.GetEvent().ClientName = "Петрова Анна";
            Assert.Equal(new[] { "ClientName", "IsClientVisible" }, raised);
        }

        [Fact]
        public void TimesMoveTogether()
        {
            var model = new EventViewModel(new DateTime(2031, 1, 1, 14, 30, 45), 5, null);
            // Setting Day keeps the time of day without its seconds (14:30) and keeps the one-hour
            // length.
            model.Day = new DateTime(2031, 1, 12);
            Assert.Equal(new DateTime(2031, 1, 12, 14, 30, 0), model.Start);
            Assert.Equal(new DateTime(2031, 1, 12, 15, 30, 0), model.End);

            // A Start after End drags End to it, and an End before Start drags Start back to it.
            model.Start = new DateTime(2031, 1, 12, 16, 0, 0);
            Assert.Equal(model.Start, model.End);
            model.End = new DateTime(2031, 1, 12, 13, 0, 0);
            Assert.Equal(model.End, model.Start);
        }

        [Fact]
        public void PhoneTextAndFlagsFollowTheRules()
        {
            var model = new EventViewModel(new DateTime(2031, 1, 1, 10, 0, 0), 5, null);
            Assert.Equal("", model.Phone);
            var raised = new List<string>();
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            // The formatted number is stored as 9991234567, without the +7 and punctuation.
            // Setting the same text again raises no second Phone change.
            model.Phone = "+7 (999) 123-45-67";
            model.Phone = "+7 (999) 123-45-67";
            Assert.Equal(9991234567, model.GetEvent().Phone);
            Assert.Equal(new[] { "Phone" }, raised);

            // AllDay raises AllDay, Start, End and IsTimeEnabled in that order and turns time
            // editing off.
            model.AllDay = true;
            Assert.False(model.IsTimeEnabled);
            Assert.Equal(new[] { "Phone", "AllDay", "Start", "End", "IsTimeEnabled" }, raised);
            // The subject is stored with its first letter capitalised. The type names at 7 and 8
            // are the day-off and vacation labels.
            model.Subject = "осмотр";
            Assert.Equal("Осмотр", model.GetEvent().Subject);
            Assert.Equal("Выходной", EventViewModel.GetTypes()[7]);
            Assert.Equal("Отпуск", EventViewModel.GetTypes()[8]);
        }

        [Fact]
        public void ButtonsShowForOwnEventsOrGlobalRights()
        {
            var doctor = TestServer.SignIn();
            // Buttons show for the signed-in doctor's own events but not for another owner's,
            // until the global user is replaced with one holding HEAD rights.
            Assert.Equal(Visibility.Visible, new EventViewModel(DateTime.Today, doctor.Id, null).IsButtonVisible);
            Assert.Equal(Visibility.Collapsed, new EventViewModel(DateTime.Today, doctor.Id + 1000, null).IsButtonVisible);
            VetService.User = new User { Id = doctor.Id, Rights = (int)User.UserRights.HEAD };
            Assert.Equal(Visibility.Visible, new EventViewModel(DateTime.Today, doctor.Id + 1000, null).IsButtonVisible);
        }
    }
}
