/*
 * UI-driven tests for the product sub-screens. Each test logs in, opens a sub-screen from the
 * Ürünler menu and drives it with Ekran taps and selections. It then checks the visible text, the
 * alert text returned by Uyari and the current Sayfa. Most tests first create a product with
 * UrunOlustur and reuse its returned barcode. Adding a "yok-" prefix to that barcode gives a
 * lookup the screen reports as Ürün Bulunamadı.
 */
namespace JalvoNix.Tests;

/// <summary>Ürünler: Ürün Ekle, Etiket Listesi, Ürün Hareketi.</summary>
public class UrunTests : Uygulama
{
    /// <summary>
    /// Logs in, opens the Ürünler menu and then taps the given sub-screen label, in that order, so
    /// every test starts from the same place.
    /// </summary>
    void Ac(string kutu)
    {
        GirisYap();
        Ekran.Dokun("Ürünler");
        Ekran.Dokun(kutu);
    }

    [Fact]
    public void UrunEkle_KameraBarkodu_KaydederVeKapanir_SeciciVeBarkodBulur()
    {
        Ac("Ürün Ekle");
        // "K" plus the first 12 hex characters of a new GUID makes a 13-character barcode, so
        // repeated runs don't clash with products saved earlier.
        var barkod = "K" + Guid.NewGuid().ToString("N")[..12];
        Ekran.Dokun("camera.png");
        Ekran.Dokun("Kamera", barkod);
        Assert.Contains($"Barkod: {barkod}", Ekran.Yazi());
        Ekran.Dokun("Ürün Adı", "Kameralı Ürün " + barkod);
        Ekran.Dokun("(Kaydet)");
        // After a successful save the add screen closes and the page returns to Ürünler.
        Assert.Equal("Ürünler", Sayfa);

        Ekran.Dokun("Etiket Listesi");
        Ekran.Dokun("Barkod", barkod);
        Assert.Contains("Kameralı Ürün " + barkod, Ekran.Yazi());
        // The product is found by barcode and also through the picker list search, whose rows show
        // Urunadi=.
        Ekran.Dokun("liste.png");
        Ekran.Dokun("Ara", barkod);
        Ekran.Dokun("(Listele)");
        Assert.Contains($"Urunadi=Kameralı Ürün {barkod}", Ekran.Yazi());
    }

    [Fact]
    public void UrunEkle_BosAdUyarisi_KullanilmisBarkodSunucuHatasi()
    {
        Ac("Ürün Ekle");
        Ekran.Dokun("(Kaydet)");
        Assert.Contains("Lütfen Ürün Adını Giriniz", Uyari());
        Ekran.Dokun("Ürün Adı", "İkinci Çay");
        // This barcode must already belong to a product in the test data; the save is rejected
        // with an error alert and the add screen stays open.
        Ekran.Dokun("Barkod", "8690000000011");
        Ekran.Dokun("(Kaydet)");
        Assert.Equal("Hata: 8690000000011 barkodlu ürün zaten var [OK]", Uyari());
        Assert.Equal("Ürün Ekle", Sayfa);
    }

    [Fact]
    public void EtiketListesi_BarkodAdVeStokGosterir_EkleSatirEklerVeTemizler()
    {
        var barkod = UrunOlustur("Etiketli Ürün", giris: 12);
        Ac("Etiket Listesi");
        Ekran.Dokun("Barkod", barkod);
        Assert.Contains("Etiketli Ürün", Ekran.Yazi());
        // 12.00 is the stock from giris: 12.
        Assert.Contains("12.00", Ekran.Yazi());
        Ekran.Dokun("Miktar", "3");
        Ekran.Dokun("(Listeye Ekle)");
        var ekran = Ekran.Yazi();
        Assert.Contains("Liste (1 satır)", ekran);
        Assert.Contains(".1 Etiketli Ürün | 3", ekran);
        // Adding the row clears the barcode field and removes the shown stock.
        Assert.Contains("Barkod: \n", ekran.ReplaceLineEndings("\n"));
        Assert.DoesNotContain("12.00", ekran);
    }

