/*
 * Every change to the table, a save or a delete, hands its own task for the count and total to
 * Listele. Listele awaits that task, shows both numbers, then reloads the grid, so the display
 * follows the database after each step.
 */
using DevExpress.Maui.Editors;
using JalvoNix.Models;

namespace JalvoNix.Views;

/// <summary>
/// The shared file: a barcode read from the product cache adds its quantity, merged by product, and
/// the line count and total are shown.
/// </summary>
public partial class OrtakdosyaPage : OnbellekOkumaSayfasi
{
    public OrtakdosyaPage()
    {
        InitializeComponent();
        Listele(App.nhdatabase.GetOrtakdosyalistesayi());
    }

    async void Listele(Task<OrtakdosyalistesayiModel> sayiToplam)
    {
        var sonuc = await sayiToplam;
        EdtSayiToplam.Text = $"Kayıt: {sonuc.Sayi}  Toplam: {sonuc.ListeToplam}";
        datagrid.ItemsSource = await App.nhdatabase.GetOrtakdosyaItemsAsync();
    }

    protected override TextEdit BarkodAlani => EdtBarkod;

    protected override void Ekle(OnbellekurunModel urun)
    {
        // The quantity editor's value is cast to int, which drops any fraction (2.7 gives 2), and
        // an empty editor counts as 1.
        Listele(App.nhdatabase.SaveOrtakdosyaItemAsync(new OrtakdosyaModel
        {
            Stokid = urun.Stokid,
            Barkod = urun.Barkod,
            Urunadi = urun.Urunadi,
            Miktar = (int)(EdtMiktar.Value ?? 1),
            IslemTarihi = DateTime.Now
        }));
    }

    private async void OnBtnSilClicked(object sender, EventArgs e)
    {
        if (datagrid.SelectedItem is not OrtakdosyaModel satir)
        {
            await DisplayAlert("Uyarı", "Lütfen Satır Seçiniz", "OK");
            return;
        }
        Listele(App.nhdatabase.DeleteOrtakdosyaItemAsync(satir));
    }

    private async void OnBtnTemizleClicked(object sender, EventArgs e)
    {
        if (await DisplayAlert("Onay", "Liste temizlensin mi?", "Evet", "Hayır"))
        {
            // Clearing finishes before the count is read, so the summary shows the emptied table.
            await App.nhdatabase.ClearTableOrtakdosyaAsync();
            Listele(App.nhdatabase.GetOrtakdosyalistesayi());
        }
    }
}
