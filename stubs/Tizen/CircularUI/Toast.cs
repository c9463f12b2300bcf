// Stands in for the watch: CircularUI's toast, printed on standard output.
using Xamarin.Forms.Platform.Tizen;

namespace Tizen.Wearable.CircularUI.Forms
{
    public static class Toast
    {
        public static void DisplayText(string text)
        {
            Screen.WriteLine("Toast: " + text);
        }
    }
}
