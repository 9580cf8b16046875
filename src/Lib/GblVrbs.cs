namespace JalvoNix.Lib;

/// <summary>
/// Session globals: the server's base URL that LoginPage builds and the user that login returned.
/// </summary>
public static class GblVrbs
{
    public static string nhBaseURL { get; set; }

    public static Nhuser nhuser { get; set; }
}
