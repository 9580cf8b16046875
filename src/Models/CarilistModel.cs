/*
 * Maps one JSON record with the keys ID, kodu, unvani, vergino, bakiye and doviz onto typed
 * properties for Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace JalvoNix.Models
{
    public class CarilistModel
    {
        [JsonProperty("ID")]
        public int ID { get; set; }
        [JsonProperty("kodu")]
        public string Kodu { get; set; }
        [JsonProperty("unvani")]
        public string Unvani { get; set; }
        [JsonProperty("vergino")]
        public string Vergino { get; set; }
        /// <summary>
        /// Stored as a float, so amounts with more than about seven significant digits are rounded
        /// when read.
        /// </summary>
        [JsonProperty("bakiye")]
        public float Bakiye { get; set; }
        [JsonProperty("doviz")]
        public int Doviz { get; set; }
    }
}
