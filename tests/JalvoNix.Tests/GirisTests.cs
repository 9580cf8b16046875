/*
 * Covers what a user meets up to and at the main menu: the database file made at start, the server
 * dialog, each login check in order, remembering credentials, the tiles, and downloading the
 * product cache. Most tests drive the app through the Uygulama base; the last runs the console
 * host as a separate process. Logins go to the local test server, where a wrong password gets HTTP
 * 401 and an unknown user a status false reply, which the app shows as two different alerts.
 */
using System.Diagnostics;

namespace JalvoNix.Tests;

/// <summary>Start, the login screen, the main menu and the product cache.</summary>
public class GirisTests : Uygulama
{
    [Fact]
    public void Baslangic_GirisEkraniVeVeritabani()
    {
        Baslat();
        Assert.Equal("LoginPage", Sayfa);
        Assert.True(File.Exists(Path.Combine(Klasor, "evdaria.db3")));
    }

    [Fact]
    public void SunucuPenceresi_KaydetSaklar_KapatSaklamaz()
    {
        Baslat();
        SunucuAyarla();
        Ekran.Dokun("server.png");
        Ekran.Dokun("IP Adresi", "10.1.1.1");
        Ekran.Dokun("(Kapat)");
        Assert.DoesNotContain("IP Adresi", Ekran.Yazi());

        Baslat();
        Ekran.Dokun("server.png");
        Assert.Contains("IP Adresi: 127.0.0.1", Ekran.Yazi());
        Assert.Contains($"Port: {Port}", Ekran.Yazi());
    }

    [Fact]
    public void Giris_HerKontrolunUyarisi_SonraAnaMenu()
    {
        Baslat();
        Ekran.Dokun("(Giriş)");
        Assert.Contains("Lütfen Sunucu IP adresini giriniz", Uyari());
        SunucuAyarla();
        // Emptying the saved port lets the address check pass and makes the port check fire.
        Telefon.Calistir(() => Preferences.Default.Set("PortEdit", ""));
        Ekran.Dokun("(Giriş)");
        Assert.Contains("Lütfen Sunucu Port numarasını giriniz", Uyari());
        SunucuAyarla();
        Ekran.Dokun("(Giriş)");
        Assert.Contains("Lütfen Kullanıcı adını giriniz", Uyari());
        Ekran.Dokun("Kullanıcı Adı", "demo");
        Ekran.Dokun("(Giriş)");
        Assert.Contains("Lütfen Şifreyi giriniz", Uyari());
        Ekran.Dokun("Şifre", "yanlis");
        Ekran.Dokun("(Giriş)");
        Assert.Contains("Yanlış Kullanıcı Adı veya Şifre", Uyari());
        Ekran.Dokun("Kullanıcı Adı", "kimse");
        Ekran.Dokun("(Giriş)");
        Assert.Equal("Hata: Yanlış Kullanıcı [OK]", Uyari());
        Ekran.Dokun("Kullanıcı Adı", "demo");
        Ekran.Dokun("Şifre", "1234");
        Ekran.Dokun("(Giriş)");
        Assert.Contains("ÖnBellek Ürünler", Ekran.Yazi());
    }

    [Fact]
    public void Hatirla_IsaretliyseDoldurur_DegilseTemizler()
    {
        Baslat();
        SunucuAyarla();
        Ekran.Dokun("Kullanıcı Adı", "demo");
        Ekran.Dokun("Şifre", "1234");
        // Ticking the remember box before logging in is what makes the next start refill the user
        // name and keep the password only in SecureStorage, never in Preferences.
        Ekran.Dokun("[ ]");
        Ekran.Dokun("(Giriş)");

        Baslat();
        Assert.Contains("Kullanıcı Adı: demo", Ekran.Yazi());
        Assert.Contains("Şifre: ****", Ekran.Yazi());
        Assert.False(Telefon.Calistir(() => Preferences.Default.ContainsKey("EdtPassword")));
        Assert.Equal("1234", Telefon.Calistir(() => SecureStorage.Default.GetAsync("EdtPassword").Result));

        // A password left in plain preferences is moved into SecureStorage at start.
        Telefon.Calistir(() =>
        {
            SecureStorage.Default.Remove("EdtPassword");
            Preferences.Default.Set("EdtPassword", "1234");
        });
        Baslat();
        Assert.Contains("Şifre: ****", Ekran.Yazi());
        Assert.False(Telefon.Calistir(() => Preferences.Default.ContainsKey("EdtPassword")));
        Assert.Equal("1234", Telefon.Calistir(() => SecureStorage.Default.GetAsync("EdtPassword").Result));

        // Unticking and logging in again clears both fields for the next start.
        Ekran.Dokun("[x]");
        Ekran.Dokun("(Giriş)");
        Baslat();
        Assert.Contains("Kullanıcı Adı: \n", Ekran.Yazi().ReplaceLineEndings("\n"));
        Assert.Contains("Şifre: \n", Ekran.Yazi().ReplaceLineEndings("\n"));
    }

