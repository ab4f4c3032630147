/*
 * Gives the shared code, through the Forms dependency service, the path of a database file in the
 * app's personal folder. The asset is copied only when that file is missing, so changes made on
 * later runs are kept.
 */
using System;
using System.IO;
using obdebex.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(SQLite_Android))]
namespace obdebex.Droid
{
    public class SQLite_Android : ISQLite
    {
        public SQLite_Android() { }

        public string GetDatabasePath(string filename)
        {
            string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string path = Path.Combine(documentsPath, filename);
            // при первом запуске копируем базу из Assets в личную папку приложения
            if (!File.Exists(path))
            {
                using (Stream asset = Android.App.Application.Context.Assets.Open(filename))
                using (FileStream file = File.Create(path))
                {
                    asset.CopyTo(file);
                }
            }
            return path;
        }
    }
}
