// Stand-in for JalvoNix's REST server: the endpoints of shared/API.md under /evdaria/mobil/, over HTTPS
// on 127.0.0.1 with a self-signed certificate it makes at start and writes out as PEM. Data is kept in
// memory, loaded from seed.json beside it. Usage: Server [port] [pem file]
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.Json.Nodes;
using static Alan;

// Serves the mobile API over HTTPS on the loopback address only, with a new RSA key and
// self-signed certificate made at every start, valid from a day back for a year, and written as
// PEM so a client can trust it. A middleware answers 401 to every path not ending in /login unless
// its Bearer token is one that login put in the in-memory set. Each POST handler gets the JSON
// body with its top-level keys lowercased and runs under one lock, so the Veri lists are never
// changed by two requests at once. Records come from seed.json and stay only in memory; a missing
// number reads as 0 and missing text as empty.
var port = args.Length > 0 ? int.Parse(args[0]) : 8383;
var pemDosyasi = Path.GetFullPath(args.Length > 1 ? args[1] : "sunucu.pem");

using var anahtar = RSA.Create(2048);
var istek = new CertificateRequest("CN=127.0.0.1", anahtar, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
var adlar = new SubjectAlternativeNameBuilder();
adlar.AddIpAddress(IPAddress.Loopback);
adlar.AddDnsName("localhost");
istek.CertificateExtensions.Add(adlar.Build());
istek.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
var sertifika = istek.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
Directory.CreateDirectory(Path.GetDirectoryName(pemDosyasi)!);
File.WriteAllText(pemDosyasi, sertifika.ExportCertificatePem());

var builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port, l => l.UseHttps(sertifika)));
var app = builder.Build();

