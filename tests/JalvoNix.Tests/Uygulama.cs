using System.Text;
using JalvoNix.Host;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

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

    /// <summary>Opens a picker dialog with the thing whose text holds acan, searches ara and picks the first row.</summary>
    protected void ListedenSec(string acan, string ara)
    {
        Ekran.Dokun(acan);
        Ekran.Dokun("Ara", ara);
        Ekran.Dokun("(Listele)");
        Ekran.Sec("Liste (", 1);
    }

    /// <summary>Answers the alert the screen shows and returns its text.</summary>
    protected string Uyari(bool kabul = false) => Telefon.Cevapla(kabul).ToString();

    protected string Sayfa => Telefon.UstSayfa.Title;

    static string _jeton;

    /// <summary>Calls the server stand-in directly, as the seed user: test data, and what the server holds.</summary>
    protected static JObject Api(string yol, object govde)
    {
        using var client = new HttpClient();
        var adres = $"https://127.0.0.1:{Port}/evdaria/mobil/";
        _jeton ??= JObject.Parse(client.PostAsync(adres + "login", Json(new { kullaniciadi = "demo", sifre = "1234" })).Result
            .Content.ReadAsStringAsync().Result)["token"]!.ToString();
        client.DefaultRequestHeaders.Authorization = new("Bearer", _jeton);
        return JObject.Parse(client.PostAsync(adres + yol, Json(govde)).Result.Content.ReadAsStringAsync().Result);
    }

    static StringContent Json(object o) => new(JsonConvert.SerializeObject(o), Encoding.UTF8, "application/json");

    /// <summary>A new product on the server with a barcode of its own; returns the barcode.</summary>
    protected static string UrunOlustur(string ad, decimal giris = 0)
    {
        var barkod = "T" + Guid.NewGuid().ToString("N")[..12];
        Api("urun/create", new { urunadi = ad, barkod, stokgrubu = "Test", alisfiyati = 10, satisfiyati = 15 });
        if (giris > 0)
            Api("urun/stokgc", new { stokid = StokId(barkod), skgislemid = 0, miktar = giris });
        return barkod;
    }

    protected static int StokId(string barkod) => (int)Api("urun/uruncagir", new { barkod })["data"]!["id"]!;

    protected static decimal Stok(string barkod) => (decimal)Api("urun/uruncagir", new { barkod })["data"]!["miktar"]!;

    public void Dispose()
    {
        Assert.Empty(Telefon?.Hatalar ?? new());
        Telefon?.Dispose();
    }
}
