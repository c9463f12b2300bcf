// Stands in for the watch: CircularUI's set-up, which the headless screen does not need.
namespace Tizen.Wearable.CircularUI.Forms
{
    public static class FormsCircularUI
    {
        public static void Init()
        {
        }
    }
}
