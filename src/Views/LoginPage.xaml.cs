/*
 * Runs the login screen. The constructor restores the server host and port from preferences, and
 * it restores the username and password when the remember flag is set. A popup edits the host and
 * port, but they are written to preferences only by its save button. Login reads them back from
 * preferences, checks connectivity and the inputs, and posts the credentials as JSON. On a
 * positive reply it stores the user in GblVrbs, updates or clears the remembered credentials, and
 * replaces the main page.
 */
using System.Text;
using Newtonsoft.Json;
using JalvoNix.Lib;
using Microsoft.Maui.Networking;

namespace JalvoNix.Views;

public partial class LoginPage : ContentPage
{
    public LoginPage()
    {
        InitializeComponent();
        
        // These defaults apply only while the keys have never been saved. The IP default leaves
        // the last octet for the user to type.
        IpAddrEdit.Text = Preferences.Default.Get("IpAddrEdit", "192.168.1.");
        PortEdit.Text = Preferences.Default.Get("PortEdit", "8383");
        
        // The flag is stored as the string "True" or "False", not as a bool. Any other value,
        // including the empty default, skips restoring.
        if (Preferences.Default.Get("CheckBoxEntry_IsChecked", "") == "True")
        {
            EdtUsername.Text = Preferences.Default.Get("EdtUsername", "");
            CheckBoxEntry.IsChecked = true;
            // This async void call is not awaited, so the constructor returns before the password
            // arrives and the box is filled later.
            LoadSavedPassword();
        }
    }

    /// <summary>
    /// Reads the password from secure storage first. If nothing is there, it falls back to a plain
    /// preferences value and moves that value into secure storage. Any exception yields an empty
    /// password.
    /// </summary>
    private async void LoadSavedPassword()
    {
        string password;
        try
        {
            password = await SecureStorage.Default.GetAsync("EdtPassword");
            if (password == null)
            {
                password = Preferences.Default.Get("EdtPassword", "");
                if (!string.IsNullOrEmpty(password))
                {
                    await SavePasswordAsync(password);
                }
            }
        }
        catch (Exception)
        {
            password = "";
        }

        // Fills the box only if the user has not typed into it while the load was pending.
        if (string.IsNullOrEmpty(EdtPassword.Text))
        {
            EdtPassword.Text = password ?? "";
        }
    }

    /// <summary>
    /// Deletes the plain preferences copy first. If the secure write throws, it also removes the
    /// secure entry, so no outdated password stays behind.
    /// </summary>
    private static async Task SavePasswordAsync(string password)
    {
        Preferences.Default.Remove("EdtPassword");
        try
        {
            await SecureStorage.Default.SetAsync("EdtPassword", password);
        }
        catch (Exception)
        {
            SecureStorage.Default.Remove("EdtPassword");
        }
    }
    
    private void ServerButton_Clicked(object sender, EventArgs e)
    {
        Popup.Show();
    }
    
    private void BtnClosePopup_OnClicked(object sender, EventArgs e)
    {
        Popup.IsOpen = false;
    }

    private void BtnSavePopup_OnClicked(object sender, EventArgs e)
    {
        Preferences.Default.Set("IpAddrEdit", IpAddrEdit.Text);
        Preferences.Default.Set("PortEdit", PortEdit.Text);

        Popup.IsOpen = false;
    }

    private void BtnCloseProgram_OnClicked(object sender, EventArgs e)
    {
        System.Diagnostics.Process.GetCurrentProcess().Kill();
    }

    private async void BtnLogin_OnClicked(object sender, EventArgs e)
    {
        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
        {
            await DisplayAlert("Hata", "Mobil cihazınız İnternete bağlı olmadığından devam edemezsiniz!", "OK");
            return;
        }
        
        // Read from preferences, so popup edits that were closed without saving are not used here.
        var host = Preferences.Default.Get("IpAddrEdit", "");
        var port = Preferences.Default.Get("PortEdit", "");
        
        if(string.IsNullOrWhiteSpace(host))
        {
            await DisplayAlert("Hata", "Lütfen Sunucu IP adresini giriniz", "OK");
            return;
        }
        
        if(string.IsNullOrWhiteSpace(port))
        {
            await DisplayAlert("Hata", "Lütfen Sunucu Port numarasını giriniz", "OK");
            return;
        }
        
        if(string.IsNullOrWhiteSpace(EdtUsername.Text))
        {
            await DisplayAlert("Hata", "Lütfen Kullanıcı adını giriniz", "OK");
            EdtUsername.Focus();
            return;
        }
        
        if(string.IsNullOrWhiteSpace(EdtPassword.Text))
        {
            await DisplayAlert("Hata", "Lütfen Şifreyi giriniz", "OK");
            EdtPassword.Focus();
            return;
        }
        
        try
        {
            LoginRequest loginRequest = new LoginRequest()
            {
                KullaniciAdi = EdtUsername.Text,
                Sifre = EdtPassword.Text,
                CihazId = "mobil-cihaz"
            };

            // The shared base URL is set before the request, so it holds the last attempted server
            // even if the login fails.
            GblVrbs.nhBaseURL = $"https://{host}:{port}/evdaria/mobil/";
            
            using var handler = new App.HttpClientHandlerWithSSL();
            using var client = new HttpClient(handler);
            
            var content = new StringContent(JsonConvert.SerializeObject(loginRequest), Encoding.UTF8, "application/json");
            var response = await client.PostAsync(GblVrbs.nhBaseURL + "login", content);

            // A 401 gets a credentials message here. Any other non-success code makes
            // EnsureSuccessStatusCode throw, and the catch below shows the exception message.
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                await DisplayAlert("Hata", "Yanlış Kullanıcı Adı veya Şifre", "OK");
                EdtUsername.Focus();
                return;
            }

            response.EnsureSuccessStatusCode(); // Hata varsa Exception fırlatır

            if (response.IsSuccessStatusCode)
            {
                // JSON içeriğini oku ve deserialize et
                var responseContent = await response.Content.ReadAsByteArrayAsync();
                var loginResponse = JsonConvert.DeserializeObject<Nhuser>(Encoding.UTF8.GetString(responseContent));
                
                if (loginResponse == null)
                {
                    await DisplayAlert("Hata", "Lütfen tekrar deneyiniz", "OK");
                    EdtUsername.Focus();
                    return;
                }
                
                // An HTTP success can still carry a false Status in the body, which is treated as
                // a rejected user.
                if (!loginResponse.Status)
                {
                    await DisplayAlert("Hata", "Yanlış Kullanıcı", "OK");
                    EdtUsername.Focus();
                    return;
                }
                
                GblVrbs.nhuser = loginResponse;
                
                // When checked, the flag, username and password are persisted. When unchecked, the
                // flag is set to "False", the username is blanked and both password copies are
                // removed.
                if(CheckBoxEntry.IsChecked)
                {
                    Preferences.Default.Set("CheckBoxEntry_IsChecked", "True");
                    Preferences.Default.Set("EdtUsername", EdtUsername.Text);
                    await SavePasswordAsync(EdtPassword.Text);
                }
                else
                {
                    Preferences.Default.Set("CheckBoxEntry_IsChecked", "False");
                    Preferences.Default.Set("EdtUsername", "");
                    Preferences.Default.Remove("EdtPassword");
                    SecureStorage.Default.Remove("EdtPassword");
                }
                
                // Replacing MainPage discards the login page instead of pushing onto it.
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }
        catch (Exception ex)
        {
            // Network, TLS, status and deserialization errors all end here, and only the exception
            // message is shown.
            await DisplayAlert("Hata", ex.Message, "OK");
        }
    }
}
