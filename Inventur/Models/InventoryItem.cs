/*
 * Describes one inventory record mapped both to the SQLite table inventory and to JSON, with each
 * column name matching its JSON key, so one object serves local storage and serialization alike.
 */
using Newtonsoft.Json;
using SQLite;
using System;

namespace Inventur.Models
{
    [Table("inventory")]
    public class InventoryItem
    {
        /// <summary>
        /// SQLite assigns this value on insert because of AutoIncrement, so new items can leave it
        /// at zero.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("id"), JsonProperty("id")]
        public int Id { get; set; }

        [Column("created_at"), JsonProperty("created_at")]
        public DateTime CreatedAt { get; set; }

        [Column("storage_product_id"), JsonProperty("storage_product_id")]
        public int? StorageProductId { get; set; }

        [Column("serial_number"), JsonProperty("serial_number")]
        public string SerialNumber { get; set; }

        [Column("condition"), JsonProperty("condition")]
        public int Condition { get; set; }

        [Column("has_document"), JsonProperty("has_document")]
        public bool HasDocument { get; set; }

        [Column("quantity"), JsonProperty("quantity")]
        public int? Quantity { get; set; }

        [Column("notes"), JsonProperty("notes")]
        public string Notes { get; set; }
    }
}
