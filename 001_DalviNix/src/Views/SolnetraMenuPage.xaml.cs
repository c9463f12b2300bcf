using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DalviNix.Models;
using DalviNix.Resources;


namespace DalviNix.Views
{
    /// <summary>
    /// Class of the page containing options for the Solnetra software
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SolnetraMenuPage : ContentPage
    {

        #region Constructor
        public SolnetraMenuPage()
        {
            // Also creates the SolnetraMenuViewModel set as BindingContext in the XAML, which
            // supplies Options.
            InitializeComponent();
        }
        #endregion

        #region PlatformSpecific
        /// <summary>
        /// Redirect to the related page
        /// </summary>
        private void OnListViewItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // A null SelectedItem, as when the selection is cleared below, opens nothing.
            Option option = e.SelectedItem as Option;
            if (option == null)
            {
                return;
            }
            // Cleared, so that choosing the same option again opens its page again.
            ((ListView)sender).SelectedItem = null;

            // Options are matched by their localized display name, so each Option's Name must
            // equal the matching AppResources string for the current language. A name matching
            // none of them opens nothing.
            if (option.Name == AppResources.OptionDevice)
            {
                // The push is not awaited.
                Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(new SolnetraConfigPage());
            }
            else if (option.Name == AppResources.OptionLanguage)
            {
                Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(new SolnetraLanguagePage());
            }
            else if (option.Name == AppResources.OptionAbout)
            {
                Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(new AboutPage());
            }
            else if (option.Name == AppResources.OptionConfiguration)
            {
                Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(new SolnetraConfigurationPage());
            }
        }
        /// <summary>
        /// Handles a tapped item; no action is taken
        /// </summary>
        private void OnListViewItemTapped(object sender, ItemTappedEventArgs e)
        {
        }
        
        /// <summary>
        /// Used to get the 'Back' button
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so this page cannot be left with
            // the back button.
            return true;
        }
        #endregion
    }
}
