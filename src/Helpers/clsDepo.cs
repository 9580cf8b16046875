using Newtonsoft.Json;

namespace JalvoNix.Helpers;

/// <summary>
/// A stock slip for one storage row: a shipment (SHareketTipId) or a stock in/out (SKgIslemId, 0
/// Giriş, 1 Çıkış) of Miktar.
/// </summary>
public class clsDepo
{
    [JsonProperty("ddepolamaevrakid")]
    public int DDepolamaEvrakId { get; set; }
    [JsonProperty("kgdepoid")]
    public int KGDepoId { get; set; }
    [JsonProperty("stokid")]
    public int UrunId { get; set; }
    [JsonProperty("shareketipid")]
    public int SHareketTipId { get; set; }
    [JsonProperty("skgislemid")]
    public int SKgIslemId { get; set; }
    [JsonProperty("miktar")]
    public decimal Miktar { get; set; }
    [JsonIgnore]
    public bool bSuccess { get; set; }
    [JsonIgnore]
    public string ErrorMessage { get; set; }
}
