/*
 * Reads and writes Product rows by primary key over the shared ISQLite connection. The constructor
 * waits for the table to exist, and StorageProduct.GetProduct resolves this controller to load a
 * linked product.
 */
using SQLite;
using System.Threading.Tasks;
using Inventur.Models;
using Xamarin.Forms;

namespace Inventur.Database
{
    class ProductDatabaseController
    {
        private SQLiteAsyncConnection database;

        public ProductDatabaseController()
        {
            database = DependencyService.Get<ISQLite>().GetConnection();
            database.CreateTableAsync<Product>().Wait();
        }

        public async Task<Product> GetItemAsync(int id)
        {
            // Returns null when no row has that id.
            return await database.Table<Product>().Where(i => i.Id.Equals(id)).FirstOrDefaultAsync();
        }

        public async Task<int> InsertItemAsync(Product item)
        {
            return await database.InsertAsync(item);

        }

        public async Task<int> UpdateItemAsync(Product item)
        {

            return await database.UpdateAsync(item);
        }

        public async Task<int> DeleteItemAsync(int id)
        {

            // Deletes by primary key value and returns the number of rows removed, 0 if the id is
            // absent.
            return await database.DeleteAsync<Product>(id);
        }

        public async Task<int> DeleteAllAsync()
        {
            return await database.DeleteAllAsync<Product>();
        }

        public async Task<int> GetCountAsync()
        {
            return await database.Table<Product>().CountAsync();
        }
    }
}
