/*
 * Drives the Ürün Detay screen on a product just created on the test server with a starting stock,
 * 10 by default. The tests check the header, camera reads, the product list with its quantity and
 * price tabs, the İşlem actions and the movement tab. Stock after each action is read back from
 * the server. Files written by the Ortak Dosya and Etiket Listesi actions are read from a Depolama
 * folder named by the product's stock id.
 */
namespace JalvoNix.Tests;

/// <summary>Ürün Detay: header, camera, product list, tabs, İşlem actions and movements.</summary>
public class UrunDetayTests : Uygulama
{
    string Ac(decimal giris = 10)
    {
        var barkod = UrunOlustur("Detay Ürün", giris);
        GirisYap();
        Ekran.Dokun("Ürünler");
        Ekran.Dokun("Ürün Detay");
        return barkod;
    }

    /// <summary>Types the quantity of İşlem row satir (0 Ortak Dosya, 1 Sevk, 2 Etiket Listesi, 3 Stok G.Ç.) and taps its Ekle.</summary>
    void Islem(int satir, string miktar)
    {
        // Miktar fields and (Ekle) buttons are paired by position, so the satir-th of each belongs
        // to the same İşlem row.
        Ekran.Yazi();
        Ekran.Komut($"{Ekran.Ogeler.Where(o => o.Metin.StartsWith("Miktar")).ElementAt(satir).No} {miktar}");
        Ekran.Komut($"{Ekran.Ogeler.Where(o => o.Metin == "(Ekle)").ElementAt(satir).No}");
    }

    [Fact]
    public void Barkod_BasligiDoldurur_BilinmeyenUyariVeLog()
    {
        var barkod = Ac();
        Ekran.Dokun("Barkod", barkod);
        var ekran = Ekran.Yazi().ReplaceLineEndings("\n");
        Assert.Contains($"Barkod: {barkod}\n", ekran);
        Assert.Contains("\nDetay Ürün Test\n10", ekran);

        Ekran.Dokun("Barkod", "yok-" + barkod);
        Assert.Equal("Hata Mesajı: Ürün bulunamadı [OK]", Uyari());
        // An unknown barcode is also written to jalvonix.log in the app folder.
        Assert.Contains("Ürün bulunamadı", File.ReadAllText(Path.Combine(Klasor, "jalvonix.log")));
    }

    [Fact]
    public void Kamera_OkunanUrunuYukler_BosOkumaUyarir_TarayiciKapanir()
    {
        var barkod = Ac();
        Ekran.Dokun("camera.png");
        Assert.Equal("Barkod Okut", Sayfa);
        Ekran.Dokun("Kamera", barkod);
        Assert.Equal("Ürün Detay", Sayfa);
        Assert.Contains("Detay Ürün Test", Ekran.Yazi());

        Ekran.Dokun("camera.png");
        Ekran.Dokun("Kamera");
        Assert.Equal("Hata: Barkod okunamadı [Tamam]", Uyari());
        Assert.Equal("Ürün Detay", Sayfa);
    }

    [Fact]
    public void UrunListesi_SecilenUrunuYukler_MiktarVeFiyatSekmeleri()
    {
        var barkod = Ac();
        ListedenSec("liste.png", barkod);
        Assert.Contains($"Barkodlar={barkod}  UrunAdi=Detay Ürün  Miktar=10", Ekran.Yazi());
        Ekran.Sec("Sekmeler", 2);
        Assert.Contains("Baslik=Alış  Fiyat=10", Ekran.Yazi());
        Assert.Contains("Baslik=Satış  Fiyat=15", Ekran.Yazi());
    }

