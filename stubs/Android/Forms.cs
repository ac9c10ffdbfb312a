// Plain stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android) and the
// CarouselView plugin's Android part: no native view is drawn. Forms.Init sets up Forms' platform
// services on the main thread's queue; LoadApplication keeps the application, prints its alerts,
// and Render lays out the page on screen (the top modal page, else the main page) at a phone's
// size and creates the registered renderer of each view shown on it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        static readonly object alerts = new object();
        readonly Dictionary<VisualElement, IVisualElementRenderer> renderers = new Dictionary<VisualElement, IVisualElementRenderer>();
        Application application;

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        public Page CurrentPage => application.NavigationProxy.ModalStack.LastOrDefault() ?? application.MainPage;

        protected void LoadApplication(Application application)
        {
            this.application = application;
            Application.Current = application;
            MessagingCenter.Unsubscribe<Page, AlertArguments>(alerts, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine($"alert {alert.Title}: {alert.Message} [{alert.Cancel}]");
                // Every alert is answered at once as if its cancel button were pressed, so
                // DisplayAlert gives false, where Android waits for the user.
                alert.SetResult(false);
            });
            Render();
        }

        public void Render()
        {
            Show(CurrentPage, true);
            CurrentPage.Layout(new Rectangle(0, 0, 360, 640));
        }

        void Show(Element element, bool shown)
        {
            if (element is VisualElement visual)
            {
                visual.IsPlatformEnabled = true;
                shown &= visual.IsVisible;
                var type = Registrar.Registered.GetHandlerType(visual.GetType());
                // Renderers are made only for views visible along with all their parents, and then
                // kept, where Android also builds renderers for hidden views and just hides them.
                if (shown && type != null && !renderers.ContainsKey(visual))
                {
                    renderers[visual] = (IVisualElementRenderer)Activator.CreateInstance(type);
                    renderers[visual].SetElement(visual);
                }
            }
            foreach (var child in element.LogicalChildren)
                Show(child, shown);
        }

        public IVisualElementRenderer GetRenderer(VisualElement element) => renderers.TryGetValue(element, out var renderer) ? renderer : null;

        public override void OnBackPressed()
        {
            if (CurrentPage.SendBackButtonPressed())
                return;
            if (application.NavigationProxy.ModalStack.Count > 0)
                application.MainPage.Navigation.PopModalAsync();
            else
                base.OnBackPressed();
        }
    }

    public interface IVisualElementRenderer
    {
        global::Android.Views.View View { get; }
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class ViewRenderer<TView, TNativeView> : IVisualElementRenderer where TView : View where TNativeView : global::Android.Views.View
    {
        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }
        /// <summary>
        /// Gives the native control, where on Android the renderer is itself the view that holds
        /// the control.
        /// </summary>
        public global::Android.Views.View View => Control;

        public void SetElement(VisualElement element)
        {
            var old = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e) { }

        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary, so Device.Styles keys such as TitleStyle find nothing, where
        /// Android's provider fills in its text styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => SynchronizationContext.Current != Looper.MainLooper;
        /// <summary>
        /// Always Light, where Android reports the phone's light or dark setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        /// <summary>
        /// Prints the address where Android would open it in the app that handles it, such as a
        /// browser.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"open {uri}");
        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();

        // Nothing is drawn: text has one size, views measure as empty, and there are no named colours.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        public Color GetNamedColor(string name) => Color.Default;

        // Not used by the app: animations, timers, image downloads and cache keys, and quitting.
        public Ticker CreateTicker() => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
    }

    // The app's own storage (Forms keeps its image cache there): a folder of this machine's temporary files.
    class AppStorage : IIsolatedStorageFile
    {
        static readonly string root = Path.Combine(Path.GetTempPath(), "AmazingFacts");

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Path.Combine(root, path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Path.Combine(root, path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Path.Combine(root, path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult<DateTimeOffset>(File.GetLastWriteTimeUtc(Path.Combine(root, path)));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Path.Combine(root, path), mode, access, share));
    }
}

namespace CarouselView.FormsPlugin.Android
{
    public class CarouselViewRenderer
    {
        // Nothing to register: the stand-in carousel is laid out by Forms itself.
        public static void Init() { }
    }
}
