// Stand-in for the Platform of Xamarin.Forms.Platform.Android: gives each element on the screen its renderer (the
// registered one, else the platform's own), which turns the element's platform on so its alerts and layout go
// through, and gives list rows their cell renderers.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Xamarin.Forms.Internals;
using AppCompatTabbedPageRenderer = Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer;

namespace Xamarin.Forms.Platform.Android
{
    public static class Platform
    {
        static readonly BindableProperty RendererProperty =
            BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), null);

        static readonly BindableProperty CellRendererProperty =
            BindableProperty.CreateAttached("CellRenderer", typeof(CellRenderer), typeof(Platform), null);

        public static IVisualElementRenderer GetRenderer(VisualElement element)
        {
            return (IVisualElementRenderer)element.GetValue(RendererProperty);
        }

        public static void SetRenderer(VisualElement element, IVisualElementRenderer renderer)
        {
            element.SetValue(RendererProperty, renderer);
            element.IsPlatformEnabled = renderer != null;
        }

        /// <summary>
        /// Gives the element, and what it shows of its children, their renderers where they have none yet.
        /// </summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            Attach(element, context, null);
            return GetRenderer(element);
        }

        /// <summary>
        /// Walks what the screen shows from the element down: a navigation or tabbed page shows only its current
        /// page. The pages met are added to shown, outermost first.
        /// </summary>
        internal static void Attach(Element element, Context context, List<Page> shown)
        {
            if (element is VisualElement visual && GetRenderer(visual) == null)
            {
                var renderer = CreateRenderer(visual, context);
                SetRenderer(visual, renderer);
                renderer.SetElement(visual);
            }
            if (element is Cell cell && cell.GetValue(CellRendererProperty) == null)
            {
                var renderer = CreateCellRenderer(cell);
                cell.SetValue(CellRendererProperty, renderer);
                var parent = cell.Parent is VisualElement owner ? GetRenderer(owner)?.View as global::Android.Views.ViewGroup : null;
                renderer.GetCell(cell, null, parent, context);
                return;
            }
            if (element is Page page)
            {
                shown?.Add(page);
                if (page is IPageContainer<Page> container)
                {
                    if (container.CurrentPage != null)
                    {
                        Attach(container.CurrentPage, context, shown);
                    }
                    return;
                }
            }
            if (element is ListView list)
            {
                // The rows, as the list's adapter builds them (here all of them: the screen shows the whole list).
                var rows = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                for (var i = 0; i < rows.Count; i++)
                {
                    if (list.IsGroupingEnabled)
                    {
                        var group = rows.GetGroup(i);
                        for (var j = 0; j < group.Count; j++)
                        {
                            Attach(group[j], context, shown);
                        }
                    }
                    else
                    {
                        Attach(rows[i], context, shown);
                    }
                }
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToArray())
            {
                Attach(child, context, shown);
            }
        }

        static IVisualElementRenderer CreateRenderer(VisualElement element, Context context)
        {
            var type = Registrar.Registered.GetHandlerTypeForObject(element);
            if (type == null || !typeof(IVisualElementRenderer).IsAssignableFrom(type))
            {
                type = element is Entry ? typeof(EntryRenderer)
                    : element is Editor ? typeof(EditorRenderer)
                    : element is TabbedPage ? typeof(AppCompatTabbedPageRenderer)
                    : element is ListView ? typeof(ListViewRenderer)
                    : typeof(DefaultRenderer);
            }
            return (IVisualElementRenderer)Activator.CreateInstance(type, context);
        }

        static CellRenderer CreateCellRenderer(Cell cell)
        {
            var type = Registrar.Registered.GetHandlerTypeForObject(cell);
            if (type == null || !typeof(CellRenderer).IsAssignableFrom(type))
            {
                type = cell is ViewCell ? typeof(ViewCellRenderer) : typeof(CellRenderer);
            }
            return (CellRenderer)Activator.CreateInstance(type);
        }
    }
}
