/*
 * Base for Xamarin.Forms behaviors that keeps the behavior's BindingContext equal to its
 * element's. It copies the context on attach, follows BindingContextChanged until detach, and
 * exposes the element as AssociatedObject, which is null after detaching.
 */
using System;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Behaviors
{
	public class BehaviorBase<T> : Behavior<T> where T : BindableObject
	{
		public T AssociatedObject { get; private set; }

		protected override void OnAttachedTo(T bindable)
		{
			base.OnAttachedTo(bindable);
			AssociatedObject = bindable;

			if (bindable.BindingContext != null)
			{
				BindingContext = bindable.BindingContext;
			}
			bindable.BindingContextChanged += OnBindingContextChanged;
		}

		protected override void OnDetachingFrom(T bindable)
		{
			base.OnDetachingFrom(bindable);
			// Unsubscribing here stops the element's event from keeping this behavior reachable
			// after it is detached.
			bindable.BindingContextChanged -= OnBindingContextChanged;
			AssociatedObject = null;
		}

		void OnBindingContextChanged(object sender, EventArgs e)
		{
			OnBindingContextChanged();
		}
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			BindingContext = AssociatedObject.BindingContext;
		}
	}
}
