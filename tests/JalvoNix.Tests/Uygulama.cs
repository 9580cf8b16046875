using JalvoNix.Host;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalvoNix.Tests;

/// <summary>
/// A fresh phone for each test, running the app against the server stand-in that ./run.sh test starts.
/// </summary>
public abstract class Uygulama : IDisposable
{
    protected static readonly string Port = Environment.GetEnvironmentVariable("SUNUCU_PORT") ?? "8383";
    protected readonly string Klasor = Path.Combine(Path.GetTempPath(), "jalvonix-test", Guid.NewGuid().ToString("N"));
    protected Telefon Telefon;
    protected Ekran Ekran;

    protected void Baslat()
    {
        Telefon?.Dispose();
        Telefon = new Telefon(Klasor);
        Ekran = new Ekran(Telefon);
    }

    /// <summary>Saves the server address in the login screen's popup.</summary>
    protected void SunucuAyarla()
    {
        Ekran.Dokun("server.png");
        Ekran.Dokun("IP Adresi", "127.0.0.1");
        Ekran.Dokun("Port", Port);
        Ekran.Dokun("(Kaydet)");
    }

    /// <summary>Starts the phone and logs in with the seed user, on the main menu.</summary>
    protected void GirisYap()
    {
        Baslat();
        SunucuAyarla();
        Ekran.Dokun("Kullanıcı Adı", "demo");
        Ekran.Dokun("Şifre", "1234");
        Ekran.Dokun("(Giriş)");
        Assert.Contains("Firmalar", Ekran.Yazi());
    }

    /// <summary>Answers the alert the screen shows and returns its text.</summary>
    protected string Uyari(bool kabul = false) => Telefon.Cevapla(kabul).ToString();

    protected string Sayfa => Telefon.UstSayfa.Title;

    public void Dispose()
    {
        Assert.Empty(Telefon?.Hatalar ?? new());
        Telefon?.Dispose();
    }
}
