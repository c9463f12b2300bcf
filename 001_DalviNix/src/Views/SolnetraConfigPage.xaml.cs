/*
 * Builds a page from compiled XAML, then gives two of its named elements the Tizen-specific
 * "bottom" style.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DalviNix.ViewModels;

namespace DalviNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SolnetraConfigPage : ContentPage
    {
        public SolnetraConfigPage()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which assigns the named elements; called
            // earlier, these references would be null.
            Xamarin.Forms.PlatformConfiguration.TizenSpecific.VisualElement.SetStyle(bottomConfigId.On<Xamarin.Forms.PlatformConfiguration.Tizen>(), "bottom");
            Xamarin.Forms.PlatformConfiguration.TizenSpecific.VisualElement.SetStyle(bottomConfig.On<Xamarin.Forms.PlatformConfiguration.Tizen>(), "bottom");
        }
    }
}
