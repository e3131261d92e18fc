using System;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    public class DownloadEventArgs : EventArgs
    {
        public DownloadEventArgs(bool fileSaved)
        {
            FileSaved = fileSaved;
        }

        public bool FileSaved { get; }
    }
}
