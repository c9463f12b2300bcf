// Stands in for the device side of Xamarin.Essentials: the vibration motor, printed on standard output.
using System;
using Xamarin.Forms.Platform.Tizen;

namespace Xamarin.Essentials
{
    public static class Vibration
    {
        public static void Vibrate(TimeSpan duration)
        {
            Screen.WriteLine("Vibration: " + duration.TotalSeconds + " s");
        }
    }
}
