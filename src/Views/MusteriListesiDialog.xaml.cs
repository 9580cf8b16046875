/*
 * A popup that runs a search for records and returns the ID of the chosen one to whoever opened
 * it. The search button calls LoadMusterilerAsync only when the device reports Internet access.
 * That method POSTs the search box text as JSON to the "musteri/list" path under
 * GblVrbs.nhBaseURL, with a bearer token. It then deserializes the reply into MusteriResponse and
 * binds its list to the grid. Confirming a tap on a grid row closes the popup with that row's ID
 * as its result, and any failure along the way is shown in an alert.
 */
using CommunityToolkit.Maui.Views;
using DevExpress.Maui.DataGrid;
using Newtonsoft.Json;
using JalvoNix.Lib;
using JalvoNix.Models;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace JalvoNix.Views;

public partial class MusteriListesiDialog : Popup
{
    /// <summary>
    /// Stays null until the first search succeeds, and is replaced by each later successful search.
    /// </summary>
    public List<CarilistModel> Musterilists { get; private set; }
    public MusteriListesiDialog()
	{
		InitializeComponent();
	}

    private async Task LoadMusterilerAsync()
    {
        try
        {

            // The JsonProperty attribute makes the body serialize as {"ara": "<box text>"}.
            var request = new MusteriRequest
            {

                Ara = EdtAra.Text, 
            
            
            };


            using var handler = new App.HttpClientHandlerWithSSL();
            using var client = new HttpClient(handler);
            var content = new StringContent(JsonConvert.SerializeObject(request), System.Text.Encoding.UTF8, "application/json");

            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // The token is read at every search, so GblVrbs.nhuser must be set first. If it is
            // null, the exception ends up in the last catch below.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", GblVrbs.nhuser.Token);

            HttpResponseMessage response = await client.PostAsync(GblVrbs.nhBaseURL + "musteri/list", content);


            // A non-2xx status throws HttpRequestException here, so it reaches the first catch and
            // its message is shown.
            response.EnsureSuccessStatusCode();
            if (response.IsSuccessStatusCode)
            {
                // The body is read as raw bytes and decoded as UTF-8, whatever charset the
                // response declares.
                var responseBytes = await response.Content.ReadAsByteArrayAsync();
                var jsonResponse = System.Text.Encoding.UTF8.GetString(responseBytes);

                var responseObject = JsonConvert.DeserializeObject<MusteriResponse>(jsonResponse);

                Musterilists = responseObject.data;
                // Rebinding the grid replaces the rows of any earlier search.
                datagrid.ItemsSource = Musterilists;
            }


        }
        catch (HttpRequestException httpEx)
        {
            // Errors are shown in an alert; the search box keeps the user's query.
            await Application.Current.MainPage.DisplayAlert("Hata", httpEx.Message, "OK");
        }
        catch (JsonException jsonEx)
        {
            await Application.Current.MainPage.DisplayAlert("Hata", jsonEx.Message, "OK");
        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("Hata", ex.Message, "OK");
        }
    }

    public class MusteriRequest
    {
        [JsonProperty("ara")]
        public string Ara { get; set; }
    }

    public class MusteriResponse
    {
        public bool status { get; set; }
        public List<CarilistModel> data { get; set; }
    }

    private async void OnAraClicked(object sender, EventArgs e)
    {
        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
        {
            return;
        }
        await LoadMusterilerAsync();
    }

    /// <summary>
    /// With no selected row the popup stays open.
    /// </summary>
    private async void OnTapConfirmed(object sender, EventArgs e)
    {
        var row = datagrid.SelectedItem as CarilistModel;
         if (row != null)
            await this.CloseAsync(row.ID);
    }
}
