/*
 * Stores an ingredient category as a SQLite row with an id and a name, and its setters raise
 * PropertyChanged for bound views.
 */
using SQLite;
using System.ComponentModel;

namespace obdebex
{
    [Table("IngridientTypes")]
    public class IngridientType : INotifyPropertyChanged
    {

        #region Properties

        private int _id;
        private string _name;

        void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;

        [AutoIncrement, NotNull, PrimaryKey]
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
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }


        /// <summary>
        /// Makes any display that falls back to ToString show the category name. It returns null
        /// while Name is unset.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        #endregion
    }

}
