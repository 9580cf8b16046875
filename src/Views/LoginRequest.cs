/*
 * JSON shape of a login request; each property maps to the lowercase key its attribute names.
 */
using Newtonsoft.Json;

namespace JalvoNix.Views;

public class LoginRequest
{
    [JsonProperty("kullaniciadi")]
    public string KullaniciAdi { get; set; }

    [JsonProperty("sifre")]
    public string Sifre { get; set; }

    [JsonProperty("cihazid")]
    public string CihazId { get; set; }
}
