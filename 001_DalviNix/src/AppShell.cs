/*
 * A Shell whose back button closes an open flyout and reports the press as handled; otherwise it
 * falls back to default navigation.
 */
using Xamarin.Forms;
using DalviNix.Views;

namespace DalviNix
{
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
