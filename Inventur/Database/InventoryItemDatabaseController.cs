/*
 * Reads and writes InventoryItem rows over the connection supplied by the platform ISQLite
 * service. The constructor blocks until the table exists, so every method can be called right
 * after construction. Lists are ordered newest CreatedAt first, and single lookups go by row id or
 * by storage product id or serial number.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SQLite;
using Inventur.Models;
using Xamarin.Forms;

namespace Inventur.Database
{
    public class InventoryItemDatabaseController
    {
        private readonly SQLiteAsyncConnection database;

        public InventoryItemDatabaseController()
        {
            database = DependencyService.Get<ISQLite>().GetConnection();
            // Wait() blocks the constructing thread until the table has been created if it was
            // missing.
            database.CreateTableAsync<InventoryItem>().Wait();
        }

        public async Task<List<InventoryItem>> GetAllAsync()
        {
            return await database.Table<InventoryItem>().ToListAsync();
        }

        public async Task<List<InventoryItem>> GetListAsync(int offset, int limit)
        {
            return await database.Table<InventoryItem>().OrderByDescending(o => o.CreatedAt).Take(limit)
                        .Skip(offset).ToListAsync();
        }

        public async Task<List<InventoryItem>> GetListLimitedAsync(int limit)
        {
            return await database.Table<InventoryItem>().OrderByDescending(o => o.CreatedAt).Take(limit).ToListAsync();
        }

        public async Task<InventoryItem> GetItemAsync(int id)
        {
            return await database.Table<InventoryItem>().Where(i => i.Id.Equals(id)).FirstOrDefaultAsync();
        }

        public async Task<InventoryItem> GetItemByIdOrSerialAsync(string value)
        {
            // intVal stays 0 whenever value does not parse as an int, because the empty catch
            // swallows the format, null and overflow errors.
            int intVal = 0;

            try
            {
                intVal = int.Parse(value);
            }
            catch
            {

            }

            // For example, "42" matches StorageProductId 42 or serial "42", while "SN-7" compares
            // StorageProductId with 0 and the serial with "SN-7". The first match is returned, or
            // null if none.
            return await database.Table<InventoryItem>().Where(i => i.StorageProductId.Equals(intVal) || i.SerialNumber.Equals(value)).FirstOrDefaultAsync();
        }

        public async Task<int> InsertItemAsync(InventoryItem item)
        {
            // The sqlite-net insert returns the number of rows added, not the new id.
            return await database.InsertAsync(item);

        }

        public async Task<int> UpdateItemAsync(InventoryItem item)
        {

            return await database.UpdateAsync(item);
        }

        public async Task<int> GetCountAsync()
        {
            return await database.Table<InventoryItem>().CountAsync();
        }

        public async Task<int> DeleteAllAsync()
        {
            return await database.DeleteAllAsync<InventoryItem>();
        }
    }
}
