using System;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    public class DownloadEventArgs : EventArgs
    {
        public DownloadEventArgs(bool fileSaved, string fileName)
        {
            FileSaved = fileSaved;
            FileName = fileName;
        }

        public bool FileSaved { get; }
        public string FileName { get; }
    }
}
