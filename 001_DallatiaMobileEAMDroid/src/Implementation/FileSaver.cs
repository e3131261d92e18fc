using System;
using System.IO;
using System.Threading.Tasks;
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Droid.Implementation;
using Xamarin.Forms;

[assembly: Dependency(typeof(FileSaver))]
namespace Dallatia.Mobile.EAM.Droid.Implementation
{
    /// <summary>
    /// Saves a PDF into the "Dallatia" folder on external storage, where PdfViewer.OpenPDF reads it, and opens it
    /// there when isShow is true.
    /// </summary>
    public class FileSaver : ISave
    {
        public async Task SaveAndView(string filename, string contentType, MemoryStream stream, bool isShow = true)
        {
            var folder = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), "Dallatia");
            Directory.CreateDirectory(folder);
            // Named as OpenPDF names it: "report" and "report.pdf" both become "report.pdf".
            var path = Path.Combine(folder, filename.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? filename : filename + ".pdf");
            var bytes = stream.ToArray();
            using (var file = File.Create(path))
            {
                await file.WriteAsync(bytes, 0, bytes.Length);
            }

            if (isShow)
            {
                DependencyService.Get<IPdfViewer>().OpenPDF(filename);
            }
        }
    }
}
