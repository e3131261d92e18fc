/*
 * A bindable, expandable group of products: an observable collection of EpasProductModel items
 * plus header data such as title, icon and image. Expanded and ProductImage raise their own
 * PropertyChanged event, and Expanded also refreshes StateIcon.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ProductGroup : ObservableCollection<EpasProductModel>, INotifyPropertyChanged
    {
        bool _expanded;
        string productImage;

        public string Title { get; set; }

        /// <summary>
        /// Uses ProductCount, not the collection's Count, so Title "Pumps" with ProductCount 3
        /// gives "Pumps (3)" however many items are held. Changing either value raises no
        /// notification for this property.
        /// </summary>
        public string TitleWithItemCount
        {
            get { return string.Format("{0} ({1})", this.Title, this.ProductCount); }
        }

        public string ShortName { get; set; }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                // Equal values exit early. Because _expanded starts false, the constructor's
                // default of true passes this check and raises, with no listener yet.
                if (_expanded != value)
                {
                    _expanded = value;
                    OnPropertyChanged("Expanded");
                    OnPropertyChanged("StateIcon");
                }
            }
        }

        public string StateIcon
        {
            get
            {
                if (Expanded) { return "DownArrowIcon.png"; }
                else { return "DownArrowIcon.png"; }
            }
        }

        public string IconURL { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Set by callers and not kept in sync with the items.
        /// </summary>
        public int ProductCount { get; set; }

        /// <summary>
        /// Expanded is assigned through the property, so the value goes through its setter and
        /// notification path.
        /// </summary>
        public ProductGroup(string title, string shortName, bool expanded = true, string iconURL = "", string name = "")
        {
            this.Title = title;
            this.ShortName = shortName;
            this.Expanded = expanded;
            this.Name = name;
            this.IconURL = iconURL;
        }

        public static ObservableCollection<ProductGroup> AllProducts { get; private set; }

        public string ProductImage
        {
            get { return productImage; }
            set
            {
                if (productImage != value)
                {
                    productImage = value;
                    OnPropertyChanged("ProductImage");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null check is needed because this event, unlike those in the other models,
            // starts with no handler.
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
