/*
 * Plain data holder whose four string properties map to the JSON keys detay1 through detay4 when
 * read or written with Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace JalvoNix.Models
{
    public class CarihrkModel
    {
        [JsonProperty("detay1")]
        public string Detay1 { get; set; }
        [JsonProperty("detay2")]
        public string Detay2 { get; set; }
        [JsonProperty("detay3")]
        public string Detay3 { get; set; }
        [JsonProperty("detay4")]
        public string Detay4 { get; set; }
    }
}
