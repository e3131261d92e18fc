/*
 * Adds an eye icon at the end of an Android EditText and lets a tap on it switch between masked
 * and plain text. On attach the effect sets the icon and a touch listener once; the listener then
 * swaps both the transformation method and the icon on each tap. Forms code looks it up as
 * Xamarin.ShowHidePasswdEffect, built from the group name plus the export name.
 */
using Android.Graphics.Drawables;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Dallatia.Mobile.EAM.Core.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;

[assembly: ResolutionGroupName("Xamarin")]
[assembly: ExportEffect(typeof(Dallatia.Mobile.EAM.Droid.CustomRenderers.ShowHidePasswdEffect), "ShowHidePasswdEffect")]
namespace Dallatia.Mobile.EAM.Droid.CustomRenderers
{
    public class ShowHidePasswdEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            ConfigureControl();
        }

        protected override void OnDetached()
        {
        }

        void ConfigureControl()
        {
            var editText = (EditText)Control;

            editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.showpassword, 0);
            editText.SetOnTouchListener(new OnDrawableTouchListener());
        }
    }

    public class OnDrawableTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        public bool OnTouch(View v, MotionEvent e)
        {
            if (v is EditText && e.Action == MotionEventActions.Up)
            {
                EditText et = (EditText)v;
                // Index 2 of the compound drawables is the right one. For example, with Right 1000
                // and a 60-wide icon, a release at RawX 940 or more counts as a tap on the icon.
                if (e.RawX >= et.Right - et.GetCompoundDrawables()[2].Bounds.Width())
                {
                    if (et.TransformationMethod == null)
                    {
                        // hide password
                        et.TransformationMethod = PasswordTransformationMethod.Instance;
                        et.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.showpassword, 0);
                    }
                    else
                    {
                        // show password
                        et.TransformationMethod = null;
                        et.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.hidepassword, 0);
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
