using CommunityToolkit.Maui.Views;
using DevExpress.Maui.Editors;
using JalvoNix.Models;

namespace JalvoNix.Views;

/// <summary>
/// A page that reads a barcode, typed or from the camera, finds it in the product cache and adds it.
/// </summary>
public abstract class OnbellekOkumaSayfasi : ContentPage
{
    protected abstract TextEdit BarkodAlani { get; }

    protected abstract void Ekle(OnbellekurunModel urun);

    protected async void BtnKamera_Clicked(object sender, EventArgs e)
    {
        if (await this.ShowPopupAsync(new BarcodeScanDialog()) is string barkod)
        {
            BarkodAlani.Text = barkod;
            Oku(barkod);
        }
    }

    protected void EdtBarkod_KeyDown(object sender, EventArgs e)
    {
        Oku(BarkodAlani.Text);
    }

    async void Oku(string barkod)
    {
        var urun = await App.nhdatabase.GetOnbellekurunBarkodAsync(barkod);
        if (urun == null)
        {
            await DisplayAlert("Hata", "Ürün Bulunamadı", "OK");
            return;
        }
        Ekle(urun);
        BarkodAlani.Text = string.Empty;
    }
}
