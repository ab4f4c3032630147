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
            application.PageAppearing += OnPageAppearing;
            application.MainPage.IsPlatformEnabled = true;
            application.MainPage.SendAppearing();
        }

        public override void OnBackPressed()
        {
            if (application.MainPage.SendBackButtonPressed())
                return;
            base.OnBackPressed();
        }

        static void OnPageAppearing(object sender, Page page)
        {
            page.IsPlatformEnabled = true;
            if (page is NavigationPage navigation)
            {
                navigation.Pushed -= OnPushed;
                navigation.Pushed += OnPushed;
                navigation.Popped -= OnPopped;
                navigation.Popped += OnPopped;
            }
            else if (page is TabbedPage tabs)
            {
                tabs.PropertyChanging -= OnTabChanging;
                tabs.PropertyChanging += OnTabChanging;
                tabs.CurrentPageChanged -= OnTabChanged;
                tabs.CurrentPageChanged += OnTabChanged;
                Phone.Show("Tabs", string.Join(" | ", tabs.Children.Select(p => p.Title)));
            }
            else
                Phone.Show("Page", page.Title);
        }

        static void OnPushed(object sender, NavigationEventArgs e)
        {
            var stack = ((NavigationPage)sender).Navigation.NavigationStack;
            stack[stack.Count - 2].SendDisappearing();
            e.Page.IsPlatformEnabled = true;
            e.Page.SendAppearing();
        }

        static void OnPopped(object sender, NavigationEventArgs e)
        {
            e.Page.SendDisappearing();
            ((NavigationPage)sender).CurrentPage.SendAppearing();
        }

        static void OnTabChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(TabbedPage.CurrentPage))
                ((TabbedPage)sender).CurrentPage?.SendDisappearing();
        }

        static void OnTabChanged(object sender, EventArgs e)
        {
            var page = ((TabbedPage)sender).CurrentPage;
            page.IsPlatformEnabled = true;
            page.SendAppearing();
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
