using Newtonsoft.Json;

namespace JalvoNix.Models;

/// <summary>
/// The server's plain answer: Status, and Error when it refused.
/// </summary>
public class NhResponseModel
{
    [JsonProperty("status")]
    public bool Status { get; set; }
    [JsonProperty("error")]
    public string Error { get; set; }
}
