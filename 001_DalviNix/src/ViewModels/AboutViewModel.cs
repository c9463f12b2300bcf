/*
 * Adds no state or behavior to BaseViewModel; the constructor is empty.
 */
using DalviNix.Mvvm;

namespace DalviNix.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public AboutViewModel()
        {

        }
    }
}
