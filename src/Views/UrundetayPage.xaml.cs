/*
 * Shows one product's details on a page built in code and lets the user act on the selected stock
 * row. The current product id in _urunId is set by the constructor, a typed or scanned barcode, or
 * the product list popup. Each change is followed by UpdateData, which reloads the header and the
 * Miktar and Fiyat grids through clsDalritro. The İşlem tab's four Ekle buttons all need a row
 * selected in the Miktar grid: two write text files under the app data folder and two send stock
 * documents through clsDalritro. The Hareket tab fetches movements for _urunId over a date range
 * picked from a preset list.
 */
using DevExpress.Maui.Controls;
using JalvoNix.Models;
using JalvoNix.Helpers;
using System.Collections.ObjectModel;
using System.Net.NetworkInformation;
using DevExpress.Maui.DataGrid;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Microsoft.Maui.ApplicationModel.Communication;
using System.IO;
using Microsoft.Maui.Storage;
using BarcodeScanner.Mobile;
using CommunityToolkit.Maui.Converters;
using Newtonsoft.Json;
using CommunityToolkit.Maui.Views;

namespace JalvoNix.Views;

public partial class UrundetayPage : ContentPage
{
    /// <summary>
    /// Rows shown in the movement grid. GetHareket clears and refills this same instance rather
    /// than replacing it.
    /// </summary>
    public ObservableCollection<clsHareketSatirModel> ListHareket { get; set; } = new();
    /// <summary>
    /// Id of the product on display. UpdateData, the shipment and stock documents, and the movement
    /// query all read it, so it must change before UpdateData runs.
    /// </summary>
    int _urunId = 0;
    public UrundetayPage(int urunid)
	{
        _urunId = urunid;
        // InitializeComponent must run first because it creates the controls that the binding
        // context line and UpdateData write to, and they are null before it.
        InitializeComponent();

        hareketdatagrid.BindingContext = this;

        UpdateData();
    }
    /// <summary>
    /// Loads the product by id alone and copies its barcode, total quantity, and both description
    /// parts joined by a space into the header. The per-storage quantity rows and the price rows go
    /// straight into the two grids.
    /// </summary>
    async void UpdateData()
    {
        clsUrun urn = new clsUrun();
        urn.UrunId = _urunId;
        urn = new clsDalritro().Read(urn);

        EdtBarkod.Text = urn.Barkod;
        EdtUrunAdi.Text = urn.Aciklama + " " + urn.Aciklama2;
        EdtMevcut.Text = urn.Toplammiktar.ToString();
        datagridmiktar.ItemsSource = urn.Miktarlar;
        datagridfiyat.ItemsSource = urn.Fiyatlar;
    }
    /// <summary>
    /// Runs when the barcode editor completes and when the camera scanner reports a result. A blank
    /// barcode does nothing. A failed lookup is logged and shown and leaves the current product
    /// unchanged. Otherwise the found id replaces _urunId and the page reloads.
    /// </summary>
    private async void EdtBarkod_KeyDown(object sender, EventArgs e)
    {
        if (string.IsNullOrWhiteSpace(EdtBarkod.Text)) return;

        clsUrun urn = new clsDalritro().ReadFromBarcode(EdtBarkod.Text);
        if (urn.bSuccess == false)
        {
            clsLogger.Log(GetType(), nameof(EdtBarkod_KeyDown), urn.ErrorMessage);
            await DisplayAlert("Hata Mesajı", urn.ErrorMessage, "OK");
            return;
        }
        _urunId = urn.UrunId;
        UpdateData();
    }

    /// <summary>
    /// Opens a scanner page. On a successful read, its result handler copies the text into the
    /// barcode editor and runs the same lookup as typing; on failure it shows the returned text. In
    /// both cases it then pops the scanner page.
    /// </summary>
    private async void BtnKamera_Clicked(object sender, EventArgs e)
    {      
        BarcodeScanner.Mobile.Maui.Controls.Scanner scan = new BarcodeScanner.Mobile.Maui.Controls.Scanner();
        scan.OnResult += (a) =>
        {
            if (a.Success == true)
            {
                EdtBarkod.Text = a.Text;
                EdtBarkod_KeyDown(this, EventArgs.Empty);
            }
            else
                DisplayAlert("Hata", a.Text, "Tamam");
            Navigation.PopAsync();          
        };
        await Navigation.PushAsync(scan);
    }

