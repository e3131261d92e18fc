/*
 * Renders CustomViewCell so that a selected row shows the cell's SelectedItemBackgroundColor, and
 * a deselected row gets back the background it had when its native view was built.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Dallatia.Mobile.EAM.Core.CustomControls;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;

[assembly: ExportCell(typeof(CustomViewCell), typeof(Dallatia.Mobile.EAM.Droid.CustomRenderers.CustomViewCellRenderer))]
namespace Dallatia.Mobile.EAM.Droid.CustomRenderers
{
    public class CustomViewCellRenderer : ViewCellRenderer
    {
        private View _cellCore;
        private Drawable _unselectedBackground;
        private bool _selected;

        /// <summary>
        /// Each fresh native view resets the flag to unselected and remembers its original
        /// background for later restoring.
        /// </summary>
        protected override View GetCellCore(Cell item, View convertView, ViewGroup parent, Android.Content.Context context)
        {
            _cellCore = base.GetCellCore(item, convertView, parent, context);
            _selected = false;
            _unselectedBackground = _cellCore.Background;
            return _cellCore;
        }

        protected override void OnCellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnCellPropertyChanged(sender, e);

            if (e.PropertyName == "IsSelected")
            {
                // The flag is flipped on each IsSelected change rather than read from the cell:
                // the first change selects, the second deselects, and so on.
                _selected = !_selected;
                if (_selected)
                {
                    var cell = sender as CustomViewCell;
                    _cellCore.SetBackgroundColor(cell.SelectedItemBackgroundColor.ToAndroid());
                }
                else
                {
                    _cellCore.SetBackground(_unselectedBackground);
                }
            }
        }
    }
}
