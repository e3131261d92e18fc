using System;
using System.IO;
using System.Net.Http;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Droid.Implementation;
using Xamarin.Forms;

[assembly: Dependency(typeof(Downloader))]
namespace Dallatia.Mobile.EAM.Droid.Implementation
{
    /// <summary>
    /// Downloads a document into the "Dallatia" folder on external storage as "&lt;name&gt;.pdf", where
    /// PdfViewer.OpenPDF finds it by the document's name. Progress is reported in percent under that name.
    /// </summary>
    public class Downloader : IDownloader
    {
        static readonly HttpClient client = new HttpClient();

        public event EventHandler<DownloadEventArgs> OnFileDownloaded;

        public event EventHandler<DownloadProgressChangedEventArgs> OnDownloadProgressChanged;

        /// <summary>
        /// The caller passes the document's name as folder; the file is named after it.
        /// </summary>
        public async void DownloadFile(string url, string folder)
        {
            try
            {
                var directory = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), "Dallatia");
                Directory.CreateDirectory(directory);
                var path = Path.Combine(directory, folder.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? folder : folder + ".pdf");

                using (var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                {
                    response.EnsureSuccessStatusCode();
                    var length = response.Content.Headers.ContentLength;
                    using (var input = await response.Content.ReadAsStreamAsync())
                    using (var output = File.Create(path))
                    {
                        var buffer = new byte[81920];
                        long done = 0;
                        int read;
                        while ((read = await input.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            await output.WriteAsync(buffer, 0, read);
                            done += read;
                            if (length > 0)
                            {
                                OnDownloadProgressChanged?.Invoke(this, new DownloadProgressChangedEventArgs(folder, done * 100.0 / length.Value));
                            }
                        }
                    }
                }
                OnDownloadProgressChanged?.Invoke(this, new DownloadProgressChangedEventArgs(folder, 100));
                OnFileDownloaded?.Invoke(this, new DownloadEventArgs(true, folder));
            }
            catch (Exception)
            {
                OnFileDownloaded?.Invoke(this, new DownloadEventArgs(false, folder));
            }
        }
    }
}
