/*
 * Sets up the application: three repositories are created lazily, each opened on the same database
 * file, and the constructor fills static observable collections from their Get calls. Pages then
 * read these shared collections through App. The collections are filled before InitializeComponent
 * and before MainPage is built, so any page created afterwards finds them already set.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace obdebex
{
    public partial class App : Application
    {
        /// <summary>
        /// This single file name is passed to every repository, so all three open the same
        /// database.
        /// </summary>
        public const string DATABASE_NAME = "MobileBIR.db";
        /// <summary>
        /// These backing fields are public, so any code can assign them; the getters below then
        /// return that value instead of creating a repository.
        /// </summary>
        public static MyReceiptRepository databasemyreceipt;
        public static ReceiptRepository databasereceipt;
        public static IngridientRepository database;
        /// <summary>
        /// Static collections shared across the app; they stay null until the constructor runs.
        /// </summary>
        public static ObservableCollection<Type> types { get; set; }
        public static ObservableCollection<Receipt> receipts { get; set; }
        public static ObservableCollection<CookType> cooktypes { get; set; }
        public static ObservableCollection<IngridientReceipt> IR { get; set; }
        public static ObservableCollection<Ingridient> ingridients { get; set; }
        public static ObservableCollection<IngridientType> iTypes { get; set; }
        /// <summary>
        /// The repository is created on the first read and reused on every later read.
        /// </summary>
        public static MyReceiptRepository DatabaseMyreceipt
        {
            get
            {
                if (databasemyreceipt == null)
                {
                    databasemyreceipt = new MyReceiptRepository(DATABASE_NAME);
                }
                return databasemyreceipt;
            }
        }
        public static ReceiptRepository DatabaseReceipt
        {
            get
            {
                if (databasereceipt == null)
                {
                    databasereceipt = new ReceiptRepository(DATABASE_NAME);
                }
                return databasereceipt;
            }
        }
        public static IngridientRepository Database
        {
            get
            {
                if (database == null)
                {
                    database = new IngridientRepository(DATABASE_NAME);
                }
                return database;
            }
        }
        /// <summary>
        /// The first reads of Database and DatabaseReceipt here create those two repositories;
        /// DatabaseMyreceipt is not touched, so that repository is created only when some other
        /// code reads it.
        /// </summary>
        public App()
        {
            ingridients = Database.GetItemsIngridient();
            types = Database.GetItemsType();
            receipts = DatabaseReceipt.GetItemsReceipt();
            cooktypes = DatabaseReceipt.GetItemsCookTypes();
            IR = DatabaseReceipt.GetItemsIR();
            iTypes = Database.GetItemsiType();
            InitializeComponent();
            // Wrapping the start page in a NavigationPage lets later pages be pushed onto a stack.
            MainPage = new NavigationPage(new MainPage());
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
