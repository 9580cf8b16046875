/*
 * Checks the customer screens under the Müşteriler tile against the test server's customer
 * records: adding a customer, the card found by search, and a customer's movements over a date
 * range.
 */
namespace JalvoNix.Tests;

/// <summary>Müşteriler: Müşteri Ekle, Müşteri Kartı, Müşteri Hareketi.</summary>
public class MusteriTests : Uygulama
{
    void Ac(string kutu)
    {
        GirisYap();
        Ekran.Dokun("Müşteriler");
        Ekran.Dokun(kutu);
    }

    [Fact]
    public void MusteriEkle_KaydederVeKapanir_SeciciBulur()
    {
        Ac("Musteri Ekle");
        // A random code keeps reruns against the same running server clear of its duplicate-code
        // refusal.
        var kodu = "K" + Guid.NewGuid().ToString("N")[..8];
        Ekran.Dokun("Kodu", kodu);
        Ekran.Dokun("Ünvanı", "Deneme Ticaret " + kodu);
        Ekran.Dokun("Telefon", "05550000000");
        Ekran.Dokun("(Kaydet)");
        Assert.Equal("Müşteriler", Sayfa);

        Ekran.Dokun("Musteri Kartı");
        ListedenSec("(Müşteri Seç)", kodu);
        Assert.Contains($"Ünvanı: Deneme Ticaret {kodu}", Ekran.Yazi());
    }

    [Fact]
    public void MusteriEkle_BosUnvanGonderilmez_KullanilmisKodSunucuHatasi()
    {
        Ac("Musteri Ekle");
        Ekran.Dokun("Kodu", "M001");
        Ekran.Dokun("(Kaydet)");
        Assert.Contains("Lütfen Müşteri Ünvanın Giriniz", Uyari());
        // Without a title the form is never sent, so no customer with an empty title turns up in a
        // search for M001.
        Assert.Equal(0, Api("musteri/list", new { ara = "M001" })["data"]!.Count(m => (string)m["unvani"] == ""));

        Ekran.Dokun("Ünvanı", "Başka Firma");
        Ekran.Dokun("(Kaydet)");
        // M001 already exists on the server, which refuses it; the form stays open.
        Assert.Equal("Hata: M001 kodlu müşteri zaten var [OK]", Uyari());
        Assert.Equal("Müşteri Ekle", Sayfa);
    }

    [Fact]
    public void MusteriKarti_AramaListeler_SecilenKartGosterilir()
    {
        Ac("Musteri Kartı");
        Ekran.Dokun("(Müşteri Seç)");
        Ekran.Dokun("Ara", "ege");
        Ekran.Dokun("(Listele)");
        // The server matches ara against code or title, ignoring case, so ege finds only Ege Yapı
        // Market.
        Assert.Contains("Liste (1 satır)", Ekran.Yazi());
        Ekran.Sec("Liste (", 1);
        var ekran = Ekran.Yazi();
        Assert.Equal("Müşteri Kartı", Sayfa);
        foreach (var satir in new[] { "Kodu: M002", "Ünvanı: Ege Yapı Market A.Ş.", "Vergi No: 2345678901", "Bakiye: -340.00", "Döviz: 1" })
            Assert.Contains(satir, ekran);
    }

    [Fact]
    public void MusteriHareketi_SecilenGunlerinHareketleri()
    {
        Ac("Musteri Hareketi");
        // The server keeps movements whose calendar day lies in the range with both ends included,
        // so the collection on 20.03 is listed.
        Ekran.Dokun("Başlangıç Tarihi", "01.03.2026");
        Ekran.Dokun("Bitiş Tarihi", "20.03.2026");
        ListedenSec("(Müşteri Seç)", "M001");
        var ekran = Ekran.Yazi();
        Assert.Contains("Liste (2 satır)", ekran);
        Assert.Contains("Satış Faturası | 02.03.2026 | 1.500,00 | F-0001", ekran);
        Assert.Contains("Tahsilat | 20.03.2026 | -249,50 | T-0001", ekran);
    }
}
