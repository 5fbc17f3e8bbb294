/*
 * Runs the payment window's calls against the test server through the shared VetService client,
 * checking line totals, discounts, paid amounts, closing and the stock each line takes or returns.
 * Each test opens a payment with NewPayment, which signs in as HEAD, and only then reads
 * Session.Token. The Service, Stock and Balance helpers create and read services and goods under
 * whichever session is current. The expected amounts follow from the prices: service and goods
 * costs add up to the payment's TotalCost, Paid may not go above it, and closing needs Paid equal
 * to it.
 */
using System;
using System.Linq;
using Refit;
using VetDesktop.api;
using VetDesktop.payment.data;
using VetDesktop.service.data;
using VetDesktop.storage.data;
using Xunit;

namespace VetDesktop.Tests
{
    /// <summary>
    /// The payment window's jobs through the API, on services and stock made as the services and
    /// stock pages make them (by HEAD, who may also audit and read the period report).
    /// </summary>
    public class PaymentTests
    {
        /// <summary>
        /// Pre-incremented for each payment, so every payment, and the client the clone is moved
        /// to, gets a client id not used by earlier payments in this class. The client lists in the
        /// clone test then hold only that test's payments.
        /// </summary>
        static long clientIds = 900000;

        /// <summary>
        /// Read on every use, so after any sign-in the helpers act under the newest session.
        /// </summary>
        static string Token => VetService.Session.Token;

        /// <summary>A service added on the services page, with its default discount set.</summary>
        static long Service(int price, int discount)
        {
            // ServiceAdd returns the new service with its id. The discount call returns the
            // service again, and that Id is what payment lines refer to.
            var service = VetService.Instance.ServiceAdd(Token, new Service { Title = "Услуга", Price = price }).Result;
            return VetService.Instance.ServiceDiscountSet(Token, discount, service.Id).Result.Id;
        }

        /// <summary>A new item without a barcode received into the store and priced; its barcode.</summary>
        static string Stock(int price, float total)
        {
            // With "0" as the barcode, the server issues one and returns it in Content. The price
            // is set on that barcode before it is returned, so payments see a priced item.
            string barcode = VetService.Instance.AddToStorage(Token, total, new StorageContent("Товар", "0")).Result.Content;
            VetService.Instance.SetContentPrice(Token, barcode, price).Wait();
            return barcode;
        }

        /// <summary>An item's balance as the stock page lists it: in the store, or with inUse in the clinic's use.</summary>
        static float Balance(string barcode, bool inUse = false)
        {
            // Both lists are read with 0, 0, the arguments these tests use for the whole list.
            // First throws if the barcode is absent.
            return inUse ? VetService.Instance.GetStorageTurnover(Token, 0, 0).Result.First(c => c.Barcode == barcode).Total
                : VetService.Instance.GetStorage(Token, 0, 0).Result.First(c => c.Barcode == barcode).Total;
        }

        static Payment NewPayment(long petId = Payment.NO_PET_ID)
        {
            // Signing in here replaces the session, so callers capture Session.Token only after
            // this returns.
            TestServer.SignIn("head@clinic.test");
            return VetService.Instance.PaymentCreate(VetService.Session.Token, ++clientIds, petId).Result;
        }

        static void Refused(Func<System.Threading.Tasks.Task> call)
        {
            // Wait wraps the API failure in an AggregateException. GetBaseException unwraps it to
            // the Refit ApiException, whose status must be 400.
            var error = Assert.ThrowsAny<Exception>(() => call().Wait());
            Assert.Equal(System.Net.HttpStatusCode.BadRequest, Assert.IsType<ApiException>(error.GetBaseException()).StatusCode);
        }

        [Fact]
        public void ServicesAndGoodsAreDiscountedPaidAndClosed()
        {
            var payment = NewPayment(7);
            string token = VetService.Session.Token;
            Assert.Equal(7, payment.PetId);
            Assert.Equal(VetService.User.Id, payment.OwnerId);
            Assert.False(payment.Closed);

            // Service line: 999 less 10% rounded up (100), plus 5% rounded up (50), is 949. Two
            // units make 1898.
            long service = Service(999, 10);
            string barcode = Stock(199, 10);
            // Adding the same service twice keeps one line with Total 2, as the Single check
            // shows. The extra charge is then set on that line.
            VetService.Instance.PaymentServiceAdd(token, payment.Id, service, 1).Wait();
            VetService.Instance.PaymentServiceAdd(token, payment.Id, service, 1).Wait();
            VetService.Instance.PaymentServiceExtraCharge(token, payment.Id, service, 5).Wait();
            // True takes the 1.5 from the store, so the 10 received leaves 8.5, and the period
            // report counts 1.5 taken.
            VetService.Instance.PaymentContentAdd(token, payment.Id, barcode, 1.5f, true).Wait();
            // 199 less 15% is 169.15, rounded up to 170. So 1.5 units cost 255, and 1898 + 255
            // gives the 2153 total.
            payment = VetService.Instance.PaymentContentDiscount(token, payment.Id, barcode, 15).Result;

            var line = Assert.Single(payment.Services);
            Assert.Equal((2, 10, 5, 1898), (line.Total, line.Discount, line.ExtraCharge, line.TotalCost));
            Assert.Equal((1.5f, 170, 255), (payment.Contents[0].Total, payment.Contents[0].Cost, payment.Contents[0].TotalCost));
            Assert.Equal(2153, payment.TotalCost);
            Assert.Equal(8.5f, Balance(barcode));
            Assert.Equal(1.5f, VetService.Instance.StorageInfo(token, 0, long.MaxValue).Result.Single(i => i.Barcode == barcode).Taken);

            // A payment of 2000, then 153 added with false, reaches 2153, the full sum that
            // closing needs.
            VetService.Instance.PaymentPay(token, payment.Id, true, 2000).Wait();
            payment = VetService.Instance.PaymentPay(token, payment.Id, false, 153).Result;
            Assert.Equal(2153, payment.Paid);
            payment = VetService.Instance.PaymentClose(token, payment.Id).Result;
            Assert.True(payment.Closed);
            Assert.True(VetService.Instance.PaymentInfo(token, payment.Id).Result.Closed);
            // A closed payment refuses new lines with 400.
            Refused(() => VetService.Instance.PaymentServiceAdd(token, payment.Id, service, 1));
        }

