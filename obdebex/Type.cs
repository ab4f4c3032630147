/*
 * Row of the SQLite "Types" table with an auto-incremented ID, a Name and a VolumeMeasuring
 * string. Every property setter raises PropertyChanged, so bound views refresh on each assignment,
 * including when sqlite-net fills rows it reads. The text shown for an instance is its Name.
 */
using System;
using SQLite;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace obdebex
{
    [Table("Types")]
    public class Type : INotifyPropertyChanged
    {
        private int _id;
        private string _name;
        private string _volumemeasuring;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising the event when nothing is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// sqlite-net fills this key on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged(nameof(ID));
            }
        }
        public string Name
        {
            get
            { return _name; }
            set
            {

                // The event is raised even when the new value equals the old one.
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        public string VolumeMeasuring
        {
            get
            { return _volumemeasuring; }
            set
            {

                _volumemeasuring = value;
                OnPropertyChanged(nameof(VolumeMeasuring));
            }
        }

        public override string ToString()
        {
            // Returns null while Name is unset.
            return Name;
        }



    }
}
