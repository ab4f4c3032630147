/*
 * Defines a SQLite row for one ingredient line of a shopping list. BuyListId points to the owning
 * BuyList, IngridientId points to an ingredient, and IngridientVolume holds the amount.
 * IngridientName is stored as its own column, beside the ID. The BuyList and Ingridient object
 * properties are marked Ignore. They exist only in memory and are not kept in step with the stored
 * IDs. Each setter raises PropertyChanged for data binding.
 */
using SQLite;
using System.ComponentModel;

namespace obdebex
{
    /// <summary>
    /// Rows are stored in the table named BuyListCalcs.
    /// </summary>
    [Table("BuyListCalcs")]
    public class BuyListCalc : INotifyPropertyChanged
    {
        private int _id;
        [NotNull, PrimaryKey, AutoIncrement]
        public int ID
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("ID");
            }
        }
        /// <summary>
        /// This should equal the ID of the owning BuyList row; assigning the BuyList property does
        /// not update it.
        /// </summary>
        private int _buyListId;
        [NotNull]
        public int BuyListId
        {
            get { return _buyListId; }
            set
            {
                _buyListId = value;
                OnPropertyChanged("BuyListId");
            }
        }

        private BuyList _buyList;
        [Ignore]
        public BuyList BuyList
        {
            get { return _buyList; }
            set
            {
                _buyList = value;
                OnPropertyChanged("BuyList");
            }
        }
        /// <summary>
        /// This holds only the ingredient's ID; the Ingridient object below must be assigned
        /// separately.
        /// </summary>
        private int _ingridientId;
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

        private Ingridient _ingridient;
        [Ignore]
        public Ingridient Ingridient
        {
            get { return _ingridient; }
            set
            {
                _ingridient = value;
                OnPropertyChanged("Ingridient");
            }
        }
        /// <summary>
        /// This is the only stored property without NotNull, so its value may be saved as null; it
        /// is a separate copy and is not read from Ingridient.
        /// </summary>
        private string _ingridientName;
        public string IngridientName
        {
            get { return _ingridientName; }
            set
            {
                _ingridientName = value;
                OnPropertyChanged("IngridientName");
            }
        }
        /// <summary>
        /// The value is stored exactly as assigned; zero or negative amounts are not rejected here.
        /// </summary>
        private float _ingridientVolume;
        [NotNull]
        public float IngridientVolume
        {
            get { return _ingridientVolume; }
            set
            {
                _ingridientVolume = value;
                OnPropertyChanged("IngridientVolume");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null check skips raising the event when no handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