var veri = new Veri(JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")))!.AsObject());
var jetonlar = new HashSet<string>();
var kilit = new object();
var cikti = new JsonSerializerOptions { PropertyNamingPolicy = null };

// Every call but login needs the Bearer token that login issued.
app.Use(async (ctx, next) =>
{
    var yetki = ctx.Request.Headers.Authorization.ToString();
    if (!ctx.Request.Path.Value!.EndsWith("/login") && !(yetki.StartsWith("Bearer ") && jetonlar.Contains(yetki[7..])))
    {
        ctx.Response.StatusCode = 401;
        return;
    }
    await next();
});

var api = app.MapGroup("/evdaria/mobil");
IResult Cevap(object o, int kod = 200) => Results.Json(o, cikti, statusCode: kod);
IResult Red(string hata) => Cevap(new { status = false, error = hata }, 400);
void Post(string yol, Func<JsonObject, IResult> isle) => api.MapPost(yol, async (HttpRequest r) =>
{
    var govde = await JsonNode.ParseAsync(r.Body) as JsonObject ?? new JsonObject();
    var kucuk = new JsonObject(govde.Select(p => KeyValuePair.Create(p.Key.ToLowerInvariant(), p.Value?.DeepClone())));
    lock (kilit) return isle(kucuk);
});

Post("login", b =>
{
    var k = veri.Kullanicilar.FirstOrDefault(k => Metin(k, "kullaniciadi") == Metin(b, "kullaniciadi"));
    if (k == null)
        return Cevap(new { status = false });
    if (Metin(k, "sifre") != Metin(b, "sifre"))
        return Results.StatusCode(401);
    var jeton = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
    jetonlar.Add(jeton);
    return Cevap(new { status = true, token = jeton, kullaniciid = Sayi(k, "kullaniciid"), islemnoktasi = Sayi(k, "islemnoktasi") });
});

Post("urun/onbellekuruncagir", b =>
{
    var sayfa = veri.Urunler.Where(u => Metin(u, "barkod") != "" && Sayi(u, "versiyon") > Sayi(b, "versiyon"))
        .OrderBy(u => Sayi(u, "versiyon")).Take((int)Sayi(b, "page_size"))
        .Select(u => new { stokid = Sayi(u, "stokid"), barkod = Metin(u, "barkod"), urunadi = Metin(u, "urunadi"), versiyon = Sayi(u, "versiyon") })
        .ToList();
    return sayfa.Count == 0 ? Cevap(new { status = false }) : Cevap(new { status = true, data = sayfa });
});

Post("musteri/list", b => Cevap(new
{
    status = true,
    data = veri.Musteriler.Where(m => Icerir(m, "kodu", b) || Icerir(m, "unvani", b)).Select(m => new
    {
        ID = Sayi(m, "ID"), kodu = Metin(m, "kodu"), unvani = Metin(m, "unvani"), vergino = Metin(m, "vergino"),
        bakiye = Sayi(m, "bakiye"), doviz = Sayi(m, "doviz")
    })
}));

Post("musteri/create", b =>
{
    if (Metin(b, "unvani").Trim() == "")
        return Red("Müşteri ünvanı boş olamaz");
    if (Metin(b, "kodu") != "" && veri.Musteriler.Any(m => Metin(m, "kodu") == Metin(b, "kodu")))
        return Red($"{Metin(b, "kodu")} kodlu müşteri zaten var");
    b["ID"] = veri.Musteriler.Select(m => Sayi(m, "ID")).DefaultIfEmpty(0).Max() + 1;
    b["bakiye"] = 0;
    b["doviz"] = 0;
    veri.Musteriler.Add(b);
    return Cevap(new { status = true });
});

Post("musteri/hareket", b => Cevap(new
{
    status = true,
    data = veri.MusteriHareketleri.Where(h => Sayi(h, "cariid") == Sayi(b, "cariid") && Arada(Tarih(h, "tarih"), b, "tarihbas", "tarihson"))
        .Select(h => new { detay1 = Metin(h, "detay1"), detay2 = Metin(h, "detay2"), detay3 = Metin(h, "detay3"), detay4 = Metin(h, "detay4") })
}));

Post("urun/list", b => Cevap(new
{
    status = true,
    data = veri.Urunler.Where(u => Icerir(u, "urunadi", b) || Icerir(u, "barkod", b))
        .Select(u => new { ID = Sayi(u, "stokid"), Urunadi = Metin(u, "urunadi"), Miktar = Sayi(u, "miktar") })
}));

Post("urun/create", b =>
{
    if (Metin(b, "urunadi").Trim() == "")
        return Red("Ürün adı boş olamaz");
    if (Metin(b, "barkod") != "" && veri.Urun(0, Metin(b, "barkod")) != null)
        return Red($"{Metin(b, "barkod")} barkodlu ürün zaten var");
    b["stokid"] = veri.Urunler.Select(u => Sayi(u, "stokid")).DefaultIfEmpty(0).Max() + 1;
    b["versiyon"] = veri.Urunler.Select(u => Sayi(u, "versiyon")).DefaultIfEmpty(0).Max() + 1;
    b["miktar"] = 0;
    veri.Urunler.Add(b);
    return Cevap(new { status = true });
});

Post("urun/uruncagir", b =>
{
    var u = veri.Urun(Sayi(b, "stokid"), Metin(b, "barkod"));
    return u == null ? Cevap(new { status = false })
        : Cevap(new { status = true, data = new { id = Sayi(u, "stokid"), barkod = Metin(u, "barkod"), urunadi = Metin(u, "urunadi"), miktar = Sayi(u, "miktar") } });
});

Post("urun/hareket", b => Cevap(new
{
    status = true,
    data = veri.Hareketler(b, "tarihbas", "tarihson").Select(h => new
    {
        detay1 = Metin(h, "islem"), detay2 = Tarih(h, "tarih").ToString("dd.MM.yyyy HH:mm"), detay3 = Sayi(h, "miktar").ToString("0.##"),
        detay4 = Sayi(h, "yevmiyeno").ToString()
    })
}));

Post("urun/etiketlistesiadd", b =>
{
    if (veri.Urun(Sayi(b, "stokid"), "") == null)
        return Red("Ürün bulunamadı");
    if (Sayi(b, "miktar") < 1)
        return Red("Miktar en az 1 olmalı");
    veri.Etiketler.Add(b);
    return Cevap(new { status = true });
});

Post("urun/detay", b =>
{
    var u = veri.Urun(Sayi(b, "stokid"), Metin(b, "barkod"));
    if (u == null)
        return Cevap(new { status = false, error = "Ürün bulunamadı" });
    return Cevap(new
    {
        status = true,
        data = new
        {
            stokid = Sayi(u, "stokid"), barkod = Metin(u, "barkod"), aciklama = Metin(u, "urunadi"), aciklama2 = Metin(u, "stokgrubu"),
            toplammiktar = Sayi(u, "miktar"),
            // One depot: a product's single storage row is its own record.
            miktarlar = new[] { new { ddepolamaevrakid = Sayi(u, "stokid"), kgdepoid = 1, shareketipid = 1, barkodlar = new[] { Metin(u, "barkod") }, urunadi = Metin(u, "urunadi"), miktar = Sayi(u, "miktar") } },
            fiyatlar = new[] { new { baslik = "Alış", fiyat = Sayi(u, "alisfiyati") }, new { baslik = "Satış", fiyat = Sayi(u, "satisfiyati") } }
        }
    });
});

Post("urun/sevk", b => veri.StokHareketi(b, "Sevk", -1));
Post("urun/stokgc", b => Sayi(b, "skgislemid") == 0 ? veri.StokHareketi(b, "Giriş", 1) : veri.StokHareketi(b, "Çıkış", -1));

Post("urun/hareketlistesi", b => Cevap(new
{
    status = true,
    data = veri.Hareketler(b, "bastarih", "bittarih").Select(h => new
    {
        yevmiyeno = Sayi(h, "yevmiyeno"), miktar = Sayi(h, "miktar"), islem = Metin(h, "islem"), sonuc = Sayi(h, "sonuc").ToString("0.##"),
        tarih = Tarih(h, "tarih")
    })
}));

Console.WriteLine($"Sunucu https://127.0.0.1:{port}/evdaria/mobil/ hazır; sertifika {pemDosyasi}");
app.Run();

/// <summary>Reading the fields of a JSON object: text, number, date, and the checks on them.</summary>
static class Alan
{
    public static string Metin(JsonObject o, string ad) => o[ad]?.ToString() ?? "";
    public static decimal Sayi(JsonObject o, string ad) => o[ad] is JsonValue v && decimal.TryParse(v.ToString(), System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : 0;
    public static DateTime Tarih(JsonObject o, string ad) => DateTime.Parse(Metin(o, ad), System.Globalization.CultureInfo.InvariantCulture);
    public static bool Icerir(JsonObject o, string ad, JsonObject b) => Metin(o, ad).Contains(Metin(b, "ara"), StringComparison.CurrentCultureIgnoreCase);
    public static bool Arada(DateTime t, JsonObject b, string bas, string son) => t.Date >= Tarih(b, bas).Date && t.Date <= Tarih(b, son).Date;
}

class Veri
{
    public List<JsonObject> Kullanicilar, Musteriler, MusteriHareketleri, Urunler, UrunHareketleri, Etiketler = new();

    public Veri(JsonObject seed)
    {
        List<JsonObject> Liste(string ad) => seed[ad]!.AsArray().Select(n => n!.AsObject()).ToList();
        (Kullanicilar, Musteriler, MusteriHareketleri, Urunler, UrunHareketleri) =
            (Liste("kullanicilar"), Liste("musteriler"), Liste("musterihareketleri"), Liste("urunler"), Liste("urunhareketleri"));
        for (int i = 0; i < UrunHareketleri.Count; i++)
            UrunHareketleri[i]["yevmiyeno"] = i + 1;
    }

    /// <summary>A product by barcode when one is given, else by its id.</summary>
    public JsonObject Urun(decimal stokid, string barkod) =>
        Urunler.FirstOrDefault(u => barkod != "" ? Metin(u, "barkod") == barkod : Sayi(u, "stokid") == stokid);

    public IEnumerable<JsonObject> Hareketler(JsonObject b, string bas, string son) =>
        UrunHareketleri.Where(h => Sayi(h, "stokid") == Sayi(b, "stokid") && Arada(Tarih(h, "tarih"), b, bas, son));

    /// <summary>Moves a product's stock by yon × miktar and records the movement.</summary>
    public IResult StokHareketi(JsonObject b, string islem, int yon)
    {
        var u = Urun(Sayi(b, "stokid"), "");
        if (u == null)
            return Results.Json(new { status = false, error = "Ürün bulunamadı" }, statusCode: 400);
        var miktar = Sayi(b, "miktar");
        if (miktar <= 0)
            return Results.Json(new { status = false, error = "Miktar sıfırdan büyük olmalı" }, statusCode: 400);
        u["miktar"] = Sayi(u, "miktar") + yon * miktar;
        UrunHareketleri.Add(new JsonObject
        {
            ["stokid"] = Sayi(u, "stokid"), ["tarih"] = DateTime.Now.ToString("s"), ["islem"] = islem, ["miktar"] = miktar,
            ["sonuc"] = Sayi(u, "miktar"), ["yevmiyeno"] = UrunHareketleri.Count + 1
        });
        return Results.Json(new { status = true });
    }
}
