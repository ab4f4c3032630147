/*
 * Stores a SQLite row that points at a recipe by ReceiptID, together with a status flag, a
 * creation time and an image path, and each setter raises PropertyChanged for bindings. Unlike
 * IngridientReceipt, nothing here resolves the linked recipe from the id.
 */
using SQLite;
using System;
using System.ComponentModel;

namespace obdebex
{
    [Table("MyReceipt")]
    public class MyReceipt : INotifyPropertyChanged
    {
        #region Props
        private int _id;
        private int _receiptID;
        private bool _status;
        private DateTime _dateCreate;
        private string _imagePath;

        void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;

        [PrimaryKey, AutoIncrement, NotNull]
        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                OnPropertyChanged("ID");
            }
        }
        [NotNull]
        public int ReceiptID
        {
            get
            {
                return _receiptID;
            }
            set
            {
                _receiptID = value;
                OnPropertyChanged("ReceiptID");
            }
        }
        /// <summary>
        /// This is not stored and never looked up from ReceiptID. It stays null until a caller
        /// assigns it, and assigning it raises no change notification.
        /// </summary>
        [Ignore]
        public Receipt Receipt { get; set; }
        [NotNull]
        public bool Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }
        /// <summary>
        /// Has no NotNull marker. An instance whose date is never set carries default(DateTime).
        /// </summary>
        public  DateTime DateCreate
        {
            get
            {
                return _dateCreate;
            }
            set
            {
                _dateCreate = value;
                OnPropertyChanged("DateCreate");
            }
        }
        public string ImagePath
        {
            get
            {
                return _imagePath;
            }
            set
            {
                _imagePath = value;
                OnPropertyChanged("ImagePath");
            }
        }
        #endregion
    }
}
