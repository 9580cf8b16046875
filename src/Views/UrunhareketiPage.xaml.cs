/*
 * Looks up a product by typed or scanned barcode, or by a stock id picked from a list dialog, then
 * shows its name and quantity and loads its movement records for a date range into a grid.
 * UrunCagir stores the found product in _urunResponse, and HareketleriGetir needs it: without a
 * product it only shows an alert. The two date editors carry the range. The preset combo rewrites
 * them before triggering a fresh load. Each load posts the stock id and range as JSON to the
 * "urun/hareket" endpoint and binds the returned list to the grid.
 */
using CommunityToolkit.Maui.Views;
using Newtonsoft.Json;
using JalvoNix.Lib;
using JalvoNix.Models;
using System.Text;

namespace JalvoNix.Views;

public partial class UrunhareketiPage : ContentPage
{
    /// <summary>
    /// Holds the last looked-up product. It is replaced on every lookup, including with null when a
    /// lookup finds nothing, which then blocks HareketleriGetir.
    /// </summary>
    UrunResponseModel _urunResponse;
    /// <summary>
    /// Request body. JsonProperty maps each property to a lowercase key, and both dates travel as
    /// yyyy-MM-dd strings.
    /// </summary>
    public class UrunHrkLoadRequest
    {
        [JsonProperty("stokid")]
        public int StokId { get; set; }

        [JsonProperty("tarihbas")]
        public string Tarihbas { get; set; }

        [JsonProperty("tarihson")]
        public string Tarihson { get; set; }
    }
    /// <summary>
    /// Reply shape. Data is bound to the grid before Status is inspected.
    /// </summary>
    public class UrunhrkResponse
    {
     

