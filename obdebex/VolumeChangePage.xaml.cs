/*
 * Edits one Ingridient by binding the page to it and adds a medium-rectangle ad banner below the
 * content. The object is written to App.Database whenever the page disappears, whichever way the
 * user leaves. On Android the back button pops the page directly.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace obdebex
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VolumeChangePage : ContentPage
	{
        public Ingridient Ingridient { get; set; }
        public VolumeChangePage (Ingridient ingridient)
		{
			InitializeComponent ();
            this.Ingridient = ingridient;
            // Passes Volume through its string form and ToSingle before binding. SaveAndExit
            // repeats the same step before saving.
            this.Ingridient.Volume = System.Convert.ToSingle(this.Ingridient.Volume.ToString());
            this.BindingContext = this.Ingridient;
            AdBanner adBanner = new AdBanner()
            {
                Size = AdBanner.Sizes.MediumRectangle,
            };
            // stacklayout24 comes from the XAML, so this line must run after InitializeComponent.
            stacklayout24.Children.Add(adBanner);

        }
       

        private void SaveAndExit()
        {
            this.Ingridient.Volume = System.Convert.ToSingle(this.Ingridient.Volume.ToString());
            App.Database.SaveItem(Ingridient);
        }
        /// <summary>
        /// On Android the page pops itself and returns true to suppress the default handling.
        /// Elsewhere the default handler runs and false is returned.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Device.RuntimePlatform.Equals("Android"))
            {

                this.Navigation.PopAsync();
                return true;
            }
            else
            {
                base.OnBackButtonPressed();
                return false;
            } 
        }
        protected override void OnDisappearing()
        {
            // Saving here covers the back button and other navigation away. It also runs when
            // another page is pushed on top of this one.
            SaveAndExit();
            base.OnDisappearing();
        }
    }
}
