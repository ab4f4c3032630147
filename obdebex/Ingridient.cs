/*
 * Maps one row of the Ingridients table through SQLite and raises PropertyChanged from every
 * setter so bound views refresh. Stored columns hold the ID, name, volume, shelf life, two type
 * ids, image path, and the selected and distincted flags. Properties marked Ignore are not stored
 * and are worked out on each read. Type and IngridientType are looked up by id in App.types and
 * App.iTypes, while imagepath, volumename and Fontsize derive display text from the stored values.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using SQLite;

namespace obdebex
{
    [Table("Ingridients")]
    public class Ingridient : INotifyPropertyChanged
    {
        private int _id;
        private string _name;
        private float _volume;
        private DateTime _shleflife;
        private int _typeId;
        /// <summary>
        /// Set by the Type accessors and overwritten on each read.
        /// </summary>
        private Type _type;
        private string _imagepath;
        private bool _selected=false;
        private bool _distincted=false;
        private int _ingridienttypeId;
        private IngridientType _ingridienttype;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        //ID in DB
        [PrimaryKey]
        [AutoIncrement]
        public int ID { get { return _id; } set { _id = value; OnPropertyChanged("ID"); } }

        //Name of current Ingridient
        public string Name { get { return _name; } set { _name = value; OnPropertyChanged("Name"); } }

        //Available volume of current Ingridient
        [NotNull]
        public float Volume { get { return _volume; } set { _volume = value; OnPropertyChanged("Volume"); } }

        //Shelf life 
        public DateTime ShelfLife { get { return _shleflife; } set { _shleflife = value; OnPropertyChanged("ShelfLife"); } }

        //Ingridient type ID
        [NotNull]
        public int TypeID { get { return _typeId; } set { _typeId = value; OnPropertyChanged("TypeID"); } }

        //Ingridient type
        [Ignore]
        public Type Type
        {
           // A value assigned through the setter lasts only until the next read, which replaces it
           // with the entry whose ID equals TypeID, or null when none matches. Changing TypeID is
           // what changes the result.
           get
            {
                _type = App.types.FirstOrDefault(p => p.ID == TypeID);
                return _type;
            }
            set { _type = value; OnPropertyChanged("Type"); }
        }

        //Image path 
        public string ImagePath { get { return _imagepath; } set { _imagepath = value; OnPropertyChanged("ImagePath"); } }
        
        // Showing image relative path
        [Ignore]
        public string imagepath
        {
            // A null ImagePath gives "NoImage.jpg". Otherwise the third backslash-separated
            // segment is returned, e.g. "Images\Food\apple.jpg" yields "apple.jpg".
            get
            {
                string path = "NoImage.jpg";
                if (this.ImagePath != null)
                {
                    path = this.ImagePath;
                    // A path with fewer than two backslashes, including an empty string, has no
                    // index 2 and throws IndexOutOfRangeException.
                    path = path.Split('\\')[2];
                }
                    return path;
            }
        }
        /// <summary>
        /// Neither flag is marked Ignore, so both are stored as columns. DistinctPage saves
        /// distincted when its switch is toggled.
        /// </summary>
        public bool selected { get { return _selected; } set { _selected = value; OnPropertyChanged("selected"); } }
        public bool distincted { get { return _distincted; } set { _distincted = value; OnPropertyChanged("distincted"); } }

        [NotNull]
        public int IngridientTypeId { get { return _ingridienttypeId; } set { _ingridienttypeId = value; OnPropertyChanged("IngridientTypeId"); } }

        [Ignore]
        public IngridientType IngridientType
        {
            // Uses the same lookup pattern as Type, keyed on IngridientTypeId against App.iTypes,
            // so a value set here is also replaced on the next read.
            get
            {
                _ingridienttype = App.iTypes.FirstOrDefault(p => p.Id == this.IngridientTypeId);
                return _ingridienttype;
            }
            set { _ingridienttype = value; OnPropertyChanged("IngridientType"); }
        }

        /// <summary>
        /// List controls that show the object as text display its Name. A null Name yields null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        [Ignore]
        public string volumename
        {
            // Returns "Ошибка" when no Type matches TypeID.
            get
            {
                string vname= "Ошибка";
                if (this.Type != null)
                {
                    // TypeID 5 to 9 use the unit text of the matched Type, 4 gives the fixed "по
                    // вкусу", and any other id with a matched Type gives lowercase "ошибка".
                    if (this.TypeID==8||TypeID==6|| TypeID == 7 || TypeID == 9 || TypeID == 5)
                        vname= this.Type.VolumeMeasuring;
                    else if (TypeID == 4)
                        vname= "по вкусу";
                    else
                        vname = "ошибка";
                }
                

                return vname;
            }
        }

        [Ignore]
        public string Fontsize
        {
            // The size shrinks as Name grows: up to 16 characters gives "12", 17 to 24 gives "10",
            // and more than 24 gives "8". For example, a 20-character name gets "10". The second
            // test overrides the first, and a null Name throws.
            get
            {
                string fontsize = "12";

                if (this.Name.Length > 16)
                    fontsize = "10";
                if (this.Name.Length > 24)
                    fontsize = "8";

                return fontsize;
            }
        }
    }
}
