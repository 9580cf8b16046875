// Stand-ins for the phone's Essentials services, which throw on plain net10.0: preferences and secure
// storage kept in JSON files under the phone's data folder, a network that is always there, and the
// app's folders.
using Newtonsoft.Json;

namespace JalvoNix.Host;

/// <summary>Key-value pairs kept in one JSON file, written on every change.</summary>
class DosyaSozluk
{
    readonly string _dosya;
    protected readonly Dictionary<string, string> Degerler;

    public DosyaSozluk(string dosya)
    {
        _dosya = dosya;
        Degerler = File.Exists(dosya) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(dosya)) : new();
    }

    protected void Yaz() => File.WriteAllText(_dosya, JsonConvert.SerializeObject(Degerler, Formatting.Indented));
}

class DosyaTercihleri : DosyaSozluk, IPreferences
{
    public DosyaTercihleri(string dosya) : base(dosya) { }

    static string Anahtar(string key, string sharedName) => sharedName == null ? key : sharedName + "/" + key;

    public bool ContainsKey(string key, string sharedName = null) => Degerler.ContainsKey(Anahtar(key, sharedName));

    public void Remove(string key, string sharedName = null)
    {
        Degerler.Remove(Anahtar(key, sharedName));
        Yaz();
    }

    public void Clear(string sharedName = null)
    {
        foreach (var k in Degerler.Keys.Where(k => sharedName == null ? !k.Contains('/') : k.StartsWith(sharedName + "/")).ToList())
            Degerler.Remove(k);
        Yaz();
    }

    public void Set<T>(string key, T value, string sharedName = null)
    {
        // Any type is stored as its JSON text, whereas MAUI's Preferences accepts only simple
        // types and throws for others.
        Degerler[Anahtar(key, sharedName)] = JsonConvert.SerializeObject(value);
        Yaz();
    }

    public T Get<T>(string key, T defaultValue, string sharedName = null) =>
        Degerler.TryGetValue(Anahtar(key, sharedName), out var deger) ? JsonConvert.DeserializeObject<T>(deger) : defaultValue;
}

class DosyaGuvenliDepo : DosyaSozluk, ISecureStorage
{
    public DosyaGuvenliDepo(string dosya) : base(dosya) { }

    public Task<string> GetAsync(string key) => Task.FromResult(Degerler.GetValueOrDefault(key));

    public Task SetAsync(string key, string value)
    {
        Degerler[key] = value;
        Yaz();
        return Task.CompletedTask;
    }

    public bool Remove(string key)
    {
        var silindi = Degerler.Remove(key);
        Yaz();
        return silindi;
    }

    public void RemoveAll()
    {
        Degerler.Clear();
        Yaz();
    }
}

class Baglanti : IConnectivity
{
    /// <summary>
    /// Always reports Ethernet with internet access, and ConnectivityChanged never fires because
    /// handlers are dropped, unlike MAUI's Connectivity, which follows the device's network.
    /// </summary>
    public IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.Ethernet };
    public NetworkAccess NetworkAccess => NetworkAccess.Internet;
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { add { } remove { } }
}

class DosyaSistemi : IFileSystem
{
    public DosyaSistemi(string klasor)
    {
        AppDataDirectory = klasor;
        CacheDirectory = Directory.CreateDirectory(Path.Combine(klasor, "cache")).FullName;
    }

    public string CacheDirectory { get; }
    public string AppDataDirectory { get; }

    public Task<Stream> OpenAppPackageFileAsync(string filename) =>
        Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename) =>
        Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
}
