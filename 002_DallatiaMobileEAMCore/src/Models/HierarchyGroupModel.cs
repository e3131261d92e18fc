/*
 * An observable collection of hierarchy items that also carries header data: catalog number,
 * quantity, product name and image.
 */
using System.Collections.ObjectModel;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class HierarchyGroupModel : ObservableCollection<HirarchyModel>
    {
        public string CatNum { get; set; }
        public int Quantity { get; set; }
        public string ProductName { get; set; }
        public string ProductImage { get; set; }
    }
}
