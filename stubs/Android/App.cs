// Stand-in for Mono.Android's Android.App: activities and the application context, as the phone
// runs them (see Android.StandIn.Phone).
using System;
using Android.Content;
using Android.OS;
using Android.StandIn;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public class Application : Context
    {
        /// <summary>The app's own context, one for its process.</summary>
        public static Context Context
        {
            get { return ApplicationContext.Current; }
        }
    }

    /// <summary>
    /// The app's Application object, as Activity.Application gives it. Its Context is itself, as an
    /// instance member, so that Application.Context also reads inside an Activity of a file that
    /// uses Xamarin.Forms, where the type name Application alone is ambiguous.
    /// </summary>
    public sealed class ApplicationContext : Application
    {
        internal static readonly ApplicationContext Current = new ApplicationContext();

        public new Context Context
        {
            get { return this; }
        }
    }

    public class Activity : Context
    {
        public ApplicationContext Application
        {
            get { return ApplicationContext.Current; }
        }

        public Intent Intent { get; internal set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        internal void Create(Intent intent)
        {
            Intent = intent;
            Phone.Activities.Add(this);
            OnCreate(null);
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public void Finish()
        {
            Phone.Activities.Remove(this);
        }

        /// <summary>The other app answers at once; its result comes back through OnActivityResult.</summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            if (Phone.HandlerFor(intent) != "Contacts")
                throw new InvalidOperationException("No activity found to handle " + intent.Action);
            Intent data = Phone.Pick();
            OnActivityResult(requestCode, data == null ? Result.Canceled : Result.Ok, data);
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }
    }
}
