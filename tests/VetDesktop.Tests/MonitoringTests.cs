/*
 * Exercises monitoring sheets through the service and the model behind the standard sheet. A kind
 * 1 sheet carries one MonitorDataStandart record, and a kind 0 sheet a list of hourly MonitorData
 * rows with MonitorData left null. Each server test signs in and takes a fresh pet id from
 * TestServer.Db, so sheets left by other tests stay out of its reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using VetDesktop.api;
using VetDesktop.monitoring.data;
using VetDesktop.monitoring.models;
using VetDesktop.utils;
using Xunit;

namespace VetDesktop.Tests
{
    public class MonitoringTests
    {
        [Fact]
        public void StandardSheetIsCreatedUpdatedAndReadBackByDay()
        {
            var user = TestServer.SignIn();
            long pet = TestServer.Db.NextId();
            DateTime today = DateUtils.GetDateTimeStartDay(DateTime.Now);
            string token = VetService.Session.Token;
            var created = VetService.Instance.MonitorCreate(token, new Monitor(user.Id, 7, pet, today, 1)).Result;
            VetService.Instance.MonitorCreate(token, new Monitor(user.Id, 7, pet, today.AddDays(1), 1)).Wait();

            // The model writes through to created.MonitorData, so sending created stores these
            // edits without copying them back.
            var model = new MonitorDataStandartModel(created.MonitorData);
            model.TemperatureNight = "38.9";
            model.Therapy = "Инфузия";
            Assert.NotNull(VetService.Instance.MonitorUpdate(token, created).Result);

            // MonitorItem takes the day's start as a long and gives only that day's sheet, while
            // MonitorList gives both days.
            var day = VetService.Instance.MonitorItem(token, pet, DateUtils.ConvertDateTimeToLong(today)).Result;
            Assert.Equal(created.Id, Assert.Single(day).Id);
            Assert.Equal(1, day[0].Kind);
            Assert.Equal("38.9", day[0].MonitorData.TemperatureNight);
            Assert.Equal("Инфузия", day[0].MonitorData.Therapy);
            Assert.Equal(new[] { today, today.AddDays(1) },
                VetService.Instance.MonitorList(token, pet).Result.Select(m => DateUtils.ConvertLongToDateTime(m.Date)).OrderBy(d => d));
        }

        [Fact]
        public void HourlySheetKeepsItsRowsAndColumnNames()
        {
            var user = TestServer.SignIn();
            long pet = TestServer.Db.NextId();
            string token = VetService.Session.Token;
            var rows = new List<MonitorData> { new MonitorData { Hour = 8, ReserveName0 = "Капельница" }, new MonitorData { Hour = 9 } };
            var created = VetService.Instance.MonitorCreate(token, new Monitor(user.Id, 7, pet, DateTime.Today, 0) { Data = rows }).Result;

            // Rows are edited on the object the server returned, and the row name set at creation
            // must survive the update.
            created.Data[1].Temperature = "39.1";
            created.Data[1].Reserve0 = "200 мл";
            VetService.Instance.MonitorUpdate(token, created).Wait();

            var read = Assert.Single(VetService.Instance.MonitorItem(token, pet, DateUtils.ConvertDateTimeToLong(DateTime.Today)).Result, m => m.Id == created.Id);
            Assert.Equal(0, read.Kind);
            Assert.Null(read.MonitorData);
            Assert.Equal("Капельница", read.Data[0].ReserveName0);
            Assert.Equal(new[] { "39.1", "200 мл" }, new[] { read.Data[1].Temperature, read.Data[1].Reserve0 });
        }

        [Fact]
        public void CardUploadAnswersAnAddressServingTheSameBytes()
        {
            TestServer.SignIn();
            byte[] bytes = { 0x50, 0x4B, 3, 4, 1, 2, 3 };
            string url = VetService.Instance.UploadCard(new Refit.ByteArrayPart(bytes, "Monitoring_1052026_101500.xlsx"), VetService.Session.Token).Result;

            // The address starts with the VETDESKTOP_FILES variable plus files/ and keeps the
            // upload's extension. Fetching it must give the same bytes.
            Assert.StartsWith(Environment.GetEnvironmentVariable("VETDESKTOP_FILES") + "files/", url);
            Assert.EndsWith(".xlsx", url);
            Assert.Equal(bytes, new HttpClient().GetByteArrayAsync(url).Result);
        }

        [Fact]
        public void StandardModelMarksUnsavedOnlyOnRealChanges()
        {
            var record = new MonitorDataStandart { HeartRateDay = "120" };
            var model = new MonitorDataStandartModel(record);
            var raised = new List<string>();
            model.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            Assert.False(model.SaveBtnVisibility);

            // Setting the value already held raises nothing and leaves the save button hidden. A
            // new value is written to the record and raises SaveBtnVisibility before the
            // property's own name.
            model.HeartRateDay = "120";
            Assert.Empty(raised);
            Assert.False(model.SaveBtnVisibility);

            model.HeartRateDay = "130";
            Assert.Equal("130", record.HeartRateDay);
            Assert.Equal(new[] { "SaveBtnVisibility", "HeartRateDay" }, raised);
            Assert.True(model.SaveBtnVisibility);

            // DataSaved hides the save button again and raises its name last.
            model.DataSaved();
            Assert.False(model.SaveBtnVisibility);
            Assert.Equal("SaveBtnVisibility", raised.Last());
            Assert.Throws<NullReferenceException>(() => model.Comments = null);
        }

        [Fact]
        public void EveryStandardFieldWritesItsOwnRecordPropertyAndRaisesItsName()
        {
            // Reflection pairs each of the 17 record properties with the model property of the
            // same name.
            var names = typeof(MonitorDataStandart).GetProperties().Select(p => p.Name).ToList();
            Assert.Equal(17, names.Count);
            foreach (string name in names)
            {
                // A fresh record and model each round, so only the property set now can be
                // non-null. Setting it to x must fill that property alone and raise
                // SaveBtnVisibility, then its name.
                var record = new MonitorDataStandart();
                var model = new MonitorDataStandartModel(record);
                var raised = new List<string>();
                model.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

                typeof(MonitorDataStandartModel).GetProperty(name).SetValue(model, "x");

                Assert.Equal(new[] { name }, names.Where(n => typeof(MonitorDataStandart).GetProperty(n).GetValue(record) != null));
                Assert.Equal(new[] { "SaveBtnVisibility", name }, raised);
                Assert.True(model.SaveBtnVisibility);
            }
        }
    }
}
