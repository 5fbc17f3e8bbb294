/*
 * Tests the stock page's API calls: receiving, listing and paging, renaming and pricing, audits of
 * stock and of clinic-use turnover, the period report, deletion and the rights these need. It also
 * checks the rounding in TurnoverContent. AddNew receives an item and reads it back as the last
 * row of the whole list, and Find looks up a barcode in that list. Both act through Token, so the
 * user who signed in last is the one acting. Tests that audit, delete or read the report sign in
 * as HEAD.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Refit;
using VetDesktop.api;
using VetDesktop.storage.data;
using VetServer;
using Xunit;

namespace VetDesktop.Tests
{
    public class StorageTests
    {
        static string Token => VetService.Session.Token;

        /// <summary>A new item as the new-item dialog adds it: name, barcode ("0" = none) and the count received.</summary>
        static StorageContent AddNew(string name, float count, string barcode = null)
        {
            // Without a barcode, a random positive one is drawn so repeated runs rarely collide.
            // "0" is passed through unchanged.
            barcode ??= Random.Shared.Next(1, int.MaxValue).ToString();
            Assert.NotNull(VetService.Instance.AddToStorage(Token, count, new StorageContent(name, barcode)).Result);
            // Relies on the newest item coming last in the 0, 0 listing.
            return VetService.Instance.GetStorage(Token, 0, 0).Result.Last();
        }

        static StorageContent Find(string barcode)
        {
            // Returns null when no row has the barcode, which the delete test checks for.
            return VetService.Instance.GetStorage(Token, 0, 0).Result.FirstOrDefault(c => c.Barcode == barcode);
        }

        [Fact]
        public void ReceivingAddsToTheBalanceShownInTheList()
        {
            TestServer.SignIn();
            var item = AddNew("Бинт " + Guid.NewGuid(), 2.5f);
            Assert.Equal(2.5f, item.Total);

            // Receiving 4 more of the same item adds to the 2.5, giving 6.5. A search by the
            // upper-cased name still finds it.
            Assert.NotNull(VetService.Instance.AddToStorage(Token, 4, item).Result);
            Assert.Equal(6.5f, Find(item.Barcode).Total);
            Assert.Equal(item.Id, VetService.Instance.GetStorage(Token, item.Name.ToUpper()).Result.Single().Id);
        }

        [Fact]
        public void ListingPagesByCountAndOffsetAndItemsWithoutBarcodeGetTheirOwn()
        {
            TestServer.SignIn();
            string name = "Шприц " + Guid.NewGuid();
            // Two items with the same name and barcode "0" each get their own barcode, and neither
            // shows one in BarcodeStr.
            AddNew(name, 1, "0");
            AddNew(name, 1, "0");

            var items = VetService.Instance.GetStorage(Token, name).Result;
            Assert.Equal(2, items.Select(c => c.Barcode).Distinct().Count());
            Assert.All(items, c => Assert.Equal("", c.BarcodeStr));
            var all = VetService.Instance.GetStorage(Token, 0, 0).Result;
            // Listing with 1, 1 returns the second row of the full list.
            Assert.Equal(all.Skip(1).Take(1).Select(c => c.Id), VetService.Instance.GetStorage(Token, 1, 1).Result.Select(c => c.Id));
        }

        [Fact]
        public void RenameAndPriceChangeTheItem()
        {
            TestServer.SignIn();
            var item = AddNew("Пластырь", 1);

            Assert.NotNull(VetService.Instance.RenameContent(Token, item.Barcode, "Пластырь бактерицидный").Result);
            Assert.Equal(150, VetService.Instance.SetContentPrice(Token, item.Barcode, 150).Result.Price);
            var changed = Find(item.Barcode);
            Assert.Equal("Пластырь бактерицидный", changed.Name);
            Assert.Equal(150, changed.Price);
        }

        [Fact]
        public void AuditsSetTheStockAndTheTurnoverOfTheSameItem()
        {
            TestServer.SignIn("head@clinic.test");
            var item = AddNew("Перчатки", 10);

            // 7.5 replaces the 10 in stock, and 3 with true sets the turnover. The lower-case
            // search finds the turnover row.
            Assert.NotNull(VetService.Instance.AuditContent(Token, item.Barcode, 7.5f).Result);
            Assert.NotNull(VetService.Instance.AuditContent(Token, item.Barcode, 3, true).Result);

            Assert.Equal(7.5f, Find(item.Barcode).Total);
            // The page shows the turnover on the stock row with the same id.
            Assert.Equal(3, VetService.Instance.GetStorageTurnover(Token, 0, 0).Result.Single(c => c.Id == item.Id).Total);
            Assert.Contains(VetService.Instance.GetStorageTurnover(Token, "перчатки").Result, c => c.Id == item.Id);
        }

        [Fact]
        public void PeriodReportCountsWhatCameAndTheBalanceAtBothEnds()
        {
            TestServer.SignIn("head@clinic.test");
            long start = Db.Now();
            var item = AddNew("Шовный материал", 5);
            // The pauses keep start, middle and the later steps at different instants, so each
            // range catches only its own steps.
            Thread.Sleep(5);
            long middle = Db.Now();
            Thread.Sleep(5);
            // An audit to 3, then a receipt of 2, leaves the stock at 5.
            VetService.Instance.AuditContent(Token, item.Barcode, 3).Wait();
            VetService.Instance.AddToStorage(Token, 2, item).Wait();

            StorageInfo Row(long from, long to) => VetService.Instance.StorageInfo(Token, from, to).Result.Single(i => i.Id == item.Id);
            var before = Row(0, start);
            Assert.Equal((0f, 0f, 0f, false), (before.Initial, before.Added, before.End, before.Audit));
            var first = Row(start, middle);
            Assert.Equal((0f, 5f, 5f, false), (first.Initial, first.Added, first.End, first.Audit));
            // The bound one past now takes in the last receipt. This range starts at 5, adds 2,
            // takes none and ends at 5 with an audit.
            var second = Row(middle, Db.Now() + 1);
            Assert.Equal((5f, 2f, 0f, 5f, true), (second.Initial, second.Added, second.Taken, second.End, second.Audit));
            Assert.Equal(5f, second.Total);
        }

        [Fact]
        public void DeleteRemovesTheItemAndItsTurnover()
        {
            TestServer.SignIn("head@clinic.test");
            var item = AddNew("Катетер", 2);
            // A turnover row is made so the deletion can be seen to remove it too.
            VetService.Instance.AuditContent(Token, item.Barcode, 1, true).Wait();

            VetService.Instance.StorageDelete(Token, item.Barcode).Wait();
            Assert.Null(Find(item.Barcode));
            Assert.DoesNotContain(VetService.Instance.GetStorageTurnover(Token, 0, 0).Result, c => c.Id == item.Id);
        }

        /// <summary>
        /// The discounted price and the discount are rounded up, but a whole result stays as it is.
        /// </summary>
        [Fact]
        public void DiscountedCostAndDiscountValueRoundUpOnlyAFraction()
        {
            // 110 less 10% is exactly 99 with 11 off. 199 less 15% is 169.15, rounded up to 170,
            // and its discount of 29.85 is rounded up to 30.
            Assert.Equal((99, 11), Costs(110, 10));
            Assert.Equal((55, 55), Costs(110, 50));
            Assert.Equal((170, 30), Costs(199, 15));

            static (int, int) Costs(int price, int discount)
            {
                var content = new TurnoverContent { Price = price, Discount = discount };
                return (content.Cost, content.DiscountValue);
            }
        }

        [Fact]
        public async Task AuditDeleteAndReportNeedRootStorageRights()
        {
            // A default sign-in lacks root storage rights, so both audits, the report and deletion
            // are refused, and the balance of 1 is unchanged.
            TestServer.SignIn();
            var item = AddNew("Зонд", 1);

            Assert.False(VetService.User.HasRootStorageRights());
            await Assert.ThrowsAsync<ApiException>(() => VetService.Instance.AuditContent(Token, item.Barcode, 0));
            await Assert.ThrowsAsync<ApiException>(() => VetService.Instance.AuditContent(Token, item.Barcode, 0, true));
            await Assert.ThrowsAsync<ApiException>(() => VetService.Instance.StorageInfo(Token, 0, Db.Now()));
            await Assert.ThrowsAsync<ApiException>(() => VetService.Instance.StorageDelete(Token, item.Barcode));
            Assert.Equal(1, Find(item.Barcode).Total);
        }
    }
}
