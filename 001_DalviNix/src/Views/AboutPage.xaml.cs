/*
 * Code-behind for a Xamarin.Forms content page whose XAML is compiled at build time.
 */
using DalviNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalviNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            // Builds the controls declared in the page's XAML, so it must run first.
            InitializeComponent();
        }
    }
}
