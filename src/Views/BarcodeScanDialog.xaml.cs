using BarcodeScanner.Mobile;
using CommunityToolkit.Maui.Views;

namespace JalvoNix.Views;

/// <summary>
/// The camera in a popup: it closes with the first barcode read as its result.
/// </summary>
public partial class BarcodeScanDialog : Popup
{
    public BarcodeScanDialog()
    {
        InitializeComponent();
    }

    private async void Kamera_OnDetected(object sender, OnDetectedEventArg e)
    {
        // A frame with no barcode keeps the camera open.
        if (e.BarcodeResults.Count == 0)
            return;
        await CloseAsync(e.BarcodeResults[0].DisplayValue);
    }
}
