/*
 * Starts the app by opening the local database file into a shared static property, then showing
 * the login page; it also defines an HTTP handler that accepts a server certificate only when TLS
 * validation reports no policy errors.
 */
using JalvoNix.Services;
using JalvoNix.Views;
using System.Security.Cryptography.X509Certificates;

namespace JalvoNix
{
    public partial class App : Application
    {

        public static NhDatabase? nhdatabase { get; private set; }


        public App()
        {
            InitializeComponent();

            // Assigned before LoginPage is built, so that page's constructor already sees a
            // non-null database.
            nhdatabase = new NhDatabase(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "evdaria.db3"));


            MainPage = new LoginPage();
        }

        public class HttpClientHandlerWithSSL : HttpClientHandler
        {
            public HttpClientHandlerWithSSL()
            {
                this.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => {
                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                };
            }

        }

    }
}
