/*
 * Menu page whose four button handlers each push a product-related page onto the navigation stack.
 * Each tap builds a new page instance, so repeated taps stack separate copies.
 */
using System.Net.Http.Json;
using System.Net.Http.Headers;
using JalvoNix.Lib;
using JalvoNix.Models;
using System.Net.Http;
using Newtonsoft.Json;
namespace JalvoNix.Views;

public partial class UrunlerPage : ContentPage
{
    public UrunlerPage()
    {
        InitializeComponent();
    }
    private async void OnBtnUrunEkle(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new UruneklePage());
    }
    private async void OnBtnUrunHareketi(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new UrunhareketiPage());
    }
    private async void OnBtnEtiketListesi(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new UrunetiketlistesiPage());
    }
    private async void OnBtnUrunDetay(object sender, EventArgs e)
    {
        // The detail page is always opened with 0 as its constructor argument.
        await Navigation.PushAsync(new UrundetayPage(0));
    }
}
