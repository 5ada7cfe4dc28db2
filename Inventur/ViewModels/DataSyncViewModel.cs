/*
 * Backs the synchronisation page with three commands. SyncNow downloads products and storage
 * products from App.ServerUrl and inserts or updates each one in the local database, fetching
 * missing product images, while two progress values report how far each list has got.
 * SyncInventoryData posts all local inventory records to the server and shows its reply;
 * ResetInventoryData deletes them after a yes/no question. Each command reports through
 * StatusText, and the two server commands disable the start button while they run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Inventur.Database;
using Inventur.Models;
using Inventur.Services;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Inventur.ViewModels
{
    /// <summary>
    /// Loads the master data from the server, uploads the inventory records and deletes them.
    /// </summary>
    public class DataSyncViewModel : BaseViewModel
    {
        /// <summary>
        /// One client is shared by every instance, so repeated syncs reuse its connections instead
        /// of opening new ones.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// Resolved while the view model is constructed, so the controllers and services must
        /// already be registered, as App and MainActivity do.
        /// </summary>
        private readonly ProductDatabaseController _dbProduct = DependencyService.Get<ProductDatabaseController>();
        private readonly StorageProductDatabaseController _dbStorageProduct = DependencyService.Get<StorageProductDatabaseController>();
        private readonly InventoryItemDatabaseController _dbInventory = DependencyService.Get<InventoryItemDatabaseController>();
        private readonly IFileService _fileService = DependencyService.Get<IFileService>();
        private readonly IDownloader _downloader = DependencyService.Get<IDownloader>();
        private readonly IMessageService _messageService = DependencyService.Get<IMessageService>();

        private double currentProgressProducts;
        public double CurrentProgressProducts
        {
            get { return currentProgressProducts; }
            set { SetProperty(ref currentProgressProducts, value); }
        }

        private double currentProgressStorageProducts;
        public double CurrentProgressStorageProducts
        {
            get { return currentProgressStorageProducts; }
            set { SetProperty(ref currentProgressStorageProducts, value); }
        }

        private double currentProgressUploadData;
        public double CurrentProgressUploadData
        {
            get { return currentProgressUploadData; }
            set { SetProperty(ref currentProgressUploadData, value); }
        }

        private string statusText;
        public string StatusText
        {
            get { return statusText; }
            set { SetProperty(ref statusText, value); }
        }

        private bool startButtonIsEnabled = true;
        public bool StartButtonIsEnabled
        {
            get { return startButtonIsEnabled; }
            set { SetProperty(ref startButtonIsEnabled, value); }
        }

        public ICommand SyncNow { get; }
        public ICommand SyncInventoryData { get; }
        public ICommand ResetInventoryData { get; }

        public DataSyncViewModel(Page page)
        {
            Title = "Synchronisieren";
            SyncNow = new Command(async () => await SyncNowAsync());
            SyncInventoryData = new Command(async () => await SyncInventoryDataAsync());
            ResetInventoryData = new Command(async () => await ResetInventoryDataAsync());
        }

        private async Task SyncNowAsync()
        {
            // Disabled for the whole run and re-enabled at the end, whether the sync succeeded or
            // an error was caught.
            StartButtonIsEnabled = false;
            CurrentProgressProducts = 0;
            CurrentProgressStorageProducts = 0;

            try
            {
                StatusText = "Produkte werden geladen ...";
                // A failed request or error status throws into the catch below; products saved
                // before the failure stay saved.
                List<Product> products = await GetAsync<List<Product>>("products");
                for (int i = 0; i < products.Count; i++)
                {
                    await SaveProductAsync(products[i]);
                    // The 1.0 keeps the division in floating point: with 4 products progress goes
                    // 0.25, 0.5, 0.75, 1; an empty list skips the loop and leaves it at 0.
                    CurrentProgressProducts = (i + 1.0) / products.Count;
                }

                StatusText = "Lagerartikel werden geladen ...";
                List<StorageProduct> storageProducts = await GetAsync<List<StorageProduct>>("storage_products");
                for (int i = 0; i < storageProducts.Count; i++)
                {
                    StorageProduct storageProduct = storageProducts[i];
                    // The same insert-or-update by Id as for products, but without images.
                    if (await _dbStorageProduct.GetItemAsync(storageProduct.Id) == null)
                    {
                        await _dbStorageProduct.InsertItemAsync(storageProduct);
                    }
                    else
                    {
                        await _dbStorageProduct.UpdateItemAsync(storageProduct);
                    }
                    CurrentProgressStorageProducts = (i + 1.0) / storageProducts.Count;
                }

                // The counts come from the local tables, so they include rows from earlier syncs
                // that this run did not receive.
                StatusText = string.Format("Fertig: {0} Produkte, {1} Lagerartikel",
                    await _dbProduct.GetCountAsync(), await _dbStorageProduct.GetCountAsync());
            }
            catch (Exception ex)
            {
                StatusText = "Fehler beim Laden der Stammdaten: " + ex.Message;
            }

            StartButtonIsEnabled = true;
        }

        /// <summary>
        /// Inserts or updates the product and fetches its image when the file is not there yet.
        /// </summary>
        private async Task SaveProductAsync(Product product)
        {
            // The existing row decides between insert and update; its old ImagePath is read here,
            // before the update replaces it.
            Product stored = await _dbProduct.GetItemAsync(product.Id);
            if (stored == null)
            {
                await _dbProduct.InsertItemAsync(product);
            }
            else
            {
                // A changed ImageId makes the old image file stale, so it is deleted; with the
                // same ImageId the file is kept.
                if (stored.ImageId != product.ImageId && stored.ImagePath != null)
                {
                    _fileService.DeleteFile(stored.ImagePath);
                }
                await _dbProduct.UpdateItemAsync(product);
            }

            // A download happens only when the product names an image but its ImagePath is null.
            if (!string.IsNullOrEmpty(product.ImageId) && product.ImagePath == null)
            {
                // For product 5 with image id abc the file goes to <root>/images/product/5/abc,
                // one folder per product.
                string target = Path.Combine(_fileService.GetRootPath(), "images", "product", product.Id.ToString(), product.ImageId);
                await _downloader.DownloadFile(product.ImageUrl, target);
            }
        }

        private async Task<T> GetAsync<T>(string path)
        {
            // The path is appended directly, so ServerUrl must end with a slash: "products" gives
            // <ServerUrl>products.
            HttpResponseMessage response = await client.GetAsync(App.ServerUrl + path);
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }

        private async Task SyncInventoryDataAsync()
        {
            StartButtonIsEnabled = false;
            CurrentProgressUploadData = 0;

            try
            {
                StatusText = "Inventurdaten werden hochgeladen ...";
                // All local records are sent in one request as a single JSON array.
                string json = JsonConvert.SerializeObject(await _dbInventory.GetAllAsync());
                HttpResponseMessage response = await client.PostAsync(App.ServerUrl + "inventory",
                    new StringContent(json, Encoding.UTF8, "application/json"));
                // The reply's Message becomes the status text whatever the status code; an
                // unreadable body throws into the catch.
                ServerResponse serverResponse = JsonConvert.DeserializeObject<ServerResponse>(await response.Content.ReadAsStringAsync());
                StatusText = serverResponse.Message;
                // Progress jumps straight to 1 because the upload is one request.
                CurrentProgressUploadData = 1;
            }
            catch (Exception ex)
            {
                StatusText = "Fehler beim Hochladen: " + ex.Message;
            }

            StartButtonIsEnabled = true;
        }

        private async Task ResetInventoryDataAsync()
        {
            // ShowYesNo is true only for Ja, so Nein leaves the records untouched.
            if (await _messageService.ShowYesNo("Inventurdaten löschen", "Sollen alle Inventurdaten gelöscht werden?", "Ja", "Nein"))
            {
                await _dbInventory.DeleteAllAsync();
                StatusText = "Inventurdaten gelöscht";
            }
        }
    }
}
