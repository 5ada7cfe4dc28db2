/*
 * Describes a product stored in the SQLite table product and serialized to JSON under matching
 * snake_case names. Its Id is not auto-incremented, so it must be set before insert. ImagePath
 * adds a computed local file location under the file service root.
 */
using Inventur.Services;
using Newtonsoft.Json;
using SQLite;
using System.IO;
using Xamarin.Forms;

namespace Inventur.Models
{
    [Table("product")]
    public class Product
    {
        /// <summary>
        /// Resolved from DependencyService each time a Product is constructed.
        /// </summary>
        private readonly IFileService _fileService = DependencyService.Get<IFileService>();

        [PrimaryKey, Column("id"), JsonProperty("id")]
        public int Id { get; set; }

        [Column("title"), JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [Column("description"), JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [Column("image_id"), JsonProperty(PropertyName = "image_id")]
        public string ImageId { get; set; }

        [Column("image_url"), JsonProperty(PropertyName = "image_url")]
        public string ImageUrl { get; set; }

        [Ignore, JsonIgnore]
        public string ImagePath
        {
            get
            {
                if (!string.IsNullOrEmpty(ImageId))
                {
                    // For Id 42 and ImageId abc.jpg this gives root/images/product/42/abc.jpg.
                    string path = Path.Combine(_fileService.GetRootPath(), "images", "product", Id.ToString(), ImageId);
                    if (File.Exists(path))
                        return path;
                }
                // Null covers both an empty ImageId and an image file not present on disk.
                return null;
            }
        }
    }
}
