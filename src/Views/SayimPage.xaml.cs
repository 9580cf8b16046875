/*
 * Shows the page laid out in its XAML; the code-behind only loads it.
 */
namespace JalvoNix.Views;

public partial class SayimPage : ContentPage
{
    public SayimPage()
    {
        InitializeComponent();
    }
}
