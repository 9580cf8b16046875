/*
 * Every public method posts a small JSON body to one endpoint through Gonder and reads a status,
 * error and data envelope back. Gonder never throws, so any failure arrives as Status false with
 * some error text. Product reads and slip posts copy Status and Error onto the object they return,
 * while the movement list keeps only Data. Each call blocks its thread on the synchronous Send.
 */
using System.Net.Http.Headers;
using System.Text;
using JalvoNix.Lib;
using Newtonsoft.Json;

namespace JalvoNix.Helpers;

/// <summary>
/// UrundetayPage's synchronous access to the server: the same base URL and token as the rest of the
/// app. A failed call comes back with bSuccess false and the error text.
/// </summary>
public class clsDalritro
{
    /// <summary>
    /// Envelope shared by the endpoints here; T is whatever the data field holds for that call.
    /// </summary>
    class Cevap<T>
    {
        [JsonProperty("status")]
        public bool Status { get; set; }
        [JsonProperty("error")]
        public string Error { get; set; }
        [JsonProperty("data")]
        public T Data { get; set; }
    }

    static Cevap<T> Gonder<T>(string adres, object istek)
    {
        try
        {
            using var handler = new App.HttpClientHandlerWithSSL();
            using var client = new HttpClient(handler);
            using var request = new HttpRequestMessage(HttpMethod.Post, GblVrbs.nhBaseURL + adres)
            {
                Content = new StringContent(JsonConvert.SerializeObject(istek), Encoding.UTF8, "application/json")
            };
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", GblVrbs.nhuser.Token);
            using var response = client.Send(request);
            using var reader = new StreamReader(response.Content.ReadAsStream(), Encoding.UTF8);
            var cevap = JsonConvert.DeserializeObject<Cevap<T>>(reader.ReadToEnd());
            // The HTTP status code is never checked, so any body that parses is returned as is.
            // Only an empty or "null" body takes this branch: for example, an empty 500 reply
            // gives Status false and the code 500 in Error.
            return cevap ?? new Cevap<T> { Error = $"Sunucu cevap vermedi ({(int)response.StatusCode})" };
        }
        catch (Exception ex)
        {
            // Network errors and JSON that does not fit the envelope both end here, with Status
            // left false.
            return new Cevap<T> { Error = ex.Message };
        }
    }

    static clsUrun UrunOku(object istek)
    {
        var cevap = Gonder<clsUrun>("urun/detay", istek);
        // A failed call still yields a new clsUrun, never null, and the two flags below are set on
        // whichever object is returned.
        var urun = cevap.Status && cevap.Data != null ? cevap.Data : new clsUrun();
        urun.bSuccess = cevap.Status;
        urun.ErrorMessage = cevap.Error;
        return urun;
    }

    /// <summary>
    /// Read sends the product's UrunId with an empty barcode, and ReadFromBarcode sends stokid 0
    /// with the barcode. Both go through UrunOku, so their failures look the same.
    /// </summary>
    public clsUrun Read(clsUrun urun) => UrunOku(new { stokid = urun.UrunId, barkod = "" });

    public clsUrun ReadFromBarcode(string barkod) => UrunOku(new { stokid = 0, barkod });

    /// <summary>Posts the slip as it is; the server reads the keys its endpoint needs.</summary>
    static clsDepo Fis(string adres, clsDepo dp)
    {
        // The reply's data is ignored; the same dp instance is marked with the outcome and handed
        // back.
        var cevap = Gonder<object>(adres, dp);
        dp.bSuccess = cevap.Status;
        dp.ErrorMessage = cevap.Error;
        return dp;
    }

    public clsDepo AddStokSevkEvrak(clsDepo dp) => Fis("urun/sevk", dp);

    public clsDepo AddStokGCEvrak(clsDepo dp) => Fis("urun/stokgc", dp);

    /// <summary>
    /// A failed call gives an empty list and drops its error text, so an empty result and a failure
    /// look alike.
    /// </summary>
    public List<clsHareketModel> GetHareketList(clsHareketModel hm) =>
        Gonder<List<clsHareketModel>>("urun/hareketlistesi", new { stokid = hm.UrunId, bastarih = hm.BasTarih, bittarih = hm.BitTarih }).Data
        ?? new List<clsHareketModel>();
}
