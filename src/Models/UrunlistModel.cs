using Newtonsoft.Json;

namespace JalvoNix.Models;

/// <summary>
/// One row of the product picker.
/// </summary>
public class UrunlistModel
{
    [JsonProperty("ID")]
    public int ID { get; set; }
    [JsonProperty("Urunadi")]
    public string Urunadi { get; set; }
    [JsonProperty("Miktar")]
    public decimal Miktar { get; set; }
}
