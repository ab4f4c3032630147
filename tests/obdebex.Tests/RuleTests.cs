/*
 * Checks the app's rules for showing amounts, ingredient units and font sizes. It also checks that
 * saving a cooked dish twice keeps one row. Each case launches with only the ingredients it needs.
 */
using System;
using System.Linq;
using Xunit;

namespace obdebex.Tests
{
    public class RuleTests
    {
        [Theory]
        [InlineData(8, 2.5f, "2.50", "кг")]
        [InlineData(8, 0.5f, "500.0", "г")]
        [InlineData(8, 0.005f, "5.0", "шт")]
        [InlineData(8, 0.0005f, "5.00", "с.л.")]
        [InlineData(8, 0.00005f, "5.00", "ч.л.")]
        [InlineData(8, 0f, "по вкусу", "")]
        [InlineData(6, 2.5f, "2.50", "л")]
        [InlineData(6, 0.5f, "500.0", "мл")]
        [InlineData(6, 0.005f, "5.0", "стакан")]
        [InlineData(6, 0.0005f, "5.00", "с.л.")]
        [InlineData(6, 0.00005f, "5.00", "ч.л.")]
        [InlineData(6, 0f, "по вкусу", "")]
        [InlineData(7, 0f, "по вкусу", "")]
        [InlineData(7, 1f, "1.00", "пучок")]
        [InlineData(9, 2f, "2.00", "зубчик")]
        [InlineData(5, 3f, "3.0", "шт")]
        [InlineData(4, 0.1f, "по вкусу", "")]
        [InlineData(3, 1f, "ошибка", "ошибка")]
        public void RecipeAmountIsShownInTheUnitThatItsSizeAndTypePick(int typeId, float volumes, string number, string unit)
        {
            // The one ingredient gets id 1, which the unsaved amount below points to. Its TypeID
            // and the amount's Volumes pick the text: for example, TypeID 8 with 0.5 gives 500.0
            // and г, while 0 gives по вкусу and no unit.
            PhoneApp.Launch(new Ingridient { Name = "Продукт", TypeID = typeId, IngridientTypeId = 17 });
            var amount = new IngridientReceipt { IngridientId = 1, Volumes = volumes };

            Assert.Equal(number, amount.VolumeNumberCovert);
            Assert.Equal(unit, amount.VolumeCovert);
        }

        [Fact]
        public void IngredientUnitAndFontSizeFollowItsTypeAndNameLength()
        {
            // Names of 16, 17 and 25 letters give font sizes 12, 10 and 8, and App.ingridients
            // holds them in insertion order.
            PhoneApp.Launch(new Ingridient { Name = new string('а', 16), TypeID = 8, IngridientTypeId = 17 },
                            new Ingridient { Name = new string('б', 17), TypeID = 4, IngridientTypeId = 17 },
                            new Ingridient { Name = new string('в', 25), TypeID = 3, IngridientTypeId = 17 });

            Assert.Equal(new[] { "кг", "по вкусу", "Ошибка" }, App.ingridients.Select(i => i.volumename));
            Assert.Equal(new[] { "12", "10", "8" }, App.ingridients.Select(i => i.Fontsize));
        }

        [Fact]
        public void CookedDishIsSavedAndListedBack()
        {
            PhoneApp.Launch();
            var dish = new MyReceipt { ReceiptID = 3, DateCreate = new DateTime(2026, 12, 14) };

            // The second save of the same object returns its ID and leaves a single row, so a
            // saved dish is updated rather than added again.
            App.DatabaseMyreceipt.SaveMyReceiptItem(dish);
            dish.Status = true;
            Assert.Equal(dish.ID, App.DatabaseMyreceipt.SaveMyReceiptItem(dish));

            MyReceipt saved = App.DatabaseMyreceipt.GetMyReceiptTable().Single();
            Assert.Equal((3, true, new DateTime(2026, 12, 14)), (saved.ReceiptID, saved.Status, saved.DateCreate));
        }
    }
}
