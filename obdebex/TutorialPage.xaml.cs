/*
 * TitorialApp shares one lazily created instance and decides, from the app's persisted "SET"
 * property, whether this is the first run; only on that first run does it push a TutorialPage
 * showing the ingredients help image. TutorialPage keeps the path it is given and shows that image
 * as its whole content each time it appears.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace obdebex
{
    public class TitorialApp 
    {
        #region Для пошаговой помощи при запуске программы

       public int csI;
       public int csR;
       public int csB;
       public int csVC;
       public int csRV;
       public static TitorialApp TutorialMethods;

        public FileImageSource ImagePathPage { get; set; }
        /// <summary>
        /// Creates the instance on first read and returns that same object afterwards. It is kept
        /// in the public TutorialMethods field, which callers can also assign directly.
        /// </summary>
        public static TitorialApp tutorialmethods
        {
            get
            {
                if (TutorialMethods == null)
                {
                    TutorialMethods = new TitorialApp();
                }
                return TutorialMethods;
            }
        }

        /// <summary>
        /// Used as TryGetValue's out argument, so each check overwrites it with the stored value,
        /// or with null when the key is absent.
        /// </summary>
        public object helpsetting = "";
        #endregion

        /// <summary>
        /// Any stored "SET" value, even 0, counts as a later run and clears both help flags. Only
        /// when the key is absent are both set to 1, and the ingredients page's help is opened.
        /// The returned task is already complete.
        /// </summary>
        public Task checkedsettingsIngridient()
            
        {
                if (Xamarin.Forms.Application.Current.Properties.TryGetValue("SET", out helpsetting))
                {
                    Xamarin.Forms.Application.Current.Properties["SET"] = 0;
                    Xamarin.Forms.Application.Current.Properties["IngridientPageHelp"] = 0;
                }
                else
                {
                    Xamarin.Forms.Application.Current.Properties["SET"] = 1;
                    Xamarin.Forms.Application.Current.Properties["IngridientPageHelp"] = 1;
                    // This push is not awaited, so the returned task is already complete while
                    // navigation may still be running.
                    Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(new TutorialPage("help_ingridient.png"));
                }
            

            return Task.FromResult(true);
        }
    }


    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TutorialPage : ContentPage
	{
        string ipath;
        public TutorialPage(string path)
        {
            ipath = path;
            InitializeComponent();
          
        }

             /// <summary>
             /// Each time the page appears, a new image replaces whatever content
             /// InitializeComponent set.
             /// </summary>
             protected override void OnAppearing()
        {
            base.OnAppearing();
            Image image1 = new Image();
            // The string converts implicitly to an image source. Aspect.Fill stretches the image
            // to the page bounds without keeping its proportions.
            image1.Source = ipath;
            image1.Aspect = Aspect.Fill;
            Content = image1;
        }
    }
}
