/*
 * Defines a SQLite row for a shopping list linked to one receipt through ReceiptId. Every property
 * setter raises PropertyChanged so bound views update. Receipt and BuyListCalc are marked Ignore,
 * so they are not stored. They stay null unless code assigns them, for example from the Receipt
 * matching ReceiptId and the BuyListCalc rows whose BuyListId equals ID.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace obdebex
{
    /// <summary>
    /// Rows go to the table named BuyLists rather than a table named after the class.
    /// </summary>
    [Table("BuyLists")]
    public class BuyList : INotifyPropertyChanged
    {
        private int _id;
        /// <summary>
        /// Because of AutoIncrement, the database assigns this key when a row is inserted.
        /// </summary>
        [PrimaryKey, AutoIncrement, NotNull]
        public int ID
        {
            get { return _id; }
            set
            {
                _id = value;
                // Every set raises the event, even when the new value equals the old one.
                OnPropertyChanged("ID");
            }
        }
        private DateTime _dateCreate;
        [NotNull]
        public DateTime DateCreate
        {
            get { return _dateCreate; }
            set
            {
                _dateCreate = value;
                OnPropertyChanged("DateCreate");
            }
        }
        /// <summary>
        /// The lowercase name is both the column name and the event's property name, so bindings
        /// must use "status".
        /// </summary>
        private bool _status;
        [NotNull]
        public bool status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged("status");
            }
        }
        /// <summary>
        /// DateTime is a value type, so a list that was never closed still stores DateTime.MinValue
        /// unless a date is assigned.
        /// </summary>
        private DateTime _dateClose;
        [NotNull]
        public DateTime DateClose
        {
            get { return _dateClose; }
            set
            {
                _dateClose = value;
                OnPropertyChanged("DateClose");
            }
        }
        /// <summary>
        /// Only the receipt's ID is stored; nothing in this class checks that such a receipt
        /// exists.
        /// </summary>
        private int _receiptId;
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

        private Receipt _receipt;
        [Ignore]
        public Receipt Receipt
        {
            get { return _receipt; }
            set
            {
                _receipt = value;
                OnPropertyChanged("Receipt");
            }
        }

        private List<BuyListCalc> _buyListCalc;
        [Ignore]
        public List<BuyListCalc> BuyListCalc
        {
            get { return _buyListCalc; }
            set
            {
                _buyListCalc = value;
                OnPropertyChanged("BuyListCalc");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null check skips raising the event when nothing has subscribed.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
