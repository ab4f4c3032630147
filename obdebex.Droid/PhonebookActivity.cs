/*
 * Opens the phone's contact picker as soon as it is created. When the picker answers, it reads the
 * picked phone row's display name and number into list, raises a static event and closes itself.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;

namespace obdebex.Droid
{
    /// <summary>
    /// Lets the person pick a phone number from the contacts. IPhoneRelease.GetContactName starts it
    /// and waits for ContactResultHandler, then reads list: the name and the number, both empty
    /// when nothing was picked.
    /// </summary>
    [Activity(Label = "Выбор контакта")]
    public class PhonebookActivity : Activity
    {
        const int PICK_CONTACT = 1;

        /// <summary>
        /// Static, so the waiting caller can subscribe before the activity exists. It fires on a
        /// cancel as well as on a pick.
        /// </summary>
        public static event EventHandler ContactResultHandler;

        public List<string> list = new List<string> { "", "" };

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StartActivityForResult(new Intent(Intent.ActionPick, ContactsContract.CommonDataKinds.Phone.ContentUri), PICK_CONTACT);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == PICK_CONTACT && resultCode == Result.Ok)
            {
                // data.Data is the picked row's uri, so the query yields that single row, and both
                // columns are read from it.
                using (var cursor = ContentResolver.Query(data.Data, null, null, null, null))
                {
                    if (cursor.MoveToFirst())
                    {
                        list = new List<string>
                        {
                            cursor.GetString(cursor.GetColumnIndex(ContactsContract.Contacts.InterfaceConsts.DisplayName)),
                            cursor.GetString(cursor.GetColumnIndex(ContactsContract.CommonDataKinds.Phone.Number))
                        };
                    }
                }
            }
            // Raised before Finish, so list is already filled in when handlers read it.
            ContactResultHandler?.Invoke(this, EventArgs.Empty);
            Finish();
        }
    }
}
