/*
 * Check that starting the app registers the Android services and the controllers and focuses the
 * scan entry, and that the database controllers find records by id or serial, return nothing on an
 * empty database and list records newest first in pages.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Inventur.Database;
using Inventur.Droid.Services;
using Inventur.Models;
using Inventur.Services;
using Inventur.Views;
using TourApp.Droid.Database;
using Xamarin.Forms;
using Xunit;

namespace Inventur.Tests
{
    public class StartAndDatabaseTests
    {
        [Fact]
        public void StartShowsScanPageWithServicesAndControllers()
        {
            TestApp.Start();

            Assert.IsType<ScanPage>(Phone.CurrentPage);
            Assert.IsType<SQLite_Android>(DependencyService.Get<ISQLite>());
            Assert.IsType<AndroidDownloader>(DependencyService.Get<IDownloader>());
            Assert.IsType<AndroidFileService>(DependencyService.Get<IFileService>());
            Assert.IsType<AndroidMessageService>(DependencyService.Get<IMessageService>());
            Assert.NotNull(DependencyService.Get<InventoryItemDatabaseController>());
            // The focus comes from ScanPage.OnAppearing, which LoadApplication triggers by sending
            // the appearing event.
            Assert.True(Phone.CurrentPage.FindByName<Entry>("ScanEntry").IsFocused);
        }

        [Fact]
        public async Task FirstQueriesOnNewDatabaseFindNothing()
        {
            TestApp.Start();

            Assert.Equal(0, await DependencyService.Get<InventoryItemDatabaseController>().GetCountAsync());
            Assert.Null(await DependencyService.Get<StorageProductDatabaseController>().GetItemAsync(1));
            // A storage product whose product is not stored gives null, not an error.
            Assert.Null(await new StorageProduct { ProductId = 1 }.GetProduct());
        }

        [Fact]
        public async Task GetItemByIdOrSerialMatchesIdOrSerialButNoOtherText()
        {
            TestApp.Start();
            StorageProductDatabaseController storage = DependencyService.Get<StorageProductDatabaseController>();
            InventoryItemDatabaseController inventory = DependencyService.Get<InventoryItemDatabaseController>();
            await storage.InsertItemAsync(new StorageProduct { Id = 7, Serial = "SN-1" });
            await inventory.InsertItemAsync(new InventoryItem { StorageProductId = 7, SerialNumber = "SN-1" });
            // A record without a serial must still be found by its storage product id, as the
            // lookup of "8" below checks.
            await inventory.InsertItemAsync(new InventoryItem { StorageProductId = 8 });

            Assert.Equal(7, (await storage.GetItemByIdOrSerialAsync("7")).Id);
            Assert.Equal(7, (await storage.GetItemByIdOrSerialAsync("SN-1")).Id);
            // SN-2 matches neither an id nor a serial, so both lookups give null.
            Assert.Null(await storage.GetItemByIdOrSerialAsync("SN-2"));
            Assert.Equal(8, (await inventory.GetItemByIdOrSerialAsync("8")).StorageProductId);
            Assert.Equal(7, (await inventory.GetItemByIdOrSerialAsync("SN-1")).StorageProductId);
            Assert.Null(await inventory.GetItemByIdOrSerialAsync("SN-2"));
        }

        [Fact]
        public async Task ListsAreNewestFirstAndPaged()
        {
            TestApp.Start();
            InventoryItemDatabaseController inventory = DependencyService.Get<InventoryItemDatabaseController>();
            for (int day = 1; day <= 5; day++)
            {
                // Records are created on days 1 to 5 of one month, each with the matching storage
                // product id.
                await inventory.InsertItemAsync(new InventoryItem { StorageProductId = day, CreatedAt = new DateTime(2026, 12, day) });
            }

            // Newest first: the limit of 2 gives ids 5 and 4; GetListAsync(2, 2) skips those two
            // and gives 3 and 2.
            Assert.Equal(new int?[] { 5, 4 }, (await inventory.GetListLimitedAsync(2)).Select(i => i.StorageProductId));
            Assert.Equal(new int?[] { 3, 2 }, (await inventory.GetListAsync(2, 2)).Select(i => i.StorageProductId));
        }
    }
}
