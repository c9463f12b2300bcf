/*
 * Holds one setting row for an SQLite table, where only changes to Value notify listeners through
 * INotifyPropertyChanged.
 */
using SQLite;
using System.ComponentModel;

namespace DalviNix.Models
{
    public class Config: INotifyPropertyChanged
    {
        private string _Value;

        /// <summary>
        /// The Id is not assigned automatically here, so callers must give each row a distinct key.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        public string Tipo { get; set; }

        public string Name { get; set; }

        public string Value {
            get { return _Value; }
            set
            {
                // The comparison is ordinal, so changing "a" to "A" raises an event, while setting
                // the same text again does not.
                if (value != _Value)
                {
                    _Value = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
