// Stand-in for Android.Views, Android.Widget, Android.Graphics(.Drawables) and Android.Text.Method of Mono.Android:
// the native views the renderers build, kept as plain objects (nothing is drawn; the phone host prints the Forms
// elements), and Toast, which the phone prints as a line.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text.Method;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Drawable Background { get; set; }

        /// <summary>
        /// The right edge in its parent; nothing is laid out on the stand-in's screen.
        /// </summary>
        public int Right { get; }

        internal IOnTouchListener TouchListener { get; private set; }

        public void SetBackground(Drawable background)
        {
            Background = background;
        }

        public void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
        }

        public void SetOnTouchListener(IOnTouchListener listener)
        {
            TouchListener = listener;
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context)
            : base(context)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        public void AddView(View child)
        {
            children.Add(child);
        }

        public void RemoveAllViews()
        {
            children.Clear();
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; }

        public float RawX { get; }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        readonly Drawable[] compoundDrawables = new Drawable[4];

        public TextView(Context context)
            : base(context)
        {
        }

        public ITransformationMethod TransformationMethod { get; set; }

        /// <summary>
        /// Sets the drawables by resource id (0 for none) at the start, top, end and bottom (left to right here).
        /// </summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom)
        {
            var ids = new[] { start, top, end, bottom };
            for (var i = 0; i < 4; i++)
            {
                compoundDrawables[i] = ids[i] == 0 ? null : new ResourceDrawable(ids[i]);
            }
        }

        public Drawable[] GetCompoundDrawables()
        {
            return (Drawable[])compoundDrawables.Clone();
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context)
            : base(context)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context)
            : base(context)
        {
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            Console.WriteLine("[toast] " + text);
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static Color Transparent => new Color(0, 0, 0, 0);

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public byte A { get; }
    }

    public class Rect : Java.Lang.Object
    {
        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }

        public int Top { get; }

        public int Right { get; }

        public int Bottom { get; }

        public int Width()
        {
            return Right - Left;
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; set; } = new Rect(0, 0, 0, 0);
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    /// <summary>
    /// An image from the app's resources, 24dp at the phone's density (its pictures are not drawn).
    /// </summary>
    sealed class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int id)
        {
            Id = id;
            Bounds = new Rect(0, 0, 72, 72);
        }

        public int Id { get; }
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod
    {
    }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }
}
