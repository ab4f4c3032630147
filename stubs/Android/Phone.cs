// Stand-in for the phone itself: the screen that the person reads, the contacts, the other apps that
// answer the app's intents (contacts picker, messaging, dialer) and the process that hosts the app.
// It renders nothing: it prints what a phone would show a person and keeps it in Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Xamarin.Forms.Internals;

namespace Android.StandIn
{
    public static class Phone
    {
        static readonly Queue<bool> answers = new Queue<bool>();

        internal static readonly List<Activity> Activities = new List<Activity>();

        /// <summary>What the phone showed, a line each: pages, tabs, alerts, toasts, ads, what other apps got.</summary>
        public static List<string> Screen { get; } = new List<string>();

        /// <summary>The phone's contacts: a name and a phone number each.</summary>
        public static List<KeyValuePair<string, string>> Contacts { get; } = new List<KeyValuePair<string, string>>();

        /// <summary>The index in Contacts that the person picks when the picker opens; null cancels the pick.</summary>
        public static int? ContactToPick { get; set; }

        /// <summary>
        /// Starts the app's process as Android does: HOME is the app's own folder, with its personal
        /// folder in it (.NET here takes HOME/Documents for SpecialFolder.Personal), the main thread
        /// runs posted work at once, and the activity is started with an explicit intent.
        /// </summary>
        public static void Start(Type activity, string home)
        {
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
            SynchronizationContext.SetSynchronizationContext(new MainThread());
            Screen.Clear();
            answers.Clear();
            Crash = null;
            Activities.Clear();
            Application.Context.StartActivity(new Intent(Application.Context, activity).AddFlags(ActivityFlags.NewTask));
        }

        /// <summary>Queues the person's answer to the next alert: true for its accept button, false for cancel.</summary>
        public static void Answer(bool accept)
        {
            answers.Enqueue(accept);
        }

        /// <summary>The back button: the activity on top gets it.</summary>
        public static void PressBack()
        {
            Activities[Activities.Count - 1].OnBackPressed();
        }

        internal static void Show(string kind, string text)
        {
            string line = kind + ": " + text;
            Screen.Add(line);
            Console.WriteLine(line);
        }

        internal static void Alert(AlertArguments alert)
        {
            Show("Alert", alert.Title + " | " + alert.Message + " [" + (alert.Accept == null ? "" : alert.Accept + " / ") + alert.Cancel + "]");
            // With no answer queued the alert stays open: its caller waits.
            if (answers.Count == 0)
                return;
            bool accept = answers.Dequeue() && alert.Accept != null;
            Show("Answer", accept ? alert.Accept : alert.Cancel);
            alert.SetResult(accept);
        }

        /// <summary>The apps that the phone has for implicit intents; null where none takes it.</summary>
        internal static string HandlerFor(Intent intent)
        {
            string scheme = intent.Data?.Scheme;
            if (intent.Action == Intent.ActionSendto && scheme == "smsto")
                return "SMS";
            if (intent.Action == Intent.ActionCall && scheme == "tel")
                return "Call";
            if (intent.Action == Intent.ActionPick && intent.Data?.ToString() == Provider.ContactsContract.CommonDataKinds.Phone.ContentUri.ToString())
                return "Contacts";
            return null;
        }

        /// <summary>The messaging app and the dialer: each records and shows what it got.</summary>
        internal static void Deliver(Intent intent)
        {
            string app = HandlerFor(intent) ?? throw new InvalidOperationException("No activity found to handle " + intent.Action);
            string number = intent.Data.SchemeSpecificPart;
            Show(app, app == "SMS" ? number + " | " + intent.GetStringExtra("sms_body") : number);
        }

        /// <summary>The contacts picker: the chosen contact's row, or a cancelled result.</summary>
        internal static Intent Pick()
        {
            if (ContactToPick == null)
            {
                Show("Contacts", "cancelled");
                return null;
            }
            Show("Contacts", Contacts[ContactToPick.Value].Key);
            return new Intent(null, Net.Uri.Parse(Provider.ContactsContract.CommonDataKinds.Phone.ContentUri + "/" + ContactToPick.Value));
        }

        /// <summary>What stopped the app, as "the app has stopped" tells a person; null while it runs.</summary>
        public static Exception Crash { get; private set; }

        /// <summary>The main thread: work posted to it runs at once; an exception thrown there stops the app.</summary>
        class MainThread : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    d(state);
                }
                catch (Exception e)
                {
                    Crash = e;
                    Show("Crash", e.GetType().Name + ": " + e.Message);
                }
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                d(state);
            }
        }
    }
}
