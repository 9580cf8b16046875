/*
 * Lets the user pick a customer in a popup and set a date range, then posts the customer id and
 * both dates to musteri/hareket and binds the movements that come back to the grid. Picking a
 * customer loads at once, and the list button reloads with the current dates. Both go through
 * HareketleriGetir, which needs _musteri set first. Failures show as alerts and are never passed
 * on to the caller.
 */
using CommunityToolkit.Maui.Views;
using JalvoNix.Lib;
using JalvoNix.Models;
using Newtonsoft.Json;
using System.Text;

namespace JalvoNix.Views;

/// <summary>
/// The movements of the customer picked in MusteriListesiDialog between two days.
/// </summary>
public partial class MusterihareketiPage : ContentPage
{
    /// <summary>
    /// Null until a customer is picked, and null again after a pick whose id is not in the dialog's
    /// list.
    /// </summary>
    CarilistModel _musteri;

    /// <summary>
    /// Body posted to "musteri/hareket"; both dates travel as day-only "yyyy-MM-dd" strings.
    /// </summary>
    public class MusteriHrkLoadRequest
    {
        [JsonProperty("cariid")]
        public int CariId { get; set; }

        [JsonProperty("tarihbas")]
        public string Tarihbas { get; set; }

        [JsonProperty("tarihson")]
        public string Tarihson { get; set; }
    }

    public class MusterihrkResponse
    {
        [JsonProperty("status")]
        public bool Status { get; set; }

        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("data")]
        public List<CarihrkModel> Data { get; set; }
    }

    public MusterihareketiPage()
    {
        InitializeComponent();
        // The default range runs from January 1 of the current year to today.
        EdtTarihbas.Date = new DateTime(DateTime.Now.Year, 1, 1);
        EdtTarihson.Date = DateTime.Today;
    }

    private async void OnBtnMusteriSecClicked(object sender, EventArgs e)
    {
        var dialog = new MusteriListesiDialog();
        // Only an int result counts; closing the popup any other way keeps the previous customer
        // and loads nothing.
        if (await this.ShowPopupAsync(dialog) is int id)
        {
            _musteri = dialog.Musterilists.FirstOrDefault(m => m.ID == id);
            EdtUnvani.Text = _musteri?.Unvani;
            HareketleriGetir();
        }
    }

    private void OnListeleClicked(object sender, EventArgs e)
    {
        HareketleriGetir();
    }

    /// <summary>
    /// This is async void, so nothing awaits it; every failure after the customer check is caught
    /// inside.
    /// </summary>
    private async void HareketleriGetir()
    {
        if (_musteri == null)
        {
            await DisplayAlert("Hata", "Lütfen Müşteri Seçiniz", "OK");
            return;
        }
        try
        {
            var requestData = new MusteriHrkLoadRequest
            {
                CariId = _musteri.ID,
                Tarihbas = EdtTarihbas.DateTime.ToString("yyyy-MM-dd"),
                Tarihson = EdtTarihson.DateTime.ToString("yyyy-MM-dd")
            };
            using var handler = new App.HttpClientHandlerWithSSL();
            using var client = new HttpClient(handler);
            var content = new StringContent(JsonConvert.SerializeObject(requestData), Encoding.UTF8, "application/json");
            client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", GblVrbs.nhuser.Token);
            var response = await client.PostAsync(GblVrbs.nhBaseURL + "musteri/hareket", content);
            // The HTTP status is not checked: any body that parses is used, and a body that parses
            // to null shows the fallback text.
            var musterihrkResponse = JsonConvert.DeserializeObject<MusterihrkResponse>(Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync()));
            // The grid is set before the status check, so a failed reply that carries no data
            // empties the grid.
            datagrid.ItemsSource = musterihrkResponse?.Data;
            if (musterihrkResponse == null || !musterihrkResponse.Status)
                await DisplayAlert("Hata", musterihrkResponse?.Error ?? "sorun var", "OK");
        }
        catch (Exception ex)
        {
            await DisplayAlert("Hata", ex.Message, "OK");
        }
    }
}
