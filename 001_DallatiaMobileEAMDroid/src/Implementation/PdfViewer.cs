/*
 * Copies a PDF into a Dallatia folder at the root of external storage and opens it through an app
 * chooser with a view intent. OpenPDF takes the bytes from a file already in that folder through
 * GetFileStream, while OpenResourcePDF takes them from the app's bundled assets through
 * GetFromAssets. Both then follow the same write-and-open steps. Each first asks for write-storage
 * permission when it is not granted, and goes on only when external storage is emulated, otherwise
 * showing a short toast. The file is shared as a file URI up to API 22 and as a FileProvider
 * content URI above that.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Widget;
using Android.Webkit;
using Java.IO;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Droid.Implementation;
using Android;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AFile = Android.Net.Uri;
using Android.Content.PM;

[assembly: Dependency(typeof(PdfViewer))]
namespace Dallatia.Mobile.EAM.Droid.Implementation
{
    /// <summary>
    /// Copies a PDF into a "Dallatia" folder on external storage, then hands it to an external
    /// viewer through a chooser.
    /// </summary>
    public class PdfViewer : IPdfViewer
    {
        [Obsolete]
        public async void OpenPDF(string fileName)
        {
            var filesLocation = "";

            // Initialize variables
            string sharedPath = string.Empty;

            // Verify we have permissions first....
            if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Manifest.Permission.WriteExternalStorage) != Permission.Granted)
            {
                // Waits for the user's answer (MainActivity hands the result on to Essentials) before writing.
                await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.StorageWrite>();
            }

            // Write the PDF to the device if we have permission
            if (Android.OS.Environment.IsExternalStorageEmulated)
            {
                // The root of the shared external storage; the Dallatia folder is built beneath
                // it.
                filesLocation = Android.OS.Environment.ExternalStorageDirectory.ToString();
                // For "manual" or "manual.PDF" this reads <external>/Dallatia/manual.pdf or
                // <external>/Dallatia/manual.PDF.
                var downloadedFilepath = Path.Combine(filesLocation, "Dallatia", fileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? fileName : fileName + ".pdf");

                // The bytes are read into memory before the delete below, because for "manual"
                // both the read and the write use <external>/Dallatia/manual.pdf. A missing file
                // throws here, outside the try.
                var stream = GetFileStream(downloadedFilepath);

                Java.IO.File dir = new Java.IO.File(filesLocation + "/Dallatia");
                // Mkdir creates only this one level and just returns false when the folder already
                // exists.
                dir.Mkdir();
                Java.IO.File file = new Java.IO.File(dir, fileName + ".pdf");
                // Removing any earlier copy lets the new bytes replace it rather than be added to
                // it.
                if (file.Exists())
                    file.Delete();

                try
                {
                    FileOutputStream outs = new FileOutputStream(file);
                    // ToArray copies the whole buffer whatever the stream's position.
                    await outs.WriteAsync(stream.ToArray());
                    outs.Flush();
                    outs.Close();

                    if (file.Exists())
                    {
                        // The extension comes from the file's URI, so a name ending in ".pdf"
                        // gives "pdf", which the map turns into application/pdf.
                        string extension = MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(file).ToString());
                        string mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);

                        Intent intent = new Intent(Intent.ActionView);
                        // SetFlags replaces every flag, so it has to come before the AddFlags call
                        // below, or the read grant would be wiped out.
                        intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);

                        Android.Net.Uri output = null;
                        //For Android 5.0-5.1 Fix
                        if ((int)Build.VERSION.SdkInt <= 22)
                        {
                            output = AFile.FromFile(file);
                        }
                        else
                        {
                            // Newer versions need a content URI. GetUriForFile throws unless a
                            // provider with the authority "<package>.fileprovider" is declared and
                            // its paths cover this file.
                            output = FileProvider.GetUriForFile(Android.App.Application.Context.ApplicationContext, Android.App.Application.Context.PackageName + ".fileprovider", file);
                        }



                        // Now set the intent to open the PDF doc
                        intent.SetDataAndType(output, mimeType);

                        // Lets whichever viewer the user picks read the content URI.
                        intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                        // The chooser shows the list of apps that can view the file.
                        Forms.Context.StartActivity(
                            Intent.CreateChooser(intent, "Choose App"));
                    }
                }
                catch (System.Exception ex)
                {
                    var e = ex.ToString();
                }

            }
            else
            {
                // Only this branch tells the user something went wrong; errors in the try above
                // are caught without any message.
                Toast.MakeText(Forms.Context, "Could not access storage", ToastLength.Short).Show();
            }


        }

        /// <summary>
        /// Loads the entire file into memory at once and throws if the path does not exist.
        /// </summary>
        public MemoryStream GetFileStream(string filePath)
        {
            byte[] pdfBytes = System.IO.File.ReadAllBytes(filePath);
            return new MemoryStream(pdfBytes);
        }

        /// <summary>
        /// Open the embedded Resource PDF's
        /// </summary>
        [Obsolete]
        public async void OpenResourcePDF(string fileName, string title)
        {
            // This is the same permission step as in OpenPDF.
            if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Manifest.Permission.WriteExternalStorage) != Permission.Granted)
            {
                // Waits for the user's answer (MainActivity hands the result on to Essentials) before writing.
                await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.StorageWrite>();
            }

            // Write the PDF to the device if we have permission
            if (Android.OS.Environment.IsExternalStorageEmulated)
            {
                // Unlike OpenPDF, the asset name always gets ".pdf" added, so fileName must be
                // given without the extension.
                var filesLocation = Android.OS.Environment.ExternalStorageDirectory.ToString();

                // Write the contents of the PDF document from the assets to the output file
                byte[] byteArray = GetFromAssets(Xamarin.Forms.Forms.Context, fileName + ".pdf");

                Java.IO.File dir = new Java.IO.File(filesLocation + "/Dallatia");
                dir.Mkdir();
                // No read of this path comes before the delete, because the bytes were already
                // taken from the assets.
                Java.IO.File file = new Java.IO.File(dir, fileName + ".pdf");
                if (file.Exists())
                    file.Delete();

                try
                {
                    FileOutputStream outs = new FileOutputStream(file);
                    await outs.WriteAsync(byteArray);
                    outs.Flush();
                    outs.Close();

                    if (file.Exists())
                    {
                        string extension = MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(file).ToString());
                        string mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);
                        // From here on the intent is built the same way as in OpenPDF: a file URI
                        // up to API 22, the FileProvider URI above it, and a read grant.
                        Intent intent = new Intent(Intent.ActionView);
                        intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);

                        Android.Net.Uri output = null;
                        //For Android 5.0-5.1 Fix
                        if ((int)Build.VERSION.SdkInt <= 22)
                        {
                            output = AFile.FromFile(file);
                        }
                        else
                        {
                            output = FileProvider.GetUriForFile(Android.App.Application.Context.ApplicationContext, Android.App.Application.Context.PackageName + ".fileprovider", file);
                        }



                        // Now set the intent to open the PDF doc
                        intent.SetDataAndType(output, mimeType);

                        intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                        Forms.Context.StartActivity(
                            Intent.CreateChooser(intent, "Choose App"));
                    }
                }
                catch (System.Exception)
                {
                }
            }
            else
            {
                Toast.MakeText(Forms.Context, "Could not access storage", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Returns the whole asset as a byte array, or null when opening or reading fails, for
        /// example for a name not present in the assets folder.
        /// </summary>
        public byte[] GetFromAssets(Context context, string assetName)
        {
            Android.Content.Res.AssetManager assets = context.Assets;
            byte[] byteArray = null;

            try
            {
                // Only BaseStream is used, so no text decoding happens. Disposing the reader also
                // closes the asset stream.
                using (StreamReader sr = new StreamReader(assets.Open(assetName)))
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // CopyTo reads to the end of the asset, and ToArray then returns exactly
                        // the bytes copied.
                        sr.BaseStream.CopyTo(ms);
                        byteArray = ms.ToArray();
                    }
                }
            }
            catch (System.Exception)
            {
                return null;
            }

            return byteArray;
        }
    }
}
