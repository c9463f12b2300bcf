// Stands in for the watch: CircularUI's stepper turned by the watch's bezel.
namespace Tizen.Wearable.CircularUI.Forms
{
    public class CircleStepper : Xamarin.Forms.Stepper
    {
    }
}
