/*
 * A Xamarin.Forms page whose constructor only builds its XAML-declared content.
 */
using DalviNix.ViewModels;
using Xamarin.Forms;

namespace DalviNix.Views
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
