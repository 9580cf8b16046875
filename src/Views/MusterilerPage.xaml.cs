/*
 * A menu page with three handlers, each pushing a new instance of a different page onto the
 * navigation stack, so each tap opens a new instance.
 */
namespace JalvoNix.Views;

public partial class MusterilerPage : ContentPage
{
	public MusterilerPage()
	{
		InitializeComponent();

   
    }

    private async void OnBtnMusteriEkle(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new MusterieklePage());
    }

    private async void OnBtnMusteriKarti(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new MusterikartiPage());
    }

    private async void OnBtnMusteriHareketi(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new MusterihareketiPage());
    }


}
