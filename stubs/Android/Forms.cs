// Stand-in for Xamarin.Forms' Android platform: Forms.Init sets up what Forms needs from the device,
// and FormsAppCompatActivity shows the app's pages as a phone does: a page that it shows is
// platform-enabled and gets Appearing and Disappearing on start, on a change of tab, and on push and
// pop. It renders nothing; page titles, tabs and alerts go to the phone's screen.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Xamarin.Forms.Internals;

[assembly: Xamarin.Forms.Dependency(typeof(Xamarin.Forms.Platform.Android.ResourcesProvider))]

namespace Xamarin.Forms
{
    public static class Forms
    {
        static readonly object alerts = new object();

        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new Platform.Android.AndroidPlatformServices();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(alerts, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, (page, alert) => Phone.Alert(alert));
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Application application;

        protected void LoadApplication(Application application)
        {
            this.application = application;
            Follow(application.MainPage);
            Show(application.MainPage);
        }

        public override void OnBackPressed()
        {
            if (application.MainPage.SendBackButtonPressed())
                return;
            base.OnBackPressed();
        }

        /// <summary>Follows the pushes, pops and tab changes of a page and of the pages that it holds.</summary>
        static void Follow(Page page)
        {
            if (page is NavigationPage navigation)
            {
                navigation.Pushed += OnPushed;
                navigation.Popped += OnPopped;
                Follow(navigation.RootPage);
            }
            else if (page is TabbedPage tabs)
            {
                tabs.PropertyChanging += OnTabChanging;
                tabs.CurrentPageChanged += OnTabChanged;
                foreach (Page child in tabs.Children)
                    Follow(child);
            }
        }

        /// <summary>Puts a page on the screen, then it gets Appearing.</summary>
        static void Show(Page page)
        {
            Enable(page);
            page.SendAppearing();
        }

        /// <summary>The page and the pages that it shows are platform-enabled and printed.</summary>
        static void Enable(Page page)
        {
            page.IsPlatformEnabled = true;
            if (page is NavigationPage navigation)
                Enable(navigation.CurrentPage);
            else if (page is TabbedPage tabs)
            {
                Phone.Show("Tabs", string.Join(" | ", tabs.Children.Select(p => p.Title)));
                Enable(tabs.CurrentPage);
            }
            else
                Phone.Show("Page", page.Title ?? page.GetType().Name);
        }

        static void OnPushed(object sender, NavigationEventArgs e)
        {
            var stack = ((NavigationPage)sender).Navigation.NavigationStack;
            stack[stack.Count - 2].SendDisappearing();
            Follow(e.Page);
            Show(e.Page);
        }

        static void OnPopped(object sender, NavigationEventArgs e)
        {
            e.Page.SendDisappearing();
            Show(((NavigationPage)sender).CurrentPage);
        }

        static void OnTabChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(TabbedPage.CurrentPage))
                ((TabbedPage)sender).CurrentPage?.SendDisappearing();
        }

        static void OnTabChanged(object sender, EventArgs e)
        {
            Show(((TabbedPage)sender).CurrentPage);
        }
    }

    /// <summary>What Forms asks of the device: the main thread, the app's assemblies, named font sizes.</summary>
    class AndroidPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            action();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public double GetNamedSize(NamedSize size, System.Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(new Size(0, 0));
        }

        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
    }

    /// <summary>The system resources that Application asks for: none beyond an empty dictionary.</summary>
    public class ResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }
}
