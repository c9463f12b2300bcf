// Stands in for the watch: Xamarin.Forms' Tizen application, shown on the headless screen.
using Tizen.Applications;

namespace Xamarin.Forms.Platform.Tizen
{
    public class FormsApplication : CoreApplication
    {
        protected override void OnCreate()
        {
            base.OnCreate();
        }

        public void LoadApplication(Application application)
        {
            Screen.Load(application);
        }
    }
}
