/*
 * Wraps a .NET Action as an Android dialog button listener, so pressing any button it is attached
 * to runs that action.
 */
using Android.Content;
using Java.Lang;
using System;

namespace Dallatia.Mobile.EAM.Droid.Implementation
{
    internal class DialogInterfaceOnClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
    {
        private Action click;

        public DialogInterfaceOnClickListener(Action click)
        {
            this.click = click;
        }

        /// <summary>
        /// The dialog and the index of the pressed button are ignored; every click runs the same
        /// action.
        /// </summary>
        public void OnClick(IDialogInterface dialog, int which)
        {
            this.click();
        }
    }
}
