/*
 * Passes the attached element's binding context on to the behavior, so the behavior's own bindings
 * resolve against the same view model. Attaching hooks BindingContextChanged, and detaching
 * unhooks it and clears AssociatedObject.
 */
using System;
using Xamarin.Forms;

namespace DalviNix.Mvvm
{
    public class BaseBehavior<T> : Behavior<T> where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T bindable)
        {
            if (bindable == null)
            {
                return;
            }

            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;

            // A null context is not copied here; a context set later still arrives through the
            // BindingContextChanged handler.
            if (bindable.BindingContext != null)
            {
                this.BindingContext = bindable.BindingContext;
            }

            bindable.BindingContextChanged += OnBindingContextChanged;
        }

        protected override void OnDetachingFrom(T bindable)
        {
            if (bindable == null)
            {
                return;
            }

            base.OnDetachingFrom(bindable);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            this.OnBindingContextChanged();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            BindingContext = AssociatedObject.BindingContext;
        }
    }
}