    [Fact]
    public void AnaMenu_HerKutuSayfasiniAcar()
    {
        GirisYap();
        // Each tile's page carries the tile's own text as its title.
        foreach (var kutu in new[] { "Firmalar", "Ortak Dosya", "Müşteriler", "Sayım", "Ürünler", "Sevk Fişi", "Günlük Kasa" })
        {
            Ekran.Dokun(kutu);
            Assert.Equal(kutu, Sayfa);
            Ekran.Komut("back");
        }
    }

    [Fact]
    public void OnBellek_HayirIndirmez_EvetYuzerYuzerHepsiniIndirir_SonraSadeceYenileri()
    {
        GirisYap();
        Ekran.Dokun("ÖnBellek Ürünler");
        // Declining the download leaves the cache empty.
        Uyari(kabul: false);
        Assert.Equal(0, App.nhdatabase.GetOnbellekurunCount().Result);

        var ilk = UrunOlustur("Önbellek ilk");
        // 102 new products are more than one page of a hundred, so the count after the download
        // must exceed 102 and include the first and last created.
        for (int i = 0; i < 100; i++)
            UrunOlustur("Önbellek " + i);
        var son = UrunOlustur("Önbellek son");
        Ekran.Dokun("ÖnBellek Ürünler");
        Uyari(kabul: true);
        var sayi = App.nhdatabase.GetOnbellekurunCount().Result;
        Assert.True(sayi > 102);
        Assert.Contains($"Versiyon : {App.nhdatabase.GetOnbellekurunVersiyon().Result}  h.sayi {sayi}", Ekran.Yazi());
        // The download ends with this alert, which follows the server's status false reply once no
        // product is newer than the requested version.
        Assert.Equal("Error: ürün gelmedi [OK]", Uyari());
        Assert.Contains("Versiyon 1.0.0.1", Ekran.Yazi());
        Assert.NotNull(App.nhdatabase.GetOnbellekurunBarkodAsync(ilk).Result);
        Assert.NotNull(App.nhdatabase.GetOnbellekurunBarkodAsync(son).Result);

        // A second download raises the cached count by exactly the one new product.
        var yeni = UrunOlustur("Önbellek yeni");
        Ekran.Dokun("ÖnBellek Ürünler");
        Uyari(kabul: true);
        Uyari();
        Assert.Equal(sayi + 1, App.nhdatabase.GetOnbellekurunCount().Result);
        Assert.NotNull(App.nhdatabase.GetOnbellekurunBarkodAsync(yeni).Result);
    }

    /// <summary>Çıkış and the login's close icon end the program: the console program, run as a person would.</summary>
    [Fact]
    public void CikisVeKapat_ProgramiBitirir()
    {
        var klasor = Path.Combine(Klasor, "konsol");
        // The first run gives a single line; the second fills the server address, port, user name
        // and password before its last line. Each run must end the host process by itself.
        Assert.True(Konsol(klasor, "6"));
        Assert.True(Konsol(klasor, "5", "7 127.0.0.1", $"8 {Port}", "9", "1 demo", "2 1234", "3", "8"));
    }

    static bool Konsol(string klasor, params string[] satirlar)
    {
        var bilgi = new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), klasor })
        {
            RedirectStandardInput = true, RedirectStandardOutput = true
        };
        using var p = Process.Start(bilgi)!;
        // Standard output is drained in the background so the host cannot block on a full pipe
        // while the test waits.
        _ = p.StandardOutput.ReadToEndAsync();
        foreach (var satir in satirlar)
            p.StandardInput.WriteLine(satir);
        // A host still running after 60 seconds is killed and counts as not ended; only an exit in
        // time with a nonzero code counts as ended.
        var bitti = p.WaitForExit(60_000);
        if (!bitti)
            p.Kill();
        return bitti && p.ExitCode != 0;
    }
}
