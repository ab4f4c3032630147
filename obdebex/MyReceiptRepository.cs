/*
 * Opens its own SQLite connection on the path supplied by ISQLite, and offers a full read and a
 * save for the MyReceipt table.
 */
using SQLite;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace obdebex
{
    public class MyReceiptRepository
    {
        SQLiteConnection database;
        public MyReceiptRepository(string filename)
        {
            string databasePath = DependencyService.Get<ISQLite>().GetDatabasePath(filename);
            database = new SQLiteConnection(databasePath);
        }

        public ObservableCollection<MyReceipt> GetMyReceiptTable()
        {

            return new ObservableCollection<MyReceipt>(database.Table<MyReceipt>());
        }
        public int SaveMyReceiptItem(MyReceipt myReceipt)
        {
            // An ID of 0 means the row is not yet saved. As in IngridientRepository.SaveItem,
            // Update returns the ID but Insert returns sqlite-net's row count, not the new key.
            if (myReceipt.ID != 0)
            {
                database.Update(myReceipt);
                return myReceipt.ID;
            }
            else
            {
                return database.Insert(myReceipt);
            }
        }
        }
}
