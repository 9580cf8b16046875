/*
 * Shows the page laid out in its XAML; the code-behind only loads it.
 */
namespace JalvoNix.Views;

public partial class FirmalarPage : ContentPage
{
    public FirmalarPage()
    {
        InitializeComponent();
    }
}
