namespace JalvoNix.Helpers;

/// <summary>
/// Writes one line a call to the app's log file, jalvonix.log in the app data folder.
/// </summary>
public static class clsLogger
{
    public static string LogDosyasi => Path.Combine(FileSystem.Current.AppDataDirectory, "jalvonix.log");

    public static void Log(Type tip, string metot, string mesaj)
    {
        File.AppendAllText(LogDosyasi, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {tip.Name}.{metot}: {mesaj}{Environment.NewLine}");
    }
}
