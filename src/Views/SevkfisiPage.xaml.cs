/*
 * Each save or delete is awaited in full before Listele reloads the grid from the phone database,
 * so a new or removed line shows at once. Unlike OrtakdosyaPage, this page shows no count or
 * total.
 */
using DevExpress.Maui.Editors;
using JalvoNix.Models;

namespace JalvoNix.Views;

/// <summary>
/// The shipment slip: each barcode read from the product cache adds its own line, kept on the phone.
/// </summary>
public partial class SevkfisiPage : OnbellekOkumaSayfasi
{
    public SevkfisiPage()
    {
        InitializeComponent();
        Listele();
    }

    async void Listele()
    {
        datagrid.ItemsSource = await App.nhdatabase.GetSevkfisiItemsAsync();
    }

    protected override TextEdit BarkodAlani => EdtBarkod;

    protected override async void Ekle(OnbellekurunModel urun)
    {
        // The quantity is the editor's value cast to int, which drops fractions, or 1 when the
        // editor is empty.
        await App.nhdatabase.SaveSevkfisiItemAsync(new SevkfisiModel
        {
            Stokid = urun.Stokid,
            Barkod = urun.Barkod,
            Urunadi = urun.Urunadi,
            Miktar = (int)(EdtMiktar.Value ?? 1),
            IslemTarihi = DateTime.Now
        });
        Listele();
    }

    private async void OnBtnSilClicked(object sender, EventArgs e)
    {
        if (datagrid.SelectedItem is not SevkfisiModel satir)
        {
            await DisplayAlert("Uyarı", "Lütfen Satır Seçiniz", "OK");
            return;
        }
        await App.nhdatabase.DeleteSevkfisiItemAsync(satir);
        Listele();
    }
}
