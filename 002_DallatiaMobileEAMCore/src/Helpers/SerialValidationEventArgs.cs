using System;
using Dallatia.Mobile.EAM.Core.Models;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// Outcome of the serial number popup, with the product whose serial was validated.
    /// </summary>
    public class SerialValidationEventArgs : EventArgs
    {
        public SerialValidationEventArgs(bool validationCompleted, bool validationResult, ProductModel selectedProduct)
        {
            ValidationCompleted = validationCompleted;
            ValidationResult = validationResult;
            SelectedProduct = selectedProduct;
        }

        public bool ValidationCompleted { get; }
        public bool ValidationResult { get; }
        public ProductModel SelectedProduct { get; }
    }
}
