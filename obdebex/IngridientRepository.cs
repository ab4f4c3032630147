/*
 * Reads the ingredient-related tables and saves or deletes single ingredients through one SQLite
 * connection opened at construction. Each method goes straight to the database, and lists are
 * wrapped in ObservableCollection for binding.
 */
using System;
using SQLite;
using System.Collections.ObjectModel;
using Xamarin.Forms;


namespace obdebex
{
    public class IngridientRepository
    {
        SQLiteConnection database;

        public IngridientRepository(string filename)
        {
            // The file location comes from the platform implementation of ISQLite registered with
            // DependencyService.
            string databasePath = DependencyService.Get<ISQLite>().GetDatabasePath(filename);
            database = new SQLiteConnection(databasePath);
        }      

        public ObservableCollection<Type> GetItemsType()
        {
            return new ObservableCollection<Type>(database.Table<Type>());
        }

        public ObservableCollection<Ingridient> GetItemsIngridient()
        {
            return new ObservableCollection<Ingridient>(database.Table<Ingridient>());
        }

        public ObservableCollection<IngridientType> GetItemsiType()
        {
            return new ObservableCollection<IngridientType>(database.Table<IngridientType>());
        }

        public Ingridient GetItem(int id)
        {
            return database.Get<Ingridient>(id);
        }         

        public int DeleteItem(Ingridient item)
        {
            return database.Delete(item);
        }

        public int SaveItem(Ingridient item)
        {
            // An ID of 0 marks an unsaved item. The Update branch returns the ID, while the Insert
            // branch returns Insert's result, which in sqlite-net is the number of rows added.
            if (item.ID != 0)
            {
                database.Update(item);
                return item.ID;
            }
            else
            {
                return database.Insert(item);
            }
        }

    }
}
