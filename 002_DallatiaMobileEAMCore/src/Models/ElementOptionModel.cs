/*
 * Describes one selectable option of a page element, linked to its parent through
 * ParentOptionListId and ParentElementId. Only IsChecked raises a change notification.
 */
using Prism.Mvvm;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ElementOptionModel : BindableBase
    {
        private bool isChecked;
        public string Type { get; set; }
        public string DisplayName { get; set; }
        public string Value { get; set; }
        public string ParentOptionListId { get; set; }
        public string ParentElementId { get; set; }
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                // The equality guard stops redundant notifications, so re-setting the same value
                // does not trigger bound views.
                if (value != isChecked)
                {
                    isChecked = value;
                    RaisePropertyChanged(nameof(IsChecked));
                }
            }
        }
    }
}
