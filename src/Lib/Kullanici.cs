/*
 * Maps the JSON keys id, kullanciadi and kullaniciuzunadi onto one int and two string properties
 * for Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace JalvoNix.Lib;
public class Kullanici
{
    [JsonProperty("id")]
    public int Id { get; set; }

    [JsonProperty("kullanciadi")]
    public string KullaniciAdi { get; set; }

    [JsonProperty("kullaniciuzunadi")]
    public string KullaniciUzunAdi { get; set; }
}