    [Fact]
    public void EtiketListesi_SeciciVeKameraUrunGosterir_HataYollari()
    {
        var barkod = UrunOlustur("Seçilen Ürün", giris: 4);
        Ac("Etiket Listesi");
        Ekran.Dokun("(Listeye Ekle)");
        Assert.Contains("Lütfen Ürün Seçiniz", Uyari());
        Ekran.Dokun("Barkod", "yok-" + barkod);
        Assert.Contains("Ürün Bulunamadı", Uyari());

        ListedenSec("liste.png", barkod);
        Assert.Contains("Seçilen Ürün", Ekran.Yazi());
        Ekran.Dokun("Miktar", "0");
        Ekran.Dokun("(Listeye Ekle)");
        Assert.Equal("Hata: Miktar en az 1 olmalı [OK]", Uyari());
        // Two quote characters enter an empty quantity, which gets the same minimum-quantity error
        // as 0.
        Ekran.Dokun("Miktar", "\"\"");
        Ekran.Dokun("(Listeye Ekle)");
        Assert.Equal("Hata: Miktar en az 1 olmalı [OK]", Uyari());

        Ekran.Dokun("Barkod", "yok-" + barkod);
        Uyari();
        Ekran.Dokun("camera.png");
        Ekran.Dokun("Kamera", barkod);
        Assert.Contains("Seçilen Ürün", Ekran.Yazi());
        Assert.Contains("4.00", Ekran.Yazi());
    }

    [Fact]
    public void UrunHareketi_YilBasindanBugune_TarihAraligiYeniler()
    {
        var barkod = UrunOlustur("Hareketli Ürün", giris: 7);
        Ac("Ürün Hareketi");
        Ekran.Dokun("Barkod", barkod);
        var ekran = Ekran.Yazi();
        // The default range runs from 1 January of this year to today, and the product's initial
        // stock entry shows as one Giriş row.
        Assert.Contains($"Başlangıç Tarihi: 01.01.{DateTime.Today.Year}", ekran);
        Assert.Contains($"Bitiş Tarihi: {DateTime.Today:dd.MM.yyyy}", ekran);
        Assert.Contains("Liste (1 satır)", ekran);
        Assert.Contains("Giriş | ", ekran);

        // Adds a second movement for the product's stock id through the API, so the next reload
        // lists two rows.
        Api("urun/stokgc", new { stokid = StokId(barkod), skgislemid = 1, miktar = 2 });
        // Option 2 selects the current month: on 15 March the range is 01.03 to 31.03, computed as
        // 1 April minus one day.
        Ekran.Sec("Tarih Aralığı", 2);
        ekran = Ekran.Yazi();
        var ay = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        Assert.Contains($"Başlangıç Tarihi: {ay:dd.MM.yyyy}", ekran);
        Assert.Contains($"Bitiş Tarihi: {ay.AddMonths(1).AddDays(-1):dd.MM.yyyy}", ekran);
        Assert.Contains("Liste (2 satır)", ekran);
        Ekran.Sec("Tarih Aralığı", 3);
        // Option 3 starts seven days before today.
        Assert.Contains($"Başlangıç Tarihi: {DateTime.Today.AddDays(-7):dd.MM.yyyy}", Ekran.Yazi());

        Ekran.Dokun("Barkod", "yok-" + barkod);
        Assert.Contains("Ürün Bulunamadı", Uyari());
        ListedenSec("liste.png", barkod);
        Assert.Contains("Hareketli Ürün", Ekran.Yazi());
        Ekran.Dokun("Barkod", "yok-" + barkod);
        Uyari();
        Ekran.Dokun("camera.png");
        Ekran.Dokun("Kamera", barkod);
        Assert.Contains("Hareketli Ürün", Ekran.Yazi());
        Assert.Contains("Liste (2 satır)", Ekran.Yazi());

        Ekran.Dokun("Barkod", "yok-" + barkod);
        Uyari();
        // Once a lookup has failed, changing the range gives a product-selection warning instead
        // of reloading the list.
        Ekran.Sec("Tarih Aralığı", 1);
        Assert.Contains("Lütfen Ürün Seçiniz", Uyari());
    }
}
