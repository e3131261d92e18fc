/*
 * Models one product for display and editing, combining plain auto-properties with properties that
 * raise Prism change notifications. The notifying setters compare the new value first and raise
 * only on a real change, so assigning the same value again does not refresh the view; ButtonName
 * is the exception and always raises. Collections start empty rather than null, and RegFormId has
 * a default, so a freshly built instance can be bound before any data arrives.
 */
using Dallatia.Mobile.EAM.Core.Resources;
using Prism.Mvvm;
using System;
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Only the properties with backing fields notify; auto-properties such as catalogNumber,
    /// SerialFlag or UserId change silently, so a view bound to them keeps the value it read at
    /// binding time.
    /// </summary>
    public class ProductModel : BindableBase
    {
        #region Property
        public string userAction { get; set; }
        public bool localAuthStatus { get; set; }
        public string libraryProductId { get; set; }

        private string _serialNumber;
        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                // Comparing before assigning keeps a repeated set of the same serial number from
                // notifying again; strings compare by value here, so equal text counts as no
                // change.
                if (_serialNumber != value)
                {
                    _serialNumber = value;
                    // The name is passed as a string literal, so renaming the property without
                    // updating this text stops bound views from hearing about changes.
                    RaisePropertyChanged("SerialNumber");
                }
            }
        }
        public string catalogNumber { get; set; }
        public string libraryType { get; set; }
        public bool favoriteStatus { get; set; }
        public DateTime dateTime { get; set; }

        private string overview;
        public string Overview
        {
            get { return overview; }
            set
            {
                if (overview != value)
                {
                    overview = value;
                    RaisePropertyChanged("Overview");
                }
            }
        }
        /// <summary>
        /// Initialized to an empty dictionary, so callers can add entries or enumerate without a
        /// null check unless null is assigned later.
        /// </summary>
        public Dictionary<string, string> GeneralSpecifications { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> ProductSpecification { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Each ResourceModel groups documents under a resource name; the list starts empty.
        /// </summary>
        public List<ResourceModel> Resources { get; set; } = new List<ResourceModel>();

        private string imageLeft;
        public string ImageLeft
        {
            get { return imageLeft; }
            set
            {
                if (imageLeft != value)
                {
                    imageLeft = value;
                    RaisePropertyChanged("ImageLeft");
                }
            }
        }

        private string _productImage;
        public string productImage
        {
            get { return _productImage; }
            set
            {
                if (_productImage != value)
                {
                    _productImage = value;
                    // Raises under the lower-case name "productImage", which has to keep matching
                    // the property's own spelling for bindings to react.
                    RaisePropertyChanged("productImage");
                }
            }
        }

        private string imageRight;
        public string ImageRight
        {
            get { return imageRight; }
            set
            {
                if (imageRight != value)
                {
                    imageRight = value;
                    RaisePropertyChanged("ImageRight");
                }
            }
        }
        public string manufacturId { get; set; }
        public bool SerialFlag { get; set; }
        public bool SerialAuthFlag { get; set; }
        public bool RegFlag { get; set; }
        public string RepEmail { get; set; }
        public bool RptFlag { get; set; }
        public bool ParentFlag { get; set; }
        /// <summary>
        /// Starts with a fixed default id, so a product built without explicit registration data
        /// still carries this value.
        /// </summary>
        public string RegFormId { get; set; } = "4975";

        private bool isSelectedToAddInProject;
        /// <summary>
        /// Raises only when the flag actually flips, so setting true twice in a row gives one
        /// notification.
        /// </summary>
        public bool IsSelectedToAddInProject
        {
            get
            {
                return isSelectedToAddInProject;
            }
            set
            {
                if (value != isSelectedToAddInProject)
                {
                    isSelectedToAddInProject = value;
                    RaisePropertyChanged("IsSelectedToAddInProject");
                }
            }
        }

        /// <summary>
        /// CanAddToProject and IsSelectedToAddInProject are independent flags; setting one never
        /// changes the other.
        /// </summary>
        private bool canAddToProject;
        public bool CanAddToProject
        {
            get
            {
                return canAddToProject;
            }
            set
            {
                if (value != canAddToProject)
                {
                    canAddToProject = value;
                    RaisePropertyChanged("CanAddToProject");
                }
            }
        }

        private string prodAuthImage;
        public string ProdAuthImage
        {
            get
            {
                return prodAuthImage;
            }
            set
            {
                if (prodAuthImage != value)
                {
                    prodAuthImage = value;
                    RaisePropertyChanged("ProdAuthImage");
                }
            }
        }

        private string rowMenuImage;
        public string RowMenuImage
        {
            get
            {
                return rowMenuImage;
            }
            set
            {
                if (rowMenuImage != value)
                {
                    rowMenuImage = value;
                    RaisePropertyChanged("RowMenuImage");
                }
            }
        }

        private string rotation;
        /// <summary>
        /// Rotation is held as a string, not a number, so whoever reads it has to parse it.
        /// </summary>
        public string Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                if (rotation != value)
                {
                    rotation = value;
                    RaisePropertyChanged("Rotation");
                }
            }
        }
        public string UserId { get; set; }

        /// <summary>
        /// IsBoM, IsLib, IsManagedProduct, DocControl, BomControl and PurchaseControl follow the
        /// same compare-then-raise pattern, so assigning a whole set of flags raises one
        /// notification per flag that differs from its current value.
        /// </summary>
        private bool isBoM;
        public bool IsBoM
        {
            get
            {
                return isBoM;
            }
            set
            {
                if (value != isBoM)
                {
                    isBoM = value;
                    RaisePropertyChanged("IsBoM");
                }
            }
        }

        private bool isLib;
        public bool IsLib
        {
            get
            {
                return isLib;
            }
            set
            {
                if (value != isLib)
                {
                    isLib = value;
                    RaisePropertyChanged("IsLib");
                }
            }
        }

        private bool isManagedProduct;
        public bool IsManagedProduct
        {
            get
            {
                return isManagedProduct;
            }
            set
            {
                if (value != isManagedProduct)
                {
                    isManagedProduct = value;
                    RaisePropertyChanged("IsManagedProduct");
                }
            }
        }

        private bool docControl;
        public bool DocControl
        {
            get
            {
                return docControl;
            }
            set
            {
                if (value != docControl)
                {
                    docControl = value;
                    RaisePropertyChanged("DocControl");
                }
            }
        }

        private bool bomControl;
        public bool BomControl
        {
            get
            {
                return bomControl;
            }
            set
            {
                if (value != bomControl)
                {
                    bomControl = value;
                    RaisePropertyChanged("BomControl");
                }
            }
        }

        private bool purchaseControl;
        public bool PurchaseControl
        {
            get
            {
                return purchaseControl;
            }
            set
            {
                if (value != purchaseControl)
                {
                    purchaseControl = value;
                    RaisePropertyChanged("PurchaseControl");
                }
            }
        }

        /// <summary>
        /// AssemblyFlag is a string, unlike the bool flags around it, so code that tests it
        /// compares text rather than true or false.
        /// </summary>
        public string AssemblyFlag { get; set; }
        public string ERPOrderNumber { get; set; }
        public string NTLTUrl { get; set; }
        public bool NTLTFlag { get; set; }
        public string TDMRefNum { get; set; }
        public string ManufactDate { get; set; }
        public string UrlUsage { get; set; }
        public string OpenType { get; set; }
        private string buttonName;
        public string ButtonName
        {
            get
            {
                return buttonName;
            }

            // Normalizes every assignment: only the exact AppResource.RegisterText value is kept,
            // and anything else, null included, becomes AppResource.RegisterWarrantyText. For
            // example, setting "Open" stores the warranty text. There is no equality check, so
            // PropertyChanged fires on every set, even when the stored value stays the same.
            set
            {
                buttonName = value == AppResource.RegisterText ? value : AppResource.RegisterWarrantyText;
                RaisePropertyChanged("ButtonName");
            }
        }
        public string UrlLink { get; set; }
        /// <summary>
        /// CountryList has no initializer, so unlike the collections above it stays null until
        /// assigned.
        /// </summary>
        public string[] CountryList { get; set; }

        /// <summary>
        /// DocLanguageList is one string, not a list, so any splitting into languages happens where
        /// it is read.
        /// </summary>
        public string DocLanguageList { get; set; }

        private bool isRegional;
        public bool IsRegional
        {
            get
            {
                return isRegional;
            }
            set
            {
                if (value != isRegional)
                {
                    isRegional = value;
                    RaisePropertyChanged("IsRegional");
                }
            }
        }
    }
    #endregion
}
