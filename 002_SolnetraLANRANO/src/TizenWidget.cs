/*
 * Hosts the Forms App inside a Tizen wearable widget. Main initializes Forms and CircularUI and
 * then runs a widget application whose instances are TizenWidget. Each instance loads a new App
 * once it is created.
 */
using Tizen.Applications;
using Tizen.Wearable.CircularUI.Forms.Renderer.Widget;
using Tizen.Wearable.CircularUI.Forms;
using Xamarin.Forms;

namespace SolnetraLANRANO
{
    class TizenWidget : FormsWidgetBase
    {
        public override void OnCreate(Bundle content, int w, int h)
        {
            base.OnCreate(content, w, h);
            // Each widget instance gets its own App, so OnStart and its timer run per instance.
            LoadApplication(new App());
        }
    }

    class TizenWidgetApplication : FormsWidgetApplication
    {
        public TizenWidgetApplication(System.Type type)
            : base(type)
        {
        }

        static void Main(string[] args)
        {
            using (var app = new TizenWidgetApplication(typeof(TizenWidget)))
            {
                // Both Init calls must precede Run; the application is disposed when Run returns.
                Forms.Init(app);
                FormsCircularUI.Init();
                app.Run(args);
            }
        }
    }
}
