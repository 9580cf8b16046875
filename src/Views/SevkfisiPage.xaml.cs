using CommunityToolkit.Maui.Views;
using JalvoNix.Models;

namespace JalvoNix.Views;

/// <summary>
/// The shipment slip: each barcode read from the product cache adds its own line, kept on the phone.
/// </summary>
public partial class SevkfisiPage : ContentPage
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

    private async void BtnKamera_Clicked(object sender, EventArgs e)
    {
        if (await this.ShowPopupAsync(new BarcodeScanDialog()) is string barkod)
        {
            EdtBarkod.Text = barkod;
            Ekle(barkod);
        }
    }

    private void EdtBarkod_KeyDown(object sender, EventArgs e)
    {
        Ekle(EdtBarkod.Text);
    }

    async void Ekle(string barkod)
    {
        var urun = await App.nhdatabase.GetOnbellekurunBarkodAsync(barkod);
        if (urun == null)
        {
            await DisplayAlert("Hata", "Ürün Bulunamadı", "OK");
            return;
        }
        await App.nhdatabase.SaveSevkfisiItemAsync(new SevkfisiModel
        {
            Stokid = urun.Stokid,
            Barkod = urun.Barkod,
            Urunadi = urun.Urunadi,
            Miktar = (int)(EdtMiktar.Value ?? 1),
            IslemTarihi = DateTime.Now
        });
        EdtBarkod.Text = string.Empty;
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
