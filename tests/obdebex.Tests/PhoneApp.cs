using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.StandIn;
using obdebex;
using obdebex.Droid;
using SQLite;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace obdebex.Tests
{
    /// <summary>
    /// Starts the app on the stand-in phone, as its launcher does, and reaches the Forms elements of
    /// the pages that the launch built, as a person would.
    /// </summary>
    static class PhoneApp
    {
        public static string Home { get; private set; }

        public static string DatabasePath => Path.Combine(Home, "Documents", App.DATABASE_NAME);

        /// <summary>A new process on a phone with a fresh personal folder; the rows are put into its database.</summary>
        public static void Launch(params object[] rows)
        {
            Home = Directory.CreateTempSubdirectory("obdebex").FullName;
            Start();
            if (rows.Length > 0)
            {
                Put(rows);
                Start();
            }
        }

        /// <summary>
        /// Starts MainActivity in a new process: the app's statics start empty, as they do on a phone.
        /// The help that the first run opens is closed with the back button.
        /// </summary>
        public static void Start()
        {
            App.database = null;
            App.databasereceipt = null;
            App.databasemyreceipt = null;
            Phone.Start(typeof(MainActivity), Home);
            Assert.Null(Phone.Crash);
            if (Navigation.CurrentPage is TutorialPage)
                Phone.PressBack();
        }

        public static void Put(params object[] rows)
        {
            using (var db = new SQLiteConnection(DatabasePath))
                db.InsertAll(rows);
        }

        public static List<T> Table<T>() where T : new()
        {
            using (var db = new SQLiteConnection(DatabasePath))
                return db.Table<T>().ToList();
        }

        public static NavigationPage Navigation => (NavigationPage)Application.Current.MainPage;

        public static MainPage Tabs => (MainPage)Navigation.RootPage;

        /// <summary>Taps the tab with this title and gives its page.</summary>
        public static Page Tab(string title)
        {
            Tabs.CurrentPage = Tabs.Children.Single(p => p.Title == title);
            Assert.Null(Phone.Crash);
            return Tabs.CurrentPage;
        }

        public static void Click(Page page, string text)
        {
            Tap(page.ToolbarItems.Single(t => t.Text == text));
        }

        public static void Tap(ToolbarItem item)
        {
            ((IMenuItemController)item).Activate();
            Assert.Null(Phone.Crash);
        }

        public static void Select(ListView list, string name)
        {
            list.SelectedItem = Rows(list).Single(r => NameOf(r) == name);
            Assert.Null(Phone.Crash);
        }

        public static void Type(Page page, string text)
        {
            page.FindByName<Entry>("SearchEntry").Text = text;
            Assert.Null(Phone.Crash);
        }

        /// <summary>The texts of the page's labels, in their order.</summary>
        public static List<string> Labels(Element element)
        {
            return Descendants(element).OfType<Label>().Select(l => l.Text).ToList();
        }

        public static List<object> Rows(ListView list)
        {
            return ((IEnumerable)list.ItemsSource).Cast<object>().ToList();
        }

        /// <summary>The name that a row shows: every row of the app's lists has a Name.</summary>
        static string NameOf(object row)
        {
            return (string)row.GetType().GetProperty("Name").GetValue(row);
        }

        public static List<string> Names(Page page, string list)
        {
            return Rows(page.FindByName<ListView>(list)).Select(NameOf).ToList();
        }

        /// <summary>The switch in the row that shows this item, built as the list builds its cells.</summary>
        public static Switch RowSwitch(ListView list, string name)
        {
            var cell = (ViewCell)list.TemplatedItems[Rows(list).FindIndex(r => NameOf(r) == name)];
            return Descendants(cell.View).OfType<Switch>().Single();
        }

        public static void Toggle(ListView list, string name, bool on)
        {
            RowSwitch(list, name).IsToggled = on;
            Assert.Null(Phone.Crash);
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            yield return element;
            foreach (Element child in ((IElementController)element).LogicalChildren)
                foreach (Element descendant in Descendants(child))
                    yield return descendant;
        }
    }
}
