using CommunityToolkit.Maui.Views;

namespace JalvoNix.Views;

/// <summary>
/// Shows the card of the customer picked in MusteriListesiDialog.
/// </summary>
public partial class MusterikartiPage : ContentPage
{
    public MusterikartiPage()
    {
        InitializeComponent();
    }

    private async void OnBtnMusteriSecClicked(object sender, EventArgs e)
    {
        var dialog = new MusteriListesiDialog();
        // The dialog closes with the picked row's ID; the row itself is in the dialog's list.
        if (await this.ShowPopupAsync(dialog) is int id)
            BindingContext = dialog.Musterilists.FirstOrDefault(m => m.ID == id);
    }
}
