using SQLite;

namespace JalvoNix.Models;

/// <summary>
/// One line of the shared file (Ortak Dosya): a cached product and its counted quantity.
/// </summary>
public class OrtakdosyaModel
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public int Stokid { get; set; }
    public string Barkod { get; set; }
    public string Urunadi { get; set; }
    public int Miktar { get; set; }
    public DateTime IslemTarihi { get; set; }
}