    private async void BtnUrunListesi_Clicked(object sender, EventArgs e)
    {
        // The pattern match means only an int result switches product; closing the popup without
        // one leaves the page as it is.
        if (await this.ShowPopupAsync(new UrunListesiDialog()) is int urunid)
        {
            _urunId = urunid;
            UpdateData();
        }
    }

    /// <summary>
    /// Writes a shared-file text file for the quantity row selected in the Miktar grid.
    /// </summary>
    private void OnBtnOrtakdosyaAdd(object sender, EventArgs e)
    {
        if (datagridmiktar.CurrentIndex == -1)
        {
            DisplayAlert("Uyarı", "Lütfen önce listeden mevcut dosyalarımızdan birini seçiniz.", "Tamam");
            return;
        }
        clsUrunDataMiktar item = (clsUrunDataMiktar)datagridmiktar.GetItem(datagridmiktar.CurrentIndex);

        // Files are grouped in one folder per storage document under the app data directory. The
        // file name is the quantity editor's displayed text plus .txt, so a second entry with the
        // same quantity text for the same document collides and is refused.
        string rdosyaadi= DataTemplateHelper.GetDepolamaDosyasiAdi(item.DDepolamaEvrakId);      
        var dosyayolu = Path.Combine(FileSystem.Current.AppDataDirectory, rdosyaadi, EdtOrtakMiktar.Text + ".txt");
        if (File.Exists(dosyayolu))
        {
            DisplayAlert("Uyarı", "Aynı isimde bir dosya zaten mevcut.", "Tamam");
            return;
        }
        // StreamWriter does not create missing folders, so the document's folder is made first;
        // otherwise opening the file would throw.
        if (!Directory.Exists(Path.Combine(FileSystem.Current.AppDataDirectory, rdosyaadi)))
        {
            Directory.CreateDirectory(Path.Combine(FileSystem.Current.AppDataDirectory, rdosyaadi));
        }
        using (var streamWriter = new StreamWriter(dosyayolu))
        {
            // Each barcode of the row adds three lines: the barcode, the product name and the
            // quantity. A row with 2 barcodes gives 6 lines, and a row with none gives an empty
            // file.
            foreach (string barkod in item.Barkodlar)
            {
                streamWriter.WriteLine(barkod);
                streamWriter.WriteLine(item.UrunAdi);
                streamWriter.WriteLine(item.Miktar);
            }
        }
            
        DisplayAlert("Bildiri", "Ortak dosya başarılı bir şekilde oluşturuldu.", "Tamam");
    }
    /// <summary>
    /// Builds a shipment document from the selected row's storage document, warehouse and movement
    /// type plus the current product. On success the page closes; on failure it stays open with the
    /// error shown.
    /// </summary>
    private async void OnBtnSevkAdd(object sender, EventArgs e)
    {
        if (datagridmiktar.CurrentIndex == -1)
        {
            await DisplayAlert("Uyarı", "Lütfen önce listeden mevcut dosyalarımızdan birini seçiniz.", "Tamam");
            return;
        }
        clsUrunDataMiktar item = (clsUrunDataMiktar)datagridmiktar.GetItem(datagridmiktar.CurrentIndex);

        clsDepo dp = new clsDepo();
        dp.DDepolamaEvrakId = item.DDepolamaEvrakId;
        dp.KGDepoId = item.KGDepoId;
        dp.UrunId = _urunId;
        dp.SHareketTipId = item.SHareketTipId;
        // The shipment quantity comes from the editor's numeric Value; an empty editor sends 0,
        // which the server refuses.
        dp.Miktar = Convert.ToDecimal(EdtSevkMiktar.Value);
        dp = new clsDalritro().AddStokSevkEvrak(dp);
        if (dp.bSuccess == false)
        {
            await DisplayAlert("Hata", dp.ErrorMessage, "Tamam");
            return;
        }
        await DisplayAlert("Bildiri", "Sevk başarılı bir şekilde oluşturuldu.", "Tamam");

        await Navigation.PopAsync();
    }
    private async void OnBtnEtiketListesiAdd(object sender, EventArgs e)
    {
        if (datagridmiktar.CurrentIndex == -1)
        {
            await DisplayAlert("Uyarı", "Lütfen önce listeden mevcut dosyalarımızdan birini seçiniz.", "Tamam");
            return;
        }
        clsUrunDataMiktar item = (clsUrunDataMiktar)datagridmiktar.GetItem(datagridmiktar.CurrentIndex);
        // Uses the same folder and naming rule as the shared file, keyed by this tab's own
        // quantity editor.
        string rdosyaadi = DataTemplateHelper.GetDepolamaDosyasiAdi(item.DDepolamaEvrakId);
        string dosyayolu = Path.Combine(FileSystem.Current.AppDataDirectory, rdosyaadi, EdtEtiketListesiMiktar.Text + ".txt");
        if (File.Exists(dosyayolu))
        {
            await DisplayAlert("Uyarı", "Aynı isimde bir dosya zaten mevcut.", "Tamam");
            return;
        }
        if (!Directory.Exists(Path.Combine(FileSystem.Current.AppDataDirectory, rdosyaadi)))
        {
            Directory.CreateDirectory(Path.Combine(FileSystem.Current.AppDataDirectory, rdosyaadi));
        }
        // With no barcodes, FirstOrDefault gives null and WriteLine writes an empty first line.
        using (var streamWriter = new StreamWriter(dosyayolu))
        {
            // Unlike the shared file, only one barcode is written: the selected row's first one.
            streamWriter.WriteLine(item.Barkodlar.FirstOrDefault());
            streamWriter.WriteLine(item.UrunAdi);
            streamWriter.WriteLine(item.Miktar);
        }
        await DisplayAlert("Bildiri", "Etiket listesi başarılı bir şekilde oluşturuldu.", "Tamam");
    }
    /// <summary>
    /// Sends a stock in/out document. Unlike the shipment, the page stays open after success.
    /// </summary>
    private async void OnBtnGCAdd(object sender, EventArgs e)
    {
        if (datagridmiktar.CurrentIndex == -1)
        {
            await DisplayAlert("Uyarı", "Lütfen önce listeden mevcut dosyalarımızdan birini seçiniz.", "Tamam");
            return;
        }
        clsUrunDataMiktar item = (clsUrunDataMiktar)datagridmiktar.GetItem(datagridmiktar.CurrentIndex);
        clsDepo dp = new clsDepo();
        dp.DDepolamaEvrakId = item.DDepolamaEvrakId;
        dp.KGDepoId = item.KGDepoId;
        dp.UrunId = _urunId;
        // The operation type is the combo box position, so Giriş gives 0 and Çıkış gives 1,
        // following the order its items are listed.
        dp.SKgIslemId = EdtGCIslemTuru.SelectedIndex;
        dp.Miktar = Convert.ToDecimal(EdtGCMiktar.Value);

        dp = new clsDalritro().AddStokGCEvrak(dp);
        if (dp.bSuccess == false)
        {
            await DisplayAlert("Hata", dp.ErrorMessage, "Tamam");
            return;
        }
        await DisplayAlert("Bildiri", "Stok güncelleme fişi başarılı bir şekilde oluşturuldu.", "Tamam");
    }
    /// <summary>
    /// Turns the chosen preset into a start and an end, shows both in the date editors, then loads
    /// the movements.
    /// </summary>
    private async void OnHareketSelectedValue(object sender, EventArgs e)
    {        
        DateTime baslamatarih;
        DateTime bitistarih;
        switch (EdtHareketTarihAraligi.SelectedValue)
        {
            // Both ends come from DateTime.Now, so this case and the default pass the current
            // moment as start and end alike.
            case "Bugün":
                baslamatarih = DateTime.Now;
                bitistarih = DateTime.Now;               
                break;
            case "Buay":
                // Starts at midnight on the first day of the current month, while the other
                // presets step back from the current moment and keep its time of day.
                baslamatarih = new DateTime(DateTime.Now.Year, DateTime.Now.Month,1);
                bitistarih = DateTime.Now;       
                break;
            case "Son 1 Hafta":
                baslamatarih = DateTime.Now.AddDays(-7);
                bitistarih = DateTime.Now; 
                break;
            case "Son 15 Gün":
                baslamatarih = DateTime.Now.AddDays(-15);
                bitistarih = DateTime.Now; 
                break;
            case "Son 1 Ay":
                // AddMonths clamps the day, so stepping back one month from a 31st lands on the
                // last day of a shorter month.
                baslamatarih = DateTime.Now.AddMonths(-1);
                bitistarih = DateTime.Now;
                break;
            case "Son 3 Ay":
                baslamatarih = DateTime.Now.AddMonths(-3);
                bitistarih = DateTime.Now;
                break;
            case "Son 6 Ay":
                baslamatarih = DateTime.Now.AddMonths(-6);
                bitistarih = DateTime.Now;
                break;
            case "Son 1 Yıl":
                baslamatarih = DateTime.Now.AddYears(-1);
                bitistarih = DateTime.Now;
                break;
            default:
                baslamatarih = DateTime.Now;
                bitistarih = DateTime.Now;             
                break;
        }
        EdtHareketTarihbas.DateTime = baslamatarih;
        EdtHareketTarihson.DateTime = bitistarih;

        GetHareket(baslamatarih,bitistarih);  
    }
    /// <summary>
    /// Queries movements for the current product between the two moments and maps each one into a
    /// grid row. AyrintiIslem and IslemSonuc get the same text, Islem and Sonuc joined by " - ", so
    /// "A" and "B" give "A - B".
    /// </summary>
    private void GetHareket(DateTime baslamatarih, DateTime bitistarih)
    {
        clsHareketModel hm = new();
        hm.BasTarih = baslamatarih;
        hm.BitTarih = bitistarih;
        hm.UrunId = _urunId;

        ListHareket.Clear();
        foreach (clsHareketModel it in new clsDalritro().GetHareketList(hm))
        {
            ListHareket.Add(new clsHareketSatirModel
            {
                YevmiyeNo = it.YevmiyeNo,
                Miktar = it.Miktar,
                AyrintiIslem = it.Islem + " - " + it.Sonuc,
                IslemSonuc = it.Islem + " - " + it.Sonuc,
                Tarih = it.Tarih,
            });
        }
        hareketdatagrid.ItemsSource = ListHareket;
    }

