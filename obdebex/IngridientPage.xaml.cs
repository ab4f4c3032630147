/*
 * An ingredient browser page that lists the shared App.ingridients items, always excluding those
 * whose distincted flag is set, and lets the user filter the list by type, by selection or by name
 * search. Every filter rebuilds a page-owned ObservableCollection or a LINQ query and assigns it
 * to IngridientsList.ItemsSource, so the list's current source is what marks the active view.
 * Toggling a switch or zeroing volumes changes the shared Ingridient objects in place and persists
 * each one through App.Database.SaveItem. Tapping an item opens VolumeChangePage for it.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace obdebex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IngridientPage : ContentPage
    {
        /// <summary>
        /// Each collection below is kept for the page's lifetime and cleared and refilled on each
        /// use, so switching views reuses the same instance.
        /// </summary>
        ObservableCollection<Ingridient> selectedingridients = new ObservableCollection<Ingridient>();
        ObservableCollection<Ingridient> ovoshi = new ObservableCollection<Ingridient>();
        ObservableCollection<Ingridient> Frukti = new ObservableCollection<Ingridient>();
        ObservableCollection<Ingridient> Yagodi = new ObservableCollection<Ingridient>();
        ObservableCollection<Ingridient> Specii = new ObservableCollection<Ingridient>();
        ObservableCollection<Ingridient> Travi = new ObservableCollection<Ingridient>();
        ObservableCollection<Ingridient> Moloch = new ObservableCollection<Ingridient>();

        /// <summary>
        /// Holds the latest search results; both search handlers refill it, but the list gets a
        /// List copy of it.
        /// </summary>
        ObservableCollection<Ingridient> searchColl = new ObservableCollection<Ingridient>();


        public IngridientPage()
        {
            InitializeComponent();
            // The banner is added to the layout once, in the constructor, so it is not duplicated
            // when the page reappears.
            AdBanner ad = new AdBanner() { Size = AdBanner.Sizes.Standardbanner };
            stacklayout24.Children.Add(ad);
         
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            TitorialApp.tutorialmethods.checkedsettingsIngridient();
            ActivityI.IsRunning = true;
            ActivityI.IsVisible = true;

            // Rebuilt on every appearance, so changes made on pages pushed from here show up when
            // the user returns.
            IngridientsList.ItemsSource = App.ingridients.Where(p => p.distincted == false).ToList();

            ActivityI.IsRunning = false;
            ActivityI.IsVisible = false;
        }






        /// <summary>
        /// Clearing the selection keeps a row from staying highlighted after a tap.
        /// </summary>
        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
                return;
            ((ListView)sender).SelectedItem = null;
        }


        async void OnToggledChange(object sender, ToggledEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    // The switch's BindingContext is the row's Ingridient, so the toggle maps
                    // straight to that item.
                    var elem = (Ingridient)((Switch)sender).BindingContext;
                    if (elem != null)
                    {
                        // Sets the selected flag on the shared item, so the selected-only filter
                        // sees the change without reloading; SaveItem then persists it.
                        elem.selected = e.Value;
                        App.Database.SaveItem(elem);
                    }
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Ошибка", ex.Message, "Ок");
            }
        }

        async void OnShowSelectedClicked(object sender, EventArgs e)
        {
            try
            {
                // Compares by reference, so this acts as a toggle only when the selected view is
                // the one on screen; any other view, including search results, leads to the else
                // branch.
                if (IngridientsList.ItemsSource == selectedingridients)
                {
                    IngridientsList.ItemsSource = App.ingridients.Where(p => p.distincted == false);
                }
                else
                {
                    // Cleared first so that items deselected since the last build do not linger.
                    selectedingridients.Clear();

                    foreach (var elem in App.ingridients.Where(p => p.selected == true && p.distincted == false))
                    {
                        selectedingridients.Add(elem);
                    }
                    IngridientsList.ItemsSource = selectedingridients;
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Ошибка", ex.Message, "Ок");
            }
        }

        void OnShowAll(object sender, EventArgs e)
        {
            // Assigns the lazy query itself, so the list reflects the items' state each time it
            // enumerates.
            IngridientsList.ItemsSource = App.ingridients.Where(p => p.distincted == false);
        }

        /// <summary>
        /// Fills the given collection with non-distincted items whose IngridientType.Id equals
        /// IDTYPE and shows it; an item with a null IngridientType throws here and is reported
        /// through the alert.
        /// </summary>
        async void ShowMe(ObservableCollection<Ingridient> collection, int IDTYPE)
        {
            try
            {
                collection.Clear();
                foreach (var elem in App.ingridients.Where(p => p.IngridientType.Id == IDTYPE && p.distincted == false))
                {
                    collection.Add(elem);
                }
                IngridientsList.ItemsSource = collection;
            }
            catch (Exception ex)
            {
                await DisplayAlert("Ошибка", ex.Message, "Ок");
            }
        }

        /// <summary>
        /// Each category handler passes its own collection and a fixed type Id to ShowMe.
        /// </summary>
        void OnShowOvoshi(object sender, EventArgs e)
        {
            ShowMe(ovoshi, 17);
        }
        void OnShowFrukti(object sender, EventArgs e)
        {
            ShowMe(Frukti, 18);
        }
        void OnShowYagodi(object sender, EventArgs e)
        {
            ShowMe(Yagodi, 15);
        }
        void OnShowSpecii(object sender, EventArgs e)
        {
            ShowMe(Specii, 25);
        }
        void OnShowTravi(object sender, EventArgs e)
        {
            ShowMe(Travi, 13);
        }
        void OnShowMolochn(object sender, EventArgs e)
        {
            ShowMe(Moloch, 8);
        }



        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (e.SelectedItem != null)
                {
                    Ingridient ingri = (Ingridient)e.SelectedItem;
                    ((ListView)sender).SelectedItem = null;
                    // Selection is cleared before navigating, so picking the same item again after
                    // returning still raises this event.
                    await Navigation.PushAsync(new VolumeChangePage(ingri));
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Ошибка", ex.Message, "Ок");
            }

        }



        async void OnCompleted(object sender, EventArgs e)
        {
            try
            {
                // Empty or null text restores the full non-distincted list instead of filtering.
                if (!string.IsNullOrEmpty(SearchEntry.Text))
                {
                    searchColl.Clear();
                    // Matching ignores case by lowercasing both sides: with text "TOM", a name
                    // "Tomato" becomes "tomato", which contains "tom", so it is kept.
                    foreach (var elem in App.ingridients.Where(p => p.Name.ToLower().Contains(SearchEntry.Text.ToLower()) && p.distincted == false).ToList())
                    {
                        searchColl.Add(elem);
                    }
                    IngridientsList.ItemsSource = searchColl.ToList();
                }
                else

                    IngridientsList.ItemsSource = App.ingridients.Where(p => p.distincted == false).ToList();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Ошибка", ex.Message, "Ок");
            }
        }


        async void OnEnterText(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(SearchEntry.Text))
                {
                    searchColl.Clear();
                    // Same filter as OnCompleted but runs on each keystroke and takes the text
                    // from e.NewTextValue.
                    foreach (var elem in App.ingridients.Where(p => p.Name.ToLower().Contains(e.NewTextValue.ToLower()) && p.distincted == false).ToList())
                    {
                        searchColl.Add(elem);
                    }
                    IngridientsList.ItemsSource = searchColl.ToList();
                }
                else
                    IngridientsList.ItemsSource = App.ingridients.Where(p => p.distincted == false).ToList();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Ошибка", ex.Message, "Ок");
            }

        }
        /// <summary>
        /// Sets every nonzero Volume to 0 and saves each item, only after the user confirms the
        /// dialog.
        /// </summary>
        async void OnZero(object sender, EventArgs e)
        {
            bool answer = true;
            try
            {
                 answer = await DisplayAlert("Подтвердите", "Вы действительно хотите обнулить количество всех ингредиентов?", "Обнулить", "Отмена");
                if (answer == true)
                {
                    // The matching items are copied into a new collection first, so the loop works
                    // on a fixed set while each item is changed and saved.
                    foreach (var item in new ObservableCollection<Ingridient>(App.ingridients.Where(p => p.Volume != 0)))
                    {
                        item.Volume = 0;
                        App.Database.SaveItem(item);
                    }

                }
           }

            catch (Exception ex)
            {
                await DisplayAlert("Ошибка", ex.Message, "Ок");
            }
        }

        /// <summary>
        /// Opens DistinctPage on top of this page; on return, OnAppearing rebuilds the list.
        /// </summary>
        async void OnCancelSelectedClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new DistinctPage());
        }

    }
}
