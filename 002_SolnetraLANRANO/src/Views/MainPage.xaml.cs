/*
 * Shows the app-wide status string in the estado label and re-reads it every five seconds from a
 * repeating timer. Two button handlers push the lock and opener pages onto the navigation stack.
 */
using System;
using Tizen.Network.Connection;
using SolnetraLANRANO.ViewModels;
using Xamarin.Forms;
using Timer = System.Timers.Timer;

namespace SolnetraLANRANO.Views
{
    public partial class MainPage : ContentPage
    {      
       
        

        public MainPage()
        {
            InitializeComponent();

            // Fills the label at once, so it isn't stale for the first five seconds.
            estado.Text = App.MyStatus;

            aTimer.Elapsed +=
                (e, h) =>
                {
                    // Elapsed fires on a thread-pool thread, so the label update is posted to the
                    // UI thread.
                    Device.BeginInvokeOnMainThread(() => estado.Text = App.MyStatus);
                };
            aTimer.AutoReset = true;
            aTimer.Interval = 5000;
            aTimer.Enabled = true; 
        }

        private async void NavigateLock_OnClicked(object sender, EventArgs e)
        {
           
            await Navigation.PushAsync(new WGSolnetraLockPage()); 
        }
        
        /// <summary>
        /// Field initializers run before the constructor body, so the timer exists when the
        /// constructor subscribes to it.
        /// </summary>
        private Timer aTimer = new System.Timers.Timer();
        private async void NavigateOpener_OnClicked(object sender, EventArgs e)
        {
            
            await Navigation.PushAsync(new WGSolnetraOpenerPage());
        }
       
    }
}
