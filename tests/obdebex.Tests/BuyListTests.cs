/*
 * Checks the shopping-list tab against a seeded database. It covers which ingredients are listed
 * and how much of each is missing, the list headers, the include/exclude mark on a row, and
 * deducting the chosen recipes' needs from stock after a confirming alert. Each test launches the
 * app through PhoneApp with its own rows, drives tabs, rows and buttons, and then reads the shown
 * lists and the stored table.
 */
using System.Linq;
using Android.StandIn;
using Xamarin.Forms;
using Xunit;

namespace obdebex.Tests
{
    public class BuyListTests
    {
        /// <summary>
        /// Joins the shown fields with single spaces, so an empty unit leaves two spaces, as in the
        /// salt row.
        /// </summary>
        static string Row(IngridientReceipt r)
        {
            return r.Name + " " + r.VolumeNumberCovert + " " + r.VolumeCovert + " " + r.TextInclude;
        }

        [Fact]
        public void ListSumsTheChosenRecipesLessStockAndKeepsTheExcludedMark()
        {
            // Potato needs 0.3 for Пюре and 0.5 for Драники; 0.8 less the 0.1 in stock gives 700.0
            // г. The portion counts do not scale the amounts, and the 2 for Каша, which is not
            // chosen, is left out. Milk's 0.2 is covered by the stock of 1, so milk is not listed.
            PhoneApp.Launch(new Ingridient { Name = "Картофель", Volume = 0.1f, TypeID = 8, IngridientTypeId = 17 },
                            new Ingridient { Name = "Соль", Volume = 0, TypeID = 4, IngridientTypeId = 25 },
                            new Ingridient { Name = "Молоко", Volume = 1, TypeID = 6, IngridientTypeId = 8 },
                            new Receipt { Name = "Пюре", Porties = 2, CookTypeId = 1, Selected = true },
                            new Receipt { Name = "Драники", Porties = 4, CookTypeId = 1, Selected = true },
                            new Receipt { Name = "Каша", Porties = 1, CookTypeId = 1 },
                            new IngridientReceipt { IngridientId = 1, ReceiptId = 1, Volumes = 0.3f },
                            new IngridientReceipt { IngridientId = 3, ReceiptId = 1, Volumes = 0.2f },
                            new IngridientReceipt { IngridientId = 1, ReceiptId = 2, Volumes = 0.5f },
                            new IngridientReceipt { IngridientId = 2, ReceiptId = 2, Volumes = 0 },
                            new IngridientReceipt { IngridientId = 1, ReceiptId = 3, Volumes = 2 });
            Page tab = PhoneApp.Tab("Список покупок");
            ListView list = tab.FindByName<ListView>("bList");

            // Salt needs 0, so its row shows the to-taste amount with an empty unit.
            Assert.Equal(new[] { "Соль по вкусу  включен", "Картофель 700.0 г включен" }, PhoneApp.Rows(list).Cast<IngridientReceipt>().Select(Row));
            Assert.Equal("Выбранные рецепты:", tab.FindByName<ListView>("srList").Header);

            // Selecting a row flips its mark, and switching tabs away and back must keep it.
            PhoneApp.Select(list, "Картофель");
            Assert.Equal("исключен", PhoneApp.Rows(list).Cast<IngridientReceipt>().Last().TextInclude);
            PhoneApp.Tab("Рецепты");
            PhoneApp.Tab("Список покупок");
            Assert.Equal("исключен", PhoneApp.Rows(list).Cast<IngridientReceipt>().Last().TextInclude);
            PhoneApp.Select(list, "Картофель");
            Assert.Equal("включен", PhoneApp.Rows(list).Cast<IngridientReceipt>().Last().TextInclude);
        }

        [Fact]
        public void HeadersSayWhenNothingIsMissingOrNoRecipeIsChosen()
        {
            PhoneApp.Launch(new Ingridient { Name = "Молоко", Volume = 1, TypeID = 6, IngridientTypeId = 8 },
                            new Receipt { Name = "Какао", Porties = 1, CookTypeId = 6, Selected = true },
                            new IngridientReceipt { IngridientId = 1, ReceiptId = 1, Volumes = 0.2f });
            Page tab = PhoneApp.Tab("Список покупок");
            // The stock of 1 covers the 0.2 that Какао needs, so nothing is missing.
            Assert.Equal("У Вас достаточно продуктов", tab.FindByName<ListView>("bList").Header);

            PhoneApp.Toggle(PhoneApp.Tab("Рецепты").FindByName<ListView>("receiptList"), "Какао", false);
            // The tab is shown again before its header is read; in the Forms stub that sends the
            // tab Appearing.
            PhoneApp.Tab("Список покупок");
            Assert.Equal("Рецептов не выбрано", tab.FindByName<ListView>("srList").Header);
        }

        [Fact]
        public void TakingTheIngredientsDeductsWhatTheRecipesNeedOnlyWhenConfirmed()
        {
            PhoneApp.Launch(new Ingridient { Name = "Картофель", Volume = 0.25f, TypeID = 8, IngridientTypeId = 17 },
                            new Ingridient { Name = "Молоко", Volume = 1, TypeID = 6, IngridientTypeId = 8 },
                            new Receipt { Name = "Пюре", Porties = 2, CookTypeId = 1, Selected = true },
                            new IngridientReceipt { IngridientId = 1, ReceiptId = 1, Volumes = 0.3f },
                            new IngridientReceipt { IngridientId = 2, ReceiptId = 1, Volumes = 0.3f });
            Page tab = PhoneApp.Tab("Список покупок");
            Assert.Equal(new[] { "Картофель 50.0 г включен" }, PhoneApp.Rows(tab.FindByName<ListView>("bList")).Cast<IngridientReceipt>().Select(Row));

            Phone.Answer(false);
            PhoneApp.Click(tab, "Учесть ингредиенты");
            Assert.Equal(new[] { 0.25f, 1 }, PhoneApp.Table<Ingridient>().Select(i => i.Volume));

            Phone.Answer(true);
            PhoneApp.Click(tab, "Учесть ингредиенты");
            // Potato 0.25 less 0.3 stops at 0 instead of going negative, and milk 1 less 0.3
            // leaves 0.7.
            Assert.Equal(new[] { 0, 0.7f }, PhoneApp.Table<Ingridient>().Select(i => i.Volume));
            Assert.Contains("Toast: Расчет ингредиентов выполнен", Phone.Screen);
        }
    }
}