        [Fact]
        public void PaidStaysWithinTheSumAndCloseNeedsItPaidInFull()
        {
            var payment = NewPayment();
            string token = VetService.Session.Token;
            long service = Service(500, 0);
            // Two units at 500 with no discount make a total of 1000.
            VetService.Instance.PaymentServiceAdd(token, payment.Id, service, 2).Wait();

            // 1001 exceeds the 1000 total, so it is refused.
            Refused(() => VetService.Instance.PaymentPay(token, payment.Id, true, 1001));
            VetService.Instance.PaymentPay(token, payment.Id, true, 1000).Wait();
            // Removing one unit lowers the total to 500 while 1000 stays paid. Closing is refused
            // because Paid differs from the total.
            payment = VetService.Instance.PaymentServiceRemove(token, payment.Id, service, 1).Result;
            Assert.Equal((1, 500, 1000), (payment.Services[0].Total, payment.TotalCost, payment.Paid));
            Refused(() => VetService.Instance.PaymentClose(token, payment.Id));

            // With false the amount is added. -1001 would take the 1000 paid below zero and is
            // refused, while -500 brings it to 500, equal to the total, so closing succeeds.
            Refused(() => VetService.Instance.PaymentPay(token, payment.Id, false, -1001));
            payment = VetService.Instance.PaymentPay(token, payment.Id, false, -500).Result;
            Assert.Equal(500, payment.Paid);
            Assert.True(VetService.Instance.PaymentClose(token, payment.Id).Result.Closed);
        }

        [Fact]
        public void GoodsComeFromStockOrClinicUseAndGoBackWhenRemoved()
        {
            var payment = NewPayment();
            string token = VetService.Session.Token;
            // 3 go into the store, and an audit with true sets clinic use to 2.
            string barcode = Stock(100, 3);
            VetService.Instance.AuditContent(token, barcode, 2, true).Wait();

            // 4 is more than the 3 in the store, so it is refused. Then 2 from the store and 2
            // from clinic use leave balances of 1 and 0, and merge into one line of 4 at 100 each.
            Refused(() => VetService.Instance.PaymentContentAdd(token, payment.Id, barcode, 4, true));
            VetService.Instance.PaymentContentAdd(token, payment.Id, barcode, 2, true).Wait();
            payment = VetService.Instance.PaymentContentAdd(token, payment.Id, barcode, 2, false).Result;
            Assert.Equal((4f, 400), (Assert.Single(payment.Contents).Total, payment.TotalCost));
            Assert.Equal((1f, 0f), (Balance(barcode), Balance(barcode, true)));

            // Removing 3 brings the store from 1 to 3 and clinic use from 0 to 1. The last unit
            // goes to clinic use, making it 2, and the emptied line is dropped.
            payment = VetService.Instance.PaymentContentRemove(token, payment.Id, barcode, 3).Result;
            Assert.Equal((3f, 1f), (Balance(barcode), Balance(barcode, true)));
            payment = VetService.Instance.PaymentContentRemove(token, payment.Id, barcode, 1).Result;
            Assert.Empty(payment.Contents);
            Assert.Equal(2f, Balance(barcode, true));
        }

        [Fact]
        public void CloneTakesTheGoodsAgainAndMoveChangesTheClientsLists()
        {
            var payment = NewPayment(5);
            string token = VetService.Session.Token;
            string barcode = Stock(300, 3);
            // The service at 250 less 20% costs 200, and two goods at 300 cost 600, so the total
            // is 800, paid in full.
            VetService.Instance.PaymentServiceAdd(token, payment.Id, Service(250, 20), 1).Wait();
            VetService.Instance.PaymentContentAdd(token, payment.Id, barcode, 2, true).Wait();
            payment = VetService.Instance.PaymentPay(token, payment.Id, true, 800).Result;

            // One unit is left in the store and the clone takes two again, so the clone is refused
            // until an audit sets the store to 2. The clone then empties it.
            Refused(() => VetService.Instance.PaymentClone(token, payment.ClientId, 5, payment.Id));
            VetService.Instance.AuditContent(token, barcode, 2).Wait();
            var clone = VetService.Instance.PaymentClone(token, payment.ClientId, 5, payment.Id).Result;
            Assert.Equal((800, 0, false), (clone.TotalCost, clone.Paid, clone.Closed));
            Assert.Equal(0f, Balance(barcode));
            // The client's list shows the clone before the original.
            Assert.Equal(new[] { clone.Id, payment.Id }, VetService.Instance.PaymentListClient(token, payment.ClientId).Result.Select(p => p.Id));

            long other = ++clientIds;
            // Moving the clone to another client removes it from the first client's list and keeps
            // its pet.
            Assert.Equal(other, VetService.Instance.PaymentOwnerUpdate(token, clone.Id, other).Result.ClientId);
            Assert.Equal(new[] { payment.Id }, VetService.Instance.PaymentListClient(token, payment.ClientId).Result.Select(p => p.Id));
            Assert.Equal(5, Assert.Single(VetService.Instance.PaymentListClient(token, other).Result).PetId);
        }
    }
}
