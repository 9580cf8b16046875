// The phone's text screen: JalvoNix on the stand-in phone, shown and used from a terminal.
using JalvoNix.Host;

var klasor = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".jalvonix-telefon");
using var telefon = new Telefon(klasor);
var ekran = new Ekran(telefon);
while (true)
{
    Console.WriteLine(ekran.Yazi());
    Console.Write("> ");
    var satir = Console.ReadLine();
    if (satir == null || satir.Trim() == "quit")
        break;
    Console.WriteLine(ekran.Komut(satir));
    // An exception that escapes the app's handlers ends the app, as on a phone.
    if (telefon.Hatalar.Count > 0)
    {
        Console.WriteLine("Uygulama kapandı: " + telefon.Hatalar[0]);
        break;
    }
}
