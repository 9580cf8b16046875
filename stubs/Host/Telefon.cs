// Stand-in for the phone that runs JalvoNix: the Essentials services that throw on plain net10.0
// (Preferences, SecureStorage, Connectivity, FileSystem), one UI thread with its dispatcher, handlers
// for the window, pages and NavigationPage, and alerts through MAUI's keyed DisplayAlert service.
// It starts the app through MauiProgram.CreateMauiApp() as a phone would.
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;

namespace JalvoNix.Host;

/// <summary>An alert the app shows; Cevapla answers it.</summary>
public class Uyari
{
    internal AlertArguments Arguman;
    public string Baslik => Arguman.Title;
    public string Mesaj => Arguman.Message;
    public string Kabul => Arguman.Accept;
    public string Iptal => Arguman.Cancel;
    public override string ToString() => $"{Baslik}: {Mesaj} [{(Kabul != null ? Kabul + "/" : "")}{Iptal}]";
}

public sealed partial class Telefon : IDisposable
{
    readonly BlockingCollection<Action> _kuyruk = new();
    readonly Thread _uiThread;
    readonly UiBaglami _baglam;
    int _isler;
    /// <summary>The phone that is running; there is one at a time.</summary>
    static Telefon Aktif;
    public string VeriKlasoru { get; }
    public Window Pencere { get; private set; }
    public MauiContext Baglam { get; private set; }
    public List<Uyari> Uyarilar { get; } = new();
    /// <summary>Exceptions that escaped the app's handlers on the UI thread.</summary>
    public List<Exception> Hatalar { get; } = new();

    /// <summary>Starts the app on a new phone whose files live under veriKlasoru.</summary>
    public Telefon(string veriKlasoru)
    {
        Aktif = this;
        VeriKlasoru = Directory.CreateDirectory(veriKlasoru).FullName;
        _baglam = new UiBaglami(this);
        _uiThread = new Thread(Dongu) { IsBackground = true, Name = "UI" };
        _uiThread.Start();
        Calistir(Baslat);
        Bekle();
    }

    void Dongu()
    {
        SynchronizationContext.SetSynchronizationContext(_baglam);
        foreach (var is_ in _kuyruk.GetConsumingEnumerable())
        {
            try { is_(); }
            catch (Exception ex) { lock (Hatalar) Hatalar.Add(ex); }
        }
    }

    void Baslat()
    {
        // The app's database lives in LocalApplicationData; on this phone that is the data folder.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", VeriKlasoru);
        Varsayilan(typeof(Preferences), "SetDefault", new DosyaTercihleri(Path.Combine(VeriKlasoru, "preferences.json")));
        Varsayilan(typeof(SecureStorage), "SetDefault", new DosyaGuvenliDepo(Path.Combine(VeriKlasoru, "securestorage.json")));
        Varsayilan(typeof(Connectivity), "SetCurrent", new Baglanti());
        Varsayilan(typeof(FileSystem), "SetCurrent", new DosyaSistemi(VeriKlasoru));
        DispatcherProvider.SetCurrent(new UiDispatcherProvider(this));

        var mauiApp = MauiProgram.CreateMauiApp();
        Baglam = new MauiContext(new Servisler(mauiApp.Services, UyariGoster));
        var app = (Application)mauiApp.Services.GetRequiredService<IApplication>();
        Application.Current = app;
        Pencere = (Window)((IApplication)app).CreateWindow(new ActivationState(Baglam));
        Pencere.ModalPushed += (s, e) => Bagla(e.Modal);
        Pencere.Handler = Handler(new PencereHandler());
    }

    static void Varsayilan(Type tip, string metot, object deger) =>
        tip.GetMethod(metot, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, new[] { deger });

    T Handler<T>(T handler) where T : IElementHandler
    {
        handler.SetMauiContext(Baglam);
        return handler;
    }

    /// <summary>Gives a page, and the pages a NavigationPage holds, their handler.</summary>
    internal void Bagla(Page sayfa)
    {
        if (sayfa == null)
            return;
        if (sayfa.Handler == null)
            sayfa.Handler = sayfa is NavigationPage ? Handler(new NavigasyonHandler()) : Handler(new SayfaHandler());
        if (sayfa is NavigationPage nav)
            foreach (var p in nav.Navigation.NavigationStack)
                Bagla(p);
    }

    Task<bool> UyariGoster(Page sayfa, AlertArguments arguman)
    {
        lock (Uyarilar) Uyarilar.Add(new Uyari { Arguman = arguman });
        return arguman.Result.Task;
    }

    /// <summary>Answers the oldest alert: true is its accept button, false its cancel button.</summary>
    public Uyari Cevapla(bool kabul)
    {
        Uyari uyari;
        lock (Uyarilar)
        {
            uyari = Uyarilar.FirstOrDefault() ?? throw new InvalidOperationException("Bekleyen uyarı yok");
            Uyarilar.RemoveAt(0);
        }
        Calistir(() => uyari.Arguman.SetResult(kabul && uyari.Kabul != null));
        Bekle();
        return uyari;
    }

    /// <summary>The page a person sees: the top modal page, else the window's page or its current page.</summary>
    public Page UstSayfa => Calistir(() =>
    {
        var sayfa = Pencere.Navigation.ModalStack.LastOrDefault() ?? Pencere.Page;
        return sayfa is NavigationPage nav ? nav.CurrentPage : sayfa;
    });

