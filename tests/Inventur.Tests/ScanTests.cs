/*
 * Drive the scan flow through Phone as a user would, typing into the scan entry, tapping buttons
 * and answering alerts, then check the edit view model and the stored inventory records. Each test
 * starts the app and adds storage product 101 with serial SN-4711 and quantity product 102.
 */
using System.Threading.Tasks;
using Inventur.Database;
using Inventur.Models;
using Inventur.ViewModels;
using Inventur.Views;
using Xamarin.Forms;
using Xunit;

namespace Inventur.Tests
{
    public class ScanTests
    {
        private readonly InventoryItemDatabaseController inventory;

        public ScanTests()
        {
            TestApp.Start();
            inventory = DependencyService.Get<InventoryItemDatabaseController>();
            // xUnit builds a new instance for each test, so these inserts run before every test;
            // Wait is used because a constructor cannot await.
            DependencyService.Get<StorageProductDatabaseController>().InsertItemAsync(new StorageProduct { Id = 101, ProductId = 1, Serial = "SN-4711", Condition = 2 }).Wait();
            DependencyService.Get<StorageProductDatabaseController>().InsertItemAsync(new StorageProduct { Id = 102, ProductId = 1, Quantity = 40 }).Wait();
        }

        private async Task<ScanEditViewModel> ScanAsync(string value)
        {
            Phone.Input("type " + value);
            // Waits for the push, because OnScanCompleted loads the item asynchronously.
            await TestApp.WaitForAsync(() => Phone.CurrentPage is ScanEditPage);
            return (ScanEditViewModel)Phone.CurrentPage.BindingContext;
        }

        private async Task TapAndWaitForScanPageAsync(string button)
        {
            Phone.Input("tap " + button);
            await TestApp.WaitForAsync(() => Phone.CurrentPage is ScanPage);
        }

        [Fact]
        public async Task UnknownValueIsToldAndOpensNothing()
        {
            Phone.Input("type 999");
            // The alert has only a cancel button, so Phone shows just [OK]; typing OK answers it
            // and the scan page stays.
            await TestApp.WaitForAsync(() => Phone.Screen().Contains("Kein Lagerartikel zu \"999\" gefunden. [OK]"));
            Phone.Input("OK");
            Assert.IsType<ScanPage>(Phone.CurrentPage);
        }

        [Fact]
        public async Task SerialIsRecordedOnceThenCorrected()
        {
            ScanEditViewModel item = await ScanAsync("SN-4711");
            Assert.True(item.IsNormalProduct);
            Assert.False(item.ItemAlreadyExists);
            Assert.Equal(2, item.ConditionErp);
            Phone.Input("type Kratzer");
            await TapAndWaitForScanPageAsync("OK");

            // The second scan finds the saved record, so this edit updates it rather than adding
            // one, and the count stays 1.
            item = await ScanAsync("SN-4711");
            Assert.True(item.ItemAlreadyExists);
            Assert.Equal("Kratzer", item.Notes);
            Phone.Input("type Kratzer am Deckel");
            await TapAndWaitForScanPageAsync("OK");

            Assert.Equal(1, await inventory.GetCountAsync());
            InventoryItem record = await inventory.GetItemByIdOrSerialAsync("SN-4711");
            Assert.Equal(101, record.StorageProductId);
            Assert.Equal("Kratzer am Deckel", record.Notes);
        }

        [Fact]
        public async Task QuantityProductKeepsQuantityAndCancelStoresNothing()
        {
            ScanEditViewModel item = await ScanAsync("102");
            Assert.True(item.IsQtyProduct);
            Phone.Input("type 38");
            // Abbruch pops the page without saving, so no record exists yet.
            await TapAndWaitForScanPageAsync("Abbruch");
            Assert.Equal(0, await inventory.GetCountAsync());

            await ScanAsync("102");
            Phone.Input("type 38");
            await TapAndWaitForScanPageAsync("OK");
            Assert.Equal(38, (await inventory.GetItemByIdOrSerialAsync("102")).Quantity);
        }

        [Fact]
        public void FocusingScanEntrySelectsAllItsText()
        {
            Entry entry = Phone.CurrentPage.FindByName<Entry>("ScanEntry");
            entry.Text = "SN-4711";
            // Unfocusing first makes Focus a real change; 7 is the length of SN-4711, so the whole
            // text is selected.
            entry.Unfocus();

            entry.Focus();

            Assert.Equal(0, entry.CursorPosition);
            Assert.Equal(7, entry.SelectionLength);
        }
    }
}
