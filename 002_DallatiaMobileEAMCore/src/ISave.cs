/*
 * Saves a MemoryStream under a file name and content type; isShow defaults to true.
 */
using System.IO;
using System.Threading.Tasks;

public interface ISave
{
    Task SaveAndView(string filename, string contentType, MemoryStream stream, bool isShow = true);
}
