/*
 * A Shell whose only custom behaviour is back handling: an open flyout is closed and the back
 * press is reported as handled; otherwise default back navigation runs.
 */
using DalviNix.Resources;
using SolnetraLANRANO.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolnetraLANRANO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppShell : Xamarin.Forms.Shell
    {
        public AppShell()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            if (FlyoutIsPresented)
            {
                FlyoutIsPresented = false;
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }
}