    /// <summary>Runs f on the UI thread and waits for its result.</summary>
    public T Calistir<T>(Func<T> f)
    {
        if (Thread.CurrentThread == _uiThread)
            return f();
        var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        _kuyruk.Add(() =>
        {
            try { tcs.SetResult(f()); }
            catch (Exception ex) { tcs.SetException(ex); }
        });
        return tcs.Task.GetAwaiter().GetResult();
    }

    public void Calistir(Action a) => Calistir(() => { a(); return 0; });

    /// <summary>
    /// Waits until the app has nothing left to do but wait for the person: no queued UI work and no
    /// handler still running, but for those that wait on an open popup or an alert.
    /// </summary>
    public void Bekle(int saniye = 30)
    {
        var son = DateTime.UtcNow.AddSeconds(saniye);
        while (DateTime.UtcNow < son)
        {
            var bekleyen = Calistir(() => Pencere.Navigation.ModalStack.Count + Uyarilar.Count);
            if (_kuyruk.Count == 0 && Volatile.Read(ref _isler) <= bekleyen)
            {
                Thread.Sleep(20);
                if (_kuyruk.Count == 0 && Volatile.Read(ref _isler) <= bekleyen)
                    return;
            }
            Thread.Sleep(10);
        }
        throw new TimeoutException("Uygulama cevap vermiyor");
    }

    public void Dispose()
    {
        _kuyruk.CompleteAdding();
        _uiThread.Join(5000);
    }

    /// <summary>Posts to the UI thread and counts the app's running async handlers.</summary>
    sealed class UiBaglami : SynchronizationContext
    {
        readonly Telefon _telefon;
        public UiBaglami(Telefon telefon) => _telefon = telefon;
        public override void Post(SendOrPostCallback d, object state) => _telefon._kuyruk.Add(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => _telefon.Calistir(() => d(state));
        public override void OperationStarted() => Interlocked.Increment(ref _telefon._isler);
        public override void OperationCompleted() => Interlocked.Decrement(ref _telefon._isler);
        public override SynchronizationContext CreateCopy() => this;
    }

    sealed class UiDispatcherProvider : IDispatcherProvider
    {
        readonly UiDispatcher _dispatcher;
        public UiDispatcherProvider(Telefon telefon) => _dispatcher = new UiDispatcher(telefon);
        public IDispatcher GetForCurrentThread() => _dispatcher;
    }

    sealed class UiDispatcher : IDispatcher
    {
        readonly Telefon _telefon;
        public UiDispatcher(Telefon telefon) => _telefon = telefon;
        public bool IsDispatchRequired => Thread.CurrentThread != _telefon._uiThread;

        public bool Dispatch(Action action)
        {
            _telefon._kuyruk.Add(action);
            return true;
        }

        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            Task.Delay(delay).ContinueWith(_ => Dispatch(action));
            return true;
        }

        public IDispatcherTimer CreateTimer() => new UiTimer(this);
    }

    sealed class UiTimer : IDispatcherTimer
    {
        readonly UiDispatcher _dispatcher;
        Timer _timer;
        public UiTimer(UiDispatcher dispatcher) => _dispatcher = dispatcher;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            _timer = new Timer(_ => _dispatcher.Dispatch(() =>
            {
                if (!IsRepeating)
                    Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    /// <summary>The app's services, plus the DisplayAlert delegate that MAUI asks the window's context for.</summary>
    sealed class Servisler : IServiceProvider, IKeyedServiceProvider
    {
        const string UyariAnahtari = "Microsoft.Maui.Controls.DisplayAlert";
        readonly IServiceProvider _app;
        readonly Func<Page, AlertArguments, Task<bool>> _uyari;
        public Servisler(IServiceProvider app, Func<Page, AlertArguments, Task<bool>> uyari) => (_app, _uyari) = (app, uyari);

        public object GetService(Type serviceType) => _app.GetService(serviceType);

        public object GetKeyedService(Type serviceType, object serviceKey) =>
            UyariAnahtari.Equals(serviceKey) && serviceType == typeof(Func<Page, AlertArguments, Task<bool>>)
                ? _uyari
                : (_app as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey);

        public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
            GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"{serviceType} yok");
    }

    /// <summary>The window: it gives each page it shows a handler.</summary>
    sealed class PencereHandler : ElementHandler<IWindow, object>
    {
        static readonly PropertyMapper<IWindow, PencereHandler> Harita = new(ElementMapper)
        {
            [nameof(IWindow.Content)] = (h, w) => Aktif.Bagla(((Window)w).Page),
        };

        public PencereHandler() : base(Harita) { }
        protected override object CreatePlatformElement() => new object();
    }

    sealed class SayfaHandler : ViewHandler<IView, object>
    {
        public SayfaHandler() : base(ViewMapper) { }
        protected override object CreatePlatformView() => new object();
    }

    /// <summary>A NavigationPage's stack: each push or pop is done at once and reported finished.</summary>
    sealed class NavigasyonHandler : ViewHandler<IStackNavigationView, object>
    {
        static readonly CommandMapper<IStackNavigationView, NavigasyonHandler> Komutlar = new(ViewCommandMapper)
        {
            [nameof(IStackNavigation.RequestNavigation)] = (h, v, arg) =>
            {
                var istek = (NavigationRequest)arg!;
                foreach (var p in istek.NavigationStack)
                    Aktif.Bagla((Page)p);
                Aktif._kuyruk.Add(() => v.NavigationFinished(istek.NavigationStack));
            },
        };

        public NavigasyonHandler() : base(ViewMapper, Komutlar) { }
        protected override object CreatePlatformView() => new object();
    }
}
