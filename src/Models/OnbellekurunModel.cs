using Newtonsoft.Json;
using SQLite;

namespace JalvoNix.Models;

/// <summary>
/// A product in the local cache, one row a barcode; Versiyon is the server's version of the product.
/// </summary>
public class OnbellekurunModel
{
    [PrimaryKey, AutoIncrement]
    [JsonIgnore]
    public int Id { get; set; }
    [JsonProperty("stokid")]
    public int Stokid { get; set; }
    [JsonProperty("barkod")]
    public string Barkod { get; set; }
    [JsonProperty("urunadi")]
    public string Urunadi { get; set; }
    [JsonProperty("versiyon")]
    public int Versiyon { get; set; }
}
