/*
 * Declares a view model that adds nothing to BaseViewModel beyond an empty parameterless
 * constructor.
 */
using DalviNix.Models;
using DalviNix.Mvvm;
using DalviNix.Resources;
using Tizen.Applications.Messages;
using Xamarin.Forms;

namespace SolnetraLANRANO.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        public MainViewModel()
        {
        }
    }
}
