/*
 * Opens a PDF by file name; the resource variant also takes a title.
 */
namespace Dallatia.Mobile.EAM.Core.Interfaces
{
    public interface IPdfViewer
    {
        void OpenPDF(string fileName);
        void OpenResourcePDF(string fileName, string title);
    }
}
