/*
 * Posts a barcode and stock id as JSON to urun/uruncagir, using GblVrbs.nhuser.Token as the bearer
 * token, and unwraps the data field of a status envelope. Every kind of failure comes back as
 * null.
 */
using System.Net.Http.Headers;
using System.Text;
using JalvoNix.Models;
using Newtonsoft.Json;

namespace JalvoNix.Lib;

public static class GblFunc
{
    class UrunCagirRequest
    {
        [JsonProperty("barkod")]
        public string Barkod { get; set; }

        [JsonProperty("stokid")]
        public int StokId { get; set; }
    }

    /// <summary>
    /// Envelope read back; an error field in the reply is ignored because there is no property for
    /// it.
    /// </summary>
    class UrunCagirResponse
    {
        [JsonProperty("status")]
        public bool Status { get; set; }

        [JsonProperty("data")]
        public UrunResponseModel Data { get; set; }
    }

    /// <summary>
    /// Looks a product up on the server by barcode, or by stock id when the barcode is empty. Returns
    /// null when it is not found or the call fails.
    /// </summary>
    public static async Task<UrunResponseModel> UrunCagir(string barkod, int stokid)
    {
        try
        {
            var request = new UrunCagirRequest { Barkod = barkod, StokId = stokid };
            using var handler = new App.HttpClientHandlerWithSSL();
            using var client = new HttpClient(handler);
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", GblVrbs.nhuser.Token);
            var response = await client.PostAsync(GblVrbs.nhBaseURL + "urun/uruncagir", content);
            // A non-success status returns null before the body is read, the same null as a
            // product that is not found.
            if (!response.IsSuccessStatusCode)
                return null;
            var body = Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync());
            var res = JsonConvert.DeserializeObject<UrunCagirResponse>(body);
            // Status false gives null even when data is present.
            return res != null && res.Status ? res.Data : null;
        }
        catch (Exception)
        {
            // Network and JSON errors also end as null, so callers cannot tell them from a missing
            // product.
            return null;
        }
    }
}
