/*
 * Request body whose five properties serialize under the lowercase keys barkod, stokid, miktar,
 * islemnoktasi and kullaniciid through Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace JalvoNix.Models;

public class EtiketListesiRequestModel
{
    [JsonProperty("barkod")]
    public string Barkod { get; set; }
    [JsonProperty("stokid")]
    public int StokId { get; set; }
    [JsonProperty("miktar")]
    public int Miktar { get; set; }
    [JsonProperty("islemnoktasi")]
    public int Islemnoktasi { get; set; }
    [JsonProperty("kullaniciid")]
    public int Kullaniciid { get; set; }
}
