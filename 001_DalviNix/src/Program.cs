/*
 * Entry point: Main initializes Xamarin.Forms and CircularUI on the Tizen application before Run,
 * and OnCreate then loads App, which triggers database setup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Tizen;
using Tizen.Wearable.CircularUI.Forms;

namespace DalviNix
{
    class TizenApplication : FormsApplication
    {
        protected override void OnCreate()
        {
            base.OnCreate();
            LoadApplication(new App());
        }

        static void Main(string[] args)
        {
            using (var app = new TizenApplication())
            {
                Forms.Init(app);
                FormsCircularUI.Init();
                app.Run(args);
            }
        }
    }
}
