using Newtonsoft.Json;

namespace JalvoNix.Helpers;

/// <summary>
/// The movement query of a product between two dates, and one movement as the server returns it.
/// </summary>
public class clsHareketModel
{
    public int UrunId { get; set; }
    public DateTime BasTarih { get; set; }
    public DateTime BitTarih { get; set; }
    [JsonProperty("yevmiyeno")]
    public int YevmiyeNo { get; set; }
    [JsonProperty("miktar")]
    public decimal Miktar { get; set; }
    [JsonProperty("islem")]
    public string Islem { get; set; }
    [JsonProperty("sonuc")]
    public string Sonuc { get; set; }
    [JsonProperty("tarih")]
    public DateTime Tarih { get; set; }
}

/// <summary>
/// One row of the Hareket tab.
/// </summary>
public class clsHareketSatirModel
{
    public int YevmiyeNo { get; set; }
    public decimal Miktar { get; set; }
    public string AyrintiIslem { get; set; }
    public string IslemSonuc { get; set; }
    public DateTime Tarih { get; set; }
}
