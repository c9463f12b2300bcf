// Stands in for the watch: CircularUI's widget application, which creates one widget of the given
// type on a 360 x 360 screen.
using System;
using Tizen.Applications;

namespace Tizen.Wearable.CircularUI.Forms.Renderer.Widget
{
    public class FormsWidgetApplication : CoreApplication
    {
        private readonly Type widgetType;

        public FormsWidgetApplication(Type type)
        {
            widgetType = type;
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            var widget = (FormsWidgetBase)Activator.CreateInstance(widgetType, true);
            widget.OnCreate(new Bundle(), 360, 360);
        }
    }
}
