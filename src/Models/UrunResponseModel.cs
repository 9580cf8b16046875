using Newtonsoft.Json;

namespace JalvoNix.Models;

/// <summary>
/// A product as urun/uruncagir returns it.
/// </summary>
public class UrunResponseModel
{
    [JsonProperty("id")]
    public int Id { get; set; }
    [JsonProperty("barkod")]
    public string Barkod { get; set; }
    [JsonProperty("urunadi")]
    public string Urunadi { get; set; }
    [JsonProperty("miktar")]
    public decimal Miktar { get; set; }
}
