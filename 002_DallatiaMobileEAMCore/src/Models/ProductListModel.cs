/*
 * Is itself a List of ProductModel, with ProductModels returning that same instance, plus a
 * heading and its visibility flag.
 */
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ProductListModel : List<ProductModel>
    {
        #region Property
        public List<ProductModel> ProductModels => this;
        public string Heading { get; set; }
        public bool IsHeadingVisible { get; set; }
    }
    #endregion
}
