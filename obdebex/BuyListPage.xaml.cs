/*
 * Builds a shopping list from the recipes marked as selected in App.receipts and lets the user
 * send it by SMS or deduct it from stock. OnAppearing rebuilds everything: it gathers the selected
 * recipes' ingredient links, merges them into one entry per ingredient in IRneeded, and reapplies
 * the user's earlier include/exclude taps from IRchoices. It then subtracts current stock to get
 * IRtoBuy and builds the message text from it. OnItemSelected toggles an entry between included
 * and excluded, updating IRchoices, IRtoBuy and the message. OnSend sets smsSent so the next
 * appearance shows an interstitial ad, and OnCalc writes the deducted stock back through
 * App.Database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace obdebex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuyListPage : ContentPage
    {
        /// <summary>
        /// The user's include/exclude taps, matched by IngridientId and ReceiptId. It is never
        /// cleared, so the choices survive page reappearances and are reapplied to each rebuilt
        /// IRneeded.
        /// </summary>
        private ObservableCollection<IngridientReceipt> IRchoices { get; set; } = new ObservableCollection<IngridientReceipt>();
        private List<IngridientReceipt> buyList = new List<IngridientReceipt>();
        /// <summary>
        /// Unique ingredient-recipe links of the selected recipes, deduplicated by Id and refilled
        /// on each appearance.
        /// </summary>
        private List<IngridientReceipt> IRList { get; set; } = new List<IngridientReceipt>();
        private List<IngridientReceipt> IRList2 { get; set; } = new List<IngridientReceipt>();
        /// <summary>
        /// Recreated in every OnAppearing. Its entries are the IRneeded objects themselves, except
        /// shortfall entries, which are new objects.
        /// </summary>
        private ObservableCollection<IngridientReceipt> IRtoBuy { get; set; }
        /// <summary>
        /// One entry per ingredient, holding the summed volume over all selected recipes.
        /// </summary>
        private ObservableCollection<IngridientReceipt> IRneeded { get; set; } = new ObservableCollection<IngridientReceipt>();
        private string buyListMessage = string.Empty;
        private List<Receipt> selectedReceipt;
        IAdInterstitial adInterstitial;
        /// <summary>
        /// Set after an SMS is sent and cleared on the next OnAppearing, so the interstitial shows
        /// once per send.
        /// </summary>
        bool smsSent = false;
        public BuyListPage()
        {           
            InitializeComponent();
            AdBanner adBanner = new AdBanner() { Size = AdBanner.Sizes.Standardbanner };
            stacklayout24.Children.Add(adBanner);
            // GlobalInstance makes every call on this page reach one shared ad object.
            adInterstitial = DependencyService.Get<IAdInterstitial>(DependencyFetchTarget.GlobalInstance);                      
        }   
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if(smsSent)
            {
                adInterstitial.ShowAd();
                smsSent = false;
            }

            // The lists below are cleared and rebuilt from App state each time the page appears,
            // so selection changes made elsewhere are picked up.
            selectedReceipt = App.receipts.Where(p => p.Selected).ToList();
            buyList.Clear();
            IRList.Clear();
            IRneeded.Clear();
            //перебираем рецепты
            ObservableCollection<IngridientReceipt> IRstored = App.DatabaseReceipt.GetItemsIR();
            foreach (Receipt receipt in selectedReceipt)
            {
                foreach (IngridientReceipt ir in App.IR.Where(p => p.ReceiptId == receipt.ID))
                {
                    // A link reachable more than once is added only once, so its volume is not
                    // counted twice.
                    if (IRList.FirstOrDefault(p => p.Id == ir.Id) == null)
                    {
                        ir.Volumes = IRstored.FirstOrDefault(p => p.Id == ir.Id).Volumes;
                        IRList.Add(ir);
                    }
                }
            }
            // группировка ингредиентов по volume
            foreach (IngridientReceipt ir in IRList.OrderBy(p => p.IngridientId))
            {

                if (IRneeded.Count == 0)
                {
                    // LightPink stays excluded, and any other color is normalized to LightGreen
                    // included. The same rule is repeated in the branches below.
                    if (ir.TextColorLabelName == Color.LightPink)
                    {
                        ir.TextColorLabelName = Color.LightPink;
                        ir.TextInclude = "исключен";
                    }
                    else
                    {
                        ir.TextColorLabelName = Color.LightGreen;
                        ir.TextInclude = "включен";
                    }
                    // IRneeded gets a new object, so later color changes on it do not touch the
                    // link in IRList.
                    IngridientReceipt tempIR = new IngridientReceipt
                    {
                        IngridientId = ir.IngridientId,
                        Volumes = ir.Volumes,
                        ReceiptId = ir.ReceiptId,
                        TextColorLabelName = ir.TextColorLabelName,
                        TextInclude = ir.TextInclude
                    };
                    IRneeded.Add(tempIR);
                }
                else
                {
                    // A new ingredient Id starts a new entry.
                    if ((IRneeded.Count != 0) & (ir.IngridientId != IRneeded[IRneeded.Count - 1].IngridientId))
                    {
                        if (ir.TextColorLabelName == Color.LightPink)
                        {
                            ir.TextColorLabelName = Color.LightPink;
                            ir.TextInclude = "исключен";
                        }
                        else
                        {
                            ir.TextColorLabelName = Color.LightGreen;
                            ir.TextInclude = "включен";
                        }
                        IngridientReceipt tempIR = new IngridientReceipt
                        {
                            IngridientId = ir.IngridientId,
                            Volumes = ir.Volumes,
                            ReceiptId = ir.ReceiptId,
                            TextColorLabelName = ir.TextColorLabelName,
                            TextInclude = ir.TextInclude
                        };
                        IRneeded.Add(tempIR);
                    }
                    else if ((IRneeded.Count != 0) & (ir.IngridientId == IRneeded[IRneeded.Count - 1].IngridientId))
                    {
                        // The last entry is replaced with a new one carrying the summed volume.
                        // Its ReceiptId and inclusion state come from the latest link merged in.
                        float volumetemp = IRneeded[IRneeded.Count - 1].Volumes + ir.Volumes;
                        if (ir.TextColorLabelName == Color.LightPink)
                        {
                            ir.TextColorLabelName = Color.LightPink;
                            ir.TextInclude = "исключен";
                        }
                        else
                        {
                            ir.TextColorLabelName = Color.LightGreen;
                            ir.TextInclude = "включен";
                        }
                        IngridientReceipt tempIR = new IngridientReceipt
                        {
                            IngridientId = ir.IngridientId,
                            Volumes = volumetemp,
                            ReceiptId = ir.ReceiptId,
                            TextColorLabelName = ir.TextColorLabelName,
                            TextInclude = ir.TextInclude
                        };
                        IRneeded[IRneeded.Count - 1] = tempIR;
                    }
                }
            }
            // Earlier taps are reapplied by IngridientId and ReceiptId. Because a merged entry
            // keeps the ReceiptId of its last link, the match holds only when that pair equals the
            // one recorded at tap time.
            if (IRchoices != null && IRchoices.Count>0)
            {
                foreach(IngridientReceipt irc in IRneeded)
                {
                    if(IRchoices.FirstOrDefault(p=>p.IngridientId == irc.IngridientId && p.ReceiptId == irc.ReceiptId)!= null)
                    {
                        irc.TextColorLabelName = IRchoices.FirstOrDefault(p => p.IngridientId == irc.IngridientId && p.ReceiptId == irc.ReceiptId).TextColorLabelName;
                        irc.TextInclude = IRchoices.FirstOrDefault(p => p.IngridientId == irc.IngridientId && p.ReceiptId == irc.ReceiptId).TextInclude;
                    }
                }
            }
            //вторая копия IRneeded и затем вычтем из запасов
            IRtoBuy = new ObservableCollection<IngridientReceipt>(IRneeded);
            //проверяем запасы
            foreach (IngridientReceipt ir in IRneeded)
            {
                // Stock is looked up by ingredient ID.
                Ingridient ig = App.ingridients.FirstOrDefault(p => p.ID == ir.IngridientId);
                // If the ingredient is missing or its stock is at most 0.0001, the entry stays in
                // IRtoBuy at its full volume.
                if (ig != null && ig.Volume>0.0001)
                {
                    float temp = ig.Volume - ir.Volumes;
                    // Stock covers the need, so nothing is bought. For example, stock 500 and need
                    // 300 give 200, and the entry is removed.
                    if (temp >= 0)
                    {
                        IRtoBuy.Remove(ir);
                    }
                    else
                    {
                        // Only the shortfall is bought. For example, stock 100 and need 300 gives
                        // temp = -200, so 200 goes on the list. The list gets a new entry, so ir
                        // keeps the full need for OnCalc. Remove then Add moves the item to the end
                        // of the list.
                        IngridientReceipt shortIR = new IngridientReceipt
                        {
                            IngridientId = ir.IngridientId,
                            Volumes = temp * -1,
                            ReceiptId = ir.ReceiptId,
                            TextColorLabelName = ir.TextColorLabelName,
                            TextInclude = ir.TextInclude
                        };
                        IRtoBuy.Remove(ir);
                        IRtoBuy.Add(shortIR);
                    }
                }

            }
            // bList is bound to this separate copy, so later edits to IRtoBuy do not add or remove
            // rows on screen.
            buyList = new List<IngridientReceipt>(IRtoBuy);
            //формируем сообщение
            buyListMessage = MessageConstructor(IRtoBuy.ToList());
            // The ListView sits inside a ScrollView, so heights are set by hand: row count times
            // the XAML RowHeight, plus 40 for the header.
            bList.HeightRequest = buyList.Count * bList.RowHeight + 40;
            // The same height rule as bList, here sized by the number of selected recipes.
            srList.HeightRequest = selectedReceipt.Count * srList.RowHeight + 40;
            bList.ItemsSource = buyList;
            srList.ItemsSource = selectedReceipt;
            // The headers switch on emptiness, giving the user a message instead of a blank list.
            if (selectedReceipt.Count<=0)
            {
                srList.Header = "Рецептов не выбрано";
            }
            else
            {
                srList.Header = "Выбранные рецепты:";
            }
            if (IRtoBuy.Count <= 0)
            {
                bList.Header = "У Вас достаточно продуктов";
            }
            else
            {
                bList.Header = "Список покупок:";
            }
        }
        //формируем сообщение
        //Сахар-300гр
        //Карамель-250 гр
        public String MessageConstructor(List<IngridientReceipt> listik)
        {
            String message = String.Empty;
            foreach(IngridientReceipt ir in listik)
            {
                // Only LightGreen (included) entries are written; LightPink entries are skipped.
                // Each line is the name, a dash, then the converted amount and unit.
                if (ir.TextColorLabelName == Color.LightGreen)
                {
                    message += ir.Name + "-" + ir.VolumeNumberCovert + ir.VolumeCovert + Environment.NewLine;
                }
            }
            return message;
        }
        /// <summary>
        /// Sends the prepared buyListMessage to a contact the user picks through the platform
        /// IPhone service.
        /// </summary>
        private async void OnSend(object sender, EventArgs e)
        {
            //список формируется и проверка не пустой ли он
            if (IRtoBuy.Count > 0)
            {
                String errormessage = "Контакт не был выбран или не имеет номера";
                // Element 1 of the returned list is what is passed to SendSMS as the recipient
                // number.
                List<String> messagelist = await DependencyService.Get<IPhone>()?.GetContactName();
                if (String.IsNullOrEmpty(messagelist[1]))
                {
                    DependencyService.Get<IPhone>()?.ShortAlert(errormessage);
                }
                else
                {
                    // WaitAny on the single task blocks until the send task finishes. smsSent is
                    // then set so the ad shows when the page next appears.
                    Task.WaitAny(DependencyService.Get<IPhone>()?.SendSMS(messagelist[1], buyListMessage));
                    smsSent = true;
                }
                
            }
            else
            {
                // With nothing to buy, no contact is requested and only a short alert is shown.
                DependencyService.Get<IPhone>()?.ShortAlert("Продуктов не требуется");
            }
            
        }

        /// <summary>
        /// Clearing SelectedItem lets the same row be tapped again. The ItemSelected event it
        /// raises carries null, which OnItemSelected ignores.
        /// </summary>
        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }
            ((ListView)sender).SelectedItem = null;
        }   
        /// <summary>
        /// Toggles the tapped entry between included and excluded and keeps IRchoices, IRtoBuy and
        /// the message text in step.
        /// </summary>
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (e.SelectedItem != null)
                {
                    IngridientReceipt irTemp = (IngridientReceipt)e.SelectedItem;
                    ((ListView)sender).SelectedItem = null; // де-выделяем элемент списка
                    // White, LightGreen or any color with zero RGB counts as included, with alpha
                    // ignored. Tapping such an entry excludes it.
                    if (irTemp.TextColorLabelName == Color.White || irTemp.TextColorLabelName == Color.LightGreen || (irTemp.TextColorLabelName.R == 0 && irTemp.TextColorLabelName.G == 0 && irTemp.TextColorLabelName.B == 0))
                    {
                        irTemp.TextColorLabelName = Color.LightPink;
                        irTemp.TextInclude = "исключен";
                        // The first tap on a pair stores the entry itself; later taps update the
                        // stored record's color and text.
                        if (IRchoices.FirstOrDefault(p => p.IngridientId == irTemp.IngridientId && p.ReceiptId == irTemp.ReceiptId) == null)
                        {
                            IRchoices.Add(irTemp);
                        }
                        else
                        {
                            IRchoices.FirstOrDefault(p => p.IngridientId == irTemp.IngridientId && p.ReceiptId == irTemp.ReceiptId).TextColorLabelName = irTemp.TextColorLabelName;
                            IRchoices.FirstOrDefault(p => p.IngridientId == irTemp.IngridientId && p.ReceiptId == irTemp.ReceiptId).TextInclude = irTemp.TextInclude;
                        }
                        // The entry leaves IRtoBuy, but the row stays in bList, since bList shows
                        // buyList.
                        IRtoBuy.Remove(irTemp);
                        // The message is rebuilt so the next OnSend uses the current choices.
                        buyListMessage = MessageConstructor(IRtoBuy.ToList());

                    }
                    else if (irTemp.TextColorLabelName == Color.LightPink)
                    {
                        // A LightPink entry becomes included again; any other color does not match
                        // either branch.
                        irTemp.TextColorLabelName = Color.LightGreen;

                        irTemp.TextInclude = "включен";
                        if (IRchoices.FirstOrDefault(p => p.IngridientId == irTemp.IngridientId && p.ReceiptId == irTemp.ReceiptId) == null)
                        {
                            IRchoices.Add(irTemp);
                        }
                        else
                        {
                            IRchoices.FirstOrDefault(p => p.IngridientId == irTemp.IngridientId && p.ReceiptId == irTemp.ReceiptId).TextColorLabelName = irTemp.TextColorLabelName;
                            IRchoices.FirstOrDefault(p => p.IngridientId == irTemp.IngridientId && p.ReceiptId == irTemp.ReceiptId).TextInclude = irTemp.TextInclude;
                        }
                        // Add puts the item back at the end, so the order of lines in the message
                        // can change. After a rebuild an excluded item is still in IRtoBuy.
                        if (!IRtoBuy.Contains(irTemp))
                            IRtoBuy.Add(irTemp);
                        buyListMessage = MessageConstructor(IRtoBuy.ToList());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the toggle is shown to the user instead of escaping the
                // async void handler.
                await DisplayAlert("Ошибка", ex.Message, "Ок");
            }
            
        }

        private void OnSave(object sender, ClickedEventArgs e)
        {
        }

        /// <summary>
        /// Deducts needed volumes from stock after the user confirms.
        /// </summary>
        private async void OnCalc(object sender, EventArgs e)
        {
            // IRneeded still holds every needed ingredient, including ones fully covered by stock
            // and ones the user excluded, so all of them are deducted.
            if (IRneeded.Count != 0)
            {
                // Stock is changed only when the user presses the confirm button; cancel leaves it
                // untouched.
                if (true == await DisplayAlert("Учёт ингредиентов", "Из имеющихся игредиентов будет вычтено количество требующихся", "Ок", "Отмена"))
                {
                    foreach (IngridientReceipt ir in IRneeded)
                    {
                        // The lookup and 0.0001 threshold match OnAppearing, so ingredients with
                        // no recorded stock are skipped and not saved.
                        Ingridient ig = App.ingridients.FirstOrDefault(p => p.ID == ir.IngridientId);
                        if (ig != null && ig.Volume>0.0001)
                        {
                            float temp = ig.Volume - ir.Volumes;
                            if (temp >= 0)
                            {
                                // For example, stock 500 minus a need of 300 stores 200.
                                ig.Volume = temp;
                                App.Database.SaveItem(ig);
                            }
                            else
                            {
                                // Stock is capped at 0 and never goes below it.
                                ig.Volume = 0;
                                App.Database.SaveItem(ig);
                            }
                        }

                    }
                    // The confirmation alert is shown once after the loop, even if no ingredient
                    // was changed.
                    DependencyService.Get<IPhone>()?.ShortAlert("Расчет ингредиентов выполнен");
                }
            }
        }

    }
}
