/*
 * Runs the shopping-list tab's send button against a chosen recipe that needs more than is in
 * stock. What the phone did is read from Phone.Screen: sent messages, toasts, ads and contact
 * picks. The amount sent for each item is what the recipe needs minus the stock.
 */
using System.Collections.Generic;
using System.Linq;
using Android.StandIn;
using Xamarin.Forms;
using Xunit;

namespace obdebex.Tests
{
    public class SmsTests
    {
        /// <summary>Пюре is chosen and needs 0.3 кг of potatoes (0.25 in stock) and 0.2 л of milk (none).</summary>
        static void LaunchWithPotatoesShort(float potatoes = 0.25f, float milk = 0)
        {
            PhoneApp.Launch(new Ingridient { Name = "Картофель", Volume = potatoes, TypeID = 8, IngridientTypeId = 17 },
                            new Ingridient { Name = "Молоко", Volume = milk, TypeID = 6, IngridientTypeId = 8 },
                            new Receipt { Name = "Пюре", Porties = 2, CookTypeId = 1, Selected = true },
                            new IngridientReceipt { IngridientId = 1, ReceiptId = 1, Volumes = 0.3f },
                            new IngridientReceipt { IngridientId = 2, ReceiptId = 1, Volumes = 0.2f });
        }

        /// <summary>
        /// Keeps only the message lines, so toast and ad lines don't count.
        /// </summary>
        static List<string> Sent()
        {
            return Phone.Screen.Where(l => l.StartsWith("SMS: ")).ToList();
        }

        [Fact]
        public void PickedContactGetsTheIncludedItemsAndTheTabShowsAnAdOnItsNextAppearance()
        {
            LaunchWithPotatoesShort();
            // One contact and ContactToPick 0 make the picker return that contact.
            Phone.Contacts.Clear();
            Phone.Contacts.Add(new KeyValuePair<string, string>("Мама", "+79001234567"));
            Phone.ContactToPick = 0;
            Page tab = PhoneApp.Tab("Список покупок");
            ListView list = tab.FindByName<ListView>("bList");
            // Selecting the Молоко row leaves it out of the next message. That message then holds
            // only the potatoes still short: 0.3 needed minus 0.25 in stock, shown as 50.0г.
            list.SelectedItem = PhoneApp.Rows(list).Cast<IngridientReceipt>().Single(r => r.Name == "Молоко");

            PhoneApp.Click(tab, "Отправить в сообщении");

            Assert.Equal(new[] { "SMS: +79001234567 | Картофель-50.0г" + System.Environment.NewLine }, Sent());
            // No ad shows right after sending. It shows once, when the tab appears again after
            // another tab was opened.
            Assert.DoesNotContain("Ad: interstitial", Phone.Screen);
            PhoneApp.Tab("Рецепты");
            PhoneApp.Tab("Список покупок");
            Assert.Single(Phone.Screen, "Ad: interstitial");

            // Included again after the list was rebuilt, the milk goes into the next message once.
            list.SelectedItem = PhoneApp.Rows(list).Cast<IngridientReceipt>().Single(r => r.Name == "Молоко");
            PhoneApp.Click(tab, "Отправить в сообщении");
            Assert.Equal("SMS: +79001234567 | Молоко-200.0мл" + System.Environment.NewLine + "Картофель-50.0г" + System.Environment.NewLine, Sent().Last());
        }

        [Fact]
        public void CancelledPickSendsNothing()
        {
            LaunchWithPotatoesShort();
            // A null pick means the picker closed without a contact, which ends in a toast and no
            // message.
            Phone.ContactToPick = null;

            PhoneApp.Click(PhoneApp.Tab("Список покупок"), "Отправить в сообщении");

            Assert.Contains("Toast: Контакт не был выбран или не имеет номера", Phone.Screen);
            Assert.Empty(Sent());
        }

        [Fact]
        public void NothingToBuyIsSaidInsteadOfPickingAContact()
        {
            // Stocks of 1 cover both 0.3 and 0.2, so nothing is short, and the missing Contacts
            // line shows the picker was never opened.
            LaunchWithPotatoesShort(potatoes: 1, milk: 1);

            PhoneApp.Click(PhoneApp.Tab("Список покупок"), "Отправить в сообщении");

            Assert.Contains("Toast: Продуктов не требуется", Phone.Screen);
            Assert.DoesNotContain(Phone.Screen, l => l.StartsWith("Contacts: "));
        }

        [Fact]
        public void CallDialsOnlyANumberAndLongAlertShowsAToast()
        {
            PhoneApp.Launch();
            IPhone phone = DependencyService.Get<IPhone>();

            phone.Call("112");
            // A blank number is not dialled, so only one Call line appears.
            phone.Call(" ");
            phone.LongAlert("Готово");

            Assert.Equal(new[] { "Call: 112", "Toast: Готово" }, Phone.Screen.Where(l => l.StartsWith("Call") || l.StartsWith("Toast")));
        }
    }
}
