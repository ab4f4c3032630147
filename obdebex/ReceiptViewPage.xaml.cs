/*
 * Shows one Receipt with its ingredients, a banner ad and a favorite star. The constructor keeps
 * the entries of App.IR whose ReceiptId matches the receipt's ID, binds them to the list, and
 * picks the star icon from FavoriteIs. OnGoToFav flips FavoriteIs between 0 and 1, swaps the icon
 * and saves the receipt through App.DatabaseReceipt.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace obdebex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReceiptViewPage : ContentPage
    {
        public Receipt Receipt { get; set; }
        public ObservableCollection<IngridientReceipt> IngridientsReceipts { get; set; }
      
        public ReceiptViewPage (Receipt receipt)
		{
			InitializeComponent ();

            // stacklayout24 is only reachable after InitializeComponent, so the banner is appended
            // here.
            AdBanner AdSecond = new AdBanner();
            AdSecond.Size = AdBanner.Sizes.Standardbanner;
            stacklayout24.Children.Add(AdSecond);

            this.Receipt = receipt;

            this.IngridientsReceipts = new System.Collections.ObjectModel.ObservableCollection<IngridientReceipt>(App.IR.Where(p => p.ReceiptId == this.Receipt.ID));

            // The height is sized for every row so the list does not scroll inside the ScrollView.
            // It uses the XAML RowHeight (40) plus 10, so 3 ingredients give 130 and none gives 10.
            IRlist.HeightRequest = this.IngridientsReceipts.Count * IRlist.RowHeight + 10;

            IRlist.ItemsSource = this.IngridientsReceipts;

                // Any nonzero FavoriteIs is normalized to 1, so a stored 2 shows the filled star
                // and becomes 1.
                if (this.Receipt.FavoriteIs == 0)
                {
                    this.Receipt.FavoriteIs = 0;

                    tBarFav.Icon = "icon_star0.png";
                }
                else
                {
                    this.Receipt.FavoriteIs = 1;
                    tBarFav.Icon = "icon_star1.png";
                }
            

			this.Title = this.Receipt.Name;
            // XAML bindings on this page resolve against the Receipt itself.
            this.BindingContext = this.Receipt;
        }

        protected override bool OnBackButtonPressed()
        {
            // On Android the page pops itself and returns true so the default back handling is
            // skipped.
            if (Device.RuntimePlatform.Equals("Android"))
            {
                Navigation.PopAsync();
                return true;
            }
            else
            {
                base.OnBackButtonPressed();
                return false;
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private void OnGoToFav(object sender, EventArgs e)
        {
            try
            {
                // Each tap saves the new state at once, so the toggle persists without a separate
                // save step.
                if (this.Receipt.FavoriteIs == 0)
                {
                    this.Receipt.FavoriteIs = 1;
                    tBarFav.Icon = "icon_star1.png";
                    App.DatabaseReceipt.SaveItem(this.Receipt);
                }
                else
                {
                    this.Receipt.FavoriteIs = 0;
                    tBarFav.Icon = "icon_star0.png";
                    App.DatabaseReceipt.SaveItem(this.Receipt);
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Ошибка 23", ex.Message, "Ок");
            }
        }
	}
}
