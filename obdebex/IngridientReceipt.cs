/*
 * Stores one ingredient line of a recipe as a SQLite row, and every setter raises PropertyChanged
 * so bound views refresh. Id, IngridientId, ReceiptId and Volumes are the settable values kept per
 * row. Ingrident and Receipt are resolved again on each read by searching App.ingridients and
 * App.receipts, so those collections must be filled before the getters run. Name, imagepath and
 * both volume strings read through Ingrident, picking a number format and a unit label from its
 * TypeID and the size of Volumes.
 */
using SQLite;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using Xamarin.Forms;

namespace obdebex
{
    [Table("IngridientReceipts")]
    public class IngridientReceipt : INotifyPropertyChanged
    {
        #region Properties
        private int _id;
        private int _ingridientId;
        /// <summary>
        /// Holds only the latest lookup. The getter overwrites it from App.ingridients on every
        /// read, so later reads return the match for IngridientId, not whatever object was assigned
        /// through the setter.
        /// </summary>
        private Ingridient _ingrident;
        private int _receiptId;
        private Receipt _receipt;
        private float _volumes;
        private Color textcolorlabelname;
        private string textInclude;

        /// <summary>
        /// Every setter below calls this after storing its value. Nothing is raised while no
        /// handler is attached.
        /// </summary>
        void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;


        [PrimaryKey, AutoIncrement, NotNull]
        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        [NotNull]
        public int IngridientId
        {
            get { return _ingridientId; }
            set
            {
                _ingridientId = value;
                OnPropertyChanged("IngridientId");
            }
        }


        [Ignore]
        public Ingridient Ingrident
        {
            // Runs a linear search on each access. FirstOrDefault yields null when no loaded
            // ingredient has this ID, and Name, imagepath and both volume strings dereference the
            // result without a check.
            get
            {
                _ingrident = App.ingridients.FirstOrDefault(p => p.ID == IngridientId);
                return _ingrident;
            }
            set
            {
                _ingrident = value;
                OnPropertyChanged("Ingrident");
            }
        }


        public string Name
        {
            get
            {
                return Ingrident.Name;
            }
        }


        [NotNull]
        public int ReceiptId
        {
            get { return _receiptId; }
            set
            {
                _receiptId = value;
                OnPropertyChanged("ReceiptId");
            }
        }


        [Ignore]
        public Receipt Receipt
        {
            // Follows the same pattern as Ingrident: it searches App.receipts by ReceiptId on
            // every read and returns null when nothing matches.
            get
            {
                _receipt = App.receipts.FirstOrDefault(p => p.ID == ReceiptId);
                return _receipt;
            }
            set
            {
                _receipt = value;
                OnPropertyChanged("Receipt");
            }
        }

