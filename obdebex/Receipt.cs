/*
 * Stores a recipe as a SQLite row with notifying setters, plus computed values for display. The
 * ingredient lines and the cook type are not kept: IngridientsReceipts filters App.IR by ReceiptId
 * == ID and CookType searches App.cooktypes by CookTypeId on each read. Those collections must
 * therefore be loaded first, and every read repeats the search. CountSelectedIngridient and
 * listtostr walk the lines through each line's own ingredient lookup, and StatusFavor both reports
 * and resets FavoriteIs.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SQLite;
using System.Linq;
#endregion
namespace obdebex
{
    [Table("Receipts")]
    public class Receipt : INotifyPropertyChanged
    {
        #region Properties
        private int _id;
        private string _name;
        private int _porties;
        private string _author;
        private string _description;
        private string _preview;
        /// <summary>
        /// The getter overwrites this on every read, so a list passed to the setter is not what
        /// later reads return.
        /// </summary>
        private List<IngridientReceipt> _ingridientR;
        private List<Otziv> _otzivi;
        private int _cookTypeId;
        private CookType _cookType;
        private bool _selected;
        private string _imagePath;
        private int _favoriteIs;

        void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;

        [PrimaryKey, AutoIncrement, NotNull]
        public int ID
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("ID");
            }
        }

        

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        

        [NotNull]
        public int Porties
        {
            get { return _porties; }
            set
            {
                _porties = value;
                OnPropertyChanged("Porties");
            }
        }

         [Ignore]
        public string porties
        {
            get
            {
                return "Порций - " + Porties.ToString();
            }
        }

        public string Author
        {
            get { return _author; }
            set
            {
                _author = value;
                OnPropertyChanged("Author");
            }
       }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

       

       public string Preview
        {
            get { return _preview; }
            set
            {
                _preview = value;
                OnPropertyChanged("Preview");
            }
        }

        
        [Ignore]       
        public List<IngridientReceipt> IngridientsReceipts
        {
            get {
                // Builds a new list on each access, empty when no line has this ReceiptId, never
                // null.
                _ingridientR = App.IR.Where(p => p.ReceiptId == ID).ToList();
                return _ingridientR;
            }
            set
            {
                _ingridientR = value;
                OnPropertyChanged("IngridientsReceipts");
            }
        }



        /// <summary>
        /// Starts with the selected count, the label and the first name, then appends ", name" for
        /// each later line. It names every linked ingredient whatever its selected flag. Example:
        /// lines for A (selected) and B give "1", the label, then "A, B". With no lines the result
        /// stays the empty string.
        /// </summary>
        [Ignore]
        public string listtostr
        {
            get
            {
                string newStr = "";
                if (IngridientsReceipts != null)
                {
                    foreach (var item in IngridientsReceipts)
                    {
                        if (newStr == "")
                        {
                            newStr = CountSelectedIngridient.ToString() + " Недостающие ингредиенты: " + item.Ingrident.Name;
                        }
                        else
                            newStr += ", " + item.Ingrident.Name;


                    }
                }
                else
                    newStr = "Ингредиентов достаточно";
                return newStr;
            }
        }

        /// <summary>
        /// Plain in-memory value, neither stored nor looked up, so it is null until assigned.
        /// </summary>
        [Ignore]
        public List<Otziv> Otzivi
        {
            get { return _otzivi; }
            set
            {
                _otzivi = value;
                OnPropertyChanged("Otzivi");
            }
        }

       

        [NotNull]
        public int CookTypeId
        {
            get { return _cookTypeId; }
            set
            {
                _cookTypeId = value;
                // Notifies under the name CookType, so bindings on CookType re-run the lookup for
                // the new id.
                OnPropertyChanged("CookType");
            }
        }
        [Ignore]
         public CookType CookType
        {
            get
            {
                // Null when no cook type has this id. cookTypeName dereferences it without a
                // check.
                _cookType = App.cooktypes.FirstOrDefault(p => p.Id == CookTypeId);
                return _cookType;
            }

            set
            {
                _cookType = value;
                OnPropertyChanged("CookType");
            }
        }


        [Ignore]       
        public string cookTypeName
        {
            get
            {
                return this.CookType.Name;
            }
        }

        [NotNull]
        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                OnPropertyChanged("Selected");
            }
        }

        
        public string ImagePath
        {
            get { return _imagePath; }
            set
            {
                _imagePath = value;
                OnPropertyChanged("ImagePath");
            }
        }

        [Ignore]
        public string imagepath
        {
            get
            {
                string path = "UnknownReceipt.png";
                // A null path gives the fallback file name. Otherwise the path is split on
                // backslashes and the third segment is kept, so a\b\c.png gives c.png. A path with
                // fewer than three segments makes the index throw IndexOutOfRangeException.
                if (ImagePath != null)
                {
                    path = ImagePath;
                    path = path.Split('\\')[2];
                }
                return path;
            }
        }

        [Ignore]
        public int CountSelectedIngridient
        {
            get
            {
                int c = 0;
                if (IngridientsReceipts != null)
                {
                    foreach (var item in IngridientsReceipts)
                    {
                        // Counts lines whose ingredient has selected set. Each item.Ingrident read
                        // repeats the App.ingridients search, and a line with no matching
                        // ingredient throws.
                        if (item.ReceiptId == ID && item.Ingrident.selected)
                        {
                            c++;
                        }
                    }
                }
                    return c;
            }
        }

        public int FavoriteIs
        {
            get
            {
                return _favoriteIs;
            }
            set
            {
                _favoriteIs = value;
                OnPropertyChanged("FavoriteIs");
            }
        }

        [Ignore]
        public string StatusFavor
        {
            get
            {
                // Any value other than 1, such as 2 or -1, is reset to 0 in the else branch.
                // Reading this property can therefore write FavoriteIs and raise a FavoriteIs
                // change each time it returns the star0 icon.
                if (FavoriteIs == 1)
                {
                    return "icon_star1.png";
                }
                else
                {
                    FavoriteIs = 0;
                    return "icon_star0.png";
                }
            }
        }
        #endregion
    }
}
