// Stand-in for Mono.Android's Android.Content: contexts, intents, the package manager, the content
// resolver (over the phone's contacts) and the app's assets (the Assets folder of the build output).
using System;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.StandIn;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }

    public class Context
    {
        public PackageManager PackageManager { get; } = new PackageManager();

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public AssetManager Assets { get; } = new AssetManager();

        /// <summary>
        /// An explicit intent creates that activity and runs its OnCreate; an implicit one goes to the
        /// app that takes it. Outside an activity the intent must ask for a new task, as on Android.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            if (!(this is Activity) && (intent.Flags & ActivityFlags.NewTask) == 0)
                throw new InvalidOperationException("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag");
            if (intent.Component == null)
                Phone.Deliver(intent);
            else
                ((Activity)Activator.CreateInstance(intent.Component)).Create(intent);
        }
    }

    public class ComponentName
    {
        public ComponentName(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }
    }

    public class Intent
    {
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionPick = "android.intent.action.PICK";

        readonly System.Collections.Generic.Dictionary<string, string> extras = new System.Collections.Generic.Dictionary<string, string>();

        public Intent(Context context, Type type)
        {
            Component = type;
        }

        public Intent(string action, Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }

        public Net.Uri Data { get; }

        internal Type Component { get; }

        internal ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            extras.TryGetValue(name, out string value);
            return value;
        }

        public ComponentName ResolveActivity(PackageManager packageManager)
        {
            if (Component != null)
                return typeof(Activity).IsAssignableFrom(Component) ? new ComponentName(Component.FullName) : null;
            string app = Phone.HandlerFor(this);
            return app == null ? null : new ComponentName(app);
        }
    }

    public class ContentResolver
    {
        /// <summary>Reads one row of the phone's contacts, named by the last segment of the uri.</summary>
        public ICursor Query(Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var contact = Phone.Contacts[int.Parse(uri.LastPathSegment)];
            return new ContactCursor(contact.Key, contact.Value, projection);
        }
    }
}

namespace Android.Content.PM
{
    public class PackageManager
    {
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
        }
    }
}
