namespace JalvoNix.Helpers;

public static class DataTemplateHelper
{
    /// <summary>
    /// The folder name of a storage record's files, such as "Depolama_7" for record 7.
    /// </summary>
    public static string GetDepolamaDosyasiAdi(int ddepolamaevrakid) => $"Depolama_{ddepolamaevrakid}";
}
