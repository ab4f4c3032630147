/*
 * Checks the ingredients tab and the pages it opens, using a five-product pantry. It covers
 * search, category filters, ticking, editing an amount, zeroing all amounts after a confirming
 * alert, and marking products as unwanted. The pantry is launched through PhoneApp, and results
 * are read both from the shown lists and from the stored Ingridient table.
 */
using System.Linq;
using Android.StandIn;
using Xamarin.Forms;
using Xunit;

namespace obdebex.Tests
{
    public class IngredientTests
    {
        static void LaunchPantry()
        {
            // Укроп starts unwanted, so the ingredients list shows only the other four. Both
            // recipes use Молоко, the third product.
            PhoneApp.Launch(new Ingridient { Name = "Картофель", Volume = 1, TypeID = 8, IngridientTypeId = 17 },
                            new Ingridient { Name = "Морковь", Volume = 0.5f, TypeID = 8, IngridientTypeId = 17 },
                            new Ingridient { Name = "Молоко", Volume = 2, TypeID = 6, IngridientTypeId = 8 },
                            new Ingridient { Name = "Укроп", Volume = 1, TypeID = 7, IngridientTypeId = 13, distincted = true },
                            new Ingridient { Name = "Кефир", Volume = 0, TypeID = 6, IngridientTypeId = 8 },
                            new Receipt { Name = "Пюре", Porties = 2, CookTypeId = 1 },
                            new Receipt { Name = "Молочный коктейль", Porties = 1, CookTypeId = 6 },
                            new IngridientReceipt { IngridientId = 1, ReceiptId = 1, Volumes = 0.3f },
                            new IngridientReceipt { IngridientId = 3, ReceiptId = 1, Volumes = 0.2f },
                            new IngridientReceipt { IngridientId = 3, ReceiptId = 2, Volumes = 0.3f });
        }

        [Fact]
        public void IngredientsTabSearchesFiltersByCategoryAndShowsTheTickedOnes()
        {
            LaunchPantry();
            Page tab = PhoneApp.Tab("Ингредиенты");
            ListView list = tab.FindByName<ListView>("IngridientsList");
            Assert.Equal(new[] { "Картофель", "Морковь", "Молоко", "Кефир" }, PhoneApp.Names(tab, "IngridientsList"));

            // Search ignores case, so "мОр" still matches Морковь.
            PhoneApp.Type(tab, "мОр");
            Assert.Equal(new[] { "Морковь" }, PhoneApp.Names(tab, "IngridientsList"));
            PhoneApp.Type(tab, "");
            Assert.Equal(4, PhoneApp.Rows(list).Count);

            PhoneApp.Click(tab, "Овощи");
            Assert.Equal(new[] { "Картофель", "Морковь" }, PhoneApp.Names(tab, "IngridientsList"));

            PhoneApp.Toggle(list, "Морковь", true);
            Assert.True(PhoneApp.Table<Ingridient>().Single(i => i.Name == "Морковь").selected);

            PhoneApp.Click(tab, "Показать отмеченные");
            Assert.Equal(new[] { "Морковь" }, PhoneApp.Names(tab, "IngridientsList"));
            // The second press shows all four again, not just the two left by the category filter.
            PhoneApp.Click(tab, "Показать отмеченные");
            Assert.Equal(4, PhoneApp.Rows(list).Count);
        }

        [Fact]
        public void ChangedAmountIsSavedWhenTheAmountPageIsLeft()
        {
            LaunchPantry();
            Page tab = PhoneApp.Tab("Ингредиенты");

            // Selecting a row pushes the amount page onto the navigation stack.
            PhoneApp.Select(tab.FindByName<ListView>("IngridientsList"), "Морковь");
            Page page = PhoneApp.Navigation.CurrentPage;
            Assert.Equal("Изменение количества ингредиента", page.Title);
            page.FindByName<Stepper>("StepperVolume").Value = 2.5;
            // Back reaches MainPage.SendBackButtonPressed. When the amount page is popped, the
            // stub gives it Disappearing and gives the tabs Appearing.
            Phone.PressBack();

            Assert.Same(PhoneApp.Tabs, PhoneApp.Navigation.CurrentPage);
            Assert.Equal(2.5f, PhoneApp.Table<Ingridient>().Single(i => i.Name == "Морковь").Volume);
        }

        [Fact]
        public void ZeroingTheAmountsAsksFirst()
        {
            LaunchPantry();
            Page tab = PhoneApp.Tab("Ингредиенты");

            Phone.Answer(false);
            PhoneApp.Click(tab, "Обнулить количество продуктов");
            Assert.Equal(4.5f, PhoneApp.Table<Ingridient>().Sum(i => i.Volume));

            Phone.Answer(true);
            PhoneApp.Click(tab, "Обнулить количество продуктов");
            // Zeroing reaches every row, Укроп included.
            Assert.All(PhoneApp.Table<Ingridient>(), i => Assert.Equal(0, i.Volume));
        }

        [Fact]
        public void ExcludedProductLeavesTheIngredientsAndItsRecipesLeaveTheRecipes()
        {
            LaunchPantry();
            PhoneApp.Click(PhoneApp.Tab("Ингредиенты"), "Нежелательные продукты");
            Page page = PhoneApp.Navigation.CurrentPage;
            ListView list = page.FindByName<ListView>("DistinctListView");
            // This page lists all five products, including Укроп.
            Assert.Equal(5, PhoneApp.Rows(list).Count);

            PhoneApp.Type(page, "ЛОК");
            Assert.Equal(new[] { "Молоко" }, PhoneApp.Names(page, "DistinctListView"));
            // Choosing the category drops the search, since Кефир does not contain "лок" and yet
            // is shown.
            PhoneApp.Click(page, "Молочные продукты");
            Assert.Equal(new[] { "Молоко", "Кефир" }, PhoneApp.Names(page, "DistinctListView"));

            PhoneApp.Toggle(list, "Молоко", true);
            Assert.True(PhoneApp.Table<Ingridient>().Single(i => i.Name == "Молоко").distincted);
            PhoneApp.Click(page, "Показать отмеченные");
            // The ticked ones come from every category; Укроп is not in the dairy one.
            Assert.Equal(new[] { "Молоко", "Укроп" }, PhoneApp.Names(page, "DistinctListView"));

            Phone.PressBack();
            Assert.Equal(new[] { "Картофель", "Морковь", "Кефир" }, PhoneApp.Names(PhoneApp.Tabs.CurrentPage, "IngridientsList"));
            // Both recipes need Молоко, which is now unwanted, so the recipes tab is empty.
            Assert.Empty(PhoneApp.Names(PhoneApp.Tab("Рецепты"), "receiptList"));
        }
    }
}
