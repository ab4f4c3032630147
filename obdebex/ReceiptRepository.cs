/*
 * Keeps one SQLite connection, opened at a path supplied by the platform, and serves receipts,
 * ingredient links and cook types as new observable collections. It also saves receipts, inserting
 * or updating them.
 */
using SQLite;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace obdebex
{
    public class ReceiptRepository
    {
        SQLiteConnection database;
        public ReceiptRepository(string filename)
        {
            // This needs an ISQLite implementation registered with DependencyService.
            string databasePath = DependencyService.Get<ISQLite>().GetDatabasePath(filename);
            database = new SQLiteConnection(databasePath);
        }
        public ObservableCollection<Receipt> GetItemsReceipt()
        {
            // Each call reads the whole table into a new collection, so adding to or removing from
            // it does not change the database.
            return new ObservableCollection<Receipt>(database.Table<Receipt>());
        }
        public ObservableCollection<IngridientReceipt> GetItemsIR()
        {
            return new ObservableCollection<IngridientReceipt>(database.Table<IngridientReceipt>());
        }

        public ObservableCollection<CookType> GetItemsCookTypes()
        {
            return new ObservableCollection<CookType>(database.Table<CookType>());
        }
        public int SaveItem(Receipt receipt)
        {
            // An ID of 0 marks a receipt not yet stored. Any other ID updates the existing row.
            if (receipt.ID != 0)
            {
                database.Update(receipt);
                return receipt.ID;
            }
            else
            {
                return database.Insert(receipt);
            }
        }




    }
}
