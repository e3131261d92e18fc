/*
 * Holds a product as a flat row of scalar values that mirrors ProductModel. The members that are
 * dictionaries or lists on ProductModel (GeneralSpecifications, ProductSpecification and
 * Resources) are single strings here, so any copy between the two types has to convert them both
 * ways.
 */
using System;

namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// There is no RegFormId, CountryList, ERPOrderNumber, TDMRefNum, ManufactDate, Rotation,
    /// RowMenuImage, IsSelectedToAddInProject or CanAddToProject here, so those ProductModel values
    /// do not survive a round trip through this type.
    /// </summary>
    public class ProductDatabaseModel
    {
        #region Property
        public string userAction { get; set; }
        public bool localAuthStatus { get; set; }
        public string libraryProductId { get; set; }
        public string serialNumber { get; set; }
        public string catalogNumber { get; set; }
        public string libraryType { get; set; }
        public bool favoriteStatus { get; set; }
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
        public bool  NTLTFlag { get; set; }
        public string UrlUsage { get; set; }
        public string OpenType { get; set; }
        /// <summary>
        /// Copying this value into ProductModel.ButtonName goes through that setter, which keeps
        /// only the register text and turns anything else into the register-warranty text.
        /// </summary>
        public string ButtonName { get; set; }
        public string UrlLink { get; set; }
        public bool IsRegional { get; set; }
        public string DocLanguageList { get; set; }
    }
    #endregion
}
