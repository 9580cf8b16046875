/*
 * Drives the Ortak Dosya, Sevk Fişi and Günlük Kasa screens through the Uygulama base, after
 * OnBellekIndir has put a newly created server product into the phone's product cache so its
 * barcode can be read. Ortak Dosya merges reads of one product and sums their quantities, while
 * Sevk Fişi keeps one row per read and keeps its list when the screen is left and reopened.
 */
namespace JalvoNix.Tests;

/// <summary>Ortak Dosya and Sevk Fişi on the product cache, and Günlük Kasa.</summary>
public class DosyaTests : Uygulama
{
    /// <summary>Logs in with a new product on the server and downloads the cache; returns its barcode.</summary>
    string OnBellekIndir()
    {
        var barkod = UrunOlustur("Dosya Ürünü");
        GirisYap();
        Ekran.Dokun("ÖnBellek Ürünler");
        // The first alert is the download question, accepted; the second is the download's closing
        // alert, dismissed.
        Uyari(kabul: true);
        Uyari();
        return barkod;
    }

    [Fact]
    public void OrtakDosya_OkunanUrunEklenir_AyniUrunBirlesir_SayiToplamSilTemizle()
    {
        var barkod = OnBellekIndir();
        Ekran.Dokun("Ortak Dosya");
        // The quantity is typed before each read: 3 for the new product, 4 for 8690000000011 and 2
        // for the camera read of the new product, so it merges to 3 + 2 = 5 beside Çay at 4, two
        // records totalling 9.
        Ekran.Dokun("Miktar", "3");
        Ekran.Dokun("Barkod", barkod);
        Ekran.Dokun("Miktar", "4");
        Ekran.Dokun("Barkod", "8690000000011");
        Ekran.Dokun("Miktar", "2");
        Ekran.Dokun("camera.png");
        Ekran.Dokun("Kamera", barkod);
        var ekran = Ekran.Yazi();
        Assert.Contains("Kayıt: 2  Toplam: 9", ekran);
        Assert.Matches(@"\.1 Dosya Ürünü \| 5 \|[^\n]*\n[^\n]*\.2 Çay 1 kg \| 4", ekran);

        Ekran.Dokun("Barkod", "yok-" + barkod);
        Assert.Contains("Ürün Bulunamadı", Uyari());

        // Deleting row 2, Çay with 4, leaves one record of 5.
        Ekran.Sec("Liste (", 2);
        Ekran.Dokun("(Sil)");
        Assert.Contains("Kayıt: 1  Toplam: 5", Ekran.Yazi());
        Ekran.Dokun("(Temizle)");
        Uyari(kabul: true);
        Assert.Contains("Kayıt: 0  Toplam: 0", Ekran.Yazi());
        Assert.Contains("Liste (0 satır)", Ekran.Yazi());
    }

    [Fact]
    public void SevkFisi_HerOkumaSatirEkler_SatirSilinir_ListeKalir()
    {
        var barkod = OnBellekIndir();
        Ekran.Dokun("Sevk Fişi");
        Ekran.Dokun("Barkod", barkod);
        Ekran.Dokun("camera.png");
        Ekran.Dokun("Kamera", barkod);
        // Three reads, two of them the same barcode, give three rows, since reads are not merged
        // on this screen.
        Ekran.Dokun("Barkod", "8690000000028");
        Assert.Contains("Liste (3 satır)", Ekran.Yazi());
        // Row 3 is the Şeker read; after deleting it and reopening the screen, only the other two
        // rows remain.
        Ekran.Sec("Liste (", 3);
        Ekran.Dokun("(Sil)");
        Ekran.Komut("back");
        Ekran.Dokun("Sevk Fişi");
        var ekran = Ekran.Yazi();
        Assert.Contains("Liste (2 satır)", ekran);
        Assert.DoesNotContain("Şeker", ekran);
    }

    [Fact]
    public void GunlukKasa_BugununTarihi_SecilenKullanicininNumarasi()
    {
        GirisYap();
        Ekran.Dokun("Günlük Kasa");
        Assert.Contains($"Tarih: {DateTime.Today:dd.MM.yyyy}", Ekran.Yazi());
        Ekran.Sec("Kullanici Adı", 2);
        Assert.Equal("Hata: 2 [OK]", Uyari());
    }
}
