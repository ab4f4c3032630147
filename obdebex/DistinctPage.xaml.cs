/*
 * Lists the ingredients in App.ingridients and lets the user mark each one as distincted through a
 * switch in its row, saving the change through App.Database. The list can be narrowed by a name
 * search, by ingredient type, or to the marked items. Each filter clears and refills one of the
 * page's own collections, then assigns it, or a ToList snapshot of it, to
 * DistinctListView.ItemsSource, so the list shows only the last filter applied. Handlers catch
 * exceptions and show the message in an alert, so none escapes the event.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace obdebex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DistinctPage : ContentPage
    {
        /// <summary>
        /// Both search handlers reuse this collection. It is cleared before each search, and the
        /// list gets a copy of it rather than the collection itself.
        /// </summary>
        ObservableCollection<Ingridient> searchColl = new ObservableCollection<Ingridient>();
        ObservableCollection<Ingridient> ovoshi = new ObservableCollection<Ingridient>();
        ObservableCollection<Ingridient> Frukti = new ObservableCollection<Ingridient>();
        ObservableCollection<Ingridient> Yagodi = new ObservableCollection<Ingridient>();
        ObservableCollection<Ingridient> Specii = new ObservableCollection<Ingridient>();
        ObservableCollection<Ingridient> Travi = new ObservableCollection<Ingridient>();
        ObservableCollection<Ingridient> Moloch = new ObservableCollection<Ingridient>();
        /// <summary>
        /// Holds the marked ingredients. OnShowSelectedClicked checks whether this exact instance
        /// is the ItemsSource to tell whether the marked view is showing.
        /// </summary>
        ObservableCollection<Ingridient> distinctedingridients = new ObservableCollection<Ingridient>();

        public DistinctPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs each time the page comes into view and replaces any filter left from a previous
        /// visit with a snapshot of every ingredient.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            //сюда нагрузку данных при открытии страницы
            DistinctListView.ItemsSource = App.ingridients.ToList();
        }
        #region Контекстные приметры
        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }
        #endregion
        #region work with ingridients
        /// <summary>
        /// The switch sits in a list row, so its BindingContext is that row's Ingridient. The new
        /// value is written to the item and saved at once, with one database write per toggle.
        /// </summary>
        private async void OnToggledChange(object sender, ToggledEventArgs e)
        {
            try
            {
                if (e == null)
                    return;
                Ingridient item = (Ingridient)((Switch)sender).BindingContext;
                if (item != null)
                {
                    item.distincted = e.Value;
                    App.Database.SaveItem(item);
                }
            }
            catch (Exception error)
            {
                await DisplayAlert("Ошибка", error.Message, "Ок");
            }
        }


        /// <summary>
        /// Fires on every keystroke. Matching is a case-insensitive substring test on Name, e.g.
        /// typing "app" matches both "Apple" and "Pineapple".
        /// </summary>
        private async void OnEnterText(object sender, TextChangedEventArgs e)
        {
            try
            {
                // An emptied box restores the full list instead of running the match.
                if (!String.IsNullOrEmpty(SearchEntry.Text))
                {
                    searchColl.Clear();
                    // The empty check reads SearchEntry.Text, while the filter uses e.NewTextValue
                    // from the event. A null Name makes ToLower throw, and the message then
                    // appears in the alert.
                    foreach (Ingridient item in App.ingridients.Where(p => p.Name.ToLower().Contains(e.NewTextValue.ToLower())).ToList())
                    {
                        searchColl.Add(item);
                    }
                    DistinctListView.ItemsSource = searchColl.ToList();
                }
                else
                {
                    DistinctListView.ItemsSource = App.ingridients.ToList();
                }
            }
            catch (Exception error)
            {
                await DisplayAlert("Ошибка", error.Message, "Ок");
            }

        }

        /// <summary>
        /// Runs the same search when the entry is completed, reading the text from SearchEntry
        /// instead of from the event arguments.
        /// </summary>
        private async void OnCompleted(object sender, EventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(SearchEntry.Text))
                {
                    searchColl.Clear();
                    foreach (Ingridient item in App.ingridients.Where(p => p.Name.ToLower().Contains(SearchEntry.Text.ToLower())).ToList())
                    {
                        searchColl.Add(item);
                    }
                    DistinctListView.ItemsSource = searchColl.ToList();
                }
                else
                {
                    DistinctListView.ItemsSource = App.ingridients.ToList();
                }
            }
            catch (Exception error)
            {
                await DisplayAlert("Ошибка", error.Message, "Ок");
            }

        }
        /// <summary>
        /// Binds App.ingridients itself rather than a snapshot, so the list no longer holds the
        /// marked collection and the next OnShowSelectedClicked rebuilds it.
        /// </summary>
        private void OnShowAll(object sender, EventArgs e)
        {
            DistinctListView.ItemsSource = App.ingridients;
        }

        /// <summary>
        /// The type filter buttons share this method. It clears the given collection, refills it
        /// with the ingredients whose IngridientType.Id equals IDTYPE, and binds that collection
        /// directly. Each button owns its collection, so refilling one leaves the others untouched.
        /// </summary>
        private async void ShowMe(ObservableCollection<Ingridient> collection, int IDTYPE)
        {
            try
            {
                collection.Clear();
                // IngridientType is looked up in App.iTypes on every read. If no entry matches an
                // ingredient's IngridientTypeId, reading Id throws and the alert shows instead of
                // a list.
                foreach (Ingridient item in App.ingridients.Where(p => p.IngridientType.Id == IDTYPE))
                {
                    collection.Add(item);
                }
                DistinctListView.ItemsSource = collection;
            }
            catch (Exception error)
            {
                await DisplayAlert("Ошибка", error.Message, "Ок");
            }
        }
        #region Filter methods
        /// <summary>
        /// Each button passes its own collection and a fixed type id to ShowMe.
        /// </summary>
        private void OnShowOvoshi(object sender, EventArgs e)
        {
            ShowMe(ovoshi, 17);
        }

        private void OnShowFrukti(object sender, EventArgs e)
        {
            ShowMe(Frukti, 18);
        }

        private void OnShowYagodi(object sender, EventArgs e)
        {
            ShowMe(Yagodi, 15);
        }

        private void OnShowSpecii(object sender, EventArgs e)
        {
            ShowMe(Specii, 25);
        }

        private void OnShowTravi(object sender, EventArgs e)
        {
            ShowMe(Travi, 13);
        }

        private void OnShowMolochn(object sender, EventArgs e)
        {
            ShowMe(Moloch, 8);
        }

        #endregion
        /// <summary>
        /// Acts as a toggle: a second click while the marked items are shown returns to the full
        /// list.
        /// </summary>
        private async void OnShowSelectedClicked(object sender, EventArgs e)
        {
            try
            {
                // This is a reference comparison, true only when distinctedingridients itself was
                // the last thing assigned. After a search or type filter, a click rebuilds the
                // marked list instead.
                if (DistinctListView.ItemsSource == distinctedingridients)
                {
                    DistinctListView.ItemsSource = App.ingridients;
                }
                else
                {
                    distinctedingridients.Clear();
                    // Reads each item's current distincted flag, so switches toggled since the
                    // last click are included.
                    foreach (Ingridient item in App.ingridients.Where(p => p.distincted))
                    {
                        distinctedingridients.Add(item);
                    }
                    DistinctListView.ItemsSource = distinctedingridients;
                }
            }
            catch (Exception error)
            {
                await DisplayAlert("Ошибка", error.Message, "Ок");
            }
        }
        #endregion

		/// <summary>
		/// Clears the selection after a tap so the row does not stay highlighted. A tap with no
		/// item is ignored.
		/// </summary>
		private void OnItemTapped(object sender, ItemTappedEventArgs e)
		{
            if (e.Item == null)
                return;
            ((ListView)sender).SelectedItem = null;
		}
	}
    
}
