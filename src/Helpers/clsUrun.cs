using Newtonsoft.Json;

namespace JalvoNix.Helpers;

/// <summary>
/// A product as urun/detay returns it: its header, its storage rows and its prices. bSuccess and
/// ErrorMessage carry the server's answer.
/// </summary>
public class clsUrun
{
    [JsonProperty("stokid")]
    public int UrunId { get; set; }
    [JsonProperty("barkod")]
    public string Barkod { get; set; }
    [JsonProperty("aciklama")]
    public string Aciklama { get; set; }
    [JsonProperty("aciklama2")]
    public string Aciklama2 { get; set; }
    [JsonProperty("toplammiktar")]
    public decimal Toplammiktar { get; set; }
    [JsonProperty("miktarlar")]
    public List<clsUrunDataMiktar> Miktarlar { get; set; } = new();
    [JsonProperty("fiyatlar")]
    public List<clsUrunDataFiyat> Fiyatlar { get; set; } = new();
    [JsonIgnore]
    public bool bSuccess { get; set; }
    [JsonIgnore]
    public string ErrorMessage { get; set; }
}

/// <summary>
/// One storage row of a product: the record and depot it is kept under, its barcodes and quantity.
/// </summary>
public class clsUrunDataMiktar
{
    [JsonProperty("ddepolamaevrakid")]
    public int DDepolamaEvrakId { get; set; }
    [JsonProperty("kgdepoid")]
    public int KGDepoId { get; set; }
    [JsonProperty("shareketipid")]
    public int SHareketTipId { get; set; }
    [JsonProperty("barkodlar")]
    public List<string> Barkodlar { get; set; } = new();
    [JsonProperty("urunadi")]
    public string UrunAdi { get; set; }
    [JsonProperty("miktar")]
    public decimal Miktar { get; set; }
}

/// <summary>
/// One price of a product, by its caption.
/// </summary>
public class clsUrunDataFiyat
{
    [JsonProperty("baslik")]
    public string Baslik { get; set; }
    [JsonProperty("fiyat")]
    public decimal Fiyat { get; set; }
}
