namespace JalvoNix.Models;

/// <summary>
/// The shared file's line count and the sum of its quantities.
/// </summary>
public class OrtakdosyalistesayiModel
{
    public int Sayi { get; set; }
    public int ListeToplam { get; set; }
}
