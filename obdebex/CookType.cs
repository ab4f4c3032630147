/*
 * Maps one row of the CookTypes table through SQLite and raises PropertyChanged from each setter
 * so bound views refresh. ToString returns Name, so a control that displays the object as text
 * shows its name.
 */
using System.ComponentModel;
using Xamarin.Forms;
using SQLite;

namespace obdebex
{
    [Table("CookTypes")]
    public class CookType : INotifyPropertyChanged
    {
        private int _id;
        private string _name;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// SQLite assigns Id on insert. The setter raises a notification even when the value has
        /// not changed.
        /// </summary>
        [NotNull]
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get { return _id; } set { _id = value; OnPropertyChanged("Id"); } }
        public string Name { get { return _name; } set { _name = value; OnPropertyChanged("Name"); } }

        public override string ToString()
        {
            return Name;
        }
    }
}
