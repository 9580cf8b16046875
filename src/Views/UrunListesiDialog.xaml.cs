/*
 * Popup that lets the user search products and returns the picked product's ID as the popup
 * result. A search click first checks for internet access, then LoadUrunlerAsync posts the query,
 * fills Urunlists and binds it to the grid. A confirmed tap on a selected grid row closes the
 * popup with that row's ID. Urunlists stays null until the first search that returns a response.
 */
using System.Net.Http;
using CommunityToolkit.Maui.Views;
using DevExpress.Maui.DataGrid;
using Microsoft.Maui.Networking;
using Newtonsoft.Json;
using JalvoNix.Lib;
using JalvoNix.Models;
using System.Text;
using System.Net.Http.Headers;
namespace JalvoNix.Views;

public partial class UrunListesiDialog : Popup
{
	/// <summary>
	/// A search that throws before the assignment below leaves the previous list and grid rows in
	/// place.
	/// </summary>
	public List<UrunlistModel> Urunlists { get; private set; }
	public UrunListesiDialog()
	{
		InitializeComponent();
	}
    /// <summary>
    /// Posts the search text with the current user's bearer token to urun/list and binds the
    /// returned products to the grid. Any failure message is shown in an alert; the search box
    /// keeps the user's query.
    /// </summary>
    private async Task LoadUrunlerAsync()
    {
        try
        {
            // İstek nesnesini oluştur
            var request = new UrunRequest
            {
                Ara = EdtAra.Text,
            };
            // JSON verisini ve POST yöntemini ekleyerek istek oluştur
            using (var handler = new App.HttpClientHandlerWithSSL())
            using (HttpClient client = new HttpClient(handler))
            {
                // The body is a JSON object with the single key ara, e.g. {"ara":"vida"} when the
                // box holds vida, or {"ara":null} when the box has no text.
                var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // If GblVrbs.nhuser is null this throws, and the general catch below shows that
                // message.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", GblVrbs.nhuser.Token);
                // POST isteğini gönder
                HttpResponseMessage response = await client.PostAsync(GblVrbs.nhBaseURL + "urun/list", content);
                // Yanıtın başarılı olup olmadığını kontrol et
                response.EnsureSuccessStatusCode();
                // Reached only with a 2xx status, since EnsureSuccessStatusCode has already thrown
                // HttpRequestException for any other code.
                if (response.IsSuccessStatusCode)
                {
                    var responseBytes = await response.Content.ReadAsByteArrayAsync();
                    // The body is decoded as UTF-8 whatever charset the response declares.
                    string responseData = Encoding.UTF8.GetString(responseBytes);
                    UrunResponse? urunResponse = JsonConvert.DeserializeObject<UrunResponse>(responseData);
                    // If the body deserializes to null, this access throws NullReferenceException,
                    // which the general catch reports.
                    Urunlists = urunResponse!.data;
                    datagrid.ItemsSource = Urunlists;
                }
            }
        }
        catch (HttpRequestException ex)
        {
            // Covers non-success status codes and connection failures.
            await Application.Current.MainPage.DisplayAlert("Hata", ex.Message, "OK");
            return;
        }
        catch (JsonException ex)
        {
            // Covers a body that Newtonsoft.Json cannot parse into UrunResponse.
            await Application.Current.MainPage.DisplayAlert("Hata", ex.Message, "OK");
            return;
        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("Hata", ex.Message, "OK");
            return;
        }
    }
    private async void OnAraClicked(object sender, EventArgs e)
    {
        // Without internet access the click does nothing: no alert is shown and the grid keeps its
        // rows.
        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
        {
            return;
        }
        else
        {
            await LoadUrunlerAsync();
        }
    }

    private async void OnTapConfirmed(object? sender, DataGridGestureEventArgs e)
    {
        // A tap with no UrunlistModel selected is ignored and the popup stays open.
        if (datagrid.SelectedItem is UrunlistModel model)
        {
            // The product's ID becomes the result handed to whoever awaited this popup.
            await CloseAsync(model.ID);
        }
    }
    class UrunRequest
    {
        [JsonProperty("ara")]
        public string Ara { get; set; }
    }

    public class UrunResponse
    {
        public bool status { get; set; }
        /// <summary>
        /// Filled from the JSON data array; Newtonsoft.Json matches property names to keys without
        /// regard to case by default.
        /// </summary>
        public List<UrunlistModel> data { get; set; }
    }
}
