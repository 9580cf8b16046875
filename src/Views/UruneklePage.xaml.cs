/*
 * Page for creating a product record: it checks connectivity and the required name, builds an
 * UrunKaydetRequest from the editors and posts it as JSON to the "urun/create" endpoint with the
 * bearer token from GblVrbs.nhuser. On success the page pops off the navigation stack. On failure
 * it shows the server's error or the exception message. The barcode button fills the barcode
 * editor from a scan popup before saving.
 */
using CommunityToolkit.Maui.Views;
using DevExpress.Maui.DataGrid;
using JalvoNix.Lib;
using Newtonsoft.Json;
using System.Net.Http.Headers;


namespace JalvoNix.Views;

public partial class UruneklePage : ContentPage
{
    public UruneklePage()
	{
		InitializeComponent();
	}

    private async void OnKaydetClicked(object sender, EventArgs e)
    {
        // Connectivity is checked before any field validation, so an offline device sees this
        // alert even when the name is empty.
        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
        {
            await DisplayAlert("Hata", "Mobil cihazınız İnternete bağlı olmadığından devam edemezsiniz!", "OK");
            return;
        }
        // Only the product name is required. The other editors may be empty and are sent as they
        // are, or with the defaults below.
        if (string.IsNullOrWhiteSpace(EdtUrunadi.Text))
        {
            await this.DisplayAlert("Hata", "Lütfen Ürün Adını Giriniz", "OK");
            EdtUrunadi.Focus();
            return;
        }
        // A blank unit becomes "Adet". KdvOran parses the picker's text: "18" gives 18, while no
        // selection or non-numeric text gives 0. Empty price editors send 0, converted from
        // decimal to double.
        var model = new UrunKaydetRequest
        {
            Urunadi = EdtUrunadi.Text,
            Stokgrubu = EdtStokgrubu.Text,
            Barkod = EdtBarkod.Text,
            Birim = !string.IsNullOrWhiteSpace(EdtBirim.Text) ? EdtBirim.Text : "Adet",
            KdvOran = int.TryParse(EdtKdvOran.SelectedItem?.ToString(), out var kdv) ? kdv : 0,
            Kdvdurumu = EdtKdvDurumu.SelectedItem?.ToString(),
            Alisfiyati = (double)(EdtAlisFiyati.Value ?? 0m),
            Satisfiyati = (double)(EdtSatisFiyati.Value ?? 0m),
            Kullaniciid = GblVrbs.nhuser.KullaniciId
        };
        // The using declarations dispose the client and handler when the method exits, including
        // after the early returns and the catch.
        using var handler = new App.HttpClientHandlerWithSSL();
        using var client = new HttpClient(handler);
        try
        {
            var jsonContent = new StringContent(JsonConvert.SerializeObject(model), System.Text.Encoding.UTF8, "application/json");
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", GblVrbs.nhuser.Token);
            // The path is joined by plain concatenation, so any separator between it and the base
            // URL must come from nhBaseURL.
            var response = await client.PostAsync(GblVrbs.nhBaseURL + "urun/create", jsonContent);
            if (response.IsSuccessStatusCode)
            {
                // Success closes the page without reading the response body.
                await Navigation.PopAsync();
                return;
            }
            // The body is decoded as UTF-8 whatever charset the response declares.
            var responseContentBytes = await response.Content.ReadAsByteArrayAsync();
            var responseContentString = System.Text.Encoding.UTF8.GetString(responseContentBytes);
            var nhResponse = JsonConvert.DeserializeObject<Models.NhResponseModel>(responseContentString);
            // For example, an empty body deserializes to null, which gives the generic failure
            // message.
            if (nhResponse == null)
            {
                await DisplayAlert("Hata", "Kaydetme İşlemi Başarısız", "OK");
                EdtUrunadi.Focus();
                return;
            }
            if (!nhResponse.Status)
            {
                await DisplayAlert("Hata", nhResponse.Error, "OK");
                EdtUrunadi.Focus();
                return;
            }
        }
        catch (Exception ex)
        {
            // This catches network errors and JSON that cannot be parsed, showing the exception
            // text without moving focus.
            await DisplayAlert("Hata", ex.Message, "OK");
            return;
        }
    }

    private async void OnBtnBarkodClicked(object sender, EventArgs e)
    {
        var popup = new BarcodeScanDialog();
        // The "as string" cast gives null for a dismissed popup or a non-string result, and the
        // barcode is left unchanged.
        var result = await this.ShowPopupAsync(popup) as string;
        if (result is not null)
        {
            EdtBarkod.Text = result;
            EdtStokgrubu.Focus();
        }
    }

    /// <summary>
    /// The JsonProperty attributes serialize the properties under lowercase keys, such as "urunadi"
    /// and "kullaniciid".
    /// </summary>
    public class UrunKaydetRequest
    {
        [JsonProperty("urunadi")]
        public string Urunadi { get; set; }

        [JsonProperty("stokgrubu")]
        public string Stokgrubu { get; set; }

        [JsonProperty("barkod")]
        public string Barkod { get; set; }

        [JsonProperty("birim")]
        public string Birim { get; set; }

        [JsonProperty("kdvoran")]
        public int KdvOran { get; set; }

        [JsonProperty("kdvdurumu")]
        public string Kdvdurumu { get; set; }

        [JsonProperty("alisfiyati")]
        public double Alisfiyati { get; set; }

        [JsonProperty("satisfiyati")]
        public double Satisfiyati { get; set; }

        [JsonProperty("kullaniciid")]
        public int Kullaniciid { get; set; }
    }
}
