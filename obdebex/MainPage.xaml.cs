/*
 * Code-behind for the tabbed main page: it only loads its XAML layout, and OnAppearing adds
 * nothing to the base behavior.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace obdebex
{
    public partial class MainPage : TabbedPage
    {


        public MainPage()
        {
            InitializeComponent();
           
        }             

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

    }
}
