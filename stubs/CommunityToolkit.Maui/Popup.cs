// Stand-in for CommunityToolkit.Maui, which no registry here serves: Popup and ShowPopupAsync only.
// A popup is shown as a modal page; CloseAsync(result) closes it and hands result to the caller,
// and Back closes it with null.
using Microsoft.Maui.Hosting;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2021/maui", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        /// <summary>The stand-in needs no registration: a pass-through.</summary>
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
    }
}

namespace CommunityToolkit.Maui.Converters
{
    /// <summary>The toolkit's converters namespace, imported by UrundetayPage, which uses none of them.</summary>
    public static class ConverterNamespace { }
}

namespace CommunityToolkit.Maui.Views
{
    public class Popup : ContentView
    {
        internal TaskCompletionSource<object> Sonuc { get; } = new();

        public async Task CloseAsync(object result = null)
        {
            if (Parent is Page sayfa && sayfa.Navigation.ModalStack.LastOrDefault() == sayfa)
                await sayfa.Navigation.PopModalAsync();
            Sonuc.TrySetResult(result);
        }
    }

    public static class PopupExtensions
    {
        public static async Task<object> ShowPopupAsync(this Page page, Popup popup)
        {
            await page.Navigation.PushModalAsync(new PopupSayfasi { Content = popup });
            return await popup.Sonuc.Task;
        }

        class PopupSayfasi : ContentPage
        {
            protected override bool OnBackButtonPressed()
            {
                _ = ((Popup)Content).CloseAsync(null);
                return true;
            }
        }
    }
}