    [Fact]
    public void Islem_DosyalarStokGirisCikisVeSevk()
    {
        var barkod = Ac();
        var klasor = Path.Combine(Klasor, $"Depolama_{StokId(barkod)}");
        Ekran.Dokun("Barkod", barkod);
        Ekran.Sec("Sekmeler", 3);
        Islem(0, "4");
        // Ortak Dosya needs a file picked from the list on tab 1 first; the test picks row 1 and
        // goes back to tab 3.
        Assert.Contains("Lütfen önce listeden mevcut dosyalarımızdan birini seçiniz", Uyari());
        Ekran.Sec("Sekmeler", 1);
        Ekran.Sec("Liste (", 1);
        Ekran.Sec("Sekmeler", 3);

        Islem(0, "4");
        Assert.Contains("Ortak dosya başarılı", Uyari());
        // Each action writes a text file named by its quantity, starting with the barcode; a
        // second Ortak Dosya with the same quantity 4 would reuse 4.txt and is refused.
        Assert.Equal(new[] { barkod, "Detay Ürün" }, File.ReadAllLines(Path.Combine(klasor, "4.txt")).Take(2));
        Islem(0, "4");
        Assert.Contains("Aynı isimde bir dosya zaten mevcut", Uyari());
        Islem(2, "6");
        Assert.Contains("Etiket listesi başarılı", Uyari());
        Assert.Equal(barkod, File.ReadAllLines(Path.Combine(klasor, "6.txt"))[0]);

        Ekran.Sec("Stok G.Ç.İşlemi", 1);
        Islem(3, "5");
        Assert.Contains("Stok güncelleme fişi başarılı", Uyari());
        // A stock in of 5 gives 10 + 5 = 15, and the stock out of 3 below gives 15 − 3 = 12.
        Assert.Equal(15, Stok(barkod));
        Ekran.Sec("Stok G.Ç.İşlemi", 2);
        Islem(3, "3");
        Uyari();
        Assert.Equal(12, Stok(barkod));

        // An empty quantity gets the message the server gives for a quantity not above zero.
        Islem(1, "\"\"");
        Assert.Contains("Miktar sıfırdan büyük olmalı", Uyari());
        // Shipping 2 takes 12 to 10 and returns to Ürünler; the server's movement list then holds
        // a Sevk of 2 with result 10.
        Islem(1, "2");
        Assert.Contains("Sevk başarılı", Uyari());
        Assert.Equal("Ürünler", Sayfa);
        Assert.Equal(10, Stok(barkod));
        var hareketler = Api("urun/hareketlistesi", new { stokid = StokId(barkod), bastarih = DateTime.Today, bittarih = DateTime.Today })["data"]!;
        Assert.Contains(hareketler, h => (string)h["islem"] == "Sevk" && (decimal)h["miktar"] == 2 && (string)h["sonuc"] == "10");
    }

    [Fact]
    public void Hareket_TarihAraligiTarihleriKurar_SatirlariYeniler()
    {
        var barkod = Ac();
        Ekran.Dokun("Barkod", barkod);
        Ekran.Sec("Sekmeler", 4);
        // Range option 3 sets the last seven days up to today, which hold only the opening Giriş
        // with stock 10.
        Ekran.Sec("Tarih Aralığı", 3);
        var ekran = Ekran.Yazi();
        Assert.Contains($"Başlangıç Tarihi: {DateTime.Today.AddDays(-7):dd.MM.yyyy}", ekran);
        Assert.Contains($"Bitiş Tarihi: {DateTime.Today:dd.MM.yyyy}", ekran);
        Assert.Contains("Liste (1 satır)", ekran);
        Assert.Contains("AyrintiIslem=Giriş - 10", ekran);

        // A stock out of 4 sent to the server directly, with skgislemid not 0, is recorded as
        // Çıkış leaving 6; picking a range again reloads the rows.
        Api("urun/stokgc", new { stokid = StokId(barkod), skgislemid = 1, miktar = 4 });
        Ekran.Sec("Tarih Aralığı", 1);
        Assert.Contains("Liste (2 satır)", Ekran.Yazi());
        Assert.Contains("AyrintiIslem=Çıkış - 6", Ekran.Yazi());
    }
}
