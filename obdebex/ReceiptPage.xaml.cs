/*
 * Builds the recipe list this page shows. A recipe is dropped if any of its ingredients has
 * distincted set, and the rest are ranked by how many selected ingredients they have. OnAppearing
 * rebuilds the static receipt0 and receipt1 each time the page appears. The other handlers only
 * read receipt1 and change which collection receiptList shows: search matches, selected recipes,
 * favorites or one cook type. Toggling a row's switch saves the recipe's Selected flag through
 * App.DatabaseReceipt. Filtered views are refilled from receipt1 on each request, so they follow
 * the order set by the last OnAppearing.
 */
using System;

using Xamarin.Forms;
using System.Linq;
using System.Collections.ObjectModel;
using Xamarin.Forms.Xaml;


namespace obdebex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    
    public partial class ReceiptPage : ContentPage
    {
        /// <summary>
        /// Holds the recipes that pass the ingredient filter, in App.receipts order. It is static,
        /// so every instance of the page shares it.
        /// </summary>
        public static ObservableCollection<Receipt> receipt0 { get; set; } = new ObservableCollection<Receipt>();
        /// <summary>
        /// Holds the same recipes as receipt0 after ranking. Every other view on this page is
        /// filled from it.
        /// </summary>
        public static ObservableCollection<Receipt> receipt1 { get; set; } = new ObservableCollection<Receipt>();
        /// <summary>
        /// Reused buffer for search results. The list is given a ToList copy of it, not the buffer
        /// itself.
        /// </summary>
        ObservableCollection<Receipt> searchColl = new ObservableCollection<Receipt>();
        ObservableCollection<Receipt> selectedreceipts = new ObservableCollection<Receipt>();

        ObservableCollection<Receipt> vtoroe = new ObservableCollection<Receipt>();
        ObservableCollection<Receipt> Sup = new ObservableCollection<Receipt>();
        ObservableCollection<Receipt> Vipechka = new ObservableCollection<Receipt>();
        ObservableCollection<Receipt> Salat = new ObservableCollection<Receipt>();
        ObservableCollection<Receipt> Zakuski = new ObservableCollection<Receipt>();
        ObservableCollection<Receipt> Napitki = new ObservableCollection<Receipt>();
        ObservableCollection<Receipt> Favorits = new ObservableCollection<Receipt>();
        public ReceiptPage()
        {
            InitializeComponent();
            // Added in the constructor, so each page instance gets one banner, not one per
            // appearance.
            AdBanner adBanner = new AdBanner();

            adBanner.Size = AdBanner.Sizes.Standardbanner;
            stacklayout24.Children.Add(adBanner);
        }


        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                ActivityI.IsRunning = true;
                ActivityI.IsVisible = true;
                // Both shared collections are emptied before refilling so that returning to the
                // page does not duplicate entries.
                receipt0.Clear();
                receipt1.Clear();
                bool result = true;
                foreach (Receipt item in App.receipts)
                {
                    // Reset for each recipe. A single distincted ingredient among its App.IR rows
                    // excludes it, and a recipe with no rows in App.IR is kept.
                    result = true;
                    foreach (IngridientReceipt ir in App.IR.Where(p => p.ReceiptId == item.ID))
                    {                        
                        if (ir.Ingrident.distincted == true)
                        {
                            result = false;
                        }
                    }
                    if (result == true)
                    {                       
                        receipt0.Add(item);
                    }

                }
                
                // Recipes with selected ingredients come first, most first. Those with none
                // follow, fewest ingredients first. Example: A(1 selected), B(3), C(0 selected, 5
                // ingredients), D(0, 2 ingredients) gives B, A, D, C. Ties keep receipt0 order
                // because LINQ ordering is stable.
                foreach (Receipt item in receipt0.Where(p => p.CountSelectedIngridient != 0).OrderByDescending(p => p.CountSelectedIngridient))
                {                    
                    receipt1.Add(item);
                }
                foreach (Receipt item in receipt0.Where(p => p.CountSelectedIngridient == 0).OrderBy(p => p.IngridientsReceipts.Count))
                {                    
                    receipt1.Add(item);
                }




                // The list is bound to receipt1 itself, unlike the search handlers, which bind a
                // copy.
                receiptList.ItemsSource = receipt1;
                ActivityI.IsRunning = false;
                ActivityI.IsVisible = false;
            }
            catch (Exception Ex)
            {
                // If an exception is caught here, the lines that hide the activity indicator are
                // skipped, so it stays visible.
                await DisplayAlert("Ошибка", Ex.Message, "Ок");
            }
        }

        /// <summary>
        /// Runs the search with the entry's current text. The match is a case-insensitive substring
        /// test on Name, and empty text restores a copy of the full list.
        /// </summary>
        private async void OnCompleted(object sender, EventArgs e)
        {
            try
            {
                if (receipt1 != null)
                {
                    if (!string.IsNullOrEmpty(SearchEntry.Text))
                    {
                        searchColl.Clear();

                        foreach (Receipt item in receipt1.Where(p => p.Name.ToLower().Contains(SearchEntry.Text.ToLower())).ToList())
                        {
                            searchColl.Add(item);
                        }
                        receiptList.ItemsSource = searchColl.ToList();
                    }

                    else
                    {
                        receiptList.ItemsSource = receipt1.ToList();
                    }
                }
            }
            catch (Exception Ex)
            {
                await DisplayAlert("Ошибка", Ex.Message, "Ок");
            }
        }
        /// <summary>
        /// Same search as OnCompleted, but it reads e.NewTextValue, so the list is filtered on
        /// every text change.
        /// </summary>
        private async void OnEnterText(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (receipt1 != null)
                {

                    if (!string.IsNullOrEmpty(SearchEntry.Text))
                    {
                        searchColl.Clear();

                        foreach (Receipt item in receipt1.Where(p => p.Name.ToLower().Contains(e.NewTextValue.ToLower())).ToList())
                        {
                            searchColl.Add(item);
                        }
                        receiptList.ItemsSource = searchColl.ToList();
                    }
                    else
                    {
                        receiptList.ItemsSource = receipt1.ToList();
                    }
                }

            }
            catch (Exception Ex)
            {
                await DisplayAlert("Ошибка", Ex.Message, "Ок");
            }
        }


        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection lets the same row be tapped again. Setting SelectedItem to
            // null raises OnItemSelected with null, which that handler ignores.
            if (e.Item == null)
                return;

            // необходимо вручную снять выделение
            ((ListView)sender).SelectedItem = null;
        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (e.SelectedItem != null)
                {
                    // The selection is cleared before navigating so that coming back and tapping
                    // the same recipe fires the event again.
                    Receipt rp = (Receipt)e.SelectedItem;
                    ((ListView)sender).SelectedItem = null;
                    await Navigation.PushAsync(new ReceiptViewPage(rp));
                }
            }
            catch (Exception Ex)
            {
                await DisplayAlert("Ошибка", Ex.Message, "Ок");
            }
        }

        private async void OnToggledChange(object sender, ToggledEventArgs e)
        {
            try
            {
                if (e != null)
                {


                    // Each row's switch has that row's Receipt as its BindingContext. The new
                    // value is set on the object that is shown and then saved to the database.
                    Receipt receipt = (Receipt)((Switch)sender).BindingContext;

                    if (receipt != null)
                    {
                        receipt.Selected = e.Value;


                        App.DatabaseReceipt.SaveItem(receipt);


                    }


                }

            }

            catch (Exception Ex)
            {
                await DisplayAlert("Ошибка", Ex.Message, "Ок");
            }

        }

        private async void OnShowSelectedReceipts(object sender, EventArgs e)
        {
            try
            {
                // Works as a toggle. Pressing again while the selected list is shown (a reference
                // comparison) switches back to receipt1.
                if(receiptList.ItemsSource == selectedreceipts)
                {
                    receiptList.ItemsSource = receipt1;
                    return;
                }
                selectedreceipts.Clear();
                // Uses the in-memory Selected flags, so switches toggled since the last
                // OnAppearing are included.
                foreach (Receipt r in receipt1.Where(p=>p.Selected))
                {
                    selectedreceipts.Add(r);
                }
                receiptList.ItemsSource = selectedreceipts;


            }
            catch (Exception Ex)
            {
                await DisplayAlert("Ошибка", Ex.Message, "Ок");
            }
        }

        private void OnShowAll(object sender, EventArgs e)
        {
            receiptList.ItemsSource = receipt1;
        }


        /// <summary>
        /// Refills the given per-type collection with recipes from receipt1 whose CookType.Id
        /// equals IDTYPE, keeping the ranked order, and then shows it. Each category button passes
        /// its own collection and id.
        /// </summary>
        private async void ShowMe(ObservableCollection<Receipt> collection, int IDTYPE)
        { 
            try
            {
                collection.Clear();
                foreach(Receipt r in receipt1.Where(p=>p.CookType.Id == IDTYPE))
                {
                    collection.Add(r);
                }
                receiptList.ItemsSource = collection;
            }
            catch (Exception Ex)
            {
                await DisplayAlert("Ошибка", Ex.Message, "Ок");
            }
        }

        private void OnShowVtoroe(object sender, EventArgs e)
        {
            ShowMe(vtoroe, 1);
        }

        private void OnShowSup(object sender, EventArgs e)
        {
            ShowMe(Sup, 2);
        }

        private void OnShowVipechka(object sender, EventArgs e)
        {
            ShowMe(Vipechka, 3);
        }

        private void OnShowSalat(object sender, EventArgs e)
        {
            ShowMe(Salat, 4);
        }

        private void OnShowZakuski(object sender, EventArgs e)
        {
            ShowMe(Zakuski, 5);
        }

        private void OnShowNapitki(object sender, EventArgs e)
        {
            ShowMe(Napitki, 6);
        }

        private async void OnGoToFav(object sender, EventArgs e)
        {
            try
            {
                
                Favorits.Clear();
                // Only recipes whose FavoriteIs equals exactly 1 are shown, and they keep receipt1
                // order.
                foreach (var item in receipt1.Where(p => p.FavoriteIs == 1))
                {
                    Favorits.Add(item);
                }
                receiptList.ItemsSource = Favorits;
            }
            catch(Exception ex)
            {
                await DisplayAlert("Ошибка", ex.Message, "Ок");
            }
        }
    }

}
