/*
 * A MAUI page that builds a list of products for labels. The user picks a product from a list
 * dialog, by camera scan or by typing a barcode. Each path calls UrunCagir, which stores the
 * lookup in _urunResponse and shows the product's name and stock. The add button needs that stored
 * product and internet access. It posts the product, the quantity and the signed-in user's point
 * and id to the server, and on success appends a numbered row and clears the selection. Failures
 * show an alert with the server's error or the exception message.
 */
using DevExpress.Maui.Core;
using Newtonsoft.Json;
using System.Text;
using CommunityToolkit.Maui.Views;
using JalvoNix.Models;
using JalvoNix.Lib;

namespace JalvoNix.Views;

public partial class UrunetiketlistesiPage : ContentPage
{
    /// <summary>
    /// The last looked-up product. Null means nothing is selected, which makes the add button
    /// refuse. UrunCagir sets it, and a successful add clears it.
    /// </summary>
    UrunResponseModel _urunResponse;
    /// <summary>
    /// Rows shown in EtiketListesiView. This code only adds to it and never removes rows.
    /// </summary>
    List<EtiketListesiModel> _etiketlistesiItems;
    /// <summary>
    /// Running row number, raised only after a successful post, so the first row gets Sirano 1 and
    /// failed posts leave no gaps.
    /// </summary>
    int _count;
    private class EtiketListesiModel
    {
        public int Sirano { get; set; }
        public string Barkod { get; set; }
        public string Urunadi { get; set; }
        public int StokId { get; set; }
        /// <summary>
        /// Holds the integer quantity that was sent, as text, so 2.7 entered shows as "2".
        /// </summary>
        public string Miktar { get; set; }
    }
    public UrunetiketlistesiPage()
	{
		InitializeComponent();
        _etiketlistesiItems = new List<EtiketListesiModel>();

    }
    private async void BtnUrunListesi_Clicked(object sender, EventArgs e)
    {
        var dialog = new UrunListesiDialog();
        var result = await this.ShowPopupAsync(dialog);
        // The popup returns a boxed object. Only an int counts as a stock id; closing the dialog
        // without one does nothing.
        if (result is int stokId)
        {
            // An empty barcode is passed so the lookup goes by the chosen stock id.
            UrunCagir("", stokId);
        }
    }
    private async void BtnKamera_Clicked(object sender, EventArgs e)
    {
        BarcodeScanDialog barcodescanDialog = new BarcodeScanDialog();
        // The cast gives null when the scan is cancelled or returns something other than a string.
        var result = await this.ShowPopupAsync(barcodescanDialog) as string;
        if (result != null)
        {
            EdtBarkod.Text = result;
            UrunCagir(result,0);
        }
    }
    private async void EdtBarkod_KeyDown(object sender, EventArgs e)
    {
        // Looks up whatever text the editor holds when the event fires, with stock id 0, as the
        // camera path does.
        UrunCagir(EdtBarkod.Text,0);
    }

    async void UrunCagir(string barkod, int stokid)
    {
        // The handlers call this without awaiting it, so _urunResponse changes only once the
        // lookup returns.
        _urunResponse = await GblFunc.UrunCagir(barkod, stokid);
        if (_urunResponse != null)
        {
            EdtUrunAdi.Text = _urunResponse.Urunadi;
            // Two decimals, so a stock of 12.5 shows as "12.50".
            EdtMevcut.Text = _urunResponse.Miktar.ToString("0.00");
        }
        else
        {
            // A failed lookup leaves _urunResponse null, so a later add is refused until a product
            // is found.
            EdtUrunAdi.Text = "";
            EdtMevcut.Text = "";
            await DisplayAlert("Hata", $"Ürün Bulunamadı", "OK");
        }
    }
    private async void OnBtnAddClicked(object sender, EventArgs e)
    {
        if (_urunResponse == null)
        {
            await DisplayAlert("Hata", $"Lütfen Ürün Seçiniz", "OK");
            return;
        }
        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
        {
            await DisplayAlert("Hata", $"Mobil cihazınız İnternete bağlı olmadığından devam edemezsiniz!", "OK");
            return;
        }

        // The quantity comes from the numeric editor and is truncated to an int, so 2.7 is sent as
        // 2; an empty editor sends 0, which the server refuses.
        var model = new EtiketListesiRequestModel
        {
            Barkod = _urunResponse.Barkod,
            StokId = _urunResponse.Id,
            Miktar = (int)(EdtMiktar.Value ?? 0),
            Islemnoktasi = GblVrbs.nhuser.IslemNoktasi,
            Kullaniciid = GblVrbs.nhuser.KullaniciId,
        };

        using (var handler = new App.HttpClientHandlerWithSSL())
        {
            using (var httpClient = new HttpClient(handler))
            {
                try
                {
                    var content = new StringContent(JsonConvert.SerializeObject(model), System.Text.Encoding.UTF8, "application/json");
                    // A new client is built on each click, so headers are set fresh every time
                    // with the user's current token.
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", GblVrbs.nhuser.Token);
                    var response = await httpClient.PostAsync(GblVrbs.nhBaseURL + "urun/etiketlistesiadd", content);
                    if (response.IsSuccessStatusCode)
                    {
                        _count = _count + 1;
                        EtiketListesiModel etiketListesiModel = new EtiketListesiModel()
                        {
                            Sirano = _count,
                            Barkod = _urunResponse.Barkod,
                            Urunadi = _urunResponse.Urunadi,
                            StokId = _urunResponse.Id,
                            Miktar = model.Miktar.ToString(),
                        };
                        _etiketlistesiItems.Add(etiketListesiModel);
                        // Assigns a new copy of the list so the view receives a new source; the
                        // backing list itself is kept.
                        EtiketListesiView.ItemsSource = _etiketlistesiItems.ToList();
                        // Clearing the selection makes the user look up a product again before the
                        // next add, so the same row isn't added twice.
                        _urunResponse = null;
                        EdtBarkod.Text = string.Empty;
                        EdtMevcut.Text = string.Empty;
                        EdtUrunAdi.Text = string.Empty;
                        EdtBarkod.Focus();
                    }
                    else
                    {
                        var responseBytes = await response.Content.ReadAsByteArrayAsync();
                        var responseString = Encoding.UTF8.GetString(responseBytes);
                        // A non-success body is read as UTF-8 and parsed. Null gives a generic
                        // alert, and Status false shows the server's Error text.
                        NhResponseModel nhResponse = JsonConvert.DeserializeObject<NhResponseModel>(responseString);
                        if (nhResponse == null)
                        {
                            await DisplayAlert("Hata", $"Kaydetme İşlemi Başarısız", "OK");
                            return;
                        }
                        else if (nhResponse.Status == false)
                        {
                            await DisplayAlert("Hata", nhResponse.Error, "OK");
                            return;
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Network or parsing errors land here, and no row is added.
                    await DisplayAlert("Hata", ex.Message, "OK");
                    return;
                }
            }
        }
    }
}
