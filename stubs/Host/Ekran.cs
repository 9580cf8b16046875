// The phone's text screen: what a person sees on the top page, each thing a finger could use numbered,
// and the taps and typing that the console program (and the tests) send to it.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.Maui.Controls;
using DevExpress.Maui.DataGrid;
using DevExpress.Maui.Editors;

namespace JalvoNix.Host;

/// <summary>A numbered thing on the screen: its text as shown and the control behind it.</summary>
public record Oge(int No, string Metin, Element Eleman, IList Secenekler);

public class Ekran
{
    readonly Telefon _telefon;
    List<Oge> _ogeler = new();

    public Ekran(Telefon telefon) => _telefon = telefon;

    public IReadOnlyList<Oge> Ogeler => _ogeler;

    /// <summary>The screen as text; it also numbers the things a finger could use.</summary>
    public string Yazi() => _telefon.Calistir(() =>
    {
        _ogeler = new();
        var sb = new StringBuilder();
        var sayfa = _telefon.UstSayfa;
        sb.AppendLine($"=== {sayfa.Title} ===");
        Gez(sayfa, sb, "");
        lock (_telefon.Uyarilar)
            foreach (var u in _telefon.Uyarilar)
                sb.AppendLine($"UYARI {u}  (y / n)");
        return sb.ToString();
    });

    void Gez(Element e, StringBuilder sb, string girinti)
    {
        if (e == null || e is VisualElement { IsVisible: false })
            return;
        switch (e)
        {
            case Label l:
                if (!string.IsNullOrWhiteSpace(l.Text))
                    sb.AppendLine(girinti + l.Text);
                return;
            case ComboBoxEdit c:
                var secenekler = c.ItemsSource ?? new List<object>();
                Ekle(sb, girinti, c, $"{c.LabelText}: {c.DisplayText(c.SelectedItem) ?? "-"}", secenekler);
                for (int k = 0; k < secenekler.Count; k++)
                    sb.AppendLine($"{girinti}    {_ogeler.Count}.{k + 1} {c.DisplayText(secenekler[k])}");
                return;
            case DateEdit d:
                Ekle(sb, girinti, d, $"{d.LabelText}: {d.Date:dd.MM.yyyy}");
                return;
            case Entry en:
                var deger = en.IsPassword ? new string('*', en.Text?.Length ?? 0) : en.Text;
                Ekle(sb, girinti, en, $"{(en as TextEdit)?.LabelText ?? en.Placeholder}: {deger}");
                return;
            case CheckBox cb:
                Ekle(sb, girinti, cb, cb.IsChecked ? "[x]" : "[ ]");
                return;
            case Button b:
                Ekle(sb, girinti, b, $"({b.Text})");
                return;
            case ImageButton ib:
                Ekle(sb, girinti, ib, $"<{(ib.Source as FileImageSource)?.File}>");
                return;
            case TabView tv:
                Ekle(sb, girinti, tv, "Sekmeler: " + string.Join("  ", tv.Items.Select((t, k) =>
                    $"{_ogeler.Count + 1}.{k + 1} {t.HeaderText}{(k == tv.SelectedItemIndex ? "*" : "")}")), tv.Items);
                Gez(tv.Content, sb, girinti);
                return;
            case ItemsView iv:
                Liste(sb, girinti, iv, iv.ItemsSource, iv.ItemTemplate);
                return;
            case ListView lv:
                Liste(sb, girinti, lv, lv.ItemsSource, lv.ItemTemplate);
                return;
            case View v when v.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                var metin = new StringBuilder();
                AltlariniGez(v, metin, "");
                Ekle(sb, girinti, v, metin.ToString().ReplaceLineEndings(" ").Trim());
                return;
        }
        AltlariniGez(e, sb, girinti);
    }

    void AltlariniGez(Element e, StringBuilder sb, string girinti)
    {
        IEnumerable<Element> cocuklar = e switch
        {
            ContentPage p => new[] { p.Content },
            ScrollView s => new[] { s.Content },
            ContentView cv => new[] { cv.Content },
            Border b => new[] { b.Content },
            Layout l => l.Children.OfType<Element>(),
            _ => Array.Empty<Element>(),
        };
        foreach (var c in cocuklar)
            Gez(c, sb, girinti);
    }

    void Ekle(StringBuilder sb, string girinti, Element eleman, string metin, IList secenekler = null)
    {
        _ogeler.Add(new Oge(_ogeler.Count + 1, metin, eleman, secenekler));
        sb.AppendLine($"{girinti}[{_ogeler.Count}] {metin}");
    }

    void Liste(StringBuilder sb, string girinti, Element liste, IEnumerable kaynak, DataTemplate sablon)
    {
        var satirlar = kaynak?.Cast<object>().ToList() ?? new List<object>();
        var secili = liste is SelectableItemsView s ? s.SelectedItem : (liste as ListView)?.SelectedItem;
        Ekle(sb, girinti, liste, $"Liste ({satirlar.Count} satır)", satirlar);
        for (int k = 0; k < satirlar.Count; k++)
            sb.AppendLine($"{girinti}    {_ogeler.Count}.{k + 1}{(satirlar[k] == secili ? "*" : "")} {Satir(satirlar[k], sablon)}");
    }

