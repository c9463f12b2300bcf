/*
 * Holds one SQLite-mapped setting row like Config, adding an Activo flag and two free-form
 * parameter strings. Only changes to Value notify listeners.
 */
using SQLite;
using System.ComponentModel;

namespace DalviNix.Models
{
    public class Configuration : INotifyPropertyChanged
    {
        private string _Value;

        /// <summary>
        /// Callers supply the Id, and a repeated value collides on the primary key.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        public string Tipo { get; set; }

        public string Name { get; set; }

        public string Value
        {
            get { return _Value; }
            set
            {
                // Skips the event when the text is unchanged, including when both the old and new
                // values are null.
                if (value != _Value)
                {
                    _Value = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Activo, Parameter1 and Parameter2 change without raising PropertyChanged.
        /// </summary>
        public bool Activo { get; set; }

        public string Parameter1 { get; set; }

        public string Parameter2 { get; set; }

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
