// Stand-in for BarcodeScanner.Mobile, which no registry here serves. The camera is a device: here it is
// a text box, and the code typed into it (then Enter) is the scanned code; empty input is a failed scan.
using Microsoft.Maui.Hosting;

namespace BarcodeScanner.Mobile
{
    public enum BarcodeFormats { All }

    public static class Methods
    {
        public static BarcodeFormats SupportBarcodeFormat { get; private set; }
        public static void SetSupportBarcodeFormat(BarcodeFormats formats) => SupportBarcodeFormat = formats;
        /// <summary>A text box needs no camera permission.</summary>
        public static void AskForRequiredPermission() { }
    }

    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseBarcodeReader(this MauiAppBuilder builder) => builder;
    }

    public class BarcodeResult
    {
        public string DisplayValue { get; set; }
    }

    public class OnDetectedEventArg : EventArgs
    {
        public List<BarcodeResult> BarcodeResults { get; set; } = new();
    }

    /// <summary>The camera view: Enter reports what was typed as one barcode, or none.</summary>
    public class CameraView : Entry
    {
        public event EventHandler<OnDetectedEventArg> OnDetected;

        public CameraView()
        {
            Placeholder = "Kamera (barkodu yazın)";
            Completed += (s, e) =>
            {
                var arg = new OnDetectedEventArg();
                if (!string.IsNullOrWhiteSpace(Text))
                    arg.BarcodeResults.Add(new BarcodeResult { DisplayValue = Text.Trim() });
                OnDetected?.Invoke(this, arg);
            };
        }
    }
}

namespace BarcodeScanner.Mobile.Maui.Controls
{
    public class ScanResult
    {
        public bool Success { get; set; }
        public string Text { get; set; }
    }

    /// <summary>A scanning page: one read raises OnResult, with the code or the failure text.</summary>
    public class Scanner : ContentPage
    {
        public event Action<ScanResult> OnResult;

        public Scanner()
        {
            Title = "Barkod Okut";
            var kamera = new CameraView();
            kamera.OnDetected += (s, e) => OnResult?.Invoke(e.BarcodeResults.Count > 0
                ? new ScanResult { Success = true, Text = e.BarcodeResults[0].DisplayValue }
                : new ScanResult { Success = false, Text = "Barkod okunamadı" });
            Content = kamera;
        }
    }
}
