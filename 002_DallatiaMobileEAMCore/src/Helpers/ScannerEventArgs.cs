using System;
using ZXing;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// Outcome of the scanner view; Result is the decoded code, or null when the scan was closed
    /// without one.
    /// </summary>
    public class ScannerEventArgs : EventArgs
    {
        public ScannerEventArgs(bool scanCompleted, Result result)
        {
            ScanComepleted = scanCompleted;
            Result = result;
        }

        public ScannerEventArgs(bool scanCompleted, string text)
            : this(scanCompleted, string.IsNullOrEmpty(text) ? null : new Result(text, null, null, BarcodeFormat.QR_CODE))
        {
        }

        public bool ScanComepleted { get; }
        public Result Result { get; }
    }
}
