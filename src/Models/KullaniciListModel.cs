namespace JalvoNix.Models;

/// <summary>
/// A user in a pick list: Lib's Kullanici.
/// </summary>
public class KullaniciListModel : Lib.Kullanici
{
}
