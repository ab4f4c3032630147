// Stand-in for Mono.Android's Android.Provider and Android.Database: the contacts' phone numbers,
// read through a cursor over the phone's contacts (see Android.StandIn.Phone.Contacts).
using System;

namespace Android.Provider
{
    public static class ContactsContract
    {
        public static class Contacts
        {
            public static class InterfaceConsts
            {
                public const string DisplayName = "display_name";
            }
        }

        public static class CommonDataKinds
        {
            public static class Phone
            {
                public const string Number = "data1";

                public static Net.Uri ContentUri { get; } = Net.Uri.Parse("content://com.android.contacts/data/phones");
            }
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        bool MoveToFirst();

        int GetColumnIndex(string columnName);

        string GetString(int columnIndex);
    }

    /// <summary>One contact's row: its name and its number, in the columns asked for (all when none are named).</summary>
    class ContactCursor : ICursor
    {
        readonly string[] columns;
        readonly string[] values;
        bool onRow;

        public ContactCursor(string name, string number, string[] projection)
        {
            columns = projection ?? new[] { Provider.ContactsContract.Contacts.InterfaceConsts.DisplayName, Provider.ContactsContract.CommonDataKinds.Phone.Number };
            values = Array.ConvertAll(columns, c => c == Provider.ContactsContract.CommonDataKinds.Phone.Number ? number : name);
        }

        /// <summary>
        /// This cursor always holds exactly one row, so MoveToFirst always returns true; an Android
        /// cursor returns false when it is empty.
        /// </summary>
        public bool MoveToFirst()
        {
            onRow = true;
            return true;
        }

        public int GetColumnIndex(string columnName)
        {
            return Array.IndexOf(columns, columnName);
        }

        public string GetString(int columnIndex)
        {
            // Reading before MoveToFirst throws InvalidOperationException in this stub, where an
            // Android cursor throws CursorIndexOutOfBoundsException.
            if (!onRow)
                throw new InvalidOperationException("The cursor is before its first row");
            return values[columnIndex];
        }

        public void Dispose()
        {
        }
    }
}