        [JsonProperty("status")]
        public bool Status { get; set; }

        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("data")]
        public List<UrunHrkModel> Data { get; set; }
    }


    /// <summary>
    /// Last list given to the grid. It becomes null after a non-success HTTP status.
    /// </summary>
    List<UrunHrkModel> urunHrkLists;
    public UrunhareketiPage()
	{		
        InitializeComponent();      
        // The default range starts on January 1 of the current year and ends at the current
        // moment.
        EdtTarihbas.Date = new DateTime(DateTime.Now.Year,1,1);
        EdtTarihson.Date = DateTime.Now;
    }
    private async void OnUrunListesiClicked(object sender, EventArgs e)
    {
        var popup = new UrunListesiDialog();

       var response = await this.ShowPopupAsync(popup);

        int stokid;
        // A null dialog result means nothing was chosen, so no lookup runs. Otherwise the lookup
        // gets the id with an empty barcode, the reverse of the barcode paths, which pass id 0.
        if (response != null)
             stokid = Convert.ToInt32(response);
        else
            return;
        UrunCagir("" ,stokid);
    }
    private async void OnSelectedValue(object sender, EventArgs e)
    {

        var comboBox = sender as DevExpress.Maui.Editors.ComboBoxEdit;
        // With no selection the fallback text is not empty, so it reaches the default case: both
        // dates stay today and a load still runs.
        string secilidegeri = comboBox.SelectedValue?.ToString() ?? "No value selected";
        var tarihbas = DateTime.Today;
        var tarihson = DateTime.Today;

        if (!string.IsNullOrEmpty(secilidegeri))
        {
            switch (secilidegeri)
            {
                case "Bugün":
                    tarihbas = tarihson = DateTime.Today;
                    break;
                // Example: for February of a leap year, the start is the 1st and the first of
                // March minus one day gives the 29th.
                case "Buay":
                    // Ayın başlangıcı
                    tarihbas = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                    // Ayın sonu - bir sonraki ayın ilk gününden bir gün geri
                    tarihson = tarihbas.AddMonths(1).AddDays(-1);
                    break;


                case "Son 1 Hafta":
                    tarihbas = DateTime.Today.AddDays(-7);
                    tarihson = DateTime.Today;
                    break;

                case "Son 15 Gün":
                    tarihbas = DateTime.Today.AddDays(-15);
                    tarihson = DateTime.Today;
                    break;

                case "Son 1 Ay":
                    // AddMonths clamps to the target month's length, so from the 31st of a month
                    // that follows a 30-day month, the start becomes the 30th.
                    tarihbas = DateTime.Today.AddMonths(-1);
                    tarihson = DateTime.Today;
                    break;

                case "Son 3 Ay":
                    tarihbas = DateTime.Today.AddMonths(-3);
                    tarihson = DateTime.Today;
                    break;

                case "Son 6 Ay":
                    tarihbas = DateTime.Today.AddMonths(-6);
                    tarihson = DateTime.Today;
                    break;

                case "Son 1 Yıl":
                    tarihbas = DateTime.Today.AddYears(-1);
                    tarihson = DateTime.Today;
                    break;
                default:

                    break;
            }
            // The editors must be set before the load because HareketleriGetir reads the range
            // from them, not from these locals.
            EdtTarihbas.Date = tarihbas;
            EdtTarihson.Date = tarihson;
            HareketleriGetir();
        }
    }
    private async void HareketleriGetir()
    {
        if (_urunResponse == null)
        {
            await DisplayAlert("Hata", "Lütfen Ürün Seçiniz", "OK");
            return;

        }
        // Errors are reported by kind: request failures, then JSON parse failures, then anything
        // else. The general Exception handler must stay last, since C# rejects a catch placed
        // after one that already covers its type.
        try
        {

            var tarihbas = EdtTarihbas.Date.Value;
            var tarihson = EdtTarihson.Date.Value;
            var requestData = new UrunHrkLoadRequest
            {
                StokId = _urunResponse.Id,
                Tarihbas = tarihbas.ToString("yyyy-MM-dd"),
                Tarihson = tarihson.ToString("yyyy-MM-dd")
            };
            // A new handler and client are built for each load and disposed when it ends.
            using (var handler = new App.HttpClientHandlerWithSSL())
            {
                using (var client = new HttpClient(handler))
                {
                    var content = new StringContent(JsonConvert.SerializeObject(requestData), Encoding.UTF8, "application/json");
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    // The bearer token and base URL come from global state at call time.
                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", GblVrbs.nhuser.Token);
                    var response = await client.PostAsync(GblVrbs.nhBaseURL + "urun/hareket", content);

                    if (response.IsSuccessStatusCode)
                    {
                        // The body is decoded as UTF-8 whatever charset the response declares.
                        var responseBytes = await response.Content.ReadAsByteArrayAsync();
                        UrunhrkResponse urunhrkResponse = JsonConvert.DeserializeObject<UrunhrkResponse>(Encoding.UTF8.GetString(responseBytes));

                        urunHrkLists = urunhrkResponse.Data;
                        datagrid.ItemsSource = urunHrkLists;
                        // A false Status still leaves whatever Data held in the grid, and only
                        // then shows the alert.
                        if (urunhrkResponse.Status == false)
                        {
                            await DisplayAlert("Hata", "Hata", "OK");
                        }
                    }
                    else
                    {
                        // On a non-success status the grid is emptied before the alert.
                        urunHrkLists = null;
                        datagrid.ItemsSource =urunHrkLists;
                        await DisplayAlert("Hata", "sorun var ", "OK");

                    }
                }
            }
        }
        catch (HttpRequestException ex)
        {
            await DisplayAlert("Hata", "Request error: " + ex.Message, "OK");
        }
        catch (JsonException ex)
        {
            await DisplayAlert("Hata", "Parsing error: " + ex.Message, "OK");
        }
        catch (Exception ex)
        {
            await DisplayAlert("Hata", "Unexpected error: " + ex.Message, "OK");
        }
    }
    private async void BtnKamera_Clicked(object sender, EventArgs e)
    {
        var popup = new BarcodeScanDialog();
        // The as cast turns any non-string result into null, which is then ignored.
        var result = await this.ShowPopupAsync(popup) as string;

        if (result != null)
        {
            EdtBarkod.Text = result; // Taranan barkodu göster
            UrunCagir(result, 0);
           
        }
      
    }

    private async void UrunCagir(string barkod, int stokid)
    {

        // Assigned even when null, so a failed lookup discards the previous product.
        _urunResponse = await GblFunc.UrunCagir(barkod, stokid);
        if (_urunResponse != null)
        {
            EdtUrunAdi.Text = _urunResponse.Urunadi;
            // Two-decimal format, e.g. 12.5 shows as 12.50, with the current culture's decimal
            // separator.
            EdtMevcut.Text = _urunResponse.Miktar.ToString("0.00");
            HareketleriGetir();
        }
        else
        {
            EdtUrunAdi.Text = "";
            EdtMevcut.Text = "";
            await DisplayAlert("Hata", "Ürün Bulunamadı", "OK");
        }
    }
    private async void EdtBarkod_KeyDown(object sender, EventArgs e)
    {
        // Runs a lookup on every KeyDown with the current text, even when the text is empty.
        UrunCagir(EdtBarkod.Text, 0);
    }

}
