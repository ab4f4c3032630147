// Stand-in for the rest of Mono.Android that the app names: Android.OS, Android.Net, Android.Widget
// (toasts, shown on the phone's screen) and the namespaces that its using lines name.
using Android.Content;
using Android.StandIn;

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public string Scheme
        {
            // With no colon this throws, whereas Android's Uri gives null for the scheme of a
            // relative uri.
            get { return text.Substring(0, text.IndexOf(':')); }
        }

        public string SchemeSpecificPart
        {
            get { return text.Substring(text.IndexOf(':') + 1); }
        }

        public string LastPathSegment
        {
            get { return text.Substring(text.LastIndexOf('/') + 1); }
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// The duration is ignored here; on Android it sets how long the toast stays on screen.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            Phone.Show("Toast", text);
        }
    }
}

namespace Android.Runtime
{
    class Names
    {
    }
}

namespace Android.Views
{
    class Names
    {
    }
}

namespace Android.Graphics
{
    class Names
    {
    }
}
