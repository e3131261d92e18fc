using Dallatia.Mobile.EAM.Core.Helpers;
using System;
namespace Dallatia.Mobile.EAM.Core.Interfaces
{
    /// <summary>
    /// Results arrive through events, not a return value. Subscribe to OnFileDownloaded before
    /// calling DownloadFile, or a fast download may finish unnoticed.
    /// </summary>
    public interface IDownloader
    {
        /// <summary>
        /// Download a file.
        /// </summary>
        /// <param name="url">The url of the file to download.</param>
        /// <param name="folder">The subfolder to download the file to.</param>
        void DownloadFile(string url, string folder);

        /// <summary>
        /// This event is triggered when a file has been downloaded.
        /// </summary>
        event EventHandler<DownloadEventArgs> OnFileDownloaded;

        /// <summary>
        /// This event is triggered when a download progress has changed.
        /// </summary>
        event EventHandler<DownloadProgressChangedEventArgs> OnDownloadProgressChanged;
    }
}
