/*
 * Checks the services page's API calls and the rounding and equality rules of Service and
 * ServiceViewModel. The API tests sign in as HEAD, add services through Add and read them back
 * through Listed; the rights test then switches to a plain user. The last two tests run on
 * in-memory objects only.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Refit;
using VetDesktop.api;
using VetDesktop.service.data;
using VetDesktop.service.models;
using Xunit;

namespace VetDesktop.Tests
{
    public class ServiceTests
    {
        static string Token => VetService.Session.Token;

        static Service Listed(long id)
        {
            // Single throws when the id is missing or listed twice.
            return VetService.Instance.ServiceList(Token).Result.Single(s => s.Id == id);
        }

        static Service Add(string title)
        {
            return VetService.Instance.ServiceAdd(Token, new Service { Title = title, Description = "Первичный", Price = 999 }).Result;
        }

        [Fact]
        public void AddedServiceComesBackWithItsIdAndIsListed()
        {
            TestServer.SignIn("head@clinic.test");
            // A Guid in the title keeps the name unique between runs.
            var added = Add("Осмотр " + Guid.NewGuid());

            Assert.NotEqual(0, added.Id);
            var listed = Listed(added.Id);
            // A new service starts with discount 0.
            Assert.Equal((added.Title, "Первичный", 999, 0), (listed.Title, listed.Description, listed.Price, listed.Discount));
        }

        [Fact]
        public void UpdateChangesTitleDescriptionAndPrice()
        {
            TestServer.SignIn("head@clinic.test");
            var service = Add("Прививка");
            service.Title = "Прививка от бешенства";
            // Description is cleared to null, and Equals against the listed copy shows the update
            // carried all three fields.
            service.Description = null;
            service.Price = 1200;

            Assert.NotNull(VetService.Instance.ServiceUpdate(Token, service).Result);
            Assert.True(service.Equals(Listed(service.Id)));
        }

        [Fact]
        public void DiscountSetIsListed()
        {
            TestServer.SignIn("head@clinic.test");
            var service = Add("Чистка зубов");

            Assert.Equal(10, VetService.Instance.ServiceDiscountSet(Token, 10, service.Id).Result.Discount);
            Assert.Equal(10, Listed(service.Id).Discount);
        }

        [Fact]
        public async Task ChangingServicesNeedsWriteRights()
        {
            TestServer.SignIn("head@clinic.test");
            var service = Add("Стрижка когтей");
            // A default sign-in replaces HEAD with a user who lacks write rights. Listing still
            // works, every change is refused, and the discount stays 0.
            TestServer.SignIn();

            Assert.False(VetService.User.HasWriteServicesRights());
            Assert.Contains(await VetService.Instance.ServiceList(Token), s => s.Id == service.Id);
            await Assert.ThrowsAsync<ApiException>(() => VetService.Instance.ServiceAdd(Token, new Service { Title = "Чужая" }));
            await Assert.ThrowsAsync<ApiException>(() => VetService.Instance.ServiceUpdate(Token, service));
            await Assert.ThrowsAsync<ApiException>(() => VetService.Instance.ServiceDiscountSet(Token, 50, service.Id));
            Assert.Equal(0, Listed(service.Id).Discount);
        }

        /// <summary>
        /// Discount and extra charge are percentages of the price, rounded up only when a fraction
        /// is left.
        /// </summary>
        [Fact]
        public void DiscountAndExtraChargeOfWholeAmountsAreNotRoundedUp()
        {
            var service = new Service { Price = 110, Discount = 50, ExtraCharge = 50 };
            // 50% of 110 is exactly 55 both ways, so the cost stays 110. For 999, 10% is 99.9 and
            // 5% is 49.95, rounded up to 100 and 50, giving 999 - 100 + 50 = 949.
            Assert.Equal((55, 55, 110), (service.DiscountValue, service.ExtraChargeValue, service.Cost));
            service = new Service { Price = 999, Discount = 10, ExtraCharge = 5 };
            Assert.Equal((100, 50, 949), (service.DiscountValue, service.ExtraChargeValue, service.Cost));
        }

        /// <summary>
        /// The edit dialog works on a copy, sends the discount on its own and the update only when
        /// title, description or price differ from what it opened with.
        /// </summary>
        [Fact]
        public void EditDialogModelWorksOnACopyAndOnlyDiscountLeavesTheServiceEqual()
        {
            var service = new Service { Id = 1, Title = "Осмотр", Price = 500 };
            var model = new ServiceViewModel(service);
            // The discount goes only to the model's copy, and Equals does not count it.
            model.Discount = 20;
            Assert.Equal(0, service.Discount);
            Assert.True(service.Equals(model.GetService()));

            // The title is capitalised on the copy while the original keeps its own, so the two
            // now differ.
            model.Title = "повторный осмотр";
            Assert.Equal("Осмотр", service.Title);
            Assert.Equal("Повторный осмотр", model.GetService().Title);
            Assert.False(service.Equals(model.GetService()));
        }
    }
}
