/*
 * Tests the app's sync page against a local server. The server is started on a free port, and the
 * page is driven with simulated taps. The constructor points App.ServerUrl at that server, starts
 * the app with an empty home folder, opens the sync page and keeps its view model. Each test then
 * taps a button and waits until the run has ended before checking the status text, progress
 * values, database rows and image files. Dispose stops the server after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Inventur.Database;
using Inventur.Models;
using Inventur.ViewModels;
using Microsoft.AspNetCore.Builder;
using TourApp.Droid.Database;
using Xamarin.Forms;
using Xunit;

namespace Inventur.Tests
{
    public class SyncTests : IDisposable
    {
        /// <summary>
        /// Port 0 asks the operating system for a free port, so the real address is read back from
        /// Urls in the constructor.
        /// </summary>
        private readonly WebApplication server = Server.Start("http://127.0.0.1:0");
        private DataSyncViewModel sync;

        public SyncTests()
        {
            App.ServerUrl = server.Urls.First() + "/";
            // The app must be running before any input, and the server URL is set first.
            TestApp.Start();
            Phone.Input("tap Synchronisieren");
            // The binding context of the page opened by the tap is the view model that every
            // assertion reads.
            sync = (DataSyncViewModel)Phone.CurrentPage.BindingContext;
        }

        public void Dispose()
        {
            server.StopAsync().Wait();
        }

        private async Task TapAndWaitAsync(string button)
        {
            Phone.Input("tap " + button);
            // A run counts as finished when the button is enabled again and the status has no
            // trailing "...". Checking earlier could read an in-between status.
            await TestApp.WaitForAsync(() => sync.StartButtonIsEnabled && !sync.StatusText.EndsWith("..."));
        }

        [Fact]
        public async Task LoadMasterDataFillsTablesAndImagesAndUpdatesOnSecondRun()
        {
            await TapAndWaitAsync("Stammdaten laden");
            Assert.Equal("Fertig: 2 Produkte, 2 Lagerartikel", sync.StatusText);
            Assert.Equal(1, sync.CurrentProgressStorageProducts);
            Product product = await (await DependencyService.Get<StorageProductDatabaseController>().GetItemAsync(101)).GetProduct();
            Assert.True(File.Exists(product.ImagePath));

            // A changed image id: the old file goes, the server's image comes again.
            await new SQLite_Android().GetConnection().ExecuteAsync("update product set image_id = 'old' where id = 1");
            // Renaming the file to the "old" name matches the changed image id. The second run
            // must delete that file and fetch the image again.
            File.Move(product.ImagePath, product.ImagePath.Replace("placeholder", "old"));
            await TapAndWaitAsync("Stammdaten laden");
            Assert.Equal("Fertig: 2 Produkte, 2 Lagerartikel", sync.StatusText);
            Assert.False(File.Exists(product.ImagePath.Replace("placeholder", "old")));
            Assert.True(File.Exists(product.ImagePath));
        }

        [Fact]
        public async Task LoadMasterDataFromAbsentServerTellsAndTurnsButtonsOn()
        {
            // Nothing listens on port 1, so loading fails. This overrides the address the
            // constructor set.
            App.ServerUrl = "http://127.0.0.1:1/";
            await TapAndWaitAsync("Stammdaten laden");
            Assert.StartsWith("Fehler beim Laden der Stammdaten", sync.StatusText);
        }

        [Fact]
        public async Task UploadShowsServerCountAndDeleteAsksFirst()
        {
            InventoryItemDatabaseController inventory = DependencyService.Get<InventoryItemDatabaseController>();
            // One item has a serial number and one has a quantity, and the upload must report
            // both.
            await inventory.InsertItemAsync(new InventoryItem { StorageProductId = 101, SerialNumber = "SN-4711" });
            await inventory.InsertItemAsync(new InventoryItem { StorageProductId = 102, Quantity = 38 });

            await TapAndWaitAsync("Inventurdaten hochladen");
            Assert.Equal("2 Inventurdaten empfangen", sync.StatusText);
            Assert.Equal(1, sync.CurrentProgressUploadData);

            Phone.Input("tap Inventurdaten löschen");
            await TestApp.WaitForAsync(() => Phone.Screen().Contains("[Ja] [Nein]"));
            Phone.Input("Nein");
            // Answering "Nein" must leave both rows in place.
            Assert.Equal(2, await inventory.GetCountAsync());
            Phone.Input("tap Inventurdaten löschen");
            await TestApp.WaitForAsync(() => Phone.Screen().Contains("[Ja] [Nein]"));
            Phone.Input("Ja");
            // Deletion finishes after the answer, so the test waits for the status before counting
            // rows.
            await TestApp.WaitForAsync(() => sync.StatusText == "Inventurdaten gelöscht");
            Assert.Equal(0, await inventory.GetCountAsync());
        }
    }
}
