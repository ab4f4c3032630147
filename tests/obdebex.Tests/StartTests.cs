/*
 * Checks what a first launch builds: the database file, the three tabs with the ingredients page
 * shown, and the help that opens only once.
 */
using System.IO;
using System.Linq;
using Android.StandIn;
using Xamarin.Forms;
using Xunit;

namespace obdebex.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCreatesTheDatabaseShowsTheTabsAndListsTheIngredientsPutIntoIt()
        {
            PhoneApp.Launch();

            Assert.True(File.Exists(PhoneApp.DatabasePath));
            Assert.Equal(new[] { "Ингредиенты", "Рецепты", "Список покупок" }, PhoneApp.Tabs.Children.Select(p => p.Title));
            Assert.Contains("Page: Ингредиенты", Phone.Screen);
            Assert.Empty(PhoneApp.Names(PhoneApp.Tabs.CurrentPage, "IngridientsList"));

            PhoneApp.Put(new Ingridient { Name = "Картофель", Volume = 1, TypeID = 8, IngridientTypeId = 17 },
                         new Ingridient { Name = "Молоко", Volume = 0.5f, TypeID = 6, IngridientTypeId = 8 });
            // The rows go into the file directly, so a new start is what lets the ingredients page
            // list them, in insertion order.
            PhoneApp.Start();

            Assert.Equal(new[] { "Картофель", "Молоко" }, PhoneApp.Names(PhoneApp.Tabs.CurrentPage, "IngridientsList"));
        }

        [Fact]
        public void FirstAppearanceOfTheIngredientsPageOpensItsHelpAndTheNextDoesNot()
        {
            PhoneApp.Launch();

            // Launch started only once and closed the help with back. The ingredients page then
            // appeared again without reopening it.
            Assert.Single(Phone.Screen, "Page: TutorialPage");
            Assert.Same(PhoneApp.Tabs, PhoneApp.Navigation.CurrentPage);
            Assert.Equal("Page: Ингредиенты", Phone.Screen.Last());
        }
    }
}
