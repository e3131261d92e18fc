/*
 * Builds a serial number's bill of materials. GetChildren fetches the child serials from the web
 * service and records their distinct catalog numbers. GetAllProductGroups looks those catalogs up
 * as SKUs and bundles the children into one group per catalog, with a display name and image.
 * ChildrenCatalog is only filled by GetChildren, which GetAllProductGroups calls itself. Product
 * and Children notify bindings.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Services;
using Newtonsoft.Json.Linq;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class BillOfMaterial : BindableBase
    {
        public string SerialNumber { get; set; }
        public List<string> ChildrenCatalog { get; set; }
        string desc;
        /// <summary>
        /// The getter prefers the product's "Product Name" specification and stores it in desc,
        /// overwriting any value set earlier and raising no notification. A set value shows only
        /// while no such name exists.
        /// </summary>
        public string ProductDesc
        {
            get
            {
                if (Product != null && Product.GeneralSpecifications.ContainsKey("Product Name"))
                {
                    desc = Product.GeneralSpecifications["Product Name"];
                }
                return desc;
            }
            set
            {
                if (desc != value)
                {
                    desc = value;
                    RaisePropertyChanged(nameof(ProductDesc));
                }
            }
        }

        private ProductModel product;
        public ProductModel Product
        {
            get => product;
            set
            {
                if (product != value)
                {
                    product = value;
                    RaisePropertyChanged(nameof(Product));
                }
            }
        }

        private ObservableCollection<EpasProductModel> children;

        public ObservableCollection<EpasProductModel> Children
        {
            get => children;
            set
            {
                if (children != value)
                {
                    children = value;
                }

                // Raised even when the same collection is reassigned, so reassigning refreshes
                // bindings.
                RaisePropertyChanged(nameof(Children));
            }
        }

        /// <summary>
        /// Fills the backing field directly, so no Children notification fires, and returns that
        /// same collection. If the response lacks serialNumHierarachy_item, children and
        /// ChildrenCatalog keep their earlier values.
        /// </summary>
        public async Task<ObservableCollection<EpasProductModel>> GetChildren()
        {
            var _webService = new WebServices();

            var childrenResponse = await _webService.GetChildProductSerial(SerialNumber, "CHILD", "1");

            if (childrenResponse.ContainsKey("serialNumHierarachy_item"))
            {
                var serialNumHierarachy_item = (JArray)childrenResponse["serialNumHierarachy_item"];
                children = new ObservableCollection<EpasProductModel>(
                    serialNumHierarachy_item.ToObject<List<EpasProductModel>>());
                // One group per distinct catalog in first-seen order: children with catalogs A, B,
                // A give ChildrenCatalog [A, B]. Null or empty catalogs form their own group.
                var DistinctItems = children.GroupBy(x => x.catalognum);
               
                ChildrenCatalog = new List<string>();
                foreach (var groupItem in DistinctItems)
                {
                    ChildrenCatalog.Add(groupItem.Key);
                }
            }

            return Children;
        }

        public async Task<ObservableCollection<ProductGroup>> GetAllProductGroups()
        {
            ObservableCollection<ProductGroup> allGroups = new ObservableCollection<ProductGroup>();
            var productHelper = new ProductHelper();
            // Cleared first so a failed fetch leaves null rather than stale children; in that case
            // no groups are returned.
            children = null;
            await GetChildren();
            if (children == null)
                return allGroups;
            var DistinctItems = children.GroupBy(x => x.catalognum);
            // A single batched SKU search covers every distinct catalog.
            List<ProductModel> childSKU = await productHelper.SearchSKUs(ChildrenCatalog.ToArray());

            foreach (var groupItem in DistinctItems)
            {
                ProductGroup productGroup = null;
                string prodName = string.Empty; string prodImage = string.Empty;
                // Children with a null or empty catalog are dropped: productGroup stays null and
                // is neither filled nor added.
                if (!string.IsNullOrEmpty(groupItem.Key))
                {
                    var sku = childSKU.Where(x => x.catalogNumber == groupItem.Key).FirstOrDefault();

                    if (sku != null)
                    {
                        if (sku.GeneralSpecifications.ContainsKey("Product Name"))
                        {
                            prodName = sku.GeneralSpecifications["Product Name"];
                        }
                        prodImage = sku.productImage;
                    }
                    // With no matching SKU or no product name, the catalog number becomes the
                    // name. For example, unmatched catalog "X" gives a group named "X" with an
                    // empty image.
                    if (string.IsNullOrEmpty(prodName))
                        prodName = groupItem.Key;
                    productGroup = new ProductGroup(prodName, groupItem.Key, true, prodImage, "");
                }

                foreach (EpasProductModel item in groupItem)
                {
                    if (!string.IsNullOrEmpty(groupItem.Key))
                    {
                        productGroup.Add(item);
                    }
                }

                if (!string.IsNullOrEmpty(groupItem.Key))
                {
                    allGroups.Add(productGroup);
                }
            }

            return allGroups;
        }
    }
}
