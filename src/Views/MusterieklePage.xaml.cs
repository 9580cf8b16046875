/*
 * Creates a customer record from the page's editors and posts it to the server. OnSubmitClicked
 * first checks for internet access and a non-blank EdtUnvani, then copies every editor's text into
 * a MusteriRequest stamped with GblVrbs.nhuser.KullaniciId. The request is serialized with
 * Newtonsoft.Json and posted with the user's bearer token to musteri/create under
 * GblVrbs.nhBaseURL. A success status pops the page; a failure body is read as Nhres and its error
 * shown.
 */
using System.Net.Http.Headers;
using System.Text;

using DevExpress.Maui.Editors;
using Microsoft.Maui.Networking;

using Newtonsoft.Json;

using JalvoNix.Lib;

namespace JalvoNix.Views;

public partial class MusterieklePage
{
    public MusterieklePage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Request body for the create call; each editor's text goes in unchanged under the key its
    /// attribute names.
    /// </summary>
    public class MusteriRequest
    {
        [JsonProperty("kodu")]
        public string Kodu { get; set; }

        [JsonProperty("unvani")]
        public string Unvani { get; set; }

        [JsonProperty("vergino")]
        public string Vergino { get; set; }

        [JsonProperty("vergidairesi")]
        public string Vergidairesi { get; set; }

        [JsonProperty("telefon")]
        public string Telefon { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("adres")]
        public string Adres { get; set; }

        [JsonProperty("ilce")]
        public string Ilce { get; set; }

        [JsonProperty("sehir")]
        public string Sehir { get; set; }

        [JsonProperty("sevkadres")]
        public string Sevkadres { get; set; }

        [JsonProperty("sevkilce")]
        public string Sevkilce { get; set; }

        [JsonProperty("sevksehir")]
        public string Sevksehir { get; set; }

        /// <summary>
        /// Kullaniciid is the only non-string field and is filled from the signed-in user, not from
        /// an editor.
        /// </summary>
        [JsonProperty("kullaniciid")]
        public int Kullaniciid { get; set; }
    }

    /// <summary>
    /// Expected shape of a failed response body: a status flag plus an error message to show.
    /// </summary>
    public class Nhres
    {
        [JsonProperty("status")]
        public bool status { get; set; }

        [JsonProperty("error")]
        public string error { get; set; }
    }

    private async void OnSubmitClicked(object sender, EventArgs e)
    {
        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
        {
            await DisplayAlert("Hata", "Mobil cihazınız İnternete bağlı olmadığından devam edemezsiniz!", "OK");
            return;
        }

        // Only EdtUnvani is required; a value of spaces alone is rejected, while the other fields
        // are sent as they are, empty or not.
        if (string.IsNullOrWhiteSpace(EdtUnvani.Text))
        {
            await DisplayAlert("Hata", "Lütfen Müşteri Ünvanın Giriniz", "OK");
            EdtUnvani.Focus();
            return;
        }

        var musteri = new MusteriRequest
        {
            Kodu = EdtKodu.Text,
            Unvani = EdtUnvani.Text,
            Vergino = EdtVergino.Text,
            Vergidairesi = EdtVergidairesi.Text,
            Telefon = EdtTelefon.Text,
            Email = EdtEmail.Text,
            Adres = EdtAdres.Text,
            Ilce = EdtIlce.Text,
            Sehir = EdtSehir.Text,
            Sevkadres = EdtSevkAdres.Text,
            Sevkilce = EdtSevkIlce.Text,
            Sevksehir = EdtSevkSehir.Text,
            Kullaniciid = GblVrbs.nhuser.KullaniciId
        };

        // A new handler and client are built for each submit and both are disposed when the
        // request finishes.
        using (var handler = new App.HttpClientHandlerWithSSL())
        {
            using (var client = new HttpClient(handler))
            {
                try
                {
                    var jmusteri = new StringContent(JsonConvert.SerializeObject(musteri), Encoding.UTF8, "application/json");
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", GblVrbs.nhuser.Token);
                    // The path is appended straight after nhBaseURL, so that value must end with a
                    // separator for the address to join correctly.
                    var response = await client.PostAsync($"{GblVrbs.nhBaseURL}musteri/create", jmusteri);
                    if (response.IsSuccessStatusCode)
                    {
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        // The body is decoded as UTF-8 whatever charset the response declares.
                        var body = await response.Content.ReadAsByteArrayAsync();
                        string jsonResponse = System.Text.Encoding.UTF8.GetString(body);

                        // An empty body deserializes to null and takes the generic alert; a body
                        // that is not valid JSON throws and is handled by the catch below.
                        Nhres res = JsonConvert.DeserializeObject<Nhres>(jsonResponse);

                        if (res == null)
                        {
                            await DisplayAlert("Hata", "Kaydetme İşlemi Başarısız", "OK");
                            EdtUnvani.Focus();
                            return;
                        }
                        else if (!res.status)
                        {
                            await DisplayAlert("Hata", res.error, "OK");
                            EdtUnvani.Focus();
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Network failures and JSON parse errors inside the try end here, and only
                    // their message is shown.
                    await DisplayAlert("Hata", $"{ex.Message}", "OK");
                }
            }
        }
    }
}