    /// <summary>
    /// Controls created in InitializeComponent and read by the handlers above.
    /// </summary>
    private DevExpress.Maui.Editors.TextEdit EdtBarkod;
    private Label EdtUrunAdi;
    private Label EdtMevcut;
    private DevExpress.Maui.CollectionView.DXCollectionView datagridmiktar;
    private DevExpress.Maui.CollectionView.DXCollectionView datagridfiyat;
    private DevExpress.Maui.Editors.NumericEdit EdtOrtakMiktar;
    private DevExpress.Maui.Editors.NumericEdit EdtSevkMiktar;
    private DevExpress.Maui.Editors.NumericEdit EdtEtiketListesiMiktar;
    private DevExpress.Maui.Editors.ComboBoxEdit EdtGCIslemTuru;
    private DevExpress.Maui.Editors.NumericEdit EdtGCMiktar;
    private DevExpress.Maui.Editors.DateEdit EdtHareketTarihbas;
    private DevExpress.Maui.Editors.DateEdit EdtHareketTarihson;
    private DevExpress.Maui.Editors.ComboBoxEdit EdtHareketTarihAraligi;
    private DevExpress.Maui.CollectionView.DXCollectionView hareketdatagrid;

    /// <summary>
    /// Builds the page in code. A top-docked block holds the camera button, barcode editor and
    /// product-list button above a frame with the name and stock. Below it, a tab view holds the
    /// Miktar, Fiyat, İşlem and Hareket tabs. Completing the barcode editor and changing the date
    /// preset are wired to their handlers here. The stock in/out quantity starts at 0 and the other
    /// three at 1.
    /// </summary>
    private void InitializeComponent()
    {
        Title = "Ürün Detay";

        ImageButton btnKamera = new ImageButton
        {
            Padding = new Thickness(10),
            Source = ImageSource.FromFile("camera.png"),
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            WidthRequest = 60
        };
        btnKamera.Clicked += BtnKamera_Clicked;

        EdtBarkod = new DevExpress.Maui.Editors.TextEdit
        {
            LabelText = "Barkod",
            PlaceholderText = "Barkod"
        };
        EdtBarkod.Completed += EdtBarkod_KeyDown;

        ImageButton btnUrunListesi = new ImageButton
        {
            Padding = new Thickness(10),
            Source = ImageSource.FromFile("liste.png"),
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            WidthRequest = 60
        };
        btnUrunListesi.Clicked += BtnUrunListesi_Clicked;

        Grid barkodSatiri = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            },
            Margin = new Thickness(0, 0, 0, 5)
        };
        barkodSatiri.Add(btnKamera, 0);
        barkodSatiri.Add(EdtBarkod, 1);
        barkodSatiri.Add(btnUrunListesi, 2);

        EdtUrunAdi = new Label { Text = "Ürün adı", HorizontalOptions = LayoutOptions.Start };
        EdtMevcut = new Label { Text = "Mevcut", HorizontalOptions = LayoutOptions.End };

        Frame urunBilgisi = new Frame
        {
            BorderColor = Colors.Gray,
            CornerRadius = 10,
            Padding = new Thickness(10),
            Content = new StackLayout { Children = { EdtUrunAdi, EdtMevcut } }
        };

        DevExpress.Maui.Core.DXStackLayout ustBilgi = new DevExpress.Maui.Core.DXStackLayout { Margin = new Thickness(5) };
        ustBilgi.SetValue(DevExpress.Maui.Core.DXDockLayout.DockProperty, DevExpress.Maui.Core.Dock.Top);
        ustBilgi.Children.Add(barkodSatiri);
        ustBilgi.Children.Add(urunBilgisi);

        datagridmiktar = new DevExpress.Maui.CollectionView.DXCollectionView { SelectionMode = Microsoft.Maui.Controls.SelectionMode.Single };
        datagridfiyat = new DevExpress.Maui.CollectionView.DXCollectionView { SelectionMode = Microsoft.Maui.Controls.SelectionMode.Single };

        EdtOrtakMiktar = MiktarEdit(1);
        EdtSevkMiktar = MiktarEdit(1);
        EdtEtiketListesiMiktar = MiktarEdit(1);
        EdtGCIslemTuru = new DevExpress.Maui.Editors.ComboBoxEdit
        {
            LabelText = "Stok G.Ç.İşlemi",
            PlaceholderText = "Stok G.Ç.İşlemi",
            ItemsSource = new string[] { "Giriş", "Çıkış" }
        };
        EdtGCMiktar = MiktarEdit(0);

        DevExpress.Maui.Core.DXStackLayout islemler = new DevExpress.Maui.Core.DXStackLayout
        {
            Padding = new Thickness(0),
            ItemSpacing = 5
        };
        islemler.Children.Add(IslemSatiri(SatirEtiketi("Ortak Dosya"), EdtOrtakMiktar, EkleButonu(OnBtnOrtakdosyaAdd)));
        islemler.Children.Add(IslemSatiri(SatirEtiketi("Sevk"), EdtSevkMiktar, EkleButonu(OnBtnSevkAdd)));
        islemler.Children.Add(IslemSatiri(SatirEtiketi("Etiket Listesi"), EdtEtiketListesiMiktar, EkleButonu(OnBtnEtiketListesiAdd)));
        islemler.Children.Add(IslemSatiri(EdtGCIslemTuru, EdtGCMiktar, EkleButonu(OnBtnGCAdd)));

        EdtHareketTarihbas = TarihEdit("Başlangıç Tarihi");
        EdtHareketTarihson = TarihEdit("Bitiş Tarihi");
        EdtHareketTarihAraligi = new DevExpress.Maui.Editors.ComboBoxEdit
        {
            HeightRequest = 50,
            LabelText = "Tarih Aralığı",
            PlaceholderText = "Tarih Aralığı Seçin",
            ItemsSource = new string[] { "Bugün", "Buay", "Son 1 Hafta", "Son 15 Gün", "Son 1 Ay", "Son 3 Ay", "Son 6 Ay", "Son 1 Yıl" }
        };
        EdtHareketTarihAraligi.SelectionChanged += OnHareketSelectedValue;

        Grid tarihSatiri = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            },
            Margin = new Thickness(0, 0, 0, 10),
            Padding = new Thickness(0),
            ColumnSpacing = 5
        };
        tarihSatiri.Add(EdtHareketTarihbas, 0);
        tarihSatiri.Add(EdtHareketTarihson, 1);
        tarihSatiri.Add(EdtHareketTarihAraligi, 2);

        hareketdatagrid = new DevExpress.Maui.CollectionView.DXCollectionView { SelectionMode = Microsoft.Maui.Controls.SelectionMode.Single };

        ScrollView hareketKaydirma = new ScrollView
        {
            Padding = new Thickness(10),
            Content = hareketdatagrid
        };

        DevExpress.Maui.Core.DXStackLayout hareketler = new DevExpress.Maui.Core.DXStackLayout
        {
            Padding = new Thickness(0),
            ItemSpacing = 5
        };
        hareketler.Children.Add(tarihSatiri);
        hareketler.Children.Add(hareketKaydirma);

        DevExpress.Maui.Controls.TabView sekmeler = new DevExpress.Maui.Controls.TabView();
        sekmeler.Items.Add(YeniSekme("Miktar", datagridmiktar));
        sekmeler.Items.Add(YeniSekme("Fiyat", datagridfiyat));
        sekmeler.Items.Add(YeniSekme("İşlem", islemler));
        sekmeler.Items.Add(YeniSekme("Hareket", hareketler));

        DevExpress.Maui.Core.DXDockLayout anaYerlesim = new DevExpress.Maui.Core.DXDockLayout();
        anaYerlesim.Children.Add(ustBilgi);
        anaYerlesim.Children.Add(sekmeler);

        Content = anaYerlesim;
    }

    /// <summary>
    /// Wraps content in a tab item. Every tab uses the same icon and colors and differs only in
    /// header text.
    /// </summary>
    private static DevExpress.Maui.Controls.TabViewItem YeniSekme(string baslik, View icerik)
    {
        DevExpress.Maui.Controls.TabViewItem sekme = new DevExpress.Maui.Controls.TabViewItem
        {
            HeaderText = baslik,
            HeaderIcon = ImageSource.FromFile("urunmiktar.svg"),
            HeaderFontSize = 14,
            HeaderFontAttributes = Microsoft.Maui.Controls.FontAttributes.Bold,
            HeaderTextColor = Color.FromArgb("#99191919"),
            HeaderIconColor = Color.FromArgb("#99191919"),
            HeaderIconPosition = DevExpress.Maui.Controls.HeaderContentPosition.Top,
            HeaderIconSpacing = 4,
            HeaderMinWidth = 90,
            HeaderMaxWidth = 360,
            HeaderPadding = new Thickness(16, 0, 16, 0),
            HeaderVisibleElements = DevExpress.Maui.Controls.HeaderElements.Icon | DevExpress.Maui.Controls.HeaderElements.Text,
            SelectedHeaderTextColor = Color.FromArgb("#1E88E5"),
            SelectedHeaderIconColor = Color.FromArgb("#1E88E5"),
            SelectedHeaderBackgroundColor = Colors.Transparent,
            Content = icerik
        };
        // Header width is set by parsing "*" through the tab length converter, as a XAML attribute
        // value would be.
        sekme.SetValue(DevExpress.Maui.Controls.TabItem.HeaderWidthProperty, new DevExpress.Maui.Controls.Internal.TabItemLengthConverter().ConvertFromInvariantString("*"));
        return sekme;
    }

    /// <summary>
    /// Lays three views in one row: the first stretches to fill the space and the other two take
    /// their natural width.
    /// </summary>
    private static Grid IslemSatiri(View ilk, View ikinci, View ucuncu)
    {
        Grid satir = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto)
            },
            Padding = new Thickness(0),
            ColumnSpacing = 5,
            Margin = new Thickness(10)
        };
        satir.Add(ilk, 0);
        satir.Add(ikinci, 1);
        satir.Add(ucuncu, 2);
        return satir;
    }

    private static Label SatirEtiketi(string metin)
    {
        return new Label
        {
            Text = metin,
            VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center,
            HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Start
        };
    }

    /// <summary>
    /// Quantity editor that starts at the given value.
    /// </summary>
    private static DevExpress.Maui.Editors.NumericEdit MiktarEdit(decimal deger)
    {
        return new DevExpress.Maui.Editors.NumericEdit
        {
            Value = deger,
            LabelText = "Miktar",
            PlaceholderText = "Miktar"
        };
    }

    /// <summary>
    /// Ekle button that calls the given handler when clicked.
    /// </summary>
    private static DevExpress.Maui.Core.DXButton EkleButonu(EventHandler tiklama)
    {
        DevExpress.Maui.Core.DXButton buton = new DevExpress.Maui.Core.DXButton
        {
            Margin = new Thickness(0, 10, 0, 0),
            Content = "Ekle",
            FontAttributes = Microsoft.Maui.Controls.FontAttributes.Bold,
            BackgroundColor = Color.FromArgb("#3F88F7"),
            WidthRequest = 100
        };
        buton.Clicked += tiklama;
        return buton;
    }

    /// <summary>
    /// Date editor whose display format "d" is the short date pattern of the current culture.
    /// </summary>
    private static DevExpress.Maui.Editors.DateEdit TarihEdit(string baslik)
    {
        return new DevExpress.Maui.Editors.DateEdit
        {
            DisplayFormat = "d",
            LabelText = baslik,
            TextHorizontalAlignment = Microsoft.Maui.TextAlignment.End,
            PlaceholderText = baslik,
            TextFontSize = 11,
            HeightRequest = 50
        };
    }
}
