/*
 * Maps the JSON keys id, adi and durumu onto an int, a string and a bool.
 */
using Newtonsoft.Json;

namespace JalvoNix.Lib;
public class IslemNoktasi
{
    [JsonProperty("id")]
    public int Id { get; set; }

    [JsonProperty("adi")]
    public string Adi { get; set; }

    [JsonProperty("durumu")]
    public bool Durumu { get; set; }
}
