using System;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// Progress of one download, in percent from 0 to 100.
    /// </summary>
    public class DownloadProgressChangedEventArgs : EventArgs
    {
        public DownloadProgressChangedEventArgs(string fileName, double progress)
        {
            FileName = fileName;
            Progress = progress;
        }

        public string FileName { get; }
        public double Progress { get; }
    }
}
