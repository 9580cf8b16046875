using SQLite;

namespace JalvoNix.Models;

/// <summary>
/// One line of the shipment slip (Sevk Fişi): each reading is its own line.
/// </summary>
public class SevkfisiModel
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public int Stokid { get; set; }
    public string Barkod { get; set; }
    public string Urunadi { get; set; }
    public int Miktar { get; set; }
    public DateTime IslemTarihi { get; set; }
}
