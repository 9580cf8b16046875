/*
 * Carries one flat JSON object that Newtonsoft.Json deserializes, with each property bound to an
 * explicit key, mostly upper-case, so the C# names can differ from the wire names. Most members
 * are boolean flags and two are integer counts. The rest are strings, including numbered price
 * headings, each paired with a show flag, and two numbered series of group strings. Keys absent
 * from the JSON leave the property at its default: false, zero or null.
 */
using Newtonsoft.Json;

namespace JalvoNix.Lib;
public class Moduller
{
    /// <summary>
    /// The only lower-case key; it is read like any other flag and stays false when the key is
    /// absent.
    /// </summary>
    [JsonProperty("status")]
    public bool Status { get; set; }

    /// <summary>
    /// This is a string, unlike the boolean SERINO flag below, whose key differs only by the PROG
    /// prefix.
    /// </summary>
    [JsonProperty("PROGSERINO")]
    public string ProgSeriNo { get; set; }

    [JsonProperty("ISLEMNOKTASI")]
    public bool IslemNoktasi { get; set; }

    [JsonProperty("SUBESAYISI")]
    public int SubeSayisi { get; set; }

    [JsonProperty("PERSONELPRIM")]
    public bool PersonelPrim { get; set; }

    [JsonProperty("ELTERMINALI")]
    public bool ElTerminali { get; set; }

    [JsonProperty("SERINO")]
    public bool SeriNo { get; set; }

    [JsonProperty("URETIM")]
    public bool Uretim { get; set; }

    [JsonProperty("KULLANICISAYISI")]
    public int KullaniciSayisi { get; set; }

    [JsonProperty("FIYATGOR")]
    public bool FiyatGor { get; set; }

    [JsonProperty("SANTIYE")]
    public bool Santiye { get; set; }

    [JsonProperty("MOBIL")]
    public bool Mobil { get; set; }

    [JsonProperty("MOBILPLUS")]
    public bool MobilPlus { get; set; }

    [JsonProperty("STOKKIRILIM")]
    public bool StokKirilim { get; set; }

    [JsonProperty("WEB")]
    public bool Web { get; set; }

    [JsonProperty("EFATURA")]
    public bool Efatura { get; set; }

    /// <summary>
    /// Bound to the key MUHTAHSIL, so a JSON key spelled like the property name would not be read
    /// into it.
    /// </summary>
    [JsonProperty("MUHTAHSIL")]
    public bool Mustahsil { get; set; }

    [JsonProperty("WEBSITE")]
    public bool Website { get; set; }

    [JsonProperty("COMPORTTERAZI")]
    public bool ComPortTerazi { get; set; }

    [JsonProperty("PARTILOT")]
    public bool PartiLot { get; set; }

    [JsonProperty("SANALURUN")]
    public bool SanalUrun { get; set; }

    /// <summary>
    /// Unnumbered heading read from FIYATBASLIK, separate from the five numbered headings that
    /// follow.
    /// </summary>
    [JsonProperty("FIYATBASLIK")]
    public string FiyatBaslik { get; set; }

    [JsonProperty("FIYATBASLIK1")]
    public string FiyatBaslik1 { get; set; }

    /// <summary>
    /// Each FiyatGosN flag sits beside FiyatBaslikN with the same number N, from 1 to 5.
    /// </summary>
    [JsonProperty("FIYATGOS1")]
    public bool FiyatGos1 { get; set; }

    [JsonProperty("FIYATBASLIK2")]
    public string FiyatBaslik2 { get; set; }

    [JsonProperty("FIYATGOS2")]
    public bool FiyatGos2 { get; set; }

    [JsonProperty("FIYATBASLIK3")]
    public string FiyatBaslik3 { get; set; }

    [JsonProperty("FIYATGOS3")]
    public bool FiyatGos3 { get; set; }

    [JsonProperty("FIYATBASLIK4")]
    public string FiyatBaslik4 { get; set; }

    [JsonProperty("FIYATGOS4")]
    public bool FiyatGos4 { get; set; }

    [JsonProperty("FIYATBASLIK5")]
    public string FiyatBaslik5 { get; set; }

    [JsonProperty("FIYATGOS5")]
    public bool FiyatGos5 { get; set; }

    /// <summary>
    /// Fifteen numbered group strings, GRUP1 to GRUP15, each read from its own key rather than from
    /// an array.
    /// </summary>
    [JsonProperty("GRUP1")]
    public string Grup1 { get; set; }

    [JsonProperty("GRUP2")]
    public string Grup2 { get; set; }

    [JsonProperty("GRUP3")]
    public string Grup3 { get; set; }

    [JsonProperty("GRUP4")]
    public string Grup4 { get; set; }

    [JsonProperty("GRUP5")]
    public string Grup5 { get; set; }

    [JsonProperty("GRUP6")]
    public string Grup6 { get; set; }

    [JsonProperty("GRUP7")]
    public string Grup7 { get; set; }

    [JsonProperty("GRUP8")]
    public string Grup8 { get; set; }

    [JsonProperty("GRUP9")]
    public string Grup9 { get; set; }

    [JsonProperty("GRUP10")]
    public string Grup10 { get; set; }

    [JsonProperty("GRUP11")]
    public string Grup11 { get; set; }

    [JsonProperty("GRUP12")]
    public string Grup12 { get; set; }

    [JsonProperty("GRUP13")]
    public string Grup13 { get; set; }

    [JsonProperty("GRUP14")]
    public string Grup14 { get; set; }

    [JsonProperty("GRUP15")]
    public string Grup15 { get; set; }

    /// <summary>
    /// A second series of five strings, VGRUP1 to VGRUP5, kept apart from the GRUP series.
    /// </summary>
    [JsonProperty("VGRUP1")]
    public string VGrup1 { get; set; }

    [JsonProperty("VGRUP2")]
    public string VGrup2 { get; set; }

    [JsonProperty("VGRUP3")]
    public string VGrup3 { get; set; }

    [JsonProperty("VGRUP4")]
    public string VGrup4 { get; set; }

    [JsonProperty("VGRUP5")]
    public string VGrup5 { get; set; }

}
