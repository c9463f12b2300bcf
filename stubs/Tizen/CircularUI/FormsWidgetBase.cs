// Stands in for the watch: CircularUI's widget instance, shown on the headless screen.
using Tizen.Applications;
using Xamarin.Forms.Platform.Tizen;

namespace Tizen.Wearable.CircularUI.Forms.Renderer.Widget
{
    public abstract class FormsWidgetBase
    {
        public virtual void OnCreate(Bundle content, int w, int h)
        {
        }

        public void LoadApplication(Xamarin.Forms.Application application)
        {
            Screen.Load(application);
        }
    }
}
