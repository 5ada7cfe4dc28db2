/*
 * Backs the edit page for one scan: LoadItemAsync finds the storage product by the scanned value,
 * its product and any existing inventory record, or prepares a new one, and fills the page's
 * values; SaveCommand writes the notes and quantity back and returns to the scan page.
 * LoadItemAsync must succeed before the page is shown, since saving uses the record it sets.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Inventur.Database;
using Inventur.Models;
using Xamarin.Forms;

namespace Inventur.ViewModels
{
    /// <summary>
    /// One scanned storage product and its inventory record, new or already recorded.
    /// </summary>
    public class ScanEditViewModel : BaseViewModel
    {
        private readonly StorageProductDatabaseController _dbStorageProduct = DependencyService.Get<StorageProductDatabaseController>();
        private readonly InventoryItemDatabaseController _dbInventory = DependencyService.Get<InventoryItemDatabaseController>();

        public StorageProduct StorageProduct { get; private set; }
        public Product Product { get; private set; }
        public InventoryItem InventoryItem { get; private set; }
        public bool ProductHasImage { get; private set; }
        public bool ItemAlreadyExists { get; private set; }
        public bool IsQtyProduct { get; private set; }
        public bool IsNormalProduct { get; private set; }
        public int ConditionErp { get; private set; }
        public string Notes { get; set; }
        public string Quantity { get; set; }

        public ICommand SaveCommand { get; }
        public ICommand CancelCommand { get; }

        public ScanEditViewModel()
        {
            Title = "Artikel erfassen";
            SaveCommand = new Command(async () => await SaveAsync());
            CancelCommand = new Command(async () => await Application.Current.MainPage.Navigation.PopAsync());
        }

        /// <summary>
        /// Loads the storage product with this id or serial; false when there is none.
        /// </summary>
        public async Task<bool> LoadItemAsync(string value)
        {
            StorageProduct = await _dbStorageProduct.GetItemByIdOrSerialAsync(value);
            if (StorageProduct == null)
            {
                return false;
            }

            // Product may be null, which ProductHasImage allows for.
            Product = await StorageProduct.GetProduct();
            ProductHasImage = Product?.ImagePath != null;
            // The same scanned value is looked up among the inventory records, so a second scan of
            // the item opens its earlier record.
            InventoryItem = await _dbInventory.GetItemByIdOrSerialAsync(value);
            ItemAlreadyExists = InventoryItem != null;
            if (!ItemAlreadyExists)
            {
                InventoryItem = new InventoryItem
                {
                    StorageProductId = StorageProduct.Id,
                    SerialNumber = StorageProduct.Serial,
                    Condition = StorageProduct.Condition
                };
            }

            // An item without a serial is counted by quantity; one with a serial is a single
            // normal item.
            IsQtyProduct = string.IsNullOrEmpty(StorageProduct.Serial);
            IsNormalProduct = !IsQtyProduct;
            ConditionErp = StorageProduct.Condition;
            Notes = InventoryItem.Notes;
            // A null quantity gives null, so the field starts empty.
            Quantity = InventoryItem.Quantity?.ToString();
            // The properties set above raise no change events themselves; a null name refreshes
            // every binding at once.
            OnPropertyChanged(null);
            return true;
        }

        private async Task SaveAsync()
        {
            InventoryItem.Notes = Notes;
            // Text that is not an integer stores null: "38" saves 38, while "" or "3x" saves null.
            InventoryItem.Quantity = int.TryParse(Quantity, out int quantity) ? quantity : (int?)null;

            if (ItemAlreadyExists)
            {
                await _dbInventory.UpdateItemAsync(InventoryItem);
            }
            else
            {
                // Only a new record gets a creation time; an update keeps its first one.
                InventoryItem.CreatedAt = DateTime.Now;
                await _dbInventory.InsertItemAsync(InventoryItem);
            }

            await Application.Current.MainPage.Navigation.PopAsync();
        }
    }
}