    /// <summary>A row as its template shows it; a row without one, by its public property values.</summary>
    string Satir(object satir, DataTemplate sablon)
    {
        if (sablon == null)
            return satir is string metin ? metin : string.Join("  ", satir.GetType().GetProperties()
                .Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => $"{p.Name}={Bicim(p.GetValue(satir))}"));
        var icerik = sablon.CreateContent();
        var gorunum = icerik is ViewCell vc ? vc.View : (View)icerik;
        gorunum.BindingContext = satir;
        var sb = new StringBuilder();
        Gez(gorunum, sb, "");
        return sb.ToString().ReplaceLineEndings(" | ").TrimEnd(' ', '|');
    }

    static string Bicim(object deger) => deger switch
    {
        null => "",
        string s => s,
        IEnumerable liste => string.Join(",", liste.Cast<object>()),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => deger.ToString(),
    };

    /// <summary>
    /// One input line: "n" taps, "n text" types and presses Enter, "n.k" picks row, choice or tab k,
    /// "back" goes back, and "y" or "n" answers an alert. Returns what went wrong, or "".
    /// </summary>
    public string Komut(string satir)
    {
        satir = satir.Trim();
        try
        {
            if (_telefon.Uyarilar.Count > 0)
            {
                if (satir != "y" && satir != "n")
                    return "Önce uyarıyı cevaplayın: y / n";
                _telefon.Cevapla(satir == "y");
                return "";
            }
            if (satir == "back")
            {
                _telefon.Calistir(() =>
                {
                    // Back goes to the top modal page, or to the window's root page when there is
                    // none, through SendBackButtonPressed rather than a hardware key.
                    var sayfa = _telefon.Pencere.Navigation.ModalStack.LastOrDefault() ?? _telefon.Pencere.Page;
                    sayfa.SendBackButtonPressed();
                });
                _telefon.Bekle();
                return "";
            }
            var m = Regex.Match(satir, @"^(\d+)(?:\.(\d+))?(?:\s+(.*))?$");
            var oge = m.Success ? _ogeler.FirstOrDefault(o => o.No == int.Parse(m.Groups[1].Value)) : null;
            if (oge == null)
                return "Anlaşılmadı: n, n metin, n \"\", n.k, back, quit";
            _telefon.Calistir(() =>
            {
                if (m.Groups[2].Success)
                    Sec(oge, int.Parse(m.Groups[2].Value) - 1);
                else if (m.Groups[3].Success)
                    Yaz(oge.Eleman, m.Groups[3].Value == "\"\"" ? "" : m.Groups[3].Value);
                else
                    Dokun(oge.Eleman);
            });
            _telefon.Bekle();
            return "";
        }
        catch (Exception ex)
        {
            return "Hata: " + ex.Message;
        }
    }

    static void Dokun(Element eleman)
    {
        switch (eleman)
        {
            case Button b: b.SendClicked(); break;
            case ImageButton ib: ib.SendClicked(); break;
            // A tap flips IsChecked directly instead of passing through a touch on the control.
            case CheckBox cb: cb.IsChecked = !cb.IsChecked; break;
            case Entry en: en.SendCompleted(); break;
            case View v:
                var tap = v.GestureRecognizers.OfType<TapGestureRecognizer>().First();
                // The tap is delivered by calling TapGestureRecognizer's non-public SendTapped
                // through reflection, with null as its second argument, rather than by a real
                // touch.
                typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!
                    .Invoke(tap, new object[] { v, null });
                break;
        }
    }

    static void Yaz(Element eleman, string metin)
    {
        switch (eleman)
        {
            case DateEdit d:
                // A typed date is parsed with Turkish culture, so the day comes before the month,
                // as the screen shows it.
                d.Date = DateTime.Parse(metin, CultureInfo.GetCultureInfo("tr-TR"));
                break;
            case Entry en:
                // The whole text is replaced in one step and Completed is raised, as if typed and
                // then Enter pressed, with no per-key changes in between.
                en.Text = metin;
                en.SendCompleted();
                break;
            default:
                throw new InvalidOperationException("Buraya yazılmaz");
        }
    }

    static void Sec(Oge oge, int k)
    {
        if (oge.Secenekler == null || k < 0 || k >= oge.Secenekler.Count)
            throw new InvalidOperationException("Böyle bir seçenek yok");
        var secilen = oge.Secenekler[k];
        switch (oge.Eleman)
        {
            case ComboBoxEdit c: c.SelectedIndex = k; break;
            case TabView tv: tv.SelectedItemIndex = k; break;
            // A grid row pick goes through ConfirmTap, which selects the row and raises
            // TapConfirmed the way a confirmed tap does.
            case DataGridView dg: dg.ConfirmTap(secilen); break;
            case SelectableItemsView sv: sv.SelectedItem = secilen; break;
            case ListView lv: lv.SelectedItem = secilen; break;
        }
    }

    /// <summary>The number of the first thing whose text holds metin; for tests and scripts.</summary>
    public int No(string metin)
    {
        Yazi();
        return (_ogeler.FirstOrDefault(o => o.Metin.Contains(metin)) ?? throw new InvalidOperationException($"Ekranda yok: {metin}\n{Yazi()}")).No;
    }

    /// <summary>Taps the thing whose text holds metin, or types deger into it.</summary>
    public void Dokun(string metin, string deger = null) => Yap(deger == null ? $"{No(metin)}" : $"{No(metin)} {deger}");

    /// <summary>Picks choice, row or tab k (from 1) of the thing whose text holds metin.</summary>
    public void Sec(string metin, int k) => Yap($"{No(metin)}.{k}");

    void Yap(string komut)
    {
        var sonuc = Komut(komut);
        if (sonuc != "")
            throw new InvalidOperationException(sonuc);
    }
}
