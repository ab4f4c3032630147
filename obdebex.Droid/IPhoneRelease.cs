/*
 * Android implementation of IPhone, registered for the Xamarin.Forms dependency service. It reads
 * contact names through PhonebookActivity, starts a phone call or an SMS draft, and shows toasts.
 * Every launch goes through Application.Context with the NewTask flag. GetContactName turns the
 * static ContactResultHandler event into a Task: it subscribes, starts the activity, and completes
 * with that activity's list when the event fires. Call and SendSMS start their intent only for a
 * non-blank number that some installed app can handle, and return an already completed task either
 * way.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using obdebex.Droid;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(IPhoneRelease))]
namespace obdebex.Droid
{
    [Activity(Label = "Отправка сообщения")]
    public  class IPhoneRelease : Activity,IPhone
    {
        const int REQUEST_CONTACTS = 1000; // 1000 - это request code

       public  Task<List<string>> GetContactName()
        {
            TaskCompletionSource<List<string>> tcs = new TaskCompletionSource<List<string>>();
            EventHandler handler = null;
            handler = (sender, args) =>
            {
                // Unsubscribe before completing so a second raise of the static event cannot call
                // SetResult again, which would throw.
                PhonebookActivity.ContactResultHandler -= handler;
                tcs.SetResult(((PhonebookActivity)sender).list);
            };
            PhonebookActivity.ContactResultHandler += handler;
            var packageManager = Application.Context.PackageManager;

            //Проверяем, есть ли такое приложения на устройстве
            var intent = new Intent(Application.Context, typeof(PhonebookActivity));
            // NewTask is required because the activity is started from the application context
            // rather than from an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            if (intent.ResolveActivity(packageManager) != null)
            {
                Application.Context.StartActivity(intent);
            }

            // The caller awaits this until PhonebookActivity raises the event.
            return tcs.Task;
        }

        public Task Call(string phoneNumber)
        {
            var packageManager = Application.Context.PackageManager;
            var tel = Android.Net.Uri.Parse($"tel:{phoneNumber}");

            // ActionCall places the call directly instead of opening the dialer.
            var intent = new Intent(Intent.ActionCall, tel);
            intent.AddFlags(ActivityFlags.NewTask);
            var PhoneAppInstalled = intent.ResolveActivity(packageManager) != null; // проверяем, есть ли такое приложения на устройстве

            if (!String.IsNullOrWhiteSpace(phoneNumber) && PhoneAppInstalled)

            {
                Application.Context.StartActivity(intent);
            }

            // Reports success even when nothing was started, for example with a blank number.
            return Task.FromResult(true);

        }

        public  Task SendSMS(string phoneNumber, string message)
        {
            var packageManager = Application.Context.PackageManager;
            var smsto = Android.Net.Uri.Parse($"smsto:{phoneNumber}");
            var intent = new Intent(Intent.ActionSendto, smsto);
            intent.AddFlags(ActivityFlags.NewTask);


            // The "sms_body" extra pre-fills the message text in the messaging app.
            intent.PutExtra("sms_body", message);
            var PhoneAppInstalled = intent.ResolveActivity(packageManager) != null;
            //Проверяем, есть ли такое приложения на устройстве
            if (!String.IsNullOrWhiteSpace(phoneNumber) && PhoneAppInstalled)

            {
                Application.Context.StartActivity(intent);
            }

            return Task.FromResult(true);

        }

        public void LongAlert(string message)
        {
            Toast.MakeText(Application.Context, message, ToastLength.Long).Show();
        }

        public void ShortAlert(string message)
        {
            Toast.MakeText(Application.Context, message, ToastLength.Short).Show();
        }

        private static string[] PERMISSIONS_CONTACT = new string[] { "android.permission.READ_CONTACTS" };
    }
}
