/*
 * Keeps one SQLite-mapped row with Tipo, Name and Value, where only a changed Value raises
 * PropertyChanged for listeners.
 */
using SQLite;
using System.ComponentModel;

namespace DalviNix.Models
{ 
    public class Seleccionado: INotifyPropertyChanged
    {
        private string _Value;

        /// <summary>
        /// Callers assign the Id, since it is not generated here.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        public string Tipo { get; set; }

        public string Name { get; set; }

        public string Value {
            get { return _Value; }
            set
            {
                // The test is ordinal, so changing null to "x" fires once, while setting "x" to
                // "x" fires nothing.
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
        /// <summary>
        /// Invokes handlers only when at least one is subscribed.
        /// </summary>
        void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
