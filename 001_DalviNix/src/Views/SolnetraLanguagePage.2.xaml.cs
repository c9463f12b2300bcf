using DalviNix.Models;
using DalviNix.Resources;
using DalviNix.Services;
using DalviNix.ViewModels;
using Tizen.Wearable.CircularUI.Forms;
using Xamarin.Forms;

namespace DalviNix.Views
{
    public partial class SolnetraLanguagePage : CirclePage
    {
        public SolnetraLanguagePage()
        {
            InitializeComponent();
            // The view model is attached after InitializeComponent, so XAML bindings resolve
            // against it once the page is built.
            BindingContext = new SolnetraLanguajeViewModel();
        }
    } 
}
