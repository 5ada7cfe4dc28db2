/*
 * Maps one storage product both to the storage_product table and to server JSON. Each property
 * uses the same snake_case name as column and JSON key, so a deserialized object can be stored
 * directly. GetProduct loads the linked Product by ProductId through the ProductDatabaseController
 * resolved from DependencyService.
 */
using Inventur.Database;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Inventur.Models
{
    [Table("storage_product")]
    public class StorageProduct
    {
        /// <summary>
        /// The primary key has no auto-increment, so the id from the JSON is stored as given.
        /// </summary>
        [JsonProperty(PropertyName = "id"), PrimaryKey, Column("id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "created_at"), Column("created_at")]
        public DateTime CreatedAt { get; set; }

        [JsonProperty(PropertyName = "title"), Column("title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "description"), Column("description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "product_id"), Column("product_id")]
        public int ProductId { get; set; }

        [JsonProperty(PropertyName = "product_type_id"), Column("product_type_id")]
        public int ProductTypeId { get; set; }

        [JsonProperty(PropertyName = "product_type_title"), Column("product_type_title")]
        public string ProductTypeTitle { get; set; }

        /// <summary>
        /// The nullable ints hold a JSON null as a NULL column rather than 0.
        /// </summary>
        [JsonProperty(PropertyName = "customer_id"), Column("customer_id")]
        public int? CustomerId { get; set; }

        [JsonProperty(PropertyName = "storage_place_id"), Column("storage_place_id")]
        public int? StoragePlaceId { get; set; }

        [JsonProperty(PropertyName = "stock_status"), Column("stock_status")]
        public int? StockStatus { get; set; }

        [JsonProperty(PropertyName = "condition"), Column("condition")]
        public int Condition { get; set; }

        [JsonProperty(PropertyName = "serial"), Column("serial")]
        public string Serial { get; set; }

        [JsonProperty(PropertyName = "quantity"), Column("quantity")]
        public int Quantity { get; set; }

        [JsonProperty(PropertyName = "notes"), Column("notes")]
        public string Notes { get; set; }

        [JsonProperty(PropertyName = "is_stored"), Column("is_stored")]
        public bool IsStored { get; set; }

        /// <summary>
        /// This private field is resolved once per instance at construction. Neither sqlite-net
        /// column mapping nor default JSON serialization picks it up.
        /// </summary>
        readonly ProductDatabaseController _dbProduct = DependencyService.Get<ProductDatabaseController>();

        public async Task<Product> GetProduct()
        {
            // Returns null when no Product row has this ProductId.
            return await _dbProduct.GetItemAsync(ProductId);
        }
    }
}
