/*
 * Builds the MAUI app with App as its root and registers the Community Toolkit, the DevExpress
 * controls and the barcode reader.
 */
using BarcodeScanner.Mobile;
using CommunityToolkit.Maui;
using DevExpress.Maui;

namespace JalvoNix;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .UseDevExpress()
            .UseBarcodeReader();
        return builder.Build();
    }
}
