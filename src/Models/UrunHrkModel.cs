namespace JalvoNix.Models;

/// <summary>
/// A product movement: the same four detail lines as an account movement.
/// </summary>
public class UrunHrkModel : CarihrkModel
{
}
