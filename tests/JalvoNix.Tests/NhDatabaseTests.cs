/*
 * Tests NhDatabase directly, each test on a new database file in the temp folder, for the merge
 * rules of the Ortak Dosya list and the barcode rules of the product cache.
 */
using JalvoNix.Models;
using JalvoNix.Services;

namespace JalvoNix.Tests;

public class NhDatabaseTests
{
    static NhDatabase YeniVeritabani() => new(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db3"));

    [Fact]
    public async Task OrtakDosya_AyniUrunYeniTarihleBirlesir_SayiVeToplamVerir()
    {
        var db = YeniVeritabani();
        var bos = await db.GetOrtakdosyalistesayi();
        Assert.Equal((0, 0), (bos.Sayi, bos.ListeToplam));

        var t = new DateTime(2026, 5, 1, 10, 0, 0);
        await db.SaveOrtakdosyaItemAsync(new OrtakdosyaModel { Stokid = 1, Miktar = 3, IslemTarihi = t });
        await db.SaveOrtakdosyaItemAsync(new OrtakdosyaModel { Stokid = 2, Miktar = 4, IslemTarihi = t.AddMinutes(1) });
        // The second save of Stokid 1 merges with the first: its quantity becomes 3 + 2 = 5 and
        // its date the later one, while the list keeps first-insert order 1, 2, giving 2 rows
        // totalling 9.
        var sonuc = await db.SaveOrtakdosyaItemAsync(new OrtakdosyaModel { Stokid = 1, Miktar = 2, IslemTarihi = t.AddMinutes(2) });

        Assert.Equal((2, 9), (sonuc.Sayi, sonuc.ListeToplam));
        var liste = await db.GetOrtakdosyaItemsAsync();
        Assert.Equal(new[] { 1, 2 }, liste.Select(x => x.Stokid));
        Assert.Equal((5, t.AddMinutes(2)), (liste[0].Miktar, liste[0].IslemTarihi));
    }

    [Fact]
    public async Task OnBellek_BarkodBirKezKaydedilir_EksiBirSiler_EnYuksekVersiyon()
    {
        var db = YeniVeritabani();
        Assert.Equal(0, await db.GetOnbellekurunVersiyon());
        await db.SaveOnbellekurunItemAsync(new OnbellekurunModel { Stokid = 5, Barkod = "111", Urunadi = "A", Versiyon = 3 });
        // The repeated barcode 111 keeps the first record, name A and version 3, and the empty
        // barcode is not stored, so only two rows count and the highest version is 7, not 9 or 8.
        await db.SaveOnbellekurunItemAsync(new OnbellekurunModel { Stokid = 5, Barkod = "111", Urunadi = "A2", Versiyon = 9 });
        await db.SaveOnbellekurunItemAsync(new OnbellekurunModel { Stokid = 6, Barkod = "222", Urunadi = "B", Versiyon = 7 });
        await db.SaveOnbellekurunItemAsync(new OnbellekurunModel { Stokid = 8, Barkod = "", Urunadi = "C", Versiyon = 8 });

        Assert.Equal(2, await db.GetOnbellekurunCount());
        Assert.Equal(7, await db.GetOnbellekurunVersiyon());
        Assert.Equal("A", (await db.GetOnbellekurunBarkodAsync("111")).Urunadi);

        // Stokid -1 removes the record with that barcode.
        await db.SaveOnbellekurunItemAsync(new OnbellekurunModel { Stokid = -1, Barkod = "111" });
        Assert.Null(await db.GetOnbellekurunBarkodAsync("111"));
        Assert.Equal(1, await db.GetOnbellekurunCount());
    }
}
