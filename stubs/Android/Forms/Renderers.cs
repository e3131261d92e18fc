// Stand-in for the renderer layer of Xamarin.Forms.Platform.Android: the renderer, cell renderer and effect bases
// the head derives from, the Entry/Editor/TabbedPage renderers it extends, and the platform's own renderers for
// the rest. A renderer holds its native views as plain objects (nothing is drawn) and attaches the element's
// platform effects to its control.
using System;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.Widget;
using Google.Android.Material.BottomNavigation;
using AndroidX.AppCompat.View.Menu;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;
using AndroidSpecific = Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using AColor = Android.Graphics.Color;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self)
        {
            byte Part(double value) => (byte)Math.Round(Math.Max(0, Math.Min(1, value)) * 255);
            return new AColor(Part(self.R), Part(self.G), Part(self.B), Part(self.A));
        }
    }

    public class FormsViewGroup : AViewGroup
    {
        public FormsViewGroup(Context context)
            : base(context)
        {
        }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }

        AView View { get; }

        void SetElement(VisualElement element);
    }

    public abstract class VisualElementRenderer<TElement> : FormsViewGroup, IVisualElementRenderer, IEffectControlProvider
        where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context)
            : base(context)
        {
        }

        public TElement Element { get; private set; }

        public AViewGroup ViewGroup => this;

        public AView View => this;

        VisualElement IVisualElementRenderer.Element => Element;

        void IVisualElementRenderer.SetElement(VisualElement element)
        {
            SetElement((TElement)element);
        }

        public void SetElement(TElement element)
        {
            var oldElement = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
            if (element != null)
            {
                // Attaches the effects the element already has, and those added later.
                ((IElementController)element).EffectControlProvider = this;
            }
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect platformEffect)
            {
                OnRegisterEffect(platformEffect);
            }
        }

        protected virtual void OnRegisterEffect(PlatformEffect effect)
        {
            effect.SetContainer(this);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context)
            : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected virtual TNativeView CreateNativeControl()
        {
            return default(TNativeView);
        }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            RemoveAllViews();
            AddView(control);
        }

        protected override void OnRegisterEffect(PlatformEffect effect)
        {
            base.OnRegisterEffect(effect);
            effect.SetControl(Control);
        }
    }

    public class FormsEditTextBase : EditText
    {
        public FormsEditTextBase(Context context)
            : base(context)
        {
        }
    }

    public class FormsEditText : FormsEditTextBase
    {
        public FormsEditText(Context context)
            : base(context)
        {
        }
    }

    public abstract class EntryRendererBase<TControl> : ViewRenderer<Entry, TControl> where TControl : AView
    {
        protected EntryRendererBase(Context context)
            : base(context)
        {
        }

        protected abstract override TControl CreateNativeControl();

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
            {
                SetNativeControl(CreateNativeControl());
            }
        }
    }

    public class EntryRenderer : EntryRendererBase<FormsEditText>
    {
        public EntryRenderer(Context context)
            : base(context)
        {
        }

        protected override FormsEditText CreateNativeControl()
        {
            return new FormsEditText(Context);
        }
    }

    public abstract class EditorRendererBase<TControl> : ViewRenderer<Editor, TControl> where TControl : AView
    {
        protected EditorRendererBase(Context context)
            : base(context)
        {
        }

        protected abstract override TControl CreateNativeControl();

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
            {
                SetNativeControl(CreateNativeControl());
            }
        }
    }

    public class EditorRenderer : EditorRendererBase<FormsEditText>
    {
        public EditorRenderer(Context context)
            : base(context)
        {
        }

        protected override FormsEditText CreateNativeControl()
        {
            return new FormsEditText(Context);
        }
    }

    /// <summary>
    /// The platform's renderer for elements without one of their own: a plain view group.
    /// </summary>
    sealed class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context)
            : base(context)
        {
        }
    }

    /// <summary>
    /// Marks the row of the selected item, as the list adapter does with the attached IsSelected property.
    /// </summary>
    sealed class ListViewRenderer : VisualElementRenderer<ListView>
    {
        internal static readonly BindableProperty IsSelectedProperty =
            BindableProperty.CreateAttached("IsSelected", typeof(bool), typeof(Cell), false);

        public ListViewRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null)
            {
                e.OldElement.ItemSelected -= OnItemSelected;
            }
            if (e.NewElement != null)
            {
                e.NewElement.ItemSelected += OnItemSelected;
            }
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var rows = ((ITemplatedItemsView<Cell>)Element).TemplatedItems;
            var cells = Element.IsGroupingEnabled ? Enumerable.Range(0, rows.Count).SelectMany(i => rows.GetGroup(i)) : rows;
            foreach (var cell in cells)
            {
                cell.SetValue(IsSelectedProperty, e.SelectedItem != null && cell.BindingContext == e.SelectedItem);
            }
        }
    }

    public class CellRenderer : IRegisterable
    {
        protected Cell Cell { get; private set; }

        public AView GetCell(Cell item, AView convertView, AViewGroup parent, Context context)
        {
            Cell = item;
            var view = GetCellCore(item, convertView, parent, context);
            item.PropertyChanged += (sender, e) => OnCellPropertyChanged(sender, e);
            return view;
        }

        protected virtual AView GetCellCore(Cell item, AView convertView, AViewGroup parent, Context context)
        {
            return new FormsViewGroup(context);
        }

        protected virtual void OnCellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public class ViewCellRenderer : CellRenderer
    {
        /// <summary>
        /// The row: a container holding the renderer of the cell's view.
        /// </summary>
        protected override AView GetCellCore(Cell item, AView convertView, AViewGroup parent, Context context)
        {
            var container = new FormsViewGroup(context);
            var view = ((ViewCell)item).View;
            if (view != null)
            {
                container.AddView((Platform.GetRenderer(view) ?? Platform.CreateRendererWithContext(view, context)).View);
            }
            return container;
        }
    }

    public abstract class PlatformEffect : PlatformEffect<AViewGroup, AView>
    {
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>
    {
        public TabbedPageRenderer(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Builds the page's native views: with the tabs at the bottom, a bottom navigation bar whose menu holds one
        /// item view a tab, the current one checked.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null)
            {
                e.OldElement.CurrentPageChanged -= OnCurrentPageChanged;
            }
            RemoveAllViews();
            if (e.NewElement == null)
            {
                return;
            }
            var layout = new FrameLayout(Context);
            AddView(layout);
            if (AndroidSpecific.TabbedPage.GetToolbarPlacement(e.NewElement) == AndroidSpecific.ToolbarPlacement.Bottom)
            {
                var bar = new BottomNavigationView(Context);
                var menu = new BottomNavigationMenuView(Context);
                foreach (var page in e.NewElement.Children)
                {
                    var item = new BottomNavigationItemView(Context);
                    item.Initialize(new MenuItemImpl(page.Title).SetChecked(page == e.NewElement.CurrentPage), 0);
                    menu.AddView(item);
                }
                bar.AddView(menu);
                layout.AddView(bar);
                e.NewElement.CurrentPageChanged += OnCurrentPageChanged;
            }
        }

        void OnCurrentPageChanged(object sender, EventArgs e)
        {
            var menu = (BottomNavigationMenuView)((BottomNavigationView)((AViewGroup)GetChildAt(0)).GetChildAt(0)).GetChildAt(0);
            for (var i = 0; i < menu.ChildCount; i++)
            {
                var item = (BottomNavigationItemView)menu.GetChildAt(i);
                item.ItemData.SetChecked(i == Element.Children.IndexOf(Element.CurrentPage));
            }
            menu.UpdateMenuView();
        }
    }
}
