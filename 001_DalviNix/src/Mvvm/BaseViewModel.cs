/*
 * A base for view models that raises PropertyChanged only when a property's stored value really
 * changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DalviNix.Mvvm
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Compares with object.Equals: setting 5 over 5 returns false and raises nothing. The
        /// property name comes from the caller.
        /// </summary>
        protected bool Set<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (object.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
