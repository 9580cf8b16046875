using Newtonsoft.Json;

namespace JalvoNix.Lib;

/// <summary>
/// The login answer: Status false rejects the user; Token goes as Bearer on every later call.
/// </summary>
public class Nhuser
{
    [JsonProperty("status")]
    public bool Status { get; set; }

    [JsonProperty("token")]
    public string Token { get; set; }

    [JsonProperty("kullaniciid")]
    public int KullaniciId { get; set; }

    [JsonProperty("islemnoktasi")]
    public int IslemNoktasi { get; set; }
}
