/*
 * Holds a product as flat scalar values with the same members as ProductDatabaseModel plus
 * RegFormId. GeneralSpecifications, ProductSpecification and Resources are strings here but a
 * dictionary, a dictionary and a list on ProductModel, so copies between the types have to convert
 * them.
 */
using System;

namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Because RegFormId is stored here, a ProductModel filled from this type gets the stored id
    /// rather than its own initializer value.
    /// </summary>
    public class RecentProductDatabaseModel
    {
        #region Property
        public string userAction { get; set; }
        public bool localAuthStatus { get; set; }
        public string libraryProductId { get; set; }
        public string serialNumber { get; set; }
        public string catalogNumber { get; set; }
        public string libraryType { get; set; }
        public bool favoriteStatus { get; set; }
        /// <summary>
        /// dateTime is a non-nullable DateTime, so a row where it was never set holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime dateTime { get; set; }
        public string Overview { get; set; }
        public string GeneralSpecifications { get; set; }
        public string ProductSpecification { get; set; }
        public string Resources { get; set; }
        public string ImageLeft { get; set; }
        public string productImage { get; set; }
        public string ImageRight { get; set; }
        public string manufacturId { get; set; }
        public bool SerialFlag { get; set; }
        public bool SerialAuthFlag { get; set; }
        public bool RegFlag { get; set; }
        public string RepEmail { get; set; }
        public bool RptFlag { get; set; }
        public bool ParentFlag { get; set; }
        public string RegFormId { get; set; }
        public string ProdAuthImage { get; set; }
        public string UserId { get; set; }
        public bool IsBoM { get; set; }
        public bool IsLib { get; set; }
        public bool IsManagedProduct { get; set; }
        public bool DocControl { get; set; }
        public bool BomControl { get; set; }
        public bool PurchaseControl { get; set; }
        public string AssemblyFlag { get; set; }
        public string NTLTUrl { get; set; }
        public bool NTLTFlag { get; set; }
        public string UrlUsage { get; set; }
        public string OpenType { get; set; }
        /// <summary>
        /// Whatever is stored here is normalized again by ProductModel.ButtonName when copied back.
        /// </summary>
        public string ButtonName { get; set; }
        public string UrlLink { get; set; }
        public bool IsRegional { get; set; }
        public string DocLanguageList { get; set; }
    }
    #endregion
}
