/*
 * Main menu page whose button handlers push other pages onto the navigation stack or end the
 * process, while one handler pulls product records from a server into the local database in
 * rounds. That pull repeatedly calls OnbellekUrunCagir, which reads the stored version, posts it
 * with a page size of 100, saves each returned item through App.nhdatabase and returns 1 to
 * request another round. Every request builds its own App.HttpClientHandlerWithSSL and HttpClient
 * and sends the bearer token from Lib.GblVrbs.nhuser. Onbellektoplamsayiver posts the same stored
 * version to read a single count.
 */
using System;
using System.Text;

namespace JalvoNix
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Response body of the count call; only the "toplamsayi" field is bound.
        /// </summary>
        private class ResUrunToplamSayi
        {
            [Newtonsoft.Json.JsonProperty("toplamsayi")]
            public int ToplamSayi { get; set; }
        }
        private class ReqUrunOnbellekVersiyon
        {
            [Newtonsoft.Json.JsonProperty("versiyon")]
            public int Versiyon { get; set; }
        }
        /// <summary>
        /// Request body for one round of the pull, serialized as {"page_size":100,"versiyon":n}.
        /// </summary>
        private class ReqUrunPageBil
        {
            [Newtonsoft.Json.JsonProperty("page_size")]
            public int PageSize { get; set; }
            [Newtonsoft.Json.JsonProperty("versiyon")]
            public int Versiyon { get; set; }

        }
        /// <summary>
        /// Carries no JsonProperty attributes, so Newtonsoft's case-insensitive name matching binds
        /// lowercase "status" and "data" fields as well.
        /// </summary>
        private class OnbellekUrunResponse
        {
            public bool Status { get; set; }
            public List<Models.OnbellekurunModel> Data { get; set; }
        }
        public MainPage()
        {
            InitializeComponent();
            // Runs once per page instance, so the barcode formats and the permission prompt are
            // set before any scanning page is opened from here.
            BarcodeScanner.Mobile.Methods.SetSupportBarcodeFormat(BarcodeScanner.Mobile.BarcodeFormats.All);
            BarcodeScanner.Mobile.Methods.AskForRequiredPermission();
            light.Text = "Light Mode Activated";
        }
        private async void OnBtnFirmalar(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Views.FirmalarPage());
        }

        private async void OnBtnOrtakDosya(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Views.OrtakdosyaPage());
        }

        private async void OnBtnMusteriler(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Views.MusterilerPage());
        }

        private async void OnBtnSayim(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Views.SayimPage());
        }

        private async void OnBtnUrunler(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Views.UrunlerPage());
        }

        private async void OnBtnGunlukKasa(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Views.GunlukkasaPage());
        }

        private async void OnBtnSevkFisi(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Views.SevkfisiPage());
        }

        private void OnBtnCikis(object sender, System.EventArgs e)
        {
            // Ends the process at once, without the normal application shutdown path.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
        async Task<int> Onbellektoplamsayiver()
        {
            // Sends the locally stored version so the server can answer relative to it.
            var versiyon = await App.nhdatabase.GetOnbellekurunVersiyon();
            ReqUrunOnbellekVersiyon req = new ReqUrunOnbellekVersiyon()
            {
                Versiyon = versiyon,
            };
            // Handler and client live only for this call and are disposed on every return path,
            // including the fall-through to 0.
            using (App.HttpClientHandlerWithSSL handler = new App.HttpClientHandlerWithSSL())
            {
                using (HttpClient client = new HttpClient(handler))
                {
                    try
                    {
                        StringContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(req), Encoding.UTF8, "application/json");
                        client.DefaultRequestHeaders.Accept.Clear();
                        client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                        client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", Lib.GblVrbs.nhuser.Token);
                        var response = await client.PostAsync(Lib.GblVrbs.nhBaseURL + "urun/onbellektoplamsayi", content);
                        // Throws HttpRequestException on a non-success status, which the catch
                        // below swallows, so the following check is only reached on success.
                        response.EnsureSuccessStatusCode();
                        if (response.IsSuccessStatusCode)
                        {
                            byte[] responseBytes = await response.Content.ReadAsByteArrayAsync();
                            string responseBody = Encoding.UTF8.GetString(responseBytes);
                            var rep = Newtonsoft.Json.JsonConvert.DeserializeObject<ResUrunToplamSayi>(responseBody);
                            // A body of "null" makes rep null, and the resulting
                            // NullReferenceException falls into the general catch and yields 0.
                            return rep.ToplamSayi;
                        }
                    }
                    catch (HttpRequestException e) 
                    {
                        
                    }
                    catch (Newtonsoft.Json.JsonException e)
                    {

                    }
                    catch (Exception e) 
                    {
                        
                    }
                    
                }
            }
                // Every failure is silent and returns 0, so callers cannot tell a failed call from
                // a real count of zero.
                return 0;
        }
        async Task<int> OnbellekUrunCagir()
        {
            // The version is read again on each call, so each round's request carries whatever the
            // previous round's saves left in the store. The request holds no page index.
            var sqliteVersiyon = await App.nhdatabase.GetOnbellekurunVersiyon();
            var kayitsayisi = await App.nhdatabase.GetOnbellekurunCount();
            // Shows the stored version and record count before the request; OnBtnOnBellekUrunler
            // overwrites this text once the loop ends.
            Ed_Versiyon.Text = $"Versiyon : {sqliteVersiyon}  h.sayi {kayitsayisi}";
            ReqUrunPageBil req = new ReqUrunPageBil()
            {
                PageSize = 100,
                Versiyon = sqliteVersiyon,
            };
            using (App.HttpClientHandlerWithSSL handler = new App.HttpClientHandlerWithSSL())
            {
                using (HttpClient client = new HttpClient(handler))
                {
                    try
                    {
                        StringContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(req), Encoding.UTF8, "application/json");
                        client.DefaultRequestHeaders.Accept.Clear();
                        client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                        client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", Lib.GblVrbs.nhuser.Token);
                        var response = await client.PostAsync(Lib.GblVrbs.nhBaseURL + "urun/onbellekuruncagir", content);
                        response.EnsureSuccessStatusCode();
                        if (response.IsSuccessStatusCode)
                        {
                            byte[] responseBytes = await response.Content.ReadAsByteArrayAsync();
                            string responseBody = Encoding.UTF8.GetString(responseBytes);
                            var rep = Newtonsoft.Json.JsonConvert.DeserializeObject<OnbellekUrunResponse>(responseBody);
                            // Status true with a missing Data list throws NullReferenceException
                            // in the foreach, which the general catch turns into an alert and a
                            // return of 0.
                            if (rep.Status)
                            {
                                foreach (var item in rep.Data)
                                {
                                    // Items are saved one by one, so an exception partway through
                                    // leaves the earlier items of the round stored.
                                    await App.nhdatabase.SaveOnbellekurunItemAsync(item);
                                }
                                // 1 tells the caller to fetch another round. -1 (server refused)
                                // and 0 (exception) both stop the loop.
                                return 1;
                            }
                            else
                            {
                                await DisplayAlert("Error", "ürün gelmedi", "OK");
                                return -1;
                            }

                            
                        }
                    }
                    catch (HttpRequestException e) 
                    {
                        // Each catch alerts and then falls through to return 0, which ends the
                        // caller's loop.
                        await DisplayAlert("Hata", e.Message, "OK");
                    }
                    catch (Newtonsoft.Json.JsonException e)
                    {
                        await DisplayAlert("Hata", e.Message, "OK");
                    }
                    catch (Exception e) 
                    {
                        await DisplayAlert("Hata", e.Message, "OK");
                    }
                    
                }
            }
            return 0;
        }
        private async void OnBtnOnBellekUrunler(object sender, System.EventArgs e)
        {
            if (await DisplayAlert("Onay", "Ürünler Yüklemek İstiyor musunuz?", "Evet", "Hayır"))
            {
                int sonuc = 0;
                // For example, three rounds returning 1, 1, -1 save two batches of up to 100 items
                // each, show the refusal alert once and then stop.
                do
                {
                    sonuc = await OnbellekUrunCagir();
                }  while (sonuc==1);
            }
            // Runs whether the user confirmed or declined, replacing the version and count text
            // set during the pull.
            Ed_Versiyon.Text = "Versiyon 1.0.0.1";
        }
    }
}
