/*
 * Checks rules of the data classes and helpers: pet age from a stored birthday, the time limit for
 * changing a visit, staff order by the shared SortHelper.Mode, the breed lists, and examination
 * patterns that depend on who is signed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VetDesktop.crm.data;
using VetDesktop.crm.patterns;
using VetDesktop.crm.utils;
using VetDesktop.data;
using VetDesktop.scheduler.helpers;
using VetDesktop.utils;
using Xunit;

namespace VetDesktop.Tests
{
    /// <summary>The rules the data classes and helpers hold that the screens rest on.</summary>
    public class DataTests
    {
        [Fact]
        public void PetAgeIsSaidInYearsAndMonths()
        {
            // The extra ten days keep the birthday clear of a month boundary, so the age reads 2
            // years 3 months whatever today is.
            var pet = new Pet { Birthday = DateUtils.ConvertDateTimeToLong(DateTime.Now.AddYears(-2).AddMonths(-3).AddDays(-10)) };

            Assert.Equal("2 года 3 месяца", pet.Age);
            Assert.Equal((2, 3), (pet.AgeYear, pet.AgeMonth));

            // A Birthday of 0 is unknown: no age, the same in words as in numbers.
            var unknown = new Pet { Birthday = 0 };
            Assert.Equal("0 лет 0 месяцев", unknown.Age);
            Assert.Equal((0, 0), (unknown.AgeYear, unknown.AgeMonth));
        }

        [Fact]
        public void VisitCanBeChangedForTwoWholeDays()
        {
            TestServer.SignIn();
            // Made 71 hours ago the visit may still be changed, at 72 hours not, so the limit lies
            // between the two.
            var visit = new Visit(1, 2) { CreatedAt = DateTimeOffset.Now.AddHours(-71).ToUnixTimeMilliseconds() };
            Assert.True(visit.IsCanBeUpdated);

            visit.CreatedAt = DateTimeOffset.Now.AddHours(-72).ToUnixTimeMilliseconds();
            Assert.False(visit.IsCanBeUpdated);
        }

        [Fact]
        public void StaffAreSortedByTheStoredMode()
        {
            TestServer.SignIn();
            var users = new List<User>
            {
                new User("Ольга", "Белова", "", "", "") { Id = 3 },
                new User("Анна", "Волкова", "", "", "") { Id = 1 },
                new User("Борис", "Абрамов", "", "", "") { Id = 2 },
            };
            // Keys are SortHelper.Mode values. For example, mode 1 orders surnames alphabetically
            // (ids 2, 3, 1) and mode 2 in reverse (1, 3, 2).
            var orders = new Dictionary<int, long[]>
            {
                [0] = new long[] { 1, 2, 3 }, [1] = new long[] { 2, 3, 1 }, [2] = new long[] { 1, 3, 2 },
                [3] = new long[] { 1, 2, 3 }, [4] = new long[] { 3, 2, 1 },
            };
            foreach (var order in orders)
            {
                SortHelper.Mode = order.Key;
                Assert.Equal(order.Value, users.SortUsers().Select(u => u.Id));
            }
            // SortUsers returns a sorted sequence and leaves the list in its own order.
            Assert.Equal(new long[] { 3, 1, 2 }, users.Select(u => u.Id));
        }

        [Fact]
        public void BreedListsOfferCatsAndDogsWithTheirSize()
        {
            Assert.NotEmpty(BreedUtils.GetCatBreeds());
            // Each dog breed must end with one of four letters in brackets, with no bracket after
            // it.
            Assert.All(BreedUtils.GetDogBreeds(), breed => Assert.Matches(@"\((м|с|к|г)\)[^(]*$", breed));
        }

        [Fact]
        public void AdministratorIsOfferedTheAnalysesBesideTheCommonPatterns()
        {
            TestServer.SignIn();
            var common = ExaminationPatterns.GetPatterns();
            Assert.Equal(17, common.Count);
            Assert.DoesNotContain(Application.Current.FindResource("examinationUrineTest"), common);

            TestServer.SignIn("admin@clinic.test");
            var all = ExaminationPatterns.GetPatterns();
            // The second sign-in doubles the list to 34, with the urine test first and all 17
            // common patterns kept.
            Assert.Equal(34, all.Count);
            Assert.Equal(Application.Current.FindResource("examinationUrineTest"), all[0]);
            Assert.True(common.All(all.Contains));
        }
    }
}
