/*
 * Stores a text with a float rating as a SQLite row, linked by id to an ingredient and to a
 * recipe, and each setter raises PropertyChanged for bound views. The two ids are plain integers,
 * and nothing here turns them into objects. Receipt.Otzivi holds a list of these, but its getter
 * only returns what was assigned to it.
 */
using System.ComponentModel;
using SQLite;

namespace obdebex
{
    [Table("Otzivi")]
    public class Otziv : INotifyPropertyChanged
    {

        #region Properties

        private int _id;
        private string _text;
        private float _rating;
        private int _ingridientId;
        private Ingridient _ingridient;
        private int _receiptId;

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

        

        /// <summary>
        /// Has no NotNull marker, so the column accepts null text.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        

        /// <summary>
        /// No range is checked. Any float, including a negative or NaN, is kept as given.
        /// </summary>
        [NotNull]
        public float Rating
        {
            get { return _rating; }
            set
            {
                _rating = value;
                OnPropertyChanged("Rating");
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

        

        /// <summary>
        /// Not stored. Unlike IngridientReceipt.Ingrident, it is not looked up from IngridientId
        /// and stays null until assigned.
        /// </summary>
        [Ignore]
        public Ingridient Ingrident
        {
            get { return _ingridient; }
            set
            {
                _ingridient = value;
                OnPropertyChanged("Ingrident");
            }
        }

        

        /// <summary>
        /// Declared without NotNull, unlike IngridientId, so the column itself allows null.
        /// </summary>
        public int ReceiptId
        {
            get { return _receiptId; }
            set
            {
                _receiptId = value;
                OnPropertyChanged("ReceiptId");
            }
        }

#endregion

    }
}
