// Stands in for the watch: CircularUI's entry that edits its text in a popup.
namespace Tizen.Wearable.CircularUI.Forms
{
    public class PopupEntry : Xamarin.Forms.Entry
    {
    }
}