        [NotNull]
        public float Volumes
        {
            get { return _volumes; }
            set
            {
                _volumes = value;
                OnPropertyChanged("Volumes");
            }
        }
        [Ignore]
        public string VolumeNumberCovert
        {
            get
            {
                string newString = "Ошибка: 100";
                float v;
                v = Volumes;


                // These ifs are not chained with else, so every matching test runs and the last
                // one wins, meaning the smallest cutoff above v decides the text. Traced: v=2
                // gives "2.00"; v=0.5 gives 500 as "500.0"; v=0.005 matches both <1 and <0.01 and
                // gives "5.0"; v=0.0005 is scaled by 10000 to "5.00"; v=0.00005 is scaled by
                // 100000 to "5.00". Below 0.000001, including zero and negatives, the fixed text
                // replaces the number.
                if (Ingrident.TypeID == 8 || Ingrident.TypeID == 6)
                {
                    if (v >= 1)
                    {
                        newString = v.ToString("F", CultureInfo.InvariantCulture);
                    }
                    if (v < 1)
                    {
                        newString = (v * 1000).ToString("F01", CultureInfo.InvariantCulture);
                    }
                    if (v < 0.01f)
                    {
                        newString = (v * 1000).ToString("F01", CultureInfo.InvariantCulture);
                    }
                    if (v < 0.001f)
                    {
                        newString = (v * 10000).ToString("F", CultureInfo.InvariantCulture);
                    }
                    if (v < 0.0001f)
                    {
                        newString = (v * 100000).ToString("F", CultureInfo.InvariantCulture);
                    }
                    if (v < 0.000001f)
                    {
                        newString = "по вкусу";
                    }
                }
                else if(Ingrident.TypeID == 7)
                { 
                        // For type 7 only an exact zero gets the fixed text. Any other value,
                        // negatives included, prints with two decimals.
                        if (v == 0)
                        {
                            newString = "по вкусу";
                        }
                        else
                        {
                            newString = v.ToString("F", CultureInfo.InvariantCulture);               
                        }

                    }
                else if (Ingrident.TypeID == 9)
                           newString = v.ToString("F", CultureInfo.InvariantCulture);
                else if (Ingrident.TypeID == 5)
                    newString = v.ToString("F01");
                else if (Ingrident.TypeID == 4)
                    newString = "по вкусу";
                else
                    newString = "ошибка";
                // Every branch writes newString, so the initial text comes back only for types 8
                // or 6 with a NaN Volumes, where all comparisons are false. Type 5 formats with
                // the current culture, not the invariant one, so its decimal separator follows the
                // device.
                return newString;
            }
        }


        [Ignore]
        public string VolumeCovert
        {
            get
            {
                string newString = "Ошибка :100";
                float v;

                v = Volumes;

                // Uses the same cutoffs as VolumeNumberCovert so each label fits the scaled number
                // shown beside it. Changing a threshold in one property but not the other pairs
                // numbers with the wrong unit. Types 8 and 6 share cutoffs but have separate
                // labels.
                if (Ingrident.TypeID == 8)
                {
                    if (v >= 1)
                    {
                        newString = "кг";
                    }
                    if (v < 1)
                    {
                        newString = "г";
                    }
                    if (v < 0.01f)
                    {
                        newString = "шт";
                    }
                    if (v < 0.001f)
                    {
                        newString = "с.л.";
                    }
                    if (v < 0.0001f)
                    {
                        newString = "ч.л.";
                    }
                    // The label is empty here because the number property shows the fixed text
                    // instead of a value.
                    if (v < 0.000001f)
                    {
                        newString = "";
                    }
                }
                else if (Ingrident.TypeID == 6)
                {
                    if (v >= 1)
                    {
                        newString = "л";
                    }
                    if (v < 1)
                    {
                        newString = "мл";
                    }
                    if (v < 0.01f)
                    {
                        newString = "стакан";
                    }
                    if (v < 0.001f)
                    {
                        newString = "с.л.";
                    }
                    if (v < 0.0001f)
                    {
                        newString = "ч.л.";
                    }
                    if (v < 0.000001f)
                    {
                        newString = "";
                    }
                }
                else if (Ingrident.TypeID == 7)
                {
                    if (v == 0)
                        newString = "";
                    else
                        newString = "пучок";
                }
                else if (Ingrident.TypeID == 9)
                    newString = "зубчик";
                else if (Ingrident.TypeID == 5)
                    newString = "шт";
                else if (Ingrident.TypeID == 4)
                    newString = "";
                else
                    newString = "ошибка";
                return newString;
            }
        }

        [Ignore]
        public string imagepath
        {
            // Depends on the App.ingridients lookup succeeding, like the other properties built on
            // Ingrident.
            get { return Ingrident.imagepath; }
        }

        [Ignore]
        public Color TextColorLabelName
        {
            get { return textcolorlabelname; }
            set
            {
                textcolorlabelname = value;
                OnPropertyChanged("TextColorLabelName");
            }
        }
        [Ignore]        
        public string TextInclude
        {
            get
            {
                return textInclude;
            }
            set
            {                
                textInclude = value;              
                OnPropertyChanged("TextInclude");
            }
        }

        

#endregion

    }
}
