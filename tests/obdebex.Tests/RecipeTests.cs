/*
 * Drives the recipes tab and a recipe's own page through the Forms elements the app builds. It
 * checks the shown lists against a fixed cookbook and reads the database back to see what the taps
 * saved. Each test starts with a fresh launch, so no state passes between them.
 */
using System.Linq;
using Android.StandIn;
using Xamarin.Forms;
using Xunit;

namespace obdebex.Tests
{
    public class RecipeTests
    {
        /// <summary>
        /// Puts five ingredients, four recipes and the links between them into a fresh database.
        /// The links refer to rows by insertion order from 1, as the recipe page test bears out:
        /// ReceiptId 2 is Пюре, and its IngridientId 1 and 3 are Картофель and Молоко.
        /// </summary>
        static void LaunchCookbook()
        {
            PhoneApp.Launch(new Ingridient { Name = "Картофель", Volume = 1, TypeID = 8, IngridientTypeId = 17, selected = true },
                            new Ingridient { Name = "Морковь", Volume = 1, TypeID = 8, IngridientTypeId = 17, selected = true },
                            new Ingridient { Name = "Молоко", Volume = 0, TypeID = 6, IngridientTypeId = 8 },
                            new Ingridient { Name = "Мука", Volume = 0, TypeID = 8, IngridientTypeId = 25 },
                            new Ingridient { Name = "Яйца", Volume = 0, TypeID = 5, IngridientTypeId = 8 },
                            new Receipt { Name = "Блины", Porties = 4, CookTypeId = 3 },
                            new Receipt { Name = "Пюре", Porties = 2, CookTypeId = 1 },
                            new Receipt { Name = "Омлет", Porties = 1, CookTypeId = 1, FavoriteIs = 1 },
                            new Receipt { Name = "Суп", Porties = 6, CookTypeId = 2 },
                            new IngridientReceipt { IngridientId = 3, ReceiptId = 1, Volumes = 0.5f },
                            new IngridientReceipt { IngridientId = 4, ReceiptId = 1, Volumes = 0.2f },
                            new IngridientReceipt { IngridientId = 5, ReceiptId = 1, Volumes = 2 },
                            new IngridientReceipt { IngridientId = 1, ReceiptId = 2, Volumes = 0.3f },
                            new IngridientReceipt { IngridientId = 3, ReceiptId = 2, Volumes = 0.2f },
                            new IngridientReceipt { IngridientId = 5, ReceiptId = 3, Volumes = 3 },
                            new IngridientReceipt { IngridientId = 3, ReceiptId = 3, Volumes = 0.1f },
                            new IngridientReceipt { IngridientId = 1, ReceiptId = 4, Volumes = 0.4f },
                            new IngridientReceipt { IngridientId = 2, ReceiptId = 4, Volumes = 0.2f });
        }

        [Fact]
        public void RecipesTabRanksSearchesFiltersAndShowsTheChosenAndTheFavourites()
        {
            LaunchCookbook();
            Page tab = PhoneApp.Tab("Рецепты");
            ListView list = tab.FindByName<ListView>("receiptList");
            // Only Картофель and Морковь are in stock. Суп needs both, Пюре needs one of them, and
            // Омлет and Блины need neither, and the expected order follows that.
            Assert.Equal(new[] { "Суп", "Пюре", "Омлет", "Блины" }, PhoneApp.Names(tab, "receiptList"));

            // Upper-case БЛИН still finds Блины, so the search ignores case. Typing an empty text
            // brings the full list back before the filter is tried.
            PhoneApp.Type(tab, "БЛИН");
            Assert.Equal(new[] { "Блины" }, PhoneApp.Names(tab, "receiptList"));
            PhoneApp.Type(tab, "");
            // Суп is the only recipe with its CookTypeId, so it alone is left.
            PhoneApp.Click(tab, "Супы");
            Assert.Equal(new[] { "Суп" }, PhoneApp.Names(tab, "receiptList"));

            // Clears the filter so that the Пюре row exists to be toggled. The switch change is
            // read straight back from the database on the next line.
            PhoneApp.Click(tab, "Отобразить все");
            PhoneApp.Toggle(list, "Пюре", true);
            Assert.True(PhoneApp.Table<Receipt>().Single(r => r.Name == "Пюре").Selected);
            PhoneApp.Click(tab, "Показать выбранные");
            Assert.Equal(new[] { "Пюре" }, PhoneApp.Names(tab, "receiptList"));
            // Омлет is the only recipe put in with FavoriteIs set, and no recipe was Selected
            // before the toggle.
            PhoneApp.Click(tab, "Показать избранные");
            Assert.Equal(new[] { "Омлет" }, PhoneApp.Names(tab, "receiptList"));
        }

        [Fact]
        public void RecipePageShowsTheRecipeAndItsStarSavesTheFavourite()
        {
            LaunchCookbook();
            // Selecting the row pushes that recipe's page, which becomes the navigation's current
            // page.
            PhoneApp.Select(PhoneApp.Tab("Рецепты").FindByName<ListView>("receiptList"), "Пюре");
            Page page = PhoneApp.Navigation.CurrentPage;

            Assert.Equal("Page: Пюре", Phone.Screen.Last());
            Assert.Equal(new[] { "Пюре", "Вторые блюда", "Порций - 2" }, PhoneApp.Labels(page).Take(3));
            // Volumes 0.3 and 0.2 are shown as 300.0 г and 200.0 мл.
            Assert.Equal(new[] { "Картофель 300.0 г", "Молоко 200.0 мл" },
                         PhoneApp.Rows(page.FindByName<ListView>("IRlist")).Cast<IngridientReceipt>().Select(r => r.Name + " " + r.VolumeNumberCovert + " " + r.VolumeCovert));

            ToolbarItem star = page.FindByName<ToolbarItem>("tBarFav");
            // Each tap flips the saved FavoriteIs, from 0 to 1 and back.
            PhoneApp.Tap(star);
            Assert.Equal(1, PhoneApp.Table<Receipt>().Single(r => r.Name == "Пюре").FavoriteIs);
            PhoneApp.Tap(star);
            Assert.Equal(0, PhoneApp.Table<Receipt>().Single(r => r.Name == "Пюре").FavoriteIs);
        }
    }
}
