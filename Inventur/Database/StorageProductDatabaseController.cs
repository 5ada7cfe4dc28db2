/*
 * Reads and writes StorageProduct rows over the connection from the platform ISQLite service.
 * Blocking table creation in the constructor makes the table usable as soon as the object exists.
 * Lookups take either the row id or a free-text value that may be an id or a serial, and the
 * remaining methods delete, count or store whole rows.
 */
using Inventur.Models;
using SQLite;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Inventur.Database
{
    public class StorageProductDatabaseController
    {
        private SQLiteAsyncConnection database;

        public StorageProductDatabaseController()
        {
            database = DependencyService.Get<ISQLite>().GetConnection();
            database.CreateTableAsync<StorageProduct>().Wait();
        }

        public async Task<StorageProduct> GetItemAsync(int id)
        {
            return await database.Table<StorageProduct>().Where(i => i.Id.Equals(id)).FirstOrDefaultAsync();
        }

        public async Task<StorageProduct> GetItemByIdOrSerialAsync(string value)
        {
            // Unparsable, null or overflowing input leaves intVal at 0, because the catch is
            // empty.
            int intVal = 0;

            try
            {
                intVal = int.Parse(value);
            }
            catch
            {

            }

            // This matches Id, unlike the inventory lookup, which matches StorageProductId. Input
            // "17" finds Id 17 or serial "17". The first hit is returned, or null.
            return await database.Table<StorageProduct>().Where(i => i.Id.Equals(intVal) || i.Serial.Equals(value)).FirstOrDefaultAsync();
        }

        public async Task<int> InsertItemAsync(StorageProduct item)
        {
            return await database.InsertAsync(item);

        }

        public async Task<int> UpdateItemAsync(StorageProduct item)
        {

            return await database.UpdateAsync(item);
        }

        public async Task<int> DeleteItemAsync(int id)
        {

            // Removes the row whose primary key equals id and returns the count deleted.
            return await database.DeleteAsync<StorageProduct>(id);
        }

        public async Task<int> DeleteAllAsync()
        {
            return await database.DeleteAllAsync<StorageProduct>();
        }

        public async Task<int> GetCountAsync()
        {
            return await database.Table<StorageProduct>().CountAsync();
        }
    }
}
