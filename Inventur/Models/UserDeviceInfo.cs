/*
 * Device details serialized as JSON with snake_case keys such as device_name and device_type. All
 * six values are plain strings.
 */
using Newtonsoft.Json;

namespace Inventur.Models
{
    public class UserDeviceInfo
    {
        [JsonProperty("device")]
        public string Device { get; set; }

        [JsonProperty("manufacturer")]
        public string Manufacturer { get; set; }

        [JsonProperty("device_name")]
        public string DeviceName { get; set; }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        [JsonProperty("idiom")]
        public string Idiom { get; set; }

        [JsonProperty("device_type")]
        public string DeviceType { get; set; }
    }
}
