/*
 * Success flag and message read from server JSON keys "success" and "message".
 */
using Newtonsoft.Json;

namespace Inventur.Models
{
    public class ServerResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
